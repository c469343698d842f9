/*
 * Renders a forum thread page and lets a logged-in user give part of one of their stats to the
 * author of a reply. D3_1 validates the thread ids and raises the hit count. It then runs a chain
 * of per-board access rules that send the visitor back to SyvaZa.aspx, loads a page template and
 * fills it by splitting on paired markers, keeping or dropping the text between them. Last, it
 * lists one page of replies through Read_MDB or Read_SQL, chosen by the table's server type.
 * SpendResource reads the giver's and the author's values with User.ReadCache, checks the giver
 * has enough, moves the amount, appends the giver's name to the reply's B2_5 record and redirects
 * back to D3_1. Both methods depend on the page's LoginName, and both build table names from the
 * numeric B1_TB suffix.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.Security;
using System.Xml.XPath;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvviTor;
using System.Text;
using System.Text.RegularExpressions;

namespace SyvaZa
{
	public partial class SyvaZa : Page
	{
    /// <summary>
    /// Builds the thread page in one pass. The hit counter is raised before any access rule runs,
    /// and the shared header is written before the posting-restriction check, so a stop at that
    /// check still leaves the header on the page.
    /// </summary>
    private void D3_1()                 //帖子查看
    {
      //获取相应参数
      Web belrinia_Web = new Web();
      // B1_TB selects the QuaroLin_B1_/QuaroLin_B2_ table pair, and both ids are concatenated
      // directly into SQL text, so the IsNum test below is what keeps them to numbers.
      string B1_ID = belrinia_Web.ckm("B1_ID");
      string B1_TB = belrinia_Web.ckm("B1_TB");
      if (B1_ID == "" || B1_TB == "")
      { belrinia_Web.GoTo("SyvaZa.aspx"); }
      Str belrinia_Str = new Str();
      if (belrinia_Str.IsNum(B1_ID) != true || belrinia_Str.IsNum(B1_TB) != true)
      { belrinia_Web.GoTo("SyvaZa.aspx"); return; }

      //调用模型
      DB belrinia_DB = new DB();
      NB belrinia_NB = new NB();
      MB belrinia_MB = new MB();
      User belrinia_User = new User();
      Potence belrinia_Potence = new Potence();
      Config belrinia_Config = new Config();

      string SQL, TableName;

      StringBuilder sb_All = new StringBuilder();
      StringBuilder sb_Temp = new StringBuilder();
      string NB1_ID, NB1_1, NB1_2, Subject, Hit, SID, ParentID, Parent_NB1_1, Parent_NB1_2;
      string Soft_Link = "";
      string List_Item;
      string cB2_ID = "";
      // Read fills these slots by the position of the column list; starting them at "" lets a
      // missing row show up as NB1_ID == "" instead of making ToString throw on null.
      string[] cB1 = new string[4];

      for (int i = 0; i < 4; i++) { cB1[i] = ""; }

      //更新主题帖点击
      TableName = "QuaroLin_B1_" + B1_TB;
      // The update runs before the row is read back, so the Hit value shown on the page already
      // includes this view.
      SQL = "update " + TableName + " set B1_3=B1_3+1 where B1_ID=" + B1_ID;
      belrinia_DB.Write(SQL, TableName);

      //读取主题帖相应信息(NB1_ID,B1_3,B1_14)
      SQL = "select NB1_ID,B1_3,B1_14 from " + TableName + " where B1_ID=" + B1_ID;
      // The column list fixes the slot order: cB1[0] is the board id, cB1[1] the hit count, cB1[2]
      // the subject text (B1_14).
      belrinia_DB.Read(SQL, TableName, "NB1_ID,B1_3,B1_14", ref cB1);
      NB1_ID = cB1[0].ToString(); ;
      Hit = cB1[1].ToString();
      Subject = cB1[2].ToString();

      //判断帖子是否存在
      if (NB1_ID == "")
      { belrinia_Web.GoTo("SyvaZa.aspx"); }

      //相应NB表信息
      NB1_1 = belrinia_NB.Read(NB1_ID, "NB1_1");

      //验证用户身份
      bool IsNull = belrinia_Potence.IsNull(LoginName, "68");          //非会员
      // These three flags combine into the test "IsNull && !IsBZ && !IsAD", which most rules below
      // reuse, so a board's moderators and admins pass those rules while other visitors are
      // checked.
      bool IsBZ = belrinia_Potence.IsBZ(LoginName, NB1_ID);            //版主
      bool IsAD = belrinia_Potence.IsAD(LoginName, NB1_ID);            //管理员

      //如果为黑名单不能浏览所有版块
      string vBlackList = belrinia_Config.Read("76");
      // The site-wide list under config key "76" is matched against LoginName before any board
      // setting is read, so it applies in every board.
      if (belrinia_Str.IsIn(LoginName, vBlackList))
      {
        belrinia_Web.Write("<script>alert('你被列入论坛黑名单中！不能进入任何版块！')</script>");
        belrinia_Web.GoTo("SyvaZa.aspx");
      }

      #region  验证是否符合当前版块权限

      //黑名单验证
      string vType = "10";
      // Each board rule follows one pattern: Read2(NB1_ID, type, column), where NB2_4 == "Y" turns
      // the rule on and NB2_3/NB2_5 hold its parameters. Type "10" keeps a name list in NB2_5 that
      // applies to everyone, moderators included.
      string vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      string vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      if (vNB2_4 == "Y" && belrinia_Str.IsIn(LoginName, vNB2_5))
      {
        belrinia_Web.Write("<script>alert('你被这个版块列入黑名单中！不能进入这个版块！')</script>");
        belrinia_Web.GoTo("SyvaZa.aspx");
      }

      //帖IP段验证
      vType = "13";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      // Type "13" passes the visitor's address and the NB2_5 ranges to InIP. Like the type "10"
      // list, it is not lifted for moderators or admins.
      if (vNB2_4 == "Y" && belrinia_Str.InIP(belrinia_Web.IP(), vNB2_5))
      {
        belrinia_Web.Write("<script>alert('你所在的IP地址被这个版块封锁！你不能进入这个版块！')</script>");
        belrinia_Web.GoTo("SyvaZa.aspx");
      }


      //访问开放验证
      vType = "19";
      string vNB2_3 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      // Closed-hours rule: the current hour as text (for example "22") must be found by IsIn in
      // NB2_3, names listed in NB2_5 are exempt, and only plain visitors are turned away.
      if (vNB2_4 == "Y" && belrinia_Str.IsIn(DateTime.Now.Hour.ToString(), vNB2_3) && belrinia_Str.IsIn(LoginName, vNB2_5) == false)
      {
        if (IsNull == true && IsBZ == false && IsAD == false)
        {
          belrinia_Web.Write("<script>alert('在时间" + vNB2_3 + "区间，版块自动关闭！！')</script>");
          belrinia_Web.GoTo("SyvaZa.aspx");
        }
      }


      //部落限制浏览
      string vNB2_4_37 = "";
      string vNB2_5_37 = "";
      vType = "15";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      // Type "15" keeps two member lists, NB2_3 and NB2_5; a plain visitor must appear in at least
      // one of them to enter.
      if (vNB2_4 == "Y")
      {
        vNB2_4_37 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
        vNB2_5_37 = vNB2_5;

        if ((IsNull == true && IsBZ == false && IsAD == false) && (belrinia_Str.IsIn(LoginName, vNB2_4_37) == false) && (belrinia_Str.IsIn(LoginName, vNB2_5_37) == false))
        {
          belrinia_Web.Write("<script>alert('你没有加入这个部落群组！不能进入这个版块！')</script>");
          belrinia_Web.GoTo("SyvaZa.aspx");
        }
      }

      //访问限制
      vType = "27";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_3 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
      // Type "27" picks a level from NB2_3. "1" admits BZ or AD of type "1", "2" admits only AD of
      // type "1", and "3" turns away every IsNull visitor. Any other value leaves the board open.
      // These use IsTypeBZ/IsTypeAD rather than the per-board flags.
      if (vNB2_4 == "Y")
      {
        if (vNB2_3 == "1")
        {
          if (IsNull == true && belrinia_Potence.IsTypeBZ(LoginName, "1") == false && belrinia_Potence.IsTypeAD(LoginName, "1") == false)
          {
            belrinia_Web.Write("<script>alert('你没有权限进入这个版块！')</script>");
            belrinia_Web.GoTo("SyvaZa.aspx");
          }
        }
        else if (vNB2_3 == "2")
        {
          if (IsNull == true && belrinia_Potence.IsTypeAD(LoginName, "1") == false)
          {
            belrinia_Web.Write("<script>alert('你没有权限进入这个版块！')</script>");
            belrinia_Web.GoTo("SyvaZa.aspx");
          }
        }
        else if (vNB2_3 == "3")
        {
          if (IsNull == true)
          {
            belrinia_Web.Write("<script>alert('你没有权限进入这个版块！')</script>");
            belrinia_Web.GoTo("SyvaZa.aspx");
          }
        }
      }
      #endregion


      //相关版块字符串
      sb_All.Append(NB1_ID).Append(",").Append(belrinia_NB.SubID_All(NB1_ID));
      // TrimEnd removes trailing commas left by the join; for example, if SubID_All returns "",
      // the text "5," becomes "5".
      string NB_List = sb_All.ToString().TrimEnd(new char[] { ',' });

      //获取相应信息
      SID = belrinia_NB.SID(NB1_ID);                       //根版块ID
      NB1_2 = belrinia_NB.Read(NB1_ID, "NB1_2");           //NB1_2标识
      ParentID = belrinia_NB.ParentID(NB1_ID);             //父id  
      Parent_NB1_1 = belrinia_NB.Read(ParentID, "NB1_1");  //父论坛名称  
      Parent_NB1_2 = belrinia_NB.Read(ParentID, "NB1_2");  //父类别 

      //如果有外部链接作为入口地(因为外部链接入口地示只是控制入口简单判断可以直接放在这)
      vType = "6";
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");       //跳转入口地址
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");       //状态
      // A redirect target counts only while type "6" is switched on; when it is set, Redirect and
      // WriteEnd run before any page output is written.
      if (vNB2_4 != "Y") { vNB2_5 = ""; }
      if (vNB2_5 != "")
      {
        belrinia_Web.Redirect(vNB2_5);
        belrinia_Web.WriteEnd();
      }

      //网页公共头部分
      string cHtml1 = "", cHtml2 = "";
      // The shared template "0" is read and written through Begin before the body template is
      // chosen.
      belrinia_MB.Read(mbType.Share, "0", lan_Type, Style, ref cHtml1, ref cHtml2);
      belrinia_Web.Write(Begin(cHtml1));

      //如果为禁言状态
      if (IsNull == true && IsBZ == false && IsAD == false && (belrinia_Str.IsIn(LoginName, belrinia_Config.Read("81"))) == false)
      {
        // Posting restriction for plain visitors not listed under config key "81": if type "11" is
        // on and the name is not in its NB2_5, the type "8" values go to belrinia_BBS.CK. Any CK
        // other than "Y" writes CK_Exp with a back link, and WriteEnd stops the page after the
        // header.
        vType = "11";
        vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
        vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
        if (vNB2_4 == "Y" && belrinia_Str.IsIn(LoginName, vNB2_5) == false)
        {
          //条件
          vType = "8";
          vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
          vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
          vNB2_3 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
          string CK = "";
          string CK_Exp = "";
          BBS belrinia_BBS = new BBS();
          belrinia_BBS.CK(LoginName, "", vNB2_3, vNB2_4, vNB2_5, ref CK, ref CK_Exp);
          if (CK != "Y")
          {
            belrinia_Web.Write(CK_Exp);
            belrinia_Web.Write("<center><a href=SyvaZa.aspx style=font-size:16;color:#f00>[ 返回 ]</a></center>");
            belrinia_Web.WriteEnd();
          }
        }
      }

      //网页主体部份 
      string pType = "9";                              //netBBS标识
      // CZ codes, as applied further down: "1" drops the post button, "2" drops the reply and
      // fast-reply blocks, "3" drops all three, and "" keeps everything.
      string HTML_Body = "";                           //主体内容
      string HTML_Body_Gd = "";
      //主题贴操作权限定义  
      string CZ = "";                                  //操作权限(1发帖<2回帖<3全部关闭)

      //Test 跳访
      vType = "20";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_3 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
      // Type "20" switches the template to "10" and, for plain visitors not named in NB2_3, sets
      // CZ to "1"; type "4" below can still overwrite CZ.
      if (vNB2_4 == "Y")
      {
        pType = "10";
        if (belrinia_Str.IsIn(LoginName, vNB2_3) == false)
        { if (IsNull == true && IsBZ == false && IsAD == false) { CZ = "1"; } }
      }

      //主题贴页头引用模板
      belrinia_MB.Read(mbType.BBS, pType, lan_Type, Style, ref HTML_Body, ref HTML_Body_Gd);
      // Type "17" replaces the template with the board's own NB2_5 markup and takes its marker
      // list from Diy_4(pType), so pType must already be final at this point.
      vType = "17";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      if (vNB2_4 == "Y")
      {
        HTML_Body = vNB2_5;
        HTML_Body_Gd = belrinia_MB.Diy_4(pType);
      }
      string Link_List = ("SyvaZa.aspx?A=D2_3");
      HTML_Body = Code2_5_List(belrinia_NB, HTML_Body, HTML_Body_Gd, Link_List, CssUrl, SID, NB1_ID,
                               NB1_1, NB1_2, ParentID, Parent_NB1_1, Parent_NB1_2);

      // These ids are filled in before any block is split out, so text cut from the body later
      // (including the per-row List_Item template) already carries them.
      HTML_Body = HTML_Body.Replace("{--B1_TB--}", B1_TB);
      HTML_Body = HTML_Body.Replace("{--B1_ID--}", B1_ID);
      HTML_Body = HTML_Body.Replace("{--NB1_ID--}", NB1_ID);

      //分享节点处理
      if (belrinia_Str.IsIn("Share_All", HTML_Body_Gd))
      {
        // Share inserts are loaded only when HTML_Body_Gd names them, so templates without those
        // markers need no extra Read.
        string HTML_Body_List_Share = "";
        string HTML_Body_Gd_List_Share = "";
        belrinia_MB.Read(mbType.Share, "1", lan_Type, Style, ref HTML_Body_List_Share, ref HTML_Body_Gd_List_Share);
        HTML_Body = HTML_Body.Replace("{--Share_All--}", HTML_Body_List_Share);
      }

      if (belrinia_Str.IsIn("Share", HTML_Body_Gd))
      {
        string HTML_Body_Single_Share = "";
        string HTML_Body_Gd_Single_Share = "";
        belrinia_MB.Read(mbType.BBS, "0", lan_Type, Style, ref HTML_Body_Single_Share, ref HTML_Body_Gd_Single_Share);
        HTML_Body = HTML_Body.Replace("{--Share--}", HTML_Body_Single_Share);
      }


      //css分割
      HTML_Body = HTML_Body.Replace("{--CssUrl--}", CssUrl);


      //根父版块
      Regex pXRegex;
      // Paired-marker pattern used below: Split on the marker, and if there are at least three
      // pieces, piece [1] is the enclosed text. For example, "a{--IsRoot--}b{--IsRoot--}c" gives
      // ["a","b","c"], and b is kept only when this board is not its root SID. With fewer than two
      // markers nothing changes, and pieces beyond [2] are dropped.
      pXRegex = new Regex(@"{--IsRoot--}");
      string[] cRoot = pXRegex.Split(HTML_Body);
      if (cRoot.Length > 2)
      {
        sb_Temp.Length = 0;
        sb_Temp.Append(cRoot[0]);
        if (NB1_ID != SID)
        { sb_Temp.Append(cRoot[1]); }
        sb_Temp.Append(cRoot[2]);
        HTML_Body = sb_Temp.ToString();
      }     

      //分页
      string cPageNumHTML = "";
      pXRegex = new Regex(@"{--VotePage--}");
      string[] cVA = pXRegex.Split(HTML_Body);
      // Each paging block is taken out of the body and kept in its own string for the row
      // renderer, with a placeholder such as {--VoteHTML--} left in its place; Act, Ag and Code
      // follow the same steps.
      if (cVA.Length > 2)
      {
        cPageNumHTML = cVA[1].ToString();
        HTML_Body = cVA[0] + "{--VoteHTML--}" + cVA[2];
      }

      string cPageActNumHTML = "";
      pXRegex = new Regex(@"{--ActPage--}");
      cVA = pXRegex.Split(HTML_Body);
      if (cVA.Length > 2)
      {
        cPageActNumHTML = cVA[1].ToString();
        HTML_Body = cVA[0] + "{--ActHTML--}" + cVA[2];
      }

      string cPageAgNumHTML = "";
      pXRegex = new Regex(@"{--AgPage--}");
      cVA = pXRegex.Split(HTML_Body);
      if (cVA.Length > 2)
      {
        cPageAgNumHTML = cVA[1].ToString();
        HTML_Body = cVA[0] + "{--AgHTML--}" + cVA[2];
      }


      //代码功能   
      string cPageCD = "";
      pXRegex = new Regex(@"{--CodePage--}");
      cVA = pXRegex.Split(HTML_Body);
      if (cVA.Length > 2)
      {
        cPageCD = cVA[1].ToString();
        HTML_Body = cVA[0] + "{--CodeHTML--}" + cVA[2];
      }


      //操作 
      vType = "4";
      vNB2_3 = belrinia_NB.Read2(NB1_ID, vType, "NB2_3");
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      // Type "4" overwrites CZ with its NB2_3 code for plain visitors, replacing any "1" set by
      // the type "20" rule.
      if (vNB2_4 == "Y")
      {
        if (IsNull == true && IsBZ == false && IsAD == false)
        { CZ = vNB2_3; }
      }


      //软件连接
      vType = "28";
      vNB2_4 = belrinia_NB.Read2(NB1_ID, vType, "NB2_4");
      vNB2_5 = belrinia_NB.Read2(NB1_ID, vType, "NB2_5");
      // Soft_Link is set only while type "28" is on and is used only by the row renderer.
      if (vNB2_4 == "Y") { Soft_Link = vNB2_5; }
      pXRegex = new Regex(@"{--PostBT--}");
      string[] cTZ = pXRegex.Split(HTML_Body);
      if (cTZ.Length > 2)
      {
        // The post button is dropped for CZ "1" or "3", the reply button for "2" or "3", and any
        // other CZ keeps the enclosed text.
        if (CZ == "1" || CZ == "3")
        { HTML_Body = cTZ[0] + cTZ[2]; }
        else
        { HTML_Body = cTZ[0] + cTZ[1] + cTZ[2]; }
      }

      pXRegex = new Regex(@"{--ReplayBT--}");
      string[] cHF = pXRegex.Split(HTML_Body);
      if (cHF.Length > 2)
      {
        if (CZ == "2" || CZ == "3")
        { HTML_Body = cHF[0] + cHF[2]; }
        else
        { HTML_Body = cHF[0] + cHF[1] + cHF[2]; }
      }

      //快速回复        
      pXRegex = new Regex(@"{--SendFast--}");
      string[] cFastReplay = pXRegex.Split(HTML_Body);
      if (cFastReplay.Length > 2)
      {
        sb_Temp.Length = 0;
        sb_Temp.Append(cFastReplay[0]);
        // The fast-reply block is kept only for a user reported online whose CZ does not block
        // replies.
        if (belrinia_User.Online(LoginName, "") == true && CZ != "2" && CZ != "3")
        { sb_Temp.Append(cFastReplay[1]); }
        sb_Temp.Append(cFastReplay[2]);
        HTML_Body = sb_Temp.ToString();
      }


      //列表
      pXRegex = new Regex(@"{--List--}");
      string[] cGrid = pXRegex.Split(HTML_Body);
      if (cGrid.Length > 2)
      {
        string sSID;
        if (NB1_1 != "")
        {
          sSID = NB1_ID + "," + belrinia_NB.SubID_All(NB1_ID);
          sSID = sSID.TrimEnd(new char[] { ',' });
        }
        else
        {
          sSID = NB1_ID + "," + belrinia_NB.SubID_All(NB1_ID);
          sSID = sSID.TrimEnd(new char[] { ',' });
        }

        sb_Temp.Length = 0;
        sb_Temp.Append(cGrid[0]);
        // cGrid[1] is the per-row template; rendered rows are placed between cGrid[0] and
        // cGrid[2].
        List_Item = cGrid[1].ToString();
        //分页
        PageBelrinia pp = new PageBelrinia();
		TableName = "QuaroLin_B2_" + B1_TB;
		// Every reply of the thread is counted for the pager, matching the row query below.
		SQL = "select count(*) as c from " + TableName + "  where B1_ID=" + B1_ID;
        // The reply count sets MaxDr, which PageBelrinia uses with PageNum and the requested page
        // to work out BeginDr, EndDr and TopNum.
        int cNumDr= belrinia_DB.Max(SQL, TableName);
        pp.MaxDr = cNumDr;
        pp.Url = "D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB;
        pp.PageNum = belrinia_Config.Read("30", 30);
        int cNextPage = 1; string cTemp;
        cTemp = belrinia_Web.ck("NextPage");
        // Text that is not a number, or is outside the Int16 range (above 32767), makes
        // Convert.ToInt16 throw, and the catch leaves the default of 1.
        try { cNextPage = Convert.ToInt16(cTemp); }
        catch { }
        int cNextPageInput = 1;
        cTemp = belrinia_Web.ck("NextPageInput");
        try { cNextPageInput = Convert.ToInt16(cTemp); }
        catch { }
        string cNextPageInputYN = belrinia_Web.ck("NextPageInputYN");
        pp.NextPage = cNextPage;
        pp.NextPageInput = cNextPageInput;
        pp.NextPageInputYN = cNextPageInputYN;
        pp.Init();

        //SQL Sever 2000
        string SQL_Order;

        // The three nested TOP queries select a page without OFFSET. If EndDr is 60 and TopNum 30,
        // rows 1–60 are taken by B2_ID, the last 30 are kept in reverse as 60 down to 31, then
        // reordered as 31–60.
        SQL = "select top " + pp.EndDr + " * from " + TableName + " where B1_ID=" + B1_ID + " order by B2_ID  ";
        SQL_Order = "select top " + pp.TopNum + " * from (" + SQL + ") a order by B2_ID DESC ";
        SQL = "select top " + pp.TopNum + " * from (" + SQL_Order + ") b order by B2_ID";
		//Api方式  
        string mPrimaryKey = "";
		dbType ServerType = default(dbType);
		Road p_Road=new Road();
		 // Road.Read supplies the table's server type and primary key; the switch handles only
		 // Access and MSSQL, and any other type appends no rows.
		 p_Road.Read(TableName, ref ServerType, ref mPrimaryKey );

		switch (ServerType)
		  {
		case dbType.Access:
			// The renderer may set cB2_ID by ref; the fallback below covers the case where it
			// stays empty.
			sb_Temp.Append(Read_MDB(IsNull, IsBZ, IsAD, Soft_Link, cPageNumHTML, cPageActNumHTML, cPageAgNumHTML, cPageCD, List_Item, HTML_Body_Gd, ref cB2_ID, SQL, pp.BeginDr, pp.EndDr, mPrimaryKey));
			break;
		case dbType.MSSQL:
			sb_Temp.Append(Read_SQL(IsNull, IsBZ, IsAD, Soft_Link, cPageNumHTML, cPageActNumHTML, cPageAgNumHTML, cPageCD, List_Item, HTML_Body_Gd, ref cB2_ID, SQL, pp.BeginDr, pp.EndDr, mPrimaryKey));
			break;
		  }
		  
        sb_Temp.Append(cGrid[2]);
        HTML_Body = sb_Temp.ToString();
        // Subject and Hit are replaced after the rows are appended, so these markers are filled
        // inside row templates too.
        HTML_Body = HTML_Body.Replace ("{--Subject--}",Subject);
        HTML_Body = HTML_Body.Replace ("{--Hit--}",Hit);
        if (cB2_ID == "")
        {
          // With no id from the renderer, the root reply (SubID=0) of the thread is looked up so
          // {--B2_ID_Root--} still gets a value.
          TableName = "QuaroLin_B2_" + B1_TB;
          SQL = "select B2_ID from " + TableName + " where SubID=0 and B1_ID=" + B1_ID;
          cB2_ID = belrinia_DB.Read(SQL, TableName, "B2_ID");
        }
        HTML_Body = HTML_Body.Replace("{--B2_ID_Root--}", cB2_ID);
        HTML_Body = HTML_Body.Replace("{--PageCode--}", pp.Code("Down"));
      }

      belrinia_Web.Write(HTML_Body);
      // The closing part built by End from BeginTime is written last, after the body.
      belrinia_Web.Write(belrinia_Web.End(BeginTime));
    } 
    /// <summary>
    /// Moves an amount of one stat from the logged-in user to a reply's author, as set in the
    /// reply's B2_5 record, then redirects to the thread view in every path.
    /// </summary>
    private void SpendResource()              //向帖子作者赠送
    {
       //调用模型
       User belrinia_User = new User();
       Web belrinia_Web=new Web();

      //获取相应参数  
      string B1_ID=HttpUtility.UrlEncode(belrinia_Web.cfm("B1_ID"));
      string B2_ID=belrinia_Web.cfm("B2_ID");
      string B1_TB=HttpUtility.UrlEncode(belrinia_Web.cfm("B1_TB"));

       //验证登录
       if(belrinia_User.Online(LoginName, "")==false) 
       {
         // Login is checked before the ids, so a visitor who is not logged in is sent back even
         // when the ids are invalid.
         belrinia_Web.Write("<body><script>alert('请登陆！')</script>");
         belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);
         return;
       }
     
      if(B2_ID==""||B1_TB=="")
       {belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);return;}
      Str belrinia_Str = new Str();
      if (belrinia_Str.IsNum(B2_ID) != true || belrinia_Str.IsNum(B1_TB) != true)
       {belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);return;}
      DB belrinia_DB = new DB();

      //用户名
      string SQL, TableName; string[] cB2 = new string[5]; int jA;
      for (jA = 0; jA < 5; jA++) { cB2[jA] = ""; }
      TableName = "QuaroLin_B2_" + B1_TB;
      SQL = "select * from " + TableName + " where B2_ID=" + B2_ID;
      // Only the two named columns are copied: cB2[0] is the reply author's name and cB2[1] the
      // B2_5 record; slots left unfilled stay "".
      belrinia_DB.Read(SQL, TableName, "U1_1,B2_5",ref cB2 );
      string U1_1 = cB2[0].ToString();
      string B2_5 = cB2[1].ToString();

      //发帖者当前值
      string U1_Zi = "0";
      string U3_Zi = "0";
      string U4_Zi = "0";
      string U5_Zi = "0";
      string U6_Zi = "0";
      string U7_Zi = "0";

      //当前用户值
      string U1_Login = LoginName;
      // The switch pairs each type with one cached field: "0"→U3_3, "1"→U3_22, "2"→U3_9, "3"→U3_4,
      // "4"→U3_10, "5"→U3_12.
      string U1_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_3");
      string U3_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_4");
      string U4_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_9");
      string U5_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_10");
      string U6_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_12");
      string U7_Login_1 = belrinia_User.ReadCache(U1_Login, "U3_22");


      //获取发帖者值
      bool Author_IsUser = !belrinia_User.IsNull(U1_1);
      // A guest author (not a member) keeps every value at "0".
      if (Author_IsUser == true)
      {
        U1_Zi = belrinia_User.ReadCache(U1_1, "U3_3");
        U3_Zi = belrinia_User.ReadCache(U1_1, "U3_4");
        U4_Zi = belrinia_User.ReadCache(U1_1, "U3_9");
        U5_Zi = belrinia_User.ReadCache(U1_1, "U3_10");
        U6_Zi = belrinia_User.ReadCache(U1_1, "U3_12");
        U7_Zi = belrinia_User.ReadCache(U1_1, "U3_22");
      }

      // B2_5 fields, split on commas: [0] a leading value written back unchanged, [1] type, [2]
      // amount per gift, [3] running total, [4] givers joined by '|'. Numeric slots default to "0"
      // and text slots to ""; a record with more than five fields overruns cU and throws.
      string[] cU = new string[5];
      for (int j = 0; j < 5; j++) { cU[j] = "0"; }
      cU[0] = ""; cU[4] = "";

      string[] cR = B2_5.Split(new char[] { ',' });
      for (int i = 0, iMax = cR.Length; i < iMax; i++)
      { cU[i] = cR[i]; }

      B2_5 = cU[0].ToString();
      string U2 = cU[1].ToString();       //类型
      string U3 = cU[2].ToString();       //数量
      string U4 = cU[3].ToString();       //累计
      string U5 = cU[4].ToString();       //赠送者列表
      // The first gift writes an empty list plus "|name", giving "|c"; TrimStart removes that
      // leading bar on the next read.
      U5 = U5.TrimStart(new char[] { '|' });

      // A type outside "0"–"5" matches no case, so nothing is updated and the method only
      // redirects.
      switch (U2)
      {
        case "0":		//U2_0表示赠送积分
          // Text that is not an integer makes Convert.ToInt32 throw before any update runs.
          int V1 = System.Convert.ToInt32(U1_Zi);
          int V2 = System.Convert.ToInt32(U3);
          int V3 = System.Convert.ToInt32(U1_Login_1);
          int V4 = System.Convert.ToInt32(U4);

          // The giver needs at least the fixed amount. With V1 5, V2 10, V3 30 and V4 40, the
          // author gets 15, the giver keeps 20 and the total becomes 50; with V3 at 8 the alert is
          // shown instead.
          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的积分不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          int A_web3 = V1 + V2;
          int U_web3 = V3 - V2;
          int I_web3 = V4 + V2;

          // The author's value is read and written for members, online or not. For a guest
          // author, A_web3 is built from "0" and discarded. The giver is still debited and the
          // total still raised.
          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_3", A_web3, "QuaroLin_U3"); }
          //更新
          belrinia_User.Update(U1_Login, "U3_3", U_web3, "QuaroLin_U3");   //更新                                                       
          // For example, "x,3,10,40,a|b" with giver c becomes "x,3,10,50,a|b|c"; the type and
          // amount stay the same.
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          // Doubling single quotes keeps giver names containing ' inside the SQL string literal.
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
        // Same steps as case "0", applied to U3_22 for both users.
        case "1":	//U2_1表示赠送体力    
          V1 = System.Convert.ToInt32(U7_Zi);
          V2 = System.Convert.ToInt32(U3);
          V3 = System.Convert.ToInt32(U7_Login_1);
          V4 = System.Convert.ToInt32(U4);

          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的体力不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          A_web3 = V1 + V2;
          U_web3 = V3 - V2;
          I_web3 = V4 + V2;

          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_22", A_web3, "QuaroLin_U3"); }
          //更新
          belrinia_User.Update(U1_Login, "U3_22", U_web3, "QuaroLin_U3");   //更新
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
        // Same steps as case "0", applied to U3_9.
        case "2":	//U2_2表示赠送魅力值
          V1 = System.Convert.ToInt32(U4_Zi);
          V2 = System.Convert.ToInt32(U3);
          V3 = System.Convert.ToInt32(U4_Login_1);
          V4 = System.Convert.ToInt32(U4);

          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的魅力值不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          A_web3 = V1 + V2;
          U_web3 = V3 - V2;
          I_web3 = V4 + V2;

          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_9", A_web3, "QuaroLin_U3"); }
          //更新
          belrinia_User.Update(U1_Login, "U3_9", U_web3, "QuaroLin_U3");   //更新
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
        // Same steps as case "0", applied to U3_4.
        case "3":		//U2_3表示赠送金币
          V1 = System.Convert.ToInt32(U3_Zi);
          V2 = System.Convert.ToInt32(U3);
          V3 = System.Convert.ToInt32(U3_Login_1);
          V4 = System.Convert.ToInt32(U4);

          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的金币不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          A_web3 = V1 + V2;
          U_web3 = V3 - V2;
          I_web3 = V4 + V2;

          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_4", A_web3, "QuaroLin_U3"); }
          //更新
          belrinia_User.Update(U1_Login, "U3_4", U_web3, "QuaroLin_U3");   //更新
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
        // Same steps as case "0", applied to U3_10.
        case "4":	//U2_4表示赠送捐赠值
          V1 = System.Convert.ToInt32(U5_Zi);
          V2 = System.Convert.ToInt32(U3);
          V3 = System.Convert.ToInt32(U5_Login_1);
          V4 = System.Convert.ToInt32(U4);

          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的捐赠值不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          A_web3 = V1 + V2;
          U_web3 = V3 - V2;
          I_web3 = V4 + V2;

          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_10", A_web3, "QuaroLin_U3"); }
          belrinia_User.Update(U1_Login, "U3_10", U_web3, "QuaroLin_U3");   //更新
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
        // Same steps as case "0", applied to U3_12.
        case "5":	//U2_5表示赠送在线时间
          V1 = System.Convert.ToInt32(U6_Zi);
          V2 = System.Convert.ToInt32(U3);
          V3 = System.Convert.ToInt32(U6_Login_1);
          V4 = System.Convert.ToInt32(U4);

          if (V3 < V2) { belrinia_Web.Write("<body><script>alert('您的在线时间(分钟)不够！')</script>"); belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID=" + B1_ID + "&B1_TB=" + B1_TB); return; }

          A_web3 = V1 + V2;
          U_web3 = V3 - V2;
          I_web3 = V4 + V2;

          if (Author_IsUser == true)
          { belrinia_User.Update(U1_1, "U3_12", A_web3, "QuaroLin_U3"); }
          //更新 
          belrinia_User.Update(U1_Login, "U3_12", U_web3, "QuaroLin_U3");   //更新
          U4 = B2_5 + "," + U2 + "," + U3 + "," + I_web3 + "," + U5 + "|" + U1_Login;
          SQL = "update " + TableName + " set B2_5='" + U4.Replace("'", "''") + "' where B2_ID=" + B2_ID;
          belrinia_DB.Write(SQL, TableName);
          break;
      }
               
      // Reached after any completed case and after an unmatched type; each failed balance check
      // has already returned.
      belrinia_Web.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);
    }
	}
}
