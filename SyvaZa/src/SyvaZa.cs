/*
 * Serves a forum page whose output depends on the request parameter "A": Page_Load logs the user
 * in, sets the shared style and language fields, then passes control to one handler, with IFrame
 * used when no case matches. The fields set in Page_Load (LoginName, Guest, CssUrl, BeginTime and
 * the rest) are read by the handlers, so Page_Load must run before any of them. Begin writes the
 * page head with stylesheet and script globals, and W.End(BeginTime) closes the page. ShowPostForm
 * checks board posting rules, loads an existing post when "Do" asks for one, fills the form
 * template's placeholders and writes the result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Text.RegularExpressions;

using EvviTor;
namespace SyvaZa
{
    public partial class SyvaZa : System.Web.UI.Page
    {


        /// <summary>
        /// LoginName, Hidden and Guest are filled by U.Login through ref parameters; Begin and
        /// Begin_TreeLeft put LoginName and Guest into script variables on the page.
        /// </summary>
        private string LoginName;
        private string Hidden;
        private string Guest;

        /// <summary>
        /// Set to GB2312 in Page_Load; it becomes one segment of CssUrl and is passed to every
        /// template read.
        /// </summary>
        private lanType lan_Type;

        private string Style;
        /// <summary>
        /// Built in Page_Load from Style, lan_Type and DirName, for example "style/1/GB2312/BBS".
        /// </summary>
        private string CssUrl;

        private string DirName;

        /// <summary>
        /// Taken before login so that the elapsed time given to W.End covers the whole request.
        /// </summary>
        DateTime BeginTime;


        protected void Page_Load(object sender, EventArgs e)
        {
            Web W = new Web();
            
            User U = new User();
            Hidden = "";
            LoginName = "";
            DirName = "BBS";
            lan_Type = lanType.GB2312;


            Style = "1";

            CssUrl ="style/"+Style+"/" + lan_Type + "/" + DirName;

            
            BeginTime=System.DateTime.Now;

            // Runs before the dispatch, so every handler sees the logged-in name or the guest
            // state.
            U.Login(mbType.BBS,ref LoginName, ref Hidden, ref Guest);

            string A;
            // Any value not listed below, including an empty one, reaches the default case and
            // shows IFrame.
            A = W.ck("A");


            switch (A)
            {
                     
                // Only W.WriteEnd is called here, so this action adds no page content of its own.
                case "Temp":
                    
                    W.WriteEnd(); 
                    break;
                case "IFrame":
                    IFrame();
                    break;
                // Three keys share one handler, which receives no indication of which key was
                // used.
                case "Index":
                case "Index_1":
                case "Index_2":
                    
                    Index();

                    break;
                case "Left":
                    Left();
                    break;
                case "Middle":
                    Middle();
                    break;

                case "D2_1": //..发表
                    ShowPostForm();
                    break;
                case "D2_2":
                    SubmitPost();
                    break;
                case "D2_3":
                    ShowBoardList();
                    break;
                case "D2_4":
                    ShowMoneyForm();
                    break;
                case "D2_6":
                    HandleVote();
                    break;
                case "D2_7":
                    HandleVoteUser();
                    break;
                case "D2_8":
                    HandleAct();
                    break;
                case "D2_9":
                    HandleActAdmin();
                    break;

                case "D3_0":
                    HandleAgree();
                    break;
                case "D3_1":
                    D3_1();
                    break;
                case "D3_2":
                    SpendResource();
                    break;
                case "D3_3":
                    RewardPost();
                    break;
                case "D3_4":
                    ShowSharePage();
                    break;
                case "D3_5":
                    SelectSystem();
                    break;

                case "D5_1":
                    ShowAdminList();
                    break;
                case "D5_2":
                    ApplyAdminAction();
                    break;
                case "D5_3":
                    MovePost();
                    break;
                case "D5_4":
                    DeleteSelected();
                    break;
                case "D5_5":
                    DeleteText();
                    break;
                case "D5_6":
                    DeleteReviewSelected();
                    break;
                case "D5_7":
                    ApplyReviewAction();
                    break;
                case "D5_9":
                    MarkRead();
                    break;

                case "D6_1":
                    RenderForumPage();
                    break;

                case "D6_3":
                    ShowPostList();
                    break;
                case "D6_4":
                    CheckDeleteRecord();
                    break;
                case "D6_5":
                    ApproveCheck();
                    break;
                case "D6_6":
                    SubmitMoneyRequest();
                    break;
                case "D6_7":
                    BuildPage();
                    break;
                case "D6_8":
                    ReviewSelected();
                    break;
                case "D6_9":
                    DeleteSelected2();
                    break;
                default:
                    IFrame();
                    break;
            }
        }
//以下，辅助函数



        void Url_Check()
        {

            // The check's result only produces a browser alert; the method does not end the
            // response, so the caller keeps running.
            Web W = new Web();
            Safe S = new Safe();


            if (!S.Url_Check())
            {
                W.Write("<script>alert('网址来源不合法！')</script>");
            }
        }

        /// <summary>
        /// Returns a StringBuilder typed as object for W.Write; the href keeps a single backslash
        /// before style.css, while the JavaScript copy of CssUrl doubles each backslash so the
        /// string literal holds a single one.
        /// </summary>
        private object Begin(string PageEnd)
        {
            Web W = new Web();
            StringBuilder SB = new StringBuilder();
            SB.Append(W.PowerBy(PageEnd));
            SB.Append("<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>");
            SB.Append("<script>");
            SB.Append("LoginName='" + LoginName + "';");
            SB.Append("CssUrl='" + CssUrl.Replace("\\", "\\\\") + "';");
            SB.Append("Guest='" + Guest + "';");
            SB.Append("</script>");
            return SB;
        }


        /// <summary>
        /// Builds the same head as Begin but without the W.PowerBy text.
        /// </summary>
        private object Begin_TreeLeft()
        {
            Web W = new Web();
            StringBuilder SB = new StringBuilder();
            SB.Append("<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>");
            SB.Append("<script>");
            SB.Append("LoginName='" + LoginName + "';");
            SB.Append("CssUrl='" + CssUrl.Replace("\\", "\\\\") + "';");
            SB.Append("Guest='" + Guest + "';");
            SB.Append("</script>");
            return SB;
        }
    


        /// <summary>
        /// The form is written only when NB1_ID is present; the time-window and ban checks write an
        /// alert and a redirect but contain no return.
        /// </summary>
        private void ShowPostForm()
        {
            Web W = new Web();
            string NB1_ID,Mode;
            NB1_ID = W.ck("NB1_ID");
            if (NB1_ID == "")
            {
                W.GoTo("SyvaZa.aspx");
                return;
            }
            NB N = new NB();
            MB M = new MB();
            DB Da = new DB();
            Str S = new Str();
            string MB_1 = "", MB_2 = "";
            // Share template "0" supplies the text passed to Begin and so to W.PowerBy.
            M.Read(mbType.Share, "0", lan_Type, Style, ref MB_1, ref MB_2);
            W.Write(Begin(MB_1));


            Potence Pt = new Potence();
            // With mode "21", NB2_3 holds the blocked hours, NB2_4 is the "Y" switch and NB2_5
            // lists exempt names.
            Mode = "21"; //..发表权限主题

            string NB3_3, NB3_4, NB3_5;

            NB3_3 = N.Read2(NB1_ID, Mode, "NB2_3");
            NB3_4 = N.Read2(NB1_ID, Mode, "NB2_4");
            NB3_5 = N.Read2(NB1_ID, Mode, "NB2_5");

        
            if (NB3_4 == "Y") //..启动时间限制
            {
                // Blocks only when the current hour is in NB3_3, the user is not exempt,
                // Pt.IsNull(LoginName, "68") is true, and the user is neither BZ nor AD for this
                // board.
                if (S.IsIn(System.DateTime.Now.Hour.ToString(), NB3_3)
                    && !S.IsIn(LoginName, NB3_5)
                    && Pt.IsNull(LoginName, "68")
                    && !Pt.IsBZ(LoginName, NB1_ID)
                    && !Pt.IsAD(LoginName, NB1_ID)
                    )
                {
                    W.Write("<script>alert('在时间" + NB3_3 + "区间，此版块不能发贴！！')</script>");

                    W.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID=" + NB1_ID);

                }
            }

            // With mode "25", NB2_5 is read again but now lists names banned from posting on the
            // board.
            Mode = "25"; //..发言权限主题
            NB3_4 = N.Read2(NB1_ID, Mode, "NB2_4");
            NB3_5 = N.Read2(NB1_ID, Mode, "NB2_5");
            if (NB3_4 == "Y")
            {
                if (S.IsIn(LoginName, NB3_5))
                {
                    W.Write("<script>alert('你被本版块禁止发贴！')</script>");
                    W.GoTo("SyvaZa.aspx?A=D2_3&NB1_ID=" + NB1_ID);
                }
            }


            string MB_4 = "", MB_5 = "";

            string Code_Mode = "6";
            // BBS template "6" gives the form markup in MB_4 and a key list in MB_5, which the
            // IsIn checks at the end consult.
            M.Read(mbType.BBS, Code_Mode, lan_Type, Style, ref MB_4, ref MB_5);





            StringBuilder SB = new StringBuilder();

            StringBuilder sb2 = new StringBuilder();

            string Code_MB = MB_4;



            // Da.Read fills slots in the order of its column list; starting every slot as "" means
            // slots it does not fill read as empty strings.
            string[] JB2_ = new string[25];


            for (int i = 0; i < 25; i++)
            {
                JB2_[i] = "";
            }
            string B2_ID = "";
            string B2_ID_Do4 = "";
            string B1_ID = "";
            string L_B2_18 = "";
            string L_B2_20 = "";
            string Code_B2_19 = "";
            string tempThreads = "";
            string Do="";

            string ParentID;

            string ParentName;
            string RootName;
            string NB1_ID_SID;


            string NB1_1_SID;
            string NB1_2_SID;


            string Action;


            Do = W.ck("Do");

            string L_SubID;

            string L_B1_TB = "";
            string L_SubTB;


            // With no Do value the form starts blank: every field placeholder receives an empty
            // string.
            if (Do == "")
            {

            }
            else if (Do == "1" || Do== "2" || Do=="4")
            {

                B2_ID = W.ck("B2_ID");

                B2_ID_Do4 = W.ck("B2_ID_Do4");
                L_B1_TB = W.ck("B1_TB");

                if (B2_ID == "" || L_B1_TB == "")
                {
                    W.GoTo("SyvaZa.aspx");
                }


                // The table name keeps only letters, digits and underscores from B1_TB, so "5a-b"
                // gives "QuaroLin_B2_5ab".
                L_SubTB="QuaroLin_B2_" + Regex.Replace(L_B1_TB, "[^0-9A-Za-z_]", "");

                long L_B2_ID;
                // When B2_ID is not numeric, TryParse leaves 0 and the query looks up B2_ID=0.
                long.TryParse(B2_ID, out L_B2_ID);
                L_SubID = "select * from " + L_SubTB + " where B2_ID=" + L_B2_ID;


                // The column list maps to JB2_[0] through JB2_[4]: author, board, B1_ID, time,
                // B2_18.
                Da.Read(L_SubID,L_SubTB, "U1_1,NB1_ID,B1_ID,B2_1,B2_18", ref JB2_);

                string L_U1_1 = JB2_[0].ToString();

                // NB1_ID is replaced by the post's own board, so the board lookups further down
                // use that value and not the request's.
                NB1_ID = JB2_[1].ToString();

                B1_ID=JB2_[2].ToString();

                string L_B2_1 = JB2_[3].ToString();

                // Only the edit case loads B2_18 and the saved body from Bak_Read, so only Do "2"
                // can reach the quote block below.
                if (Do == "2")//..修改
                {
                    L_B2_18 = S.ConvertToHTM10(JB2_[4].ToString());

                    Code_B2_19 = Bak_Read(L_B1_TB, B2_ID);
                }


                if (Code_B2_19 != "")
                {
                    // Wraps the saved body in a [quote] block naming the author and time, then
                    // converts it with ConvertToHTM10.
                    tempThreads = S.ConvertToHTM10("[quote]以下为引用" + L_U1_1 + "于" + L_B2_1 + "时发表的言论：\n" + Code_B2_19 + "[/quote]");
                }

            }
            else if (Do == "3")
            {
                Config Cn = new Config();
                // Config key "92" is read with 5 passed as the second argument; the result is the
                // edit window in minutes.
                int L_MinM = Cn.Read("92", 5);

                B1_ID = W.ck("B1_ID");

                B2_ID = W.ck("B2_ID");

                L_B1_TB = W.ck("B1_TB");

                if (B2_ID == "" || L_B1_TB == "")
                {
                    W.GoTo("SyvaZa.aspx");
                }
                L_SubTB = "QuaroLin_B2_" + Regex.Replace(L_B1_TB, "[^0-9A-Za-z_]", "");

                long L_B2_ID;
                long.TryParse(B2_ID, out L_B2_ID);
                L_SubID = "select * from " + L_SubTB + " where B2_ID=" + L_B2_ID;


                Da.Read(L_SubID, L_SubTB, "B2_18,B2_20,B2_1", ref JB2_);

                L_B2_18 = S.ConvertToHTM10(JB2_[0].ToString());


                L_B2_20 = S.ConvertToHTM10 (JB2_[1]);

                string L_B2_1=JB2_[2].ToString() ;;


                // For a post written at 10:00 and opened at 10:07 with a limit of 5, Minutes is 7,
                // so an ordinary user gets the alert; Convert.ToDateTime throws if B2_1 cannot be
                // parsed.
                double Minutes = (System.DateTime.Now - Convert.ToDateTime(L_B2_1)).TotalMinutes;
                if (Minutes > L_MinM
                && Pt.IsNull(LoginName, "68")
                    && !Pt.IsBZ(LoginName, NB1_ID)
                    && !Pt.IsAD(LoginName, NB1_ID)
                    )
                {
                    W.Write("<script>alert('时间已超过" + L_MinM + "分钟，不能再进行编辑了！');window.history.go(-1)</script>");
                    W.WriteEnd();
                }

                string Code_19 = Bak_Read(L_B1_TB, B2_ID);

                tempThreads = S.ConvertToHTM10(Code_19);

            }



            // Request values are HTML-encoded before they enter the template, while post bodies go
            // in as ConvertToHTM10 output.
            Code_MB=Code_MB.Replace("{--Do--}",HttpUtility.HtmlEncode(Do));

            Code_MB = Code_MB.Replace("{--B2_ID--}", HttpUtility.HtmlEncode(B2_ID));
            Code_MB = Code_MB.Replace("{--B2_ID_Do4--}", HttpUtility.HtmlEncode(B2_ID_Do4));


            Code_MB=Code_MB.Replace("{--B1_ID--}",HttpUtility.HtmlEncode(B1_ID));


            Code_MB = Code_MB.Replace("{--B1_TB--}", HttpUtility.HtmlEncode(L_B1_TB));

 

            


            Code_MB=Code_MB.Replace("{--B2_19--}", tempThreads);





            Code_MB = Code_MB.Replace("{--B2_18--}", L_B2_18);

            Code_MB = Code_MB.Replace("{--B2_20--}", L_B2_20);


            NB1_1_SID= N.Read(NB1_ID,"NB1_1");
            NB1_2_SID= N.Read(NB1_ID,"NB1_2");
            
            sb2.Append(NB1_ID).Append(",").Append(N.SubID_All(NB1_ID));


            // NB1_ID_SID is compared with NB1_ID below to decide whether the IsRoot section is
            // kept.
            NB1_ID_SID=N.SID(NB1_ID);


            ParentID=N.ParentID(NB1_ID);


            ParentName=N.Read(ParentID,"NB1_1");

            RootName=N.Read(ParentID,"NB1_2");







            System.Text.RegularExpressions.Regex RE_Main = new System.Text.RegularExpressions.Regex("{--IsRoot--}");
            // "A{--IsRoot--}B{--IsRoot--}C" splits into A, B and C; B is kept only when NB1_ID
            // differs from its SID. Any text after a third marker is dropped, and a template with
            // fewer than two markers is left unchanged.
            string[] RE_Break_Main = RE_Main.Split(Code_MB);
            if (RE_Break_Main.Length > 2)
            {
                SB.Length = 0;
                SB.Append(RE_Break_Main[0]);
                if (NB1_ID != NB1_ID_SID)
                {
                    SB.Append(RE_Break_Main[1]);
                }
                SB.Append(RE_Break_Main[2]);
                Code_MB = SB.ToString();

            }


            // The board list action that Code2_5_List receives, together with the board names and
            // IDs gathered above.
            Action = "SyvaZa.aspx?A=D2_3";


            Code_MB = Code2_5_List(N, Code_MB, MB_5, Action, CssUrl, NB1_ID_SID, NB1_ID, NB1_1_SID, NB1_2_SID, ParentID, ParentName, RootName);




            // This replacement runs after Code2_5_List, so any {--NB1_ID--} that call adds is
            // filled here as well.
            Code_MB = Code_MB.Replace("{--NB1_ID--}", HttpUtility.HtmlEncode(NB1_ID));


            // Each shared block is loaded only when its key appears in MB_5, which avoids template
            // reads a form does not use.
            if (S.IsIn("Share_All", MB_5))
            {
                string MB3_1 = "", MB3_2 = "";
                M.Read(mbType.Share, "1", lan_Type, Style, ref MB3_1, ref MB3_2);

                Code_MB = Code_MB.Replace("{--Share_All--}", MB3_1);

            }

            if (S.IsIn("Share", MB_5))
            {
                string MB4_1 = "", MB4_2 = "";
                M.Read(mbType.BBS, "0", lan_Type, Style, ref MB4_1, ref MB4_2);

                Code_MB = Code_MB.Replace("{--Share--}", MB4_1);

            }



            Code_MB=Code_MB.Replace("{--CssUrl--}",CssUrl);


            W.Write(Code_MB);

            // L_B2_20 is set only in the Do "3" branch, so Co('Code') runs only when editing a
            // post with a non-empty B2_20.
            if (L_B2_20 != "")
            {
                W.Write("<script>Co('Code')</script>");
            }
            // The footer gets BeginTime, the moment Page_Load began.
            W.Write(W.End(BeginTime));
        }






    }

}
