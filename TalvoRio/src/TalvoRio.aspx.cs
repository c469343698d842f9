/*
 * Runs the user-account pages of a site: Page_Load resets the state, sets CssUrl, signs the
 * visitor in with User.Login, reads the action name through W.ck("A") and calls one handler. Most
 * page handlers follow the same steps. They read share template 0 and write it through Begin, then
 * read their own numbered template with a tag list. They fill the {--name--} placeholders,
 * including {--Share_All--}, {--Share--} and {--CssUrl--}, and finish with W.End(BeginTime).
 * Action handlers check posted fields, write through User methods or SQL built here with SqlText,
 * and answer with script alerts and W.GoTo redirects. LoginName, Hidden, Guest, CssUrl and
 * BeginTime are set in Page_Load before dispatch, and the handlers read them.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using EvviTor;

namespace TalvoRio
{
    public class TalvoRio : System.Web.UI.Page
    {
        /// <summary>
        /// Set by reference from U.Login in Page_Load. Handlers test LoginName for sign-in, use it
        /// as the default account, and Begin copies LoginName and Guest into page script.
        /// </summary>
        private string LoginName, Hidden, Guest;
        /// <summary>
        /// Its enum name forms one folder of CssUrl and is passed to each MB.Read call and to
        /// Language.Sex, so pages in one request share one language.
        /// </summary>
        private lanType lan_Type=lanType.GB2312;
        /// <summary>
        /// Style number used both as a CssUrl folder and as an argument to each MB.Read call.
        /// </summary>
        private string Style = "1";
        /// <summary>
        /// Built in Page_Load as style/{Style}/{lan_Type}/{DirName}; with the defaults it is
        /// style/1/GB2312/User.
        /// </summary>
        private string CssUrl;
        private string DirName = "User";
        /// <summary>
        /// Captured once per request in Page_Load and passed to W.End at the end of each rendered
        /// page.
        /// </summary>
        private DateTime BeginTime;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Cleared before U.Login because it is passed by ref and the page object may not start
            // with a value.
            LoginName = "";
            // Built before dispatch so that Begin and every {--CssUrl--} replacement can use it.
            CssUrl = "style/" + Style + "/" + lan_Type.ToString() + "/" + DirName;
            
            BeginTime = DateTime.Now; 

            User U = new User();
            // Fills LoginName, Hidden and Guest by reference. All later checks for a signed-in
            // user depend on this call running first.
            U.Login(mbType.User, ref LoginName, ref Hidden, ref Guest);

            Web W = new Web();
            // The action name picks the handler. Missing or unknown values reach the default
            // branch.
            string V=W.ck("A");
            switch (V) 
            {
                // Temp only ends the output through W.WriteEnd and renders no page.
                case "Temp": W.WriteEnd(); break;
                case "LoginOut": LoginOut(); break;
                case "LookUser": LookUser(); break;
                case "D1_1": D1_1(); break;
                case "D1_2": D1_2(); break;
                case "D1_3": D1_3(); break;
                case "D1_4": D1_4(); break;
                case "D1_5": D1_5(); break;

                case "Login": Login(); break;
                case "D1_7": D1_7(); break;
                case "D1_8": D1_8(); break;
                case "D1_9": D1_9(); break;                
                case "D2_0": D2_0(); break; //修改密码
                case "D2_1": D2_1(); break; //修改基本资料
                case "D2_2": D2_2(); break;
                case "D2_3": D2_3(); break; //取回密码               
                case "D2_4": D2_4(); break; //向E-Mail发送取回密码信                
                case "D2_7": D2_7(); break; //点数兑换
                case "D2_8": D2_8(); break; //点数兑换
                
                case "Online": Online(); break; //在线会员

                // With no known action the visitor gets the login page, the same as D1_1.
                default: D1_1(); break;
            }
        }

        //------------
        private object Begin(string PageEnd)
        {
            // Builds the head shared by rendered pages from three parts: W.PowerBy output for
            // PageEnd, a stylesheet link, and a script that sets the globals LoginName, CssUrl and
            // Guest for the templates' scripts. It returns the StringBuilder as object, and
            // callers hand it straight to W.Write.
            Web W = new Web();
            StringBuilder SB = new StringBuilder();

            SB.Append(W.PowerBy(PageEnd));
            // A backslash joins CssUrl and style.css. With the defaults the href is
            // style/1/GB2312/User\style.css.
            SB.Append("<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>");

            SB.Append("<script>");
            SB.Append("LoginName='" + LoginName + "';");
            // Each backslash is doubled so the path stays intact inside a JavaScript single-quoted
            // string; a\b becomes a\\b.
            SB.Append("CssUrl='" + CssUrl.Replace("\\", "\\\\") + "';");
            SB.Append("Guest='" + Guest + "';");
            SB.Append("</script>");

            return SB;
        }

        //------------
        private string SqlText(string V)
        {
            // Null gives an empty string. Otherwise each single quote is doubled, so O'Neil
            // becomes O''Neil and fits inside the quoted literals of the SQL built in this class.
            if (V == null) { return ""; }
            return V.Replace("'", "''");
        }

        //------------
        //登陆页面
        private void D1_1()
        {
            // Renders template 1 in the common page sequence, with only the shared blocks and
            // CssUrl filled in.
            Web W = new Web();
            Str S = new Str();
            MB MB = new MB();

            string T = "", T2 = "";
            // Share template 0 gives the text for Begin. Its second output is not used.
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "1";
            string SStr = "";
            string SStr2 = "";            
            // The first output is the page markup. The second is a tag list that S.IsIn searches
            // to decide which shared blocks to load.
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // Share template 1 is read only when the tag list names Share_All, which saves a read
            // on pages that do not use it.
            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            // User template 0 fills {--Share--} under the same rule.
            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            // CssUrl is replaced last, so the placeholder is also filled inside the shared blocks
            // inserted above.
            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        //注册页面
        private void D1_2()
        {
            // Same sequence as D1_1 but with user template 2.
            Web W = new Web();
            MB MB = new MB();
            Str S = new Str();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "2";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }
           
            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        //注册
        private void D1_3()
        {
            // Registers a new account. Each check ends the request on its first failure, and only
            // after every check passes is the account added and signed in.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();
            User U = new User();

            string LN, LP, LP2, Email, No, SQL; //帐号、密码、二次密码、邮件、临时存储字符
            string CN = W.cfm("CName");//昵称
            string Sex = W.cfm("Sex");//性别
            // Spaces are stripped and letters lower-cased before any check, so "Ab C" is checked
            // and stored as "abc".
            LN = W.cfm("LoginName").Replace(" ", "").ToLower();//帐号
            LP = W.cfm("LoginPwd");//密码
            LP2 = W.cfm("LoginPwd2");//二次密码
            // The email is lower-cased, so the uniqueness search below compares lower-case text.
            Email = W.cfm("Email").ToLower();//邮件

            //检查邮件 帐号 昵称密码 是否合法
            if (S.IsEName(LN) == false)
            {
                // Each failure writes a script into the parent window that shows an alert and
                // selects the field in form L, then returns. Checks run in this order: account
                // name, password, email, nickname, and only the first failure is reported.
                W.Write("<script>alert('帐号中含有非法字符！');parent.document.L.LoginName.select(); </script>");
                return;
            }
            // Length is measured with S.Byte. The account name must be 2 to 20 inclusive.
            if (S.Byte(LN) > 20)
            {
                W.Write("<script>alert('帐号长度不能超过20个字符！');parent.document.L.LoginName.select(); </script>");
                return;
            }
            if (S.Byte(LN) < 2)
            {
                W.Write("<script>alert('帐号长度不能少于2个字符！');parent.document.L.LoginName.select(); </script>");
                return;
            }
            if (S.IsBadWord(LN) == true)
            {
                W.Write("<script>alert('帐号中含有系统禁用词！');parent.document.L.LoginName.select(); </script>");
                return;
            }

            // The password uses the same 2 to 20 range by S.Byte.
            if (S.Byte(LP) > 20)
            {
                W.Write("<script>alert('密码长度不能超过20个字符！');parent.document.L.LoginPwd.select(); </script>");
                return;
            }
            if (S.Byte(LP) < 2)
            {
                W.Write("<script>alert('密码长度不能少于2个字符！');parent.document.L.LoginPwd.select(); </script>");
                return;
            }
            // Both password entries must match exactly, including letter case.
            if (LP != LP2)
            {
                W.Write("<script>alert('两次密码输入不相同！');parent.document.L.LoginPwd.select(); </script>");
                return;
            }

            if (S.IsEmail(Email) == false)
            {
                W.Write("<script>alert('邮箱中含有非法字符！');parent.document.L.Email.select(); </script>");
                return;
            }
            // The S.Byte length is converted to int. An email under 6 by that measure is rejected
            // even after S.IsEmail accepts it.
            int Strlen=System.Convert.ToInt32(S.Byte(Email));
            if (Strlen < 6)
            {                
                W.Write("<script>alert('邮箱名称不合法！');parent.document.L.Email.select(); </script>");
                return;
            }

            if (S.IsNoChar(CN) == false)
            {
                W.Write("<script>alert('昵称中含有非法字符！');parent.document.L.CName.select(); </script>");
                return;
            }
            // Spaces are removed only for the banned-word test; the nickname is stored with its
            // spaces.
            if (S.IsBadWord(CN.Replace(" ", "")) == true)
            {
                W.Write("<script>alert('昵称中含有系统禁用词！');parent.document.L.CName.select(); </script>");
                return;
            }
            //>判断帐号、Email、昵称是否被使用
			if (U.IsNull(LN)==false)
            {
                // U.IsNull(LN) returning false ends registration at this point with the
                // account-name alert.
                W.Write("<script>alert('帐号已被使用！');parent.document.L.LoginName.select(); </script>");
                return;
            }
            
            // Lib, MaxId, MinId and TableNo go by ref to C.TableRead. TableNo then sets how many
            // numbered tables the loop below searches.
            Config C = new Config();
            string Lib = "29";//所在链接库编号
            int MaxId = 200000;//此链接库存储的最大用户数
            int MinId = 0;
            int TableNo = 0;
            C.TableRead(Lib, ref MaxId, ref MinId, ref TableNo);

            // The bound is inclusive, so TableNo 2 searches suffixes 0, 1 and 2. In each, the
            // email is checked in QuaroLin_U4_n and the nickname in QuaroLin_U2_n, and the first
            // match ends the request.
            for (int I = 0; I <= TableNo; I++)
            {
                No = I.ToString();
                // The table suffix is the loop number and the email goes through SqlText. D.IsNull
                // returning false counts as "already used".
                SQL = "select U1_1 from QuaroLin_U4_" + No + " where U4_2='" + SqlText(Email) + "'";
                if (D.IsNull(SQL, "QuaroLin_U1") == false)//已使用
                {
                    W.Write("<script>alert('此E-Mail已被使用！');parent.document.L.Email.select(); </script>");
                    return;
                }
                SQL = "select U1_1 from QuaroLin_U2_" + No + " where U2_2='" + SqlText(CN) + "'";
                if (D.IsNull(SQL, "QuaroLin_U1") == false)//已使用
                {
                    W.Write("<script>alert('昵称已被使用！');parent.document.L.CName.select(); </script>");
                    return;
                }
            }

            // Reached only after every check above has passed.
            U.Add(LN, LP, CN, Email, Sex);

            // Guest is cleared so the new account is not written as a guest in the cookie below.
            Guest = "";
            // Signs the new account in at once with the MD5 of the password, Hidden from
            // Page_Load, and 1 as the lifetime argument.
            U.CookiesWrite(LN, S.MD5(LP), Hidden, 1, Guest); //自动跳转登陆

            // Sends the parent window to D1_4 to show the new account's details.
            W.Write("<script>parent.window.location='TalvoRio.aspx?A=D1_4'; </script>");//跳转结束界面
        }

        //------
        //注册结束
        private void D1_4()
        {
            // Shows an account after registration. U1_1 from W.ckm names the account, and an empty
            // value makes Info show the signed-in user.
            Web W = new Web();
            User U = new User();

            string U1_1 = W.ckm("U1_1");
            Info(U1_1); 
        }
        //------
        //--查看自己和其他人的信息
        public void Info(string U1_1)
        {
             // Fills template 3 with one account's details for the signed-in viewer. The tag list
             // decides which fields are looked up.
             User U = new User();
             Web W = new Web();

            // A visitor who is not online gets an alert and is sent to D1_5, and no page is
            // rendered.
            if(U.IsOnline(LoginName)==false )
            {
                W.Write("<script>alert('请先登陆！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_5");
                return;
            }
            // An empty account name means the viewer's own record.
            if (U1_1 == "") { U1_1 = LoginName; }
            MB MB = new MB();
            Str S = new Str();
            Language L =new Language();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "3";
            string SStr = "";
            string SStr2 = "";
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // U4_8 is the hide list that D2_2 stores. S.IsIn tests it for digits 2, 3, 4, 5 and 7
            // below to blank private fields.
            string Hidden = U.ReadDB(U1_1, "U4_8", "QuaroLin_U4");//D2_2 存的隐藏项，按U4栏位号

            // Only tags named in SStr2 are replaced. An empty list splits into one empty entry,
            // which matches no case.
            string[] SL = SStr2.Split(',');
            int SLL = SL.Length; 
            
            string VS_Str;
            for (int I = 0; I < SLL; I++)
            {
                switch (SL[I].ToString())
                {
                    case "LoginName"://帐号
                        SStr = SStr.Replace("{--LoginName--}", U1_1);
                        break;
                    case "CName"://昵称
                        SStr = SStr.Replace("{--CName--}", U.ReadCache(U1_1, "U2_2"));
                        break;
                    case "Face"://头像
                        SStr = SStr.Replace("{--Face--}", U.Face(U1_1));
                        break;
                    case "Email"://Email
                        VS_Str = "";
                        // Digit 2 in the hide list leaves {--Email--} empty. Otherwise the value
                        // is read from the U4 table.
                        if (S.IsIn("2", Hidden) == false)
                        {
                            VS_Str = U.ReadDB(U1_1, "U4_2", "QuaroLin_U4");
                        }
                        SStr = SStr.Replace("{--Email--}", VS_Str);
                        break;
                    case "IdentityCard"://身份证
                        VS_Str = "";
                        if (S.IsIn("3", Hidden) == false)
                        {
                            VS_Str = U.ReadDB(U1_1, "U4_3", "QuaroLin_U4");
                        }
                        SStr = SStr.Replace("{--IdentityCard--}", VS_Str);
                        break; 
                    case "MobileTelephone"://手机
                        VS_Str = "";
                        if (S.IsIn("4", Hidden) == false)
                        {
                            VS_Str = U.ReadDB(U1_1, "U4_4", "QuaroLin_U4");
                        }
                        SStr = SStr.Replace("{--MobileTelephone--}", VS_Str);
                        break;
                    case "Name"://姓名
                        VS_Str = "";
                        if (S.IsIn("5", Hidden) == false)
                        {
                            VS_Str = U.ReadDB(U1_1, "U4_5", "QuaroLin_U4");
                        }
                        SStr = SStr.Replace("{--Name--}", VS_Str);
                        break;
                    // The introducer field has no hide digit and is shown whenever the tag is
                    // present.
                    case "Introducer"://介绍人
                        SStr = SStr.Replace("{--Introducer--}", U.ReadDB(U1_1, "U4_6", "QuaroLin_U4"));
                        break;
                    case "Address"://地址
                        // The address differs from the other hidden fields: a hidden entry leaves
                        // a span marked hidden instead of empty text.
                        VS_Str = "<span DataFld='hidden'></span>";
                        if (S.IsIn("7", Hidden) == false)
                        {
                            VS_Str = U.ReadDB(U1_1, "U4_7", "QuaroLin_U4");
                        }
                        SStr = SStr.Replace("{--Address--}", VS_Str);
                        break;
                    case "Identity"://认证情况
                        SStr = SStr.Replace("{--Identity--}", U.ReadCache(U1_1, "U2_10"));
                        break;
                    case "Hidden":
                        SStr = SStr.Replace("{--Hidden--}", U.ReadCache(U1_1, "U2_3"));
                        break;
                    case "Idiograph":
                        SStr = SStr.Replace("{--Idiograph--}", U.ReadCache(U1_1, "U2_8"));
                        break;                        
                    case "Status"://状态
                        SStr = SStr.Replace("{--Status--}", U.ReadCache(U1_1, "U3_1"));
                        break;                                                                               
                    case "Sex"://性别
                        SStr = SStr.Replace("{--Sex--}", L.Sex(U.ReadCache(U1_1, "U3_2"), lan_Type));
                        break;
                    case "Point"://点数
                        SStr = SStr.Replace("{--Point--}", U.ReadCache(U1_1, "U3_3"));
                        break;
                    case "DummyCash"://虚拟币
                        SStr = SStr.Replace("{--DummyCash--}", U.ReadCache(U1_1, "U3_4"));
                        break;
                    case "Contribute"://贡献值
                        SStr = SStr.Replace("{--Contribute--}", U.ReadCache(U1_1, "U3_5"));
                        break;
                    case "Send"://寄送物品数
                        SStr = SStr.Replace("{--Send--}", U.ReadCache(U1_1, "U3_6"));
                        break;
                    case "Prime"://默认物品
                        SStr = SStr.Replace("{--Prime--}", U.ReadCache(U1_1, "U3_7"));
                        break;
                    case "Del"://删去物品
                        SStr = SStr.Replace("{--Del--}", U.ReadCache(U1_1, "U3_8"));
                        break;
                    case "Loveliness"://魅力
                        SStr = SStr.Replace("{--Loveliness--}", U.ReadCache(U1_1, "U3_9"));
                        break;
                    case "Donation"://捐献值
                        SStr = SStr.Replace("{--Donation--}", U.ReadCache(U1_1, "U3_10"));
                        break;
                    case "Level"://级别
                        // The level text is parsed with Convert.ToInt16, so a non-numeric cached
                        // value throws here, and U.LevelName gets the number.
                        string LevelStr = U.ReadCache(U1_1, "U3_11");
                        int LevelInt = System.Convert.ToInt16(LevelStr);
                        SStr = SStr.Replace("{--Level--}", U.LevelName(LevelInt,""));
                        break;
                    case "OnLine"://在线时间
                        SStr = SStr.Replace("{--OnLine--}", U.ReadCache(U1_1, "U3_12"));
                        break;
                    case "Credit"://信用度
                        SStr = SStr.Replace("{--Credit--}", U.ReadCache(U1_1, "U3_13"));
                        break;
                    case "Cash"://存款
                        SStr = SStr.Replace("{--Cash--}", U.ReadCache(U1_1, "U3_14"));
                        break;
                    case "Consumption"://消费
                        SStr = SStr.Replace("{--Consumption--}", U.ReadCache(U1_1, "U3_15"));
                        break;
                    case "IP"://IP
                        SStr = SStr.Replace("{--IP--}", U.ReadCache(U1_1, "U3_16"));
                        break;
                    case "Pay"://最后缴费
                        SStr = SStr.Replace("{--Pay--}", U.ReadCache(U1_1, "U3_17"));
                        break;
                    case "Reg"://注册时间
                        SStr = SStr.Replace("{--Reg--}", U.ReadCache(U1_1, "U3_18"));
                        break;
                    case "LastTime"://最后登录时间
                        SStr = SStr.Replace("{--LastTime--}", U.ReadCache(U1_1, "U3_20"));
                        break;
                    case "Message"://标记
                        SStr = SStr.Replace("{--Message--}", U.ReadCache(U1_1, "U3_21"));
                        break;
                    case "HP"://血量
                        SStr = SStr.Replace("{--HP--}", U.ReadCache(U1_1, "U3_22"));
                        break;
                    case "Exp"://经验
                        SStr = SStr.Replace("{--Exp--}", U.ReadCache(U1_1, "U3_23"));
                        break;
                    case "Prestige"://威望
                        SStr = SStr.Replace("{--Prestige--}", U.ReadCache(U1_1, "U3_24"));
                        break;
                    case "Influence"://影响力
                        SStr = SStr.Replace("{--Influence--}", U.ReadCache(U1_1, "U3_25"));
                        break;
                    case "Share_All":
                        string Share_All = "";
                        string Share_All2 = "";
                        MB.Read(mbType.Share, "1", lan_Type, Style, ref Share_All, ref Share_All2);
                        SStr = SStr.Replace("{--Share_All--}", Share_All);
                        break;
                    case "Share":
                        string Share = "";
                        string Share2 = "";
                        MB.Read(mbType.User, "0", lan_Type, Style, ref Share, ref Share2);
                        SStr = SStr.Replace("{--Share--}", Share);
                        break;
                }
            }
            // CssUrl is replaced after the loop so it also reaches any shared blocks added by the
            // Share tags.
            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        public void D1_5()//退出
        {
            // Renders template 4 with the current LoginName. Other handlers redirect here when the
            // visitor is not online.
            Web W = new Web();
            Str S = new Str();
            MB MB = new MB();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "4";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // LoginName is filled before the shared blocks are inserted, so a {--LoginName--}
            // inside those blocks stays unfilled.
            SStr = SStr.Replace("{--LoginName--}", LoginName);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        //< 登陆
        private void Login()
        {
            // Checks the posted name and password and records the result in Title and Text. It
            // then stores the sign-in in the session or a cookie and renders template 5 with the
            // outcome.
            Web W = new Web();
            Str S = new Str();
            MB MB = new MB();
            User U = new User();
            Config C = new Config();

            string LN, LP, Hidden, Cookie, T2, Title, Text, MD5, Key,IP;
            T2 = "";
            Title = "";
            Text = "";
            MD5 = "";
            double Cook=0;

            // The client IP is taken only to log failed attempts through U.Hack_Add.
            IP = W.IP();
            LN = W.cfm("LoginName");
            LN = LN.ToLower();
            LP = W.cfm("LoginPwd");
            // Both the plain and the hashed password go to U.CheckPassword.
            MD5 = S.MD5(LP);
            Hidden = W.cfm("Hidden");
            Cookie = W.cfm("Cook");

            // An empty Cook field keeps Cook at 0. Any other value is parsed as a 16-bit integer,
            // so non-numeric input throws.
            if (Cookie != "") { Cook = System.Convert.ToInt16(Cookie); }

            // Only the exact string "Y" counts as success; any other result takes the failure
            // path.
            string LoginJudge = U.CheckPassword(LN, LP, MD5);
            if (LoginJudge == "Y")
            {
                Title = "登陆成功";
                // Config 8 equal to "0" turns a correct password into a failure with a
                // same-account-online reason. No session or cookie is written in that case.
                if (C.Read("8") == "0")
                {
                    Title = "登陆失败";
                    Text = "原因：已经有相同的帐号在线";
                }                
                else if (Cook.ToString() == "0")//免费使用SESSION
                {
                    // Cook 0 keeps the sign-in in the session. Key joins name, double-hashed
                    // password, Hidden and the empty T2 with commas. S.ToNum transforms it with
                    // Config 5 (default 30), and the result goes to session belrinia_4. The cookie
                    // of the same name is written empty with 0.
                    int CKInt = C.Read("5", 30);
                    Key = LN + "," + S.MD5(MD5) + "," + Hidden + "," + T2;
                    string JiaMi = S.ToNum(Key, CKInt);
                    W.SessionWrite("belrinia_4", JiaMi);
                    W.CookiesWriteMinute("belrinia_4", "", 0);
                }
                else//保存COOKIE
                {
                    // Any non-zero Cook is passed as the lifetime argument of the sign-in cookie.
                    U.CookiesWrite(LN, MD5, Hidden, Cook, T2);
                }
            }
            else
            {
                // A wrong password records the name and IP with U.Hack_Add under type "1"; the
                // page still renders the failure text.
                DB DB = new DB();
                Title = "登陆失败";
                Text = "原因：密码错误";
                U.Hack_Add(LN, IP, "1");
            }

            // T2b is separate because T2 already served as the empty last part of Key.
            string T = "", T2b = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2b);
            W.Write(Begin(T));

            string NB = "5";
            string SStr = "";
            string SStr2 = "";
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // Title and Text are filled before the shared blocks, so the same placeholders inside
            // those blocks are not filled.
            SStr = SStr.Replace("{--title--}", Title);
            SStr = SStr.Replace("{--text--}", Text);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }
            
            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        public void D1_7()//个人资料
        {
            // Renders the profile edit form, template 7, for the account in U1_1 or for the
            // signed-in user. It returns with no output when the visitor is not online.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();
            User U = new User();
            MB MB = new MB();

            string LN;//帐号

            // The account comes from W.ckm("U1_1"). An empty value falls back to LoginName below.
            LN = W.ckm("U1_1");

            if (U.Online(LoginName, "")==false)
            {                
                return;
            }

            if (LN == "") { LN = LoginName; }

            // If both the requested account and LoginName are empty, the method stops without
            // writing anything.
            if (LN == "") { return; }
                        
            //===本身资料
            string Url = U.ReadCache(LN, "U2_5");
            // All values are read before any output. The Hidden read here shadows the page field
            // of the same name.
            string UrlDiy = U.ReadCache(LN,"U2_6");
            string Touxiang = U.ReadCache(LN, "U2_4");//头像
            string Hidden = U.ReadCache(LN, "U2_7");
            string Idiograph = U.ReadCache(LN, "U2_8");//签名
            string Identity = U.ReadCache(LN, "U2_10");//认证情况
            string Avatar = U.ReadCache(LN, "U2_11");
            string inhide = U.ReadCache(LN, "U2_17");
            string ChatPW = U.ReadCache(LN, "U2_18");//聊天室密码
            string Sex = U.ReadCache(LN, "U3_2");//性别
            string Email = U.ReadDB(LN, "U4_2", "QuaroLin_U4");//邮箱
            string IdentityCard = U.ReadDB(LN, "U4_3", "QuaroLin_U4");//身份证
            string MobileTelephone = U.ReadDB(LN, "U4_4", "QuaroLin_U4");//   手机          
            string Name = U.ReadDB(LN, "U4_5", "QuaroLin_U4");//姓名
            string Address = U.ReadDB(LN, "U4_7", "QuaroLin_U4");//地址

            StringBuilder SB = new StringBuilder();                        

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            Show SW = new Show();
            string AvatarSex = U.ReadCache(LN, "U3_2");
            string AvatarDiy = U.ReadCache(LN, "U2_6");
            string AvatarTable = U.TableNo(LN);
            // Writes a global Avatar script variable from SW.Me. Backslashes become forward
            // slashes so the path works in a URL.
            W.Write("<script>Avatar='" + SW.Me(LN, AvatarTable, AvatarDiy, AvatarSex).ToString().Replace("\\", "/") + "'</script>");

            string NB = "7";
            string SStr = "";
            string SStr2 = "";
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);
            SB.Append(SStr);

            // The tag loop fills only the placeholders named in the list. The fixed replacements
            // after the loop always run.
            string[] SL = SStr2.Split(',');
            int SLL = SL.Length;
            for (int I = 0; I < SLL; I++)
            {
                switch (SL[I].ToString())
                {
                    case "LoginName":
                        SStr = SStr.Replace("{--LoginName--}", LN);
                        break;
                    case "CName"://昵称
                        SStr = SStr.Replace("{--CName--}", U.ReadCache(LN, "U2_2"));
                        break;
                    case "Share_All":
                        string Share_All = "";
                        string Share_All2 = "";
                        MB.Read(mbType.Share, "1", lan_Type, Style, ref Share_All, ref Share_All2);
                        SStr = SStr.Replace("{--Share_All--}", Share_All);
                        break;
                    case "Share":
                        string Share = "";
                        string Share2 = "";
                        MB.Read(mbType.User, "0", lan_Type, Style, ref Share, ref Share2);
                        SStr = SStr.Replace("{--Share--}", Share);
                        break;
                    case "Face":
                        SStr = SStr.Replace("{--Face--}", U.Face(LN));
                        break;
                    case "HeadPortrait":
                        SStr = SStr.Replace("{--HeadPortrait--}", Touxiang);
                        break;
                    case "Identity":
                        SStr = SStr.Replace("{--Identity--}", U.ReadCache(LN, "U2_10"));
                        break;
                    case "HeadPortraitDiy":
                        SStr = SStr.Replace("{--HeadPortraitDiy--}", UrlDiy);
                        break;
                    case "UpLoadUrl":
                        SStr = SStr.Replace("{--UpLoadUrl--}", Url);
                        break;
                }
            }

            // These replacements run for every template 7, whatever its tag list says.
            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            SStr = SStr.Replace("{--U2_8--}", Idiograph);
            // W.Checked gets each option value with the stored value, one marker per option: Sex 1
            // to 3 and U2_7 1 to 3.
            SStr = SStr.Replace("{--Sex_1--}", W.Checked("1", Sex));
            SStr = SStr.Replace("{--Sex_2--}", W.Checked("2", Sex));
            SStr = SStr.Replace("{--Sex_3--}", W.Checked("3", Sex));
            SStr = SStr.Replace("{--U2_7_1--}", W.Checked("1", Hidden));
            SStr = SStr.Replace("{--U2_7_2--}", W.Checked("2", Hidden));
            SStr = SStr.Replace("{--U2_7_3--}", W.Checked("3", Hidden));

            // Each U4 field is paired with a marker from W.Checked against Identity: email 1, ID
            // card 2, mobile 3, name 4, address 5.
            SStr = SStr.Replace("{--U4_2--}", Email);
            SStr = SStr.Replace("{--U4_2_1--}", W.Checked("1", Identity));
            SStr = SStr.Replace("{--U4_3--}", IdentityCard);
            SStr = SStr.Replace("{--U4_3_1--}", W.Checked("2", Identity));
            SStr = SStr.Replace("{--U4_4--}", MobileTelephone);
            SStr = SStr.Replace("{--U4_4_1--}", W.Checked("3", Identity));
            SStr = SStr.Replace("{--U4_5--}", Name);
            SStr = SStr.Replace("{--U4_5_1--}", W.Checked("4", Identity));
            SStr = SStr.Replace("{--U4_7--}", Address);
            SStr = SStr.Replace("{--U4_7_1--}", W.Checked("5", Identity));
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        private void D1_8()//修改资料
        {
            // Saves the form from D1_7. Every field except the target account is read before the
            // online and permission checks.
            Web W = new Web();
            string U1_1 = W.cfm("U1_1");

            string CN = W.cfm("CName");//昵称
            string Touxiang = W.cfm("U2_4");//头像
            string Url = W.cfm("U2_5");
            string Hidden = W.cfm("U2_7");
            string Idiograph = W.cfm("U2_8");//签名
            string Identity = W.cfm("U2_10");//认证情况
            string Sex = W.cfm("U3_2");//性别

            User U = new User();
            Str S = new Str();
            Config C = new Config();

            // A visitor who is not online, or a form with no U1_1, ends the request with no
            // output.
            if (U.Online(LoginName, "")== false)
            {
                return;
            }
            if((U1_1=="")||(U1_1==null))
            {
                return;
            }

            // Editing another account needs right "18" from Potence. P.IsNull returning true
            // bounces the request to D1_7 with an alert.
            if (U1_1 != LoginName)
            {
                Potence P = new Potence();
                if (P.IsNull(LoginName, "18") == true)
                {
                    W.Write("<script>alert('你没有权限！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D1_7");
                    return;
                }
            }

            string Tb;
            
            Tb="QuaroLin_U2";            
            // The nickname passes through S.CheckCName and the URL and signature through
            // S.ConvertToHTM. The other U2 fields are stored as posted.
            U.Update(U1_1, "U2_2", S.CheckCName(CN), Tb);
            U.Update(U1_1, "U2_4", Touxiang, Tb);
            U.Update(U1_1, "U2_5", S.ConvertToHTM(Url), Tb);
            U.Update(U1_1, "U2_7", Hidden, Tb);
            U.Update(U1_1, "U2_8", S.ConvertToHTM(Idiograph), Tb);
            U.Update(U1_1, "U2_10", Identity, Tb);

            Tb="QuaroLin_U3";
            // Sex is kept in the U3 table, so the table name changes before this update.
            U.Update(U1_1, "U3_2", Sex, Tb);

            // Returns to D1_7 with U1_1 in the query so the edited account is shown again.
            W.GoTo("TalvoRio.aspx?A=D1_7&U1_1=" + U1_1);
        }

        //------------
        public void D1_9()//修改
        {
            // Renders template 8 with the signed-in user's name. A visitor who is not online gets
            // no output.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();

            User U = new User();
            MB MB = new MB();

            if (U.Online(LoginName, "")==false)
            {
                return;
            }

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "8";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            SStr = SStr.Replace("{--LoginName--}", LoginName);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        private void D2_0()//修改密码
        {
            // Changes the signed-in user's password. It checks the old password against the stored
            // hash, requires both new entries to match, and updates the hash, the cookie and the
            // U4_14 copy.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();

            string LP, LP2, LP_OLD, MD5;
            LP = W.cfm("LoginPwd");
            LP2 = W.cfm("LoginPwd2");
            LP_OLD = W.cfm("LoginPwd_OLD");

            User U = new User();

            // A visitor who is not online is sent to D1_5 before any password is compared.
            if (U.IsOnline(LoginName)==false )
            {
                W.Write("<script>alert('请先登陆！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_5");
                return;
            }
            
            string LN = LoginName;
            // U2_1 holds the MD5 of the password, so the old password is hashed before the
            // comparison.
            string LP_ReadDB = U.ReadCache(LN, "U2_1");

            MD5 = S.MD5(LP_OLD);
            if (LP_ReadDB != MD5)
            {
                W.Write("<script>alert('密码错误！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_9");
                // On these failures W.WriteEnd runs after the redirect script and ends the
                // response.
                W.WriteEnd();
                return;
            }

            if (LP != LP2)
            {
                W.Write("<script>alert('两次输入的密码不相同！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_9");
                W.WriteEnd();
                return;
            }

            string Tb;
            
            Tb="QuaroLin_U2";
            // LP_ReadDB is reused to hold the new hash, which is written and then placed in the
            // cookie.
            LP_ReadDB = S.MD5(LP);
            U.Update(LN, "U2_1", LP_ReadDB, Tb);
            // The cookie is rewritten with the new hash and 365 as its lifetime argument, so the
            // user stays signed in after the change.
            U.CookiesWrite(LN, LP_ReadDB, Hidden, 365, Guest); //新密码保持登陆

            Tb = "QuaroLin_U4";
            //============临时密码
            string CK = S.ToNum(LP,13);
            // S.ToNum with 13 transforms the new password into U4_14. D2_4 reverses it with
            // S.ToNumUn and the same 13, so the two numbers must stay equal.
            U.Update(LN, "U4_14", CK, Tb);
            //============

            W.Write("<script>alert('密码修改成功！')</script>");
            // After success the user lands on D1_4, which shows their own details.
            W.GoTo("TalvoRio.aspx?A=D1_4");
        }

        //------------
        public void D2_1()//修改基本资料
        {
            // Entry to the basic-details editor: requires an online visitor, then shows U1_1 from
            // W.ck or the signed-in user.
            Web W = new Web();

            User U = new User();

            if (U.IsOnline(LoginName)==false)
            {
                W.Write("<script>alert('请先登陆！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_5");
                return;
            }

            string U1_1 = W.ck("U1_1");
            if (U1_1 == "") { U1_1 = LoginName; }
            Info2(U1_1);
        }

        //<修改资料
        public void Info2(string U1_1)
        {
            // Renders template 9 with all thirteen U4 fields of one account, its days to expiry,
            // its hide checkboxes and the first five comma parts of U4_6.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();
            MB MB = new MB();
            User U = new User();
            Potence P = new Potence();

            // The same right "18" check as D1_8. Failure sends the visitor back to D2_1.
            if (U1_1 != LoginName)
            {
                if (P.IsNull(LoginName, "18") == true)
                {
                    W.Write("<script>alert('你没有权限！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D2_1");
                    return;
                }
            }

            string SQL, Table;
            // The record sits in the numbered table QuaroLin_U4_ plus the suffix from U.TableNo.
            string TableNo = U.TableNo(U1_1);
            Table = "QuaroLin_U4_" + TableNo;

            SQL = "select * from " + Table + " where U1_1='" + SqlText(U1_1) + "'";
            // Thirteen slots, filled by D.Read in the order of the column list U4_1 to U4_13.
            string[] APs ={ "", "", "", "", "", "", "","","","","","",""};
            D.Read(SQL, Table, "U4_1, U4_2, U4_3, U4_4, U4_5, U4_6, U4_7, U4_8, U4_9, U4_10, U4_11, U4_12, U4_13", ref APs);
            string U4_1 = APs[0].ToString();
            string U4_2 = APs[1].ToString();
            string U4_3 = APs[2].ToString();
            string U4_4 = APs[3].ToString();
            string U4_5 = APs[4].ToString();
            string U4_6 = APs[5].ToString();
            // U4_7 passes through S.ConvertToHTM10 and U4_10 is cut by S.Sub to 20 for display.
            string U4_7 = S.ConvertToHTM10(APs[6].ToString());
            string U4_8 = APs[7].ToString();
            string U4_9 = APs[8].ToString();
            string U4_10 = S.Sub(APs[9].ToString(), 20);
            string U4_11 = APs[10].ToString();
            string U4_12 = APs[11].ToString();
            string U4_13 = APs[12].ToString();

            //判断注册是否过期
            DateTime DT = System.DateTime.Now;
            // U4_13 holds an expiry date and becomes the days left. The int cast drops the
            // fraction toward zero and then 1 is added: 2.5 days ahead gives 3, 0.5 days past
            // gives 1, 3.2 days past gives -2.
            DateTime DT2 = System.Convert.ToDateTime(U4_13);
            int RegTimeInt = (int)(DT2 - DT).TotalDays + 1;
            U4_13 = RegTimeInt.ToString();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "9";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            SStr = SStr.Replace("{--LoginName--}", U1_1);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            SStr = SStr.Replace("{--U1_1--}", U1_1);
            SStr = SStr.Replace("{--U4_1--}", U4_1);
            SStr = SStr.Replace("{--U4_2--}", U4_2);
            SStr = SStr.Replace("{--U4_3--}", U4_3);
            SStr = SStr.Replace("{--U4_4--}", U4_4);
            SStr = SStr.Replace("{--U4_5--}", U4_5);
            // The URL form of U4_5 is the same text with every "_S" removed.
            SStr = SStr.Replace("{--U4_5Url--}", U4_5.Replace("_S",""));
            SStr = SStr.Replace("{--U4_6--}", U4_6);
            SStr = SStr.Replace("{--U4_7--}", U4_7);
            SStr = SStr.Replace("{--U4_8--}", U4_8);
            SStr = SStr.Replace("{--U4_9--}", U4_9);
            SStr = SStr.Replace("{--U4_10--}", U4_10);
            SStr = SStr.Replace("{--U4_11--}", U4_11);
            SStr = SStr.Replace("{--U4_12--}", U4_12);
            SStr = SStr.Replace("{--U4_13--}", U4_13);

            string VS_Str="";
            // The hide list U4_8 is searched for each option digit, and a match writes "checked"
            // into that option's marker.
            if (S.IsIn("1", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_1Hidden--}", VS_Str);
            VS_Str = "";
            if (S.IsIn("2", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_2Hidden--}", VS_Str);
            VS_Str = "";
            if (S.IsIn("3", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_3Hidden--}", VS_Str);
            VS_Str = "";
            if (S.IsIn("4", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_4Hidden--}", VS_Str);
            VS_Str = "";
            if (S.IsIn("6", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_6Hidden--}", VS_Str);
            VS_Str = "";
            if (S.IsIn("7", U4_8)) { VS_Str = "checked"; }
            SStr = SStr.Replace("{--U4_7Hidden--}", VS_Str);

            // U4_6 is split on commas for U4_6_0 to U4_6_4, with APs reused. The first six slots
            // are cleared so missing parts show empty, and parts beyond the fifth are not shown.
            string[] Key = U4_6.Split(',');
            int KeyInt = Key.Length;
            for (int i = 0; i < 6; i++) { APs[i] = ""; }
            for (int i = 0; i < KeyInt; i++) { APs[i] = Key[i]; }
            SStr = SStr.Replace("{--U4_6_0--}", APs[0].ToString());
            SStr = SStr.Replace("{--U4_6_1--}", APs[1].ToString());
            SStr = SStr.Replace("{--U4_6_2--}", APs[2].ToString());
            SStr = SStr.Replace("{--U4_6_3--}", APs[3].ToString());
            SStr = SStr.Replace("{--U4_6_4--}", APs[4].ToString());

            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        private void D2_2()
        {
            // Saves the basic-details form. It needs a signed-in user and right "18" for another
            // account, and it refuses while the registration period is still running.
            Web W = new Web();

            // Signing in is tested here by an empty LoginName, not by U.IsOnline.
            if (LoginName == "")
            {
                W.Write("<script>alert('请先登陆！')</script>");
                W.GoTo("TalvoRio.aspx?A=D1_5");
                return;
            }

            Str S = new Str();
            DB D = new DB();
            string SQL, Table;
            User U = new User();
            Potence P = new Potence();//权限设置

            string U1_1 = W.cfm("U1_1");

            if (U1_1 != LoginName)
            {
                if (P.IsNull(LoginName, "18") == true)
                {
                    W.Write("<script>alert('你没有权限！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D2_1");
                    return;
                }
            }
            // Table is fixed here from the target account. Both the expiry read and the final
            // update use it.
            string TableNo = U.TableNo(U1_1);
            Table = "QuaroLin_U4_" + TableNo;

            SQL = "select * from " + Table + " where U1_1='" + SqlText(U1_1) + "'";

            //判断注册是否过期
            DateTime DT = System.DateTime.Now;
            // The same day count as Info2. Because of truncation and the +1, editing opens only
            // once expiry is at least a full day past: 0.5 days past gives 1 and is blocked, 1.2
            // days past gives 0 and is allowed.
            string value = D.Read(SQL, Table, "U4_13");
            DateTime DT2 = System.Convert.ToDateTime(value);
            TimeSpan TimeSpanV = DT2 - DT;
            int RegTimeInt = (int)TimeSpanV.TotalDays + 1;

            if (RegTimeInt > 0)
            {
                W.Write("<script>alert('有效期内不允许修改资料！')</script>");
                W.GoTo("TalvoRio.aspx?A=D2_1");
                return;
            }
            string U4_8, U4_2_On, U4_3_On, U4_4_On, U4_6_On, U4_7_On;
            // The six hide checkboxes become the parts of the new U4_8 hide list.
            U4_8 = W.cfm("U4_1Hidden");
            U4_2_On = W.cfm("U4_2Hidden");
            U4_3_On = W.cfm("U4_3Hidden");
            U4_4_On = W.cfm("U4_4Hidden");
            U4_6_On = W.cfm("U4_6Hidden");
            U4_7_On = W.cfm("U4_7Hidden");
            // U1_1 is read again from the same form field, so it keeps the value checked above.
            U1_1 = W.cfm("U1_1");
            string U4_1 = W.cfm("U4_1");
            string U4_2 = W.cfm("U4_2");
            string U4_3 = W.cfm("U4_3");
            string U4_4 = W.cfm("U4_4");
            string U4_5 = W.cfm("U4_5");
            string U4_6 = W.cfm("U4_6");
            string U4_7 = W.cfm("U4_7");

            string U4_9 = W.cfm("U4_9");
            string U4_10 = W.cfm("U4_10");
            string U4_11 = W.cfm("U4_11");
            string U4_12 = W.cfm("U4_12");
            DateTime DT3 = System.DateTime.Now;
            // The new expiry is now plus the posted U4_13 days, parsed as Int16. A non-numeric
            // value throws before the update runs.
            DateTime DT4 = DT3.AddDays(System.Convert.ToInt16(W.cfm("U4_13")));
            string U4_13 = DT4.ToString();

            TableNo = U.TableNo(LoginName);

            // The checkbox values are joined with commas in the order of options 1, 2, 3, 4, 6 and
            // 7. Posted values 1, empty, 3, empty, empty and 7 give "1,,3,,,7", which Info and
            // Info2 later search with S.IsIn.
            string[] PID = { U4_8, ",", U4_2_On, ",", U4_3_On, ",", U4_4_On, ",", U4_6_On, ",", U4_7_On };
            string U4_6_A = string.Concat(PID);

            // Every text value goes through SqlText, and the WHERE clause names the target account
            // by U1_1.
            SQL = "update " + Table + " set U4_1='" + SqlText(U4_1) + "',U4_2='" + SqlText(U4_2) + "',U4_3='" + SqlText(U4_3) + "',U4_4='" + SqlText(U4_4) + "',U4_5='" + SqlText(U4_5) + "',U4_6='" + SqlText(U4_6) + "',U4_7='" + SqlText(U4_7) + "',U4_8='" + SqlText(U4_6_A) + "',U4_9='" + SqlText(U4_9) + "',U4_10='" + SqlText(U4_10) + "',U4_11='" + SqlText(U4_11) + "',U4_12='" + SqlText(U4_12) + "',U4_13='" + SqlText(U4_13) + "' where U1_1='" + SqlText(U1_1) + "'";
            D.Write(SQL, Table);

            W.Write("<script>alert('修改成功！')</script>");
            W.GoTo("TalvoRio.aspx?A=D2_1");
        }

        //------------
        public void D2_3()//取回密码
        {
            // Renders template 10, the password-recovery form, filling {--LoginName--} with the
            // current name, which may be empty.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();

            MB MB = new MB();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "10";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            SStr = SStr.Replace("{--LoginName--}", LoginName);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }
           
            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        private void D2_4()//取回密码动作
        {
            // Recovers a password from the U4_14 copy. Sel 1 mails it to the stored address;
            // otherwise the two stored answers must match and it is shown in template 11.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();

            MB MB = new MB();
            User U = new User();

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            // The head is written before validation, so every alert below follows it in the
            // response.
            W.Write(Begin(T));

            // The name is lower-cased and passed through S.CheckEName. An empty result stops with
            // an alert.
            string LN = S.CheckEName(W.cfm("U1_1").ToLower());

            string U4_9 = W.cfm("U4_9");
            string U4_10 = W.cfm("U4_10");
            string U4_9DB, U4_10DB, U4_2, U4_14, TableNo, SQL, Table, Pwd;
            string Sel = W.cfm("Sel");
            if (LN == "")
            {
                W.Write("<script>alert('请先填写完整资料！')</script>");
                W.GoTo("TalvoRio.aspx?A=D2_3");
                return;
            }

            // An empty table suffix is treated like missing data and sends the visitor back to
            // D2_3.
            TableNo = U.TableNo(LN);
            if (TableNo == "")
            {
                W.Write("<script>alert('请先填写完整资料！')</script>");
                W.GoTo("TalvoRio.aspx?A=D2_3");
                return;
            }

            // Four slots, filled in the order of the list U4_9, U4_10, U4_14, U4_2.
            string[] PID2 = { "", "", "", "" };
            Table = "QuaroLin_U4_" + TableNo;
            SQL = "select * from " + Table + " where U1_1='" + SqlText(LN) + "'";
            D.Read(SQL, Table, "U4_9,U4_10,U4_14,U4_2", ref PID2);
            U4_9DB = PID2[0].ToString();
            U4_10DB = PID2[1].ToString();
            U4_14 = PID2[2].ToString();
            U4_2 = PID2[3].ToString();
            // Reverses the S.ToNum transform from D2_0 with the same number 13.
            Pwd = S.ToNumUn(U4_14, 13);

            // Sel "1" takes the mail path, and each branch there returns. The answer check below
            // applies only to other Sel values.
            if (Sel == "1")
            {
                if (U4_2 == "")
                {
                    W.Write("<script>alert('此帐号没有邮箱，发送失败！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D2_3");
                    return;
                }

                // Init runs before To, Subject and Body are set. The bool from Send picks the
                // alert shown.
                Mail M = new Mail();
                M.Init();//初始化
                M.To = U4_2;//收件人
                M.Subject = "取回我的密码";//标题
                M.Body = "密码是" + Pwd;//内容
                if (M.Send() == true)
                {
                    W.Write("<script>alert('发送成功！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D2_3");
                    return;
                }else
                {
                    W.Write("<script>alert('发送失败！')</script>");
                    W.GoTo("TalvoRio.aspx?A=D2_3");
                    return;
                }
            }


           
            // Fails when both stored answers are empty or either posted answer differs. The single
            // | operator evaluates all three tests.
            if ((U4_9DB + U4_10DB == "") | (U4_9 != U4_9DB) | (U4_10 != U4_10DB))
            {
                W.Write("<script>alert('资料错误！')</script>");
                W.GoTo("TalvoRio.aspx?A=D2_3");
                return;
            }

            string NB = "11";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // The recovered password fills {--U4_14--} before the shared blocks are inserted.
            SStr = SStr.Replace("{--U4_14--}", Pwd);

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }
            
            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        public void D2_7()//点数兑换
        {
            // Renders the exchange form, template 15, for the signed-in user: rates, balances, the
            // daily cap, and the remaining amount or a disabled form.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();

            MB MB = new MB();
            User U = new User();
            Config C = new Config();

            //===判断是否有权限
            if (U.Online(LoginName, "")==false )
            {
                // A visitor who is not online gets no output at all.
                return;
            }

            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            string NB = "15";
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            int MaxMoney, MaxTwo;
            int TodayPointToGold, ThatDayGoldAfter;
            // Config 69 with default 10 is the multiplier applied to level plus credit.
            int TodayPoint = C.Read("69", 10);//1K=10RMB

            string Level = U.ReadCache(LoginName, "U3_11");
            string Credit = U.ReadCache(LoginName, "U3_13");
            int LevelInt = System.Convert.ToInt32(Level);
            int CreditInt = System.Convert.ToInt32(Credit);
            // The daily cap is (level + credit) × multiplier. Level 3, credit 2 and multiplier 10
            // give 50. The level and credit are parsed with Convert.ToInt32, so non-numeric cache
            // values throw.
            TodayPointToGold = (LevelInt + CreditInt) * TodayPoint;//===A今天买的黄金=（网站等级+等级信用）*兑换数
            ThatDayGoldAfter = TodayPointToGold;

            int DateDiffNums;
            DateTime TodayDate = System.DateTime.Now;
            // U3_17 holds the time of the last exchange, which D2_8 updates.
            DateTime ThatDate = System.Convert.ToDateTime(U.ReadCache(LoginName, "U3_17"));
            TimeSpan ThatDateTS = TodayDate - ThatDate;
            DateDiffNums = (int)ThatDateTS.TotalDays;

            string selected = "";

            // Fewer than one whole day since then (under 24 hours) sets the remaining amount to 0
            // and writes " disabled " into the form.
            if (DateDiffNums < 1)//---------一天内只允许兑换一次
            {
                ThatDayGoldAfter = 0;
                selected = " disabled ";
            }
            SStr = SStr.Replace("{--disabled--}", selected);

            // Config 36 and 31, each with default 100, are the same rates that D2_8 applies.
            MaxMoney = C.Read("36", 100);
            MaxTwo = C.Read("31", 100);

            SStr = SStr.Replace("{--RmbToGold--}", MaxMoney.ToString());
            SStr = SStr.Replace("{--GoldToPoint--}", MaxTwo.ToString());
            SStr = SStr.Replace("{--Level--}", Level);
            SStr = SStr.Replace("{--Credit--}", Credit);
            SStr = SStr.Replace("{--LoginName--}", LoginName);
            SStr = SStr.Replace("{--Point--}", U.ReadCache(LoginName, "U3_3"));
            SStr = SStr.Replace("{--Contribute--}", U.ReadCache(LoginName, "U3_5"));
            SStr = SStr.Replace("{--Max--}", TodayPointToGold.ToString());
            SStr = SStr.Replace("{--MaxNow--}", ThatDayGoldAfter.ToString());
            SStr = SStr.Replace("{--K--}", TodayPoint.ToString());
            SStr = SStr.Replace("{--DummyCash--}", U.ReadCache(LoginName, "U3_4"));
            SStr = SStr.Replace("{--Money--}", U.ReadCache(LoginName, "U3_14"));            

            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }

        //------------
        public void D2_8()//点数兑换动作
        {
            // Applies one exchange chosen by Sel, then redirects to D2_7. Invalid input, a missing
            // user or a used-up daily limit ends the request with no output.
            User U = new User();
            Web W = new Web();
            Config C = new Config();

            if (U.Online(LoginName, "")==false )
            {
                return;
            }

            // U.Flash runs before the balances below are read from the cache.
            U.Flash(LoginName);

            string Option;//选择方式
            string MoneyStr;//兑换数量
            int MoneyInt=0;

            // W.cf is used here, not the W.cfm used by the other forms.
            Option = W.cf("Sel");
            MoneyStr = W.cf("Money");
            if (Option == "")
            {
                return;
            }
            // A non-numeric or overflowing amount leaves MoneyInt at 0, which the next check
            // rejects.
            try { MoneyInt = System.Convert.ToInt32(MoneyStr); }
            catch (Exception) { }
            if (MoneyInt < 1)
            {
                return;
            }

            string Table;
            int MaxMoney, MaxTwo, MaxPoint;
            int PointInt, GoldInt, MoneyNew;
            Table = "QuaroLin_U3";

            MaxMoney = C.Read("36", 100);//1RMB=100Gold
            MaxTwo = C.Read("31", 100);//1Gold=100Point
            // Rates below 1 stop the request. This also keeps case 2 from dividing by zero.
            if (MaxMoney < 1 || MaxTwo < 1)
            {
                return;
            }

            int ShouldKGold;

            // Points, virtual coins and deposit are read once, and each case writes back only the
            // balances it changes.
            PointInt = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_3"));
            GoldInt = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_4"));
            MoneyNew = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_14"));

            switch (Option)
            {
                case "1":     //贡献值兑换点数
                    DateTime T, LastBuy;              
                    T = System.DateTime.Now;
                    LastBuy = System.Convert.ToDateTime(U.ReadCache(LoginName, "U3_17"));

                    int DateDiffNums;
                    // Whole days since the last contribution exchange. Under one day ends the
                    // request without a redirect.
                    DateDiffNums = (int)(T - LastBuy).TotalDays;//相隔多少天          
                    if (DateDiffNums < 1)//一天只能兑换一次
                    {
                        return;
                    }
                    int ContributeInt = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_5"));//贡献值
                    int LevelInt = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_11"));//网站等级
                    int CreditInt = System.Convert.ToInt32(U.ReadCache(LoginName, "U3_13"));//等级信用
                    MaxPoint = C.Read("69", 10);//1K=10RMB
                    ShouldKGold = (LevelInt + CreditInt) * MaxPoint;

                    // The amount is clipped to the daily cap, then to the contribution held. A
                    // request of 80 with cap 50 and contribution 30 gives 30.
                    if (MoneyInt > ShouldKGold)
                    {
                        MoneyInt = ShouldKGold;
                    }
                    if (MoneyInt > ContributeInt)
                    {
                        MoneyInt = ContributeInt;
                    }
                    if (MoneyInt < 1)
                    {
                        return;
                    }
                    // Contribution moves one-for-one into points.
                    ContributeInt = ContributeInt - MoneyInt;//削减贡献值
                    PointInt = PointInt + MoneyInt;//增加点数
                    // The timestamp is written first, so later exchanges that day are refused by
                    // the check above.
                    U.Update(LoginName, "U3_17", T.ToString(), Table);//更新U3_17字段
                    U.Update(LoginName, "U3_5", ContributeInt, Table);
                    U.Update(LoginName, "U3_3", PointInt, Table);
                    break;
                case "2"://点数兑换为虚拟币
                    // Case 2 clips the amount to points held and needs at least MaxTwo. Only whole
                    // coins are bought and the rest stays: with MaxTwo 100, points 300 and a
                    // request of 250, that is 2 coins, rest 50, points 300 - 250 + 50 = 100.
                    if (PointInt < MoneyInt) { MoneyInt = PointInt; }
                    if (MoneyInt < MaxTwo) { return; }
                    ShouldKGold = MoneyInt / MaxTwo;
                    int Rest = MoneyInt - MaxTwo * ShouldKGold;
                    PointInt = (PointInt - MoneyInt) + Rest;
                    GoldInt = GoldInt + ShouldKGold;//增加虚拟币(加上兑换的虚拟币)
                    U.Update(LoginName, "U3_3", PointInt, Table);
                    U.Update(LoginName, "U3_4", GoldInt, Table);
                    break;
                case "3"://虚拟币兑换为点数
                    if (GoldInt < MoneyInt) { MoneyInt = GoldInt; }
                    if (MoneyInt < 1) { return; }
                    // Case 3 clips to coins held, and each coin gives MaxTwo points: 3 coins at
                    // 100 gives 300 points.
                    ShouldKGold = MoneyInt * MaxTwo;
                    PointInt = PointInt + ShouldKGold;
                    GoldInt = GoldInt - MoneyInt;
                    U.Update(LoginName, "U3_3", PointInt, Table);
                    U.Update(LoginName, "U3_4", GoldInt, Table);
                    break;
                case "4"://存款兑换为虚拟币
                    if (MoneyNew < MoneyInt) { MoneyInt = MoneyNew; }
                    if (MoneyInt < 1) { return; }
                    // Case 4 clips to the deposit, and each unit gives MaxMoney coins: 2 units at
                    // 100 gives 200.
                    ShouldKGold = MaxMoney * MoneyInt;
                    GoldInt = GoldInt + ShouldKGold;
                    MoneyNew = MoneyNew - MoneyInt;
                    U.Update(LoginName, "U3_4", GoldInt, Table);
                    U.Update(LoginName, "U3_14", MoneyNew, Table);
                    break;
            }

            // An unknown Sel value matches no case, changes nothing and still redirects. The early
            // returns inside cases skip this redirect.
            W.GoTo("TalvoRio.aspx?A=D2_7");//-----跳转
        }

        //------------
        public void LoginOut()
        {
            // U.LoginOut ends the sign-in, then U.Del_Online removes LoginName from the online
            // list. LoginName still holds the value set in Page_Load.
            User U = new User();
            U.LoginOut();
            U.Del_Online(LoginName);//用户退出将其从在线用户表中删除
            Web W = new Web();
            W.GoTo("TalvoRio.aspx");
        }

        //------------
        void LookUser()
        {
            Web W = new Web();
            // The account comes from W.ckm("LoginName"). An empty value makes Info show the
            // viewer's own record.
            string U1_1 = W.ckm("LoginName");
            Info(U1_1);
        }

        //------------
        private string Url(string NB, string A)
        {
            // Only NB "0" maps to TalvoRio.aspx?A= plus A. Any other NB, including empty, gives an
            // empty string.
            string Str = "";

            switch (NB)
            {
                case "0":
                    Str = "TalvoRio.aspx?A=" + A;
                    break;
            }

            return Str;
        }

        //------------
        public void Online()
        {
            // Renders the online-members list, template 6. The template is split at {--List--} and
            // the middle part is repeated once for each online name, with its fields filled.
            Web W = new Web();
            Str S = new Str();
            DB D = new DB();
            MB MB = new MB();
            Potence P = new Potence();
            Config C = new Config();
            User U = new User();

            // This local Guest hides the page field. It selects the list read by U.Online_User and
            // Online_Read, and a non-empty value skips the nickname lookup.
            string Guest = W.ckm("Guest");//访客保护帐号

            StringBuilder SB = new StringBuilder();

            string Strs,StrEnd;
            string T = "", T2 = "";
            MB.Read(mbType.Share, "0", lan_Type, Style, ref T, ref T2);
            W.Write(Begin(T));

            //----开始读取“在线会员列表”模板-------
            string NB = "6";
            // Its tag list drives both the header replacements and the per-row replacements below.
            string SStr = "";
            string SStr2 = ""; 
            MB.Read(mbType.User, NB, lan_Type, Style, ref SStr, ref SStr2);

            // When P.IsNull for right "0" is false, each row shows its real From value; otherwise
            // it shows the fixed text "# [ Hidden ]".
            bool Putsv = P.IsNull(LoginName, "0");

            string[] SL = SStr2.Split(',');
            int SLL = SL.Length; 
            
            // Config 56 fills {--NewUser--} and 64 fills {--NewUserRegTime--}, while {--MaxUser--}
            // reads 55 directly.
            string MaxUser=C.Read("56");
            string NewUser=C.Read("64");
            for (int I = 0; I < SLL; I++)//替换标签
            {
                switch (SL[I].ToString())
                {
                    case "MaxUser":
                        SStr = SStr.Replace("{--MaxUser--}", C.Read("55"));
                        break;
                    case "NewUser":
                        SStr = SStr.Replace("{--NewUser--}", MaxUser);
                        break;
                    case "NewUserRegTime":
                        SStr = SStr.Replace("{--NewUserRegTime--}", NewUser);
                        break;
                }
            }

            // Splitting on the marker gives head, row template and tail. "A{--List--}B{--List--}C"
            // becomes [A, B, C].
            Regex rx = new Regex("{--List--}");
            string[] SStr_List = rx.Split(SStr);

            if (SStr_List.Length > 2)//判断用户表存不存在{--List--}标签，不存在就不读取数据库
            {
                // The builder is emptied before use and again after SStr is taken from it.
                SB.Length = 0;
                SB.Append(SStr_List[0]);//前几行模板
                StrEnd = SStr_List[1].ToString();//中间部分重复的模板
                //*******
                string[] Online = U.Online_User(Guest).Split(',');
                // Online names come as one comma-separated string, and empty entries are skipped
                // below.
                int OnlineL=Online.Length;
                //*******
                for (int L = 0; L < OnlineL; L++)//循环，次数为总数
                {
                    // Each row uses its own set of lookups for that name from the cache and the
                    // online list.
                    string UserName = Online[L].ToString();
                    if (UserName != "")
                    {
                        string CName = UserName;
                        if (Guest == "") { CName = U.ReadCache(UserName, "U2_2"); }//找用户昵称
                        string LastTime = U.ReadCache(UserName, "U3_20");
                        string OnlineBegin = U.Online_Read(UserName, Guest, "BeginTime");
                        string SID = U.Online_Read(UserName, Guest, "SID");
                        string ToUrl = U.Online_Read(UserName, Guest, "ToUrl");
                        string WhereNB = U.Online_Read(UserName, Guest, "WhereNB");
                        string WhereUrl = U.Online_Read(UserName, Guest, "WhereUrl");
                        string From = "# [ Hidden ]";
                        if (Putsv == false) { From = U.Online_Read(UserName, Guest, "From"); }

                        // Each row starts from a fresh copy of the row template, so values from
                        // one row never carry into the next.
                        Strs = StrEnd;

                        for (int i = 0; i < SLL; i++)//替换标
                        {
                            switch (SL[i].ToString())
                            {
                                case "LoginName":
                                    Strs = Strs.Replace("{--LoginName--}", UserName);
                                    break;
                                case "CName":
                                    Strs = Strs.Replace("{--CName--}", CName);
                                    break;
                                case "LastTime":
                                    Strs = Strs.Replace("{--LastTime--}", LastTime);
                                    break;
                                case "BeginTime":
                                    Strs = Strs.Replace("{--BeginTime--}", OnlineBegin);
                                    break;
                                case "From":
                                    Strs = Strs.Replace("{--From--}", From);
                                    break;
                                case "ToUrl":
                                    Strs = Strs.Replace("{--ToUrl--}", ToUrl);
                                    break;
                                case "WhereNB":
                                    Strs = Strs.Replace("{--WhereNB--}", WhereNB);
                                    break;
                                case "WhereUrl":
                                    // WhereUrl passes through Url with WhereNB, so only NB "0"
                                    // entries get a link.
                                    Strs = Strs.Replace("{--WhereUrl--}", Url(WhereNB, WhereUrl));
                                    break;
                                case "SID":
                                    Strs = Strs.Replace("{--SID--}", SID);
                                    break;
                            }
                        }
                        SB.Append(Strs);
                    }
                }
                // Only parts 0 to 2 are used, so text after a third marker is dropped.
                SB.Append(SStr_List[2]);//最后几行模板
                SStr = SB.ToString();
                SB.Length = 0;
            }

            // The shared blocks are inserted after the list is built, so placeholders in rows are
            // not affected by them.
            if (S.IsIn("Share_All", SStr2))
            {
                string SStr_A = "", SStr_A2 = "";
                MB.Read(mbType.Share, "1", lan_Type, Style, ref SStr_A, ref SStr_A2);
                SStr = SStr.Replace("{--Share_All--}", SStr_A);
            }

            if (S.IsIn("Share", SStr2))
            {
                string SStr_B = "", SStr_B2 = "";
                MB.Read(mbType.User, "0", lan_Type, Style, ref SStr_B, ref SStr_B2);
                SStr = SStr.Replace("{--Share--}", SStr_B);
            }

            SStr = SStr.Replace("{--CssUrl--}", CssUrl);
            W.Write(SStr);
            W.Write(W.End(BeginTime));
        }
    }
}
