/*
 * Serves a group of admin actions for Admin_Show, each reached through ObraLix.aspx with
 * We=Admin_Show and an A code. Every D-prefixed handler first runs Url_Check and Check_Power with
 * code "44", then reads request values through EvviTor.Web. Most handlers either wrap one content
 * method in the Admin_Menu layout or run a single write and then redirect with GoTo to another
 * action. The rest of the file manages Show1 rows: a creation form and its insert, a paged list
 * read through OLE DB or SqlClient depending on the configured database type, and single-field
 * updates to display order and enabled state, each followed by Show.Clear.
 */
using EvviTor;
using System.Data.SqlClient;

namespace ObraLix
{
    public partial class Admin_Show
    {

        /// <summary>
        /// Page handler. It reads M and the three IDs with ck and renders the four-argument
        /// Edit_Show inside the shared admin layout. This Edit_Show overload is a different one
        /// from the 25-argument overload that D2_8 calls.
        /// </summary>
        private void D2_7()
        {
            // The URL check and the permission check come before any output, so nothing is written
            // ahead of them.
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string Show2_ID, Show3_ID, Show4_ID;
            strM = aBelrinia.ck("M");
            Show2_ID = aBelrinia.ck("Show2_ID");
            Show3_ID = aBelrinia.ck("Show3_ID");
            Show4_ID = aBelrinia.ck("Show4_ID");

            // LoginName is set before any layout call. Top and Begin are written before the table,
            // Left is written inside the 200-wide left cell, and End is written after the table
            // closes, so these calls must stay in this order around the writes.
            Admin_Menu m_Admin_Menu = new Admin_Menu();
            m_Admin_Menu.LoginName = m_LoginName;
            m_Admin_Menu.Top();
            m_Admin_Menu.Begin();

            aBelrinia.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td width=200 valign=top class=left_td>");
            m_Admin_Menu.Left();
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td align=center width=80% valign=top class=left_td_right>");
            Edit_Show(Show2_ID, Show3_ID, Show4_ID, strM);
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("</table>");

            m_Admin_Menu.End();
        }

        /// <summary>
        /// Save handler. It reads M with cf and every other field with cfa, checks the ID and the
        /// numeric fields, writes through the 25-argument Edit_Show, and then redirects to action
        /// D2_4.
        /// </summary>
        private void D2_8()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            EvviTor.Str x = new Str();
            string strM;
            strM = aBelrinia.cf("M");

            string Show2_ID, Show3_ID, Show4_ID,
              Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9,
            Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18,
                Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24;
            Show2_ID = aBelrinia.cfa("Show2_ID");
            Show3_ID = aBelrinia.cfa("Show3_ID");
            Show4_ID = aBelrinia.cfa("Show4_ID");

            Show4_1 = aBelrinia.cfa("Show4_1");
            Show4_2 = aBelrinia.cfa("Show4_2");
            Show4_3 = aBelrinia.cfa("Show4_3");
            Show4_4 = aBelrinia.cfa("Show4_4");
            Show4_5 = aBelrinia.cfa("Show4_5");
            Show4_6 = aBelrinia.cfa("Show4_6");
            Show4_7 = aBelrinia.cfa("Show4_7");
            Show4_8 = aBelrinia.cfa("Show4_8");
            Show4_9 = aBelrinia.cfa("Show4_9");
            Show4_10 = aBelrinia.cfa("Show4_10");
            Show4_11 = aBelrinia.cfa("Show4_11");
            Show4_12 = aBelrinia.cfa("Show4_12");
            Show4_13 = aBelrinia.cfa("Show4_13");
            Show4_14 = aBelrinia.cfa("Show4_14");
            Show4_15 = aBelrinia.cfa("Show4_15");
            Show4_16 = aBelrinia.cfa("Show4_16");
            Show4_17 = aBelrinia.cfa("Show4_17");
            Show4_18 = aBelrinia.cfa("Show4_18");
            Show4_19 = aBelrinia.cfa("Show4_19");
            Show4_20 = aBelrinia.cfa("Show4_20");
            Show4_21 = aBelrinia.cfa("Show4_21");
            Show4_22 = aBelrinia.cfa("Show4_22");
            Show4_23 = aBelrinia.cfa("Show4_23");
            Show4_24 = aBelrinia.cfa("Show4_24");
            // Single quotes are removed from fields 23 and 24 only. Every other field goes on
            // exactly as read.
            Show4_23 = Show4_23.Replace("'", "");
            Show4_24 = Show4_24.Replace("'", "");

            // Maps the type value to a code: "gif" becomes "1" and "swf" becomes "2". Any other
            // value, including an empty one, passes through unchanged, so "png" stays "png".
            string strShow4_12 = Show4_12;
            switch (Show4_12)
            {
                case "gif":
                    strShow4_12 = "1";
                    break;
                case "swf":
                    strShow4_12 = "2";
                    break;
            }

            // The body tag is written before the checks so that any alert script ends up inside a
            // body.
            aBelrinia.Write("<body>");
            // An empty Show4_ID shows the script-side message d33 and steps the browser back one
            // page. No other field is checked for emptiness here.
            if (Show4_ID == "")
            {
                aBelrinia.Write("<script>alert(d33);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            // Ten fields must pass IsNum: 5 to 10, 15, 18, 20 and 22. Any single failure shows
            // d34; for example, Show4_7 = "12a" fails. The other fields are treated as free text.
            if ((!x.IsNum(Show4_5)) ||
                (!x.IsNum(Show4_6)) ||
                (!x.IsNum(Show4_7)) ||
                (!x.IsNum(Show4_8)) ||
                (!x.IsNum(Show4_9)) ||
                (!x.IsNum(Show4_10)) ||
                (!x.IsNum(Show4_15)) ||
                (!x.IsNum(Show4_18)) ||
                (!x.IsNum(Show4_20)) ||
                (!x.IsNum(Show4_22))

                )
            {
                aBelrinia.Write("<script>alert(d34);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            // The mapped strShow4_12 is passed here, not the raw Show4_12.
            Edit_Show(Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, strShow4_12,
                     Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24);

            // Returns to D2_4 carrying M, Show2_ID and Show3_ID. Show4_ID is not passed on.
            aBelrinia.GoTo("ObraLix.aspx?We=Admin_Show&A=D2_4&M=" + strM + "&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID);

        }

        /// <summary>
        /// Batch handler. SelDo and the three IDs are read with cfm and M with ck, and Admin does
        /// the selected work inside the admin layout.
        /// </summary>
        private void D2_9()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string SelDo, Show2_ID, Show3_ID, Show4_ID;
            strM = aBelrinia.ck("M");
            SelDo = aBelrinia.cfm("SelDo");
            Show2_ID = aBelrinia.cfm("Show2_ID");
            Show3_ID = aBelrinia.cfm("Show3_ID");
            Show4_ID = aBelrinia.cfm("Show4_ID");

            Admin_Menu m_Admin_Menu = new Admin_Menu();
            m_Admin_Menu.LoginName = m_LoginName;
            m_Admin_Menu.Top();
            m_Admin_Menu.Begin();

            aBelrinia.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td width=200 valign=top class=left_td>");
            m_Admin_Menu.Left();
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td align=center width=80% valign=top class=left_td_right>");
            Admin(SelDo, Show2_ID, Show3_ID, Show4_ID, strM);
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("</table>");

            m_Admin_Menu.End();
        }

        /// <summary>
        /// Renders List_Show_All for one Show1_ID inside the admin layout. The SetAvatarZ link in
        /// each Show1 list row leads here.
        /// </summary>
        private void D3_0()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string Show1_ID;
            strM = aBelrinia.ck("M");
            Show1_ID = aBelrinia.ck("Show1_ID");

            Admin_Menu m_Admin_Menu = new Admin_Menu();
            m_Admin_Menu.LoginName = m_LoginName;
            m_Admin_Menu.Top();
            m_Admin_Menu.Begin();

            aBelrinia.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td width=200 valign=top class=left_td>");
            m_Admin_Menu.Left();
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td align=center width=80% valign=top class=left_td_right>");
            List_Show_All(Show1_ID, strM);
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("</table>");

            m_Admin_Menu.End();
        }

        /// <summary>
        /// Applies a signed step to a Show3 entry through Index_Show_All and then returns to the
        /// D3_0 page for the same Show1_ID.
        /// </summary>
        private void D3_1()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            EvviTor.Str x = new Str();
            string strM;
            string Show3_ID, Show1_ID, Show3_4;

            strM = aBelrinia.ck("M");
            Show3_ID = aBelrinia.ck("Show3_ID");
            Show1_ID = aBelrinia.ck("Show1_ID");
            Show3_4 = aBelrinia.ck("Show3_4");

            aBelrinia.Write("<body>");
            // Show1_ID is used only for this check and for the redirect. The update itself uses
            // only Show3_ID and Show3_4.
            if (Show1_ID == "")
            {
                aBelrinia.Write("<script>alert(d33);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            // Drops one leading "-" before IsNum so that negative steps are accepted. "-1" tests
            // "1" and "1" tests "1", but "--1" tests "-1".
            if (!x.IsNum(Show3_4.Substring(Show3_4.StartsWith("-") ? 1 : 0)))
            {
                aBelrinia.Write("<script>alert(d34);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            Index_Show_All(Show3_ID, Show3_4);

            aBelrinia.GoTo("ObraLix.aspx?We=Admin_Show&A=D3_0&M=" + strM + "&Show1_ID=" + Show1_ID);

        }

        /// <summary>
        /// Renders List_NB for the NB1_ID and NB1_1 pair inside the admin layout. D3_3 redirects
        /// back here after OutItem.
        /// </summary>
        private void D3_2()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string NB1_ID, NB1_1;
            strM = aBelrinia.ck("M");
            NB1_ID = aBelrinia.ck("NB1_ID");
            NB1_1 = aBelrinia.ck("NB1_1");

            Admin_Menu m_Admin_Menu = new Admin_Menu();
            m_Admin_Menu.LoginName = m_LoginName;
            m_Admin_Menu.Top();
            m_Admin_Menu.Begin();

            aBelrinia.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td width=200 valign=top class=left_td>");
            m_Admin_Menu.Left();
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td align=center width=80% valign=top class=left_td_right>");
            List_NB(NB1_ID, NB1_1, strM);
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("</table>");

            m_Admin_Menu.End();
        }

        /// <summary>
        /// Renders List_Search for the NB1_ID and NB1_1 pair inside the admin layout. D3_6
        /// redirects back here after AddItem.
        /// </summary>
        private void D3_5()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string NB1_ID, NB1_1;
            strM = aBelrinia.ck("M");
            NB1_ID = aBelrinia.ck("NB1_ID");
            NB1_1 = aBelrinia.ck("NB1_1");

            Admin_Menu m_Admin_Menu = new Admin_Menu();
            m_Admin_Menu.LoginName = m_LoginName;
            m_Admin_Menu.Top();
            m_Admin_Menu.Begin();

            aBelrinia.Write("<table width=100% cellspacing=1 cellpadding=2 class=left_tb>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td width=200 valign=top class=left_td>");
            m_Admin_Menu.Left();
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td align=center width=80% valign=top class=left_td_right>");
            List_Search(NB1_ID, NB1_1, strM);
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("</table>");

            m_Admin_Menu.End();
        }

        /// <summary>
        /// Post handler. It needs both NB1_ID and Show4_ID, calls OutItem with them, and returns to
        /// D3_2 with the same NB1_ID and NB1_1.
        /// </summary>
        private void D3_3()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string NB1_ID, NB1_1, Show4_ID;
            strM = aBelrinia.ck("M");
            NB1_ID = aBelrinia.cf("NB1_ID");
            NB1_1 = aBelrinia.cf("NB1_1");
            Show4_ID = aBelrinia.cf("Show4_ID");

            aBelrinia.Write("<body>");
            // If either value is empty, this check shows an inline literal message rather than the
            // d33 variable used elsewhere.
            if ((NB1_ID == "") || (Show4_ID == ""))
            {
                aBelrinia.Write("<script>alert('请选择物品！');window.history.go(-1)</script>");
                aBelrinia.WriteEnd();

            }

            OutItem(Show4_ID, NB1_ID, NB1_1, strM);

            aBelrinia.GoTo("ObraLix.aspx?We=Admin_Show&A=D3_2&M=" + strM + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1);

        }

        /// <summary>
        /// Post handler that calls AddItem. Show2_ID, Show3_ID and Search are read only so they can
        /// be handed back to D3_5 in the redirect, together with NB1_ID and NB1_1.
        /// </summary>
        private void D3_6()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string strM;
            string Show2_ID, Show3_ID, Show4_ID, NB1_ID, NB1_1, Search;
            strM = aBelrinia.ck("M");
            NB1_ID = aBelrinia.cf("NB1_ID");
            NB1_1 = aBelrinia.cf("NB1_1");
            Show2_ID = aBelrinia.cf("Show2_ID");
            Show3_ID = aBelrinia.cf("Show3_ID");
            Show4_ID = aBelrinia.cf("Show4_ID");

            Search = aBelrinia.cf("Search");

            aBelrinia.Write("<body>");
            // Only NB1_ID is checked for emptiness here. Show4_ID goes to AddItem as read.
            if (NB1_ID == "")
            {
                aBelrinia.Write("<script>alert(d33);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            AddItem(Show4_ID, NB1_ID, NB1_1, strM);

            aBelrinia.GoTo("ObraLix.aspx?We=Admin_Show&A=D3_5&M=" + strM + "&NB1_ID=" + NB1_ID + "&NB1_1=" + NB1_1 +
                "&Search=" + Search + "&Show2_ID=" + Show2_ID + "&Show3_ID=" + Show3_ID);

        }

        /// <summary>
        /// Writes a script fragment instead of a page. It builds an option list of the Show3
        /// entries linked to one Show2 entry and replaces the contents of the Sel_Show3 element in
        /// the parent document with a select named Show3_ID.
        /// </summary>
        private void D3_7()
        {
            Url_Check();
            EvviTor.Potence aa = new EvviTor.Potence();
            aa.Check_Power(lan_Type, m_LoginName, "44", "ObraLix.aspx");

            EvviTor.Web aBelrinia = new EvviTor.Web();
            string Show2_ID;

            Show2_ID = aBelrinia.ck("Show2_ID");
            // An empty Show2_ID returns before anything is written, not even the body tag.
            if (Show2_ID == "")
            {
                return;
            }
            aBelrinia.Write("<body>");

            string strShow1_ID, strShow2_ID;
            EvviTor.Show aShow = new EvviTor.Show();
            // Reads two fields of the Show2 record. Together they select the Show3 IDs that AllID3
            // returns as a comma-separated string.
            strShow1_ID = aShow.Read2(Show2_ID, "Show1_2");
            strShow2_ID = aShow.Read2(Show2_ID, "Show2_2");

            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            string[] strSplit;
            string strID;
            string strName;

            // Empty pieces from the split are skipped. For example, "5,7," yields "5", "7" and "",
            // and only two options are built.
            strSplit = aShow.AllID3(strShow1_ID, strShow2_ID).Split(',');
            for (int i = 0, j = strSplit.Length; i < j; i++)
            {
                strID = strSplit[i].ToString();
                if (strID != "")
                {
                    strName = aShow.Read3(strID, "Show3_1");
                    aShow.Read3(strID, "Show3_2");
                    // The name goes through HtmlText and then JavaScriptStringEncode, so it can
                    // sit inside the single-quoted script string written below.
                    strBuilder.Append("<option value=" + strID + ">" + System.Web.HttpUtility.JavaScriptStringEncode(HtmlText(strName)));
                }
            }
            // The script targets parent.document, so this output only takes effect when it loads
            // inside a frame of a page that has an element with id Sel_Show3.
            aBelrinia.Write("<script>parent.document.getElementById('Sel_Show3').innerHTML='<select name=Show3_ID>" + strBuilder + "</select>'</script>");
        }

        //====================================================================================================================
        public void Add(string M)
        {

            // Renders the Show1 creation form for one NB1_ID and returns with no output when
            // NB1_ID is empty. The form posts to action D1_2 with M and NB1_ID in hidden fields.
            // Its defaults are width 120, height 180, order 10 and status N.
            EvviTor.Web aBelrinia = new EvviTor.Web();
            string NB1_ID = aBelrinia.ck("NB1_ID");
            if (NB1_ID == "")
            {
                return;
            }

            // The form and ck() below call the helpers Txt, Txt2, UnCn, Num, isnum and CheckAll,
            // none of which is defined in this file, so this script must load first.
            aBelrinia.Write("<script src=js/quarolin.js></script>");
            aBelrinia.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
            aBelrinia.Write("<table width=100% class=bg5 cellspacing=0 cellpadding=2>");
            aBelrinia.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 创建型象</td></tr></table></td></tr>");
            aBelrinia.Write("</table>");
            aBelrinia.Write("<table width=100% class=bg5 >");
            aBelrinia.Write("<tr class=bg5><td>");
            aBelrinia.Write("<table width=100% >");
            aBelrinia.Write("<tr><td align=right>型象名称:</td><td><input name=Show1_1 size=30 maxlength=50 ></td></tr>");
            aBelrinia.Write("<tr><td align=right>备注:</td><td><input name=Show1_5 size=30 maxlength=50 ></td></tr>");
            aBelrinia.Write("<tr><td align=right>编码</td><td><input name=Show1_2 size=30 maxlength=8 >只能填英文或数字 ( 如：ABC_1,2,3,4... )</td></tr>");
            aBelrinia.Write("<tr><td align=right>宽度</td><td><input name=Show1_3 size=8 maxlength=8 value=120 onKeyPress=isnum()></td></tr>");
            aBelrinia.Write("<tr><td align=right>高度</td><td><input name=Show1_4 size=8 maxlength=8 value=180 onKeyPress=isnum()></td></tr>");
            aBelrinia.Write("<tr>");
            aBelrinia.Write("<td align=right>启用状态</td>");
            aBelrinia.Write("<td>");
            aBelrinia.Write("<input name=Show1_6 type=radio value='Y' >启用&nbsp;&nbsp;");
            aBelrinia.Write("<input name=Show1_6 type=radio value='N' checked>停用&nbsp;&nbsp;");
            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
            aBelrinia.Write("<tr><td align=right>显示顺序</td><td><input name=Show1_7 size=8 maxlength=8 value='10' onKeyPress=isnum()></td></tr>");
            aBelrinia.Write("<tr><td height=4 colspan=8></td></tr>");
            aBelrinia.Write("<tr><td height=4 colspan=8><hr></td></tr>");
            aBelrinia.Write("<tr><td align=center colspan=2>");
            aBelrinia.Write("<input type=hidden name=A value='D1_2'>");
            aBelrinia.Write("<input type=hidden name=We value='Admin_Show'>");
            // M and NB1_ID are HTML-encoded because they sit inside single-quoted value
            // attributes.
            aBelrinia.Write("<input type=hidden name=M value='" + System.Web.HttpUtility.HtmlEncode(M) + "'>");
            aBelrinia.Write("<input type=hidden name=NB1_ID value='" + System.Web.HttpUtility.HtmlEncode(NB1_ID) + "'>");
            aBelrinia.Write("<input type=submit value=' 确 定 '>");
            aBelrinia.Write("</td></tr>");
            aBelrinia.Write("</table>");
            aBelrinia.Write("</td></tr>");
            aBelrinia.Write("</table>");
            aBelrinia.Write("</form>");

            // ck() stops at the first failing check, selects that field and returns false. The
            // name uses Txt2; the code uses Txt, Txt2 and UnCn; width and height use Num. When
            // every check passes, ck() returns undefined, which does not cancel the submit.
            aBelrinia.Write("<script>");
            aBelrinia.Write("function ck()");
            aBelrinia.Write("{");
            aBelrinia.Write("if(Txt2(document.L.Show1_1.value)==0) {document.L.Show1_1.select(); return false;}");
            aBelrinia.Write("if(Txt(document.L.Show1_2.value)==0) {document.L.Show1_2.select(); return false;}");
            aBelrinia.Write("if(Txt2(document.L.Show1_2.value)==0) {document.L.Show1_2.select(); return false;}");
            aBelrinia.Write("if(UnCn(document.L.Show1_2.value)==0) {document.L.Show1_2.select(); return false;}");
            aBelrinia.Write("if(Num(document.L.Show1_3.value)==0) {document.L.Show1_3.select(); return false;}");
            aBelrinia.Write("if(Num(document.L.Show1_4.value)==0) {document.L.Show1_4.select(); return false;}");
            aBelrinia.Write("}");
            aBelrinia.Write("</script>");
        }

        //====================================================================================================================
        public void Add(
           string NB1_ID, string Show1_1, string Show1_2,
            string Show1_3, string Show1_4, string Show1_5, string Show1_6, string Show1_7
        )
        {

            // Inserts one Show1 row after two lookups. A row with the same Show1_2 code gives d35,
            // and a row that already exists for the NB1_ID gives d39 and a return. For example, a
            // second Show1 row for NB1_ID 3 is refused.
            EvviTor.DB aDB = new EvviTor.DB();
            EvviTor.Web aBelrinia = new EvviTor.Web();

            string strSQL;
            string dbMDB = "QuaroLin_Show1";

            strSQL = "select * from QuaroLin_Show1 where Show1_2='" + SqlText(Show1_2) + "'";
            // IsNull returns false when the query matches at least one row.
            if (aDB.IsNull(strSQL, dbMDB) == false)
            {
                aBelrinia.Write("<script>alert(d35);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
            }

            strSQL = "select * from QuaroLin_Show1 where NB1_ID=" + SqlNumber(NB1_ID);
            if (aDB.IsNull(strSQL, dbMDB) == false)
            {
                aBelrinia.Write("<script>alert(d39);window.history.go(-1)</script>");
                aBelrinia.WriteEnd();
                return;
            }

            // Text columns are wrapped in quotes after SqlText, and numeric columns are added
            // unquoted through SqlNumber. The column list and the value list follow the same
            // order.
            strSQL = " insert into QuaroLin_Show1(NB1_ID,Show1_1,Show1_2,Show1_3,Show1_4,Show1_5,Show1_6,Show1_7) values(" + SqlNumber(NB1_ID) + ",'" + SqlText(Show1_1) + "','" + SqlText(Show1_2) + "'," + SqlNumber(Show1_3) + "," + SqlNumber(Show1_4) + ",'" + SqlText(Show1_5) + "','" + SqlText(Show1_6) + "'," + SqlNumber(Show1_7) + ")";
            aDB.Write(strSQL, dbMDB);

            // Show.Clear is called after every Show1 write in this file: the insert here, the
            // order change in Index_1 and the state change in Open_1.
            EvviTor.Show aCls = new Show();
            aCls.Clear();
        }

        //====================================================================================================================
        public void List(string M)
        {
            // Renders the paged Show1 list as a form that posts the checked Show1_ID boxes and a
            // SelDo choice to action D1_4.
            EvviTor.Web aBelrinia = new EvviTor.Web();
            aBelrinia.Write("<script src=js/quarolin.js></script>");
            aBelrinia.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
            aBelrinia.Write("<table width=100% class=bg5 cellspacing=0 cellpadding=2>");
            aBelrinia.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 型象列表</td></tr></table></td></tr>");
            aBelrinia.Write("</table>");

            aBelrinia.Write("<table width=100% class=bg1 cellspacing=1>");
            aBelrinia.Write("<tr align=center height=25 class=bg7>");
            aBelrinia.Write("<td>选择</td>");
            aBelrinia.Write("<td>型像名称</td>");
            aBelrinia.Write("<td>所属类别</td>");
            aBelrinia.Write("<td>启用</td>");
            aBelrinia.Write("<td>编码</td>");
            aBelrinia.Write("<td>宽度</td>");
            aBelrinia.Write("<td>高度</td>");
            aBelrinia.Write("<td>显示顺序</td>");
            aBelrinia.Write("<td>备注</td>");
            aBelrinia.Write("<td>管理员操作</td>");
            aBelrinia.Write("</tr>");

            string dbMDB = "QuaroLin_Show1";
            aBelrinia.Write("<link rel=stylesheet href=" + @CssUrl + "/Page.css type=text/css>");

            //参数设定
            string dbConn = "";
            dbType aType = 0;
            Road aRoad = new Road();
            // Road.Read fills in the database type and the connection string for this table name.
            // The type chooses which reader method runs below.
            aRoad.Read(dbMDB, ref aType, ref dbConn);

            // 分页设定
            DB aDB = new DB();
            PageBelrinia aPage = new PageBelrinia();
            string strSQL;
            strSQL = "select count(*) as c from " + dbMDB;
            // The total row count goes to the pager as MaxDr before Init, so that Init can work
            // out BeginDr and EndDr.
            int Max = aDB.Max(strSQL, dbMDB);
            string strInputYN;
            aPage.MaxDr = Max;
            // The pager URL starts with the action value D1_3 followed by We and the URL-encoded
            // M.
            aPage.Url = "D1_3&We=Admin_Show&M=" + System.Web.HttpUtility.UrlEncode(M);
            aPage.PageNum = 15;
            int NextPage = 1;
            // A missing, non-numeric or out-of-range value such as "40000" throws inside ToInt16,
            // is caught, and leaves NextPage at 1. NextPageInput is handled the same way below.
            string tmp = aBelrinia.ck("NextPage");
            try
            {
                NextPage = System.Convert.ToInt16(tmp);
            }
            catch (System.Exception)
            {
            }
            int NextPageInput = 1;
            tmp = aBelrinia.ck("NextPageInput");
            try
            {
                NextPageInput = System.Convert.ToInt16(tmp);
            }
            catch (System.Exception)
            {
            }
            strInputYN = aBelrinia.ck("NextPageInputYN");
            aPage.NextPage = NextPage;
            aPage.NextPageInput = NextPageInput;
            aPage.NextPageInputYN = strInputYN;

            // Init must run after MaxDr, Url, PageNum and the three NextPage values are set,
            // because its BeginDr and EndDr results are used next.
            aPage.Init();

            // Fetches the first EndDr rows by descending Show1_7, and the body method skips the
            // first BeginDr of them. For example, BeginDr 15 and EndDr 30 reads 30 rows, skips 15
            // and renders up to 15.
            strSQL = "select top " + aPage.EndDr + " * from " + dbMDB + " order by Show1_7 DESC";

            dbType aTypeDB = aType;
            // Only the Access and MSSQL types are handled. Any other type renders no rows.
            switch (aTypeDB)
            {
                case dbType.Access:
                    List_Body_MDB(M, strSQL, dbConn, aPage.BeginDr, aPage.EndDr);
                    break;
                case dbType.MSSQL:
                    List_Body_SQL(M, strSQL, dbConn, aPage.BeginDr, aPage.EndDr);
                    break;
            }

            aBelrinia.Write("<tr class=bg5><td align=right colspan=18>");
            aBelrinia.Write("<table width=50%>");
            aBelrinia.Write("<tr align=center>");
            // CheckAll toggles every Show1_ID checkbox in the Reg form. SelDo 1 and 2 are the two
            // batch choices that D1_4 receives.
            aBelrinia.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show1_ID')>全选</td>");
            aBelrinia.Write("<td><input type=radio name=SelDo value='1'>删除</td>");
            aBelrinia.Write("<td><input type=radio name=SelDo value='2'>修改</td>");
            aBelrinia.Write("<td>");
            aBelrinia.Write("<input type=hidden name=M value='" + System.Web.HttpUtility.HtmlEncode(M) + "'>");
            aBelrinia.Write("<input type=hidden name=A value='D1_4'>");
            aBelrinia.Write("<input type=hidden name=We value='Admin_Show'>");
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td width=50% align=right><input type=submit value=' 执 行 '></td>");
            aBelrinia.Write("</table>");
            aBelrinia.Write("</td></tr>");
            aBelrinia.Write("</table>");

            aBelrinia.Write("</form>");
            // The pager HTML from Code("Down") is written after the form closes.
            aBelrinia.Write(aPage.Code("Down"));

            aBelrinia.Write("<script>");
            aBelrinia.Write("function Ck2()");
            aBelrinia.Write("{");
            // Ck2 counts the checked Show1_ID boxes and then the checked SelDo radios. It needs at
            // least one of each and alerts d6 or d7 otherwise.
            aBelrinia.Write("n=Reg.elements.length;S=0;");
            aBelrinia.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show1_ID'){if(Reg.elements[i].checked==true){S++;}}}");

            aBelrinia.Write("if(S<1){alert(d6);return false;}");
            aBelrinia.Write("S=0;");
            aBelrinia.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");

            aBelrinia.Write("if(S<1){alert(d7);return false;}");
            aBelrinia.Write("}");
            aBelrinia.Write("</script>");
        }

        //====================================================================================================================
        private void List(string M,
            string Show1_1, string Show1_2, string Show1_3, string Show1_4, string Show1_5,
            string Show1_6, string Show1_7, string Show1_ID, string NB1_ID)
        {
            // Writes one table row per Show1 record and is called by both reader methods. M is
            // URL-encoded once at the start and then added to every link in the row.
            EvviTor.Web aBelrinia = new EvviTor.Web();
            EvviTor.NB aNB = new EvviTor.NB();
            M = System.Web.HttpUtility.UrlEncode(M);
            aBelrinia.Write("<tr align=center class=bg5 height=20>");
            aBelrinia.Write("<td>");
            aBelrinia.Write("<input type=checkbox name=Show1_ID value='" + Show1_ID + "'>");
            aBelrinia.Write("</td>");

            aBelrinia.Write("<td align=left><a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M=" + M + "&Show1_ID=" + Show1_ID + " style=color:#f00>" + HtmlText(Show1_1) + "</a></td>");
            // The category cell shows field NB1_2 of the NB record named by this row's NB1_ID.
            aBelrinia.Write("<td>" + aNB.Read(NB1_ID, "NB1_2") + "</td>");
            aBelrinia.Write("<td>");

            // The status link always sends the opposite value to D1_5_2. Only "Y" counts as
            // enabled, so an empty or other value shows the disabled label and offers Y.
            if (Show1_6 == "Y")
            {
                aBelrinia.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_5_2&M=" + M + "&Show1_ID=" + Show1_ID + "&Show1_6=N style=color:#f00 >启用中</a>");
            }
            else
            {
                aBelrinia.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_5_2&M=" + M + "&Show1_ID=" + Show1_ID + "&Show1_6=Y style=color:#f00 >已停用</a>");
            }

            aBelrinia.Write("</td>");

            aBelrinia.Write("<td>" + HtmlText(Show1_2) + "</td>");
            aBelrinia.Write("<td>" + Show1_3 + "</td>");
            aBelrinia.Write("<td>" + Show1_4 + "</td>");
            aBelrinia.Write("<td>");
            // The arrows send a step of -1 or 1 to D1_5_1, and Index_1 adds that step to the
            // stored order. Because the list is sorted by Show1_7 descending, the down arrow moves
            // the row lower: 10 becomes 9.
            aBelrinia.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_5_1&M=" + M + "&Show1_ID=" + Show1_ID + "&Show1_7=-1><img src=" + @CssUrl + "/show/12/Down.gif onmouseover=this.src='" + @CssUrl + "/show/12/Down_on.gif' onmouseout=this.src='" + @CssUrl + "/show/12/Down.gif'></a> ");
            aBelrinia.Write(Show1_7);
            aBelrinia.Write(" <a href=ObraLix.aspx?We=Admin_Show&A=D1_5_1&M=" + M + "&Show1_ID=" + Show1_ID + "&Show1_7=1><img src=" + @CssUrl + "/show/12/Up.gif onmouseover=this.src='" + @CssUrl + "/show/12/Up_on.gif' onmouseout=this.src='" + @CssUrl + "/show/12/Up.gif'></a>");
            aBelrinia.Write("</td>");
            aBelrinia.Write("<td>" + HtmlText(Show1_5) + "</td>");
            aBelrinia.Write("<td>");
            // Opens the D3_0 page for this Show1_ID.
            aBelrinia.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_0&M=" + M + "&Show1_ID=" + Show1_ID + "><img src=" + @CssUrl + "/show/18/SetAvatarZ.gif onmouseover=this.src='" + @CssUrl + "/show/18/SetAvatarZ_on.gif' onmouseout=this.src='" + @CssUrl + "/show/18/SetAvatarZ.gif'></a>");

            aBelrinia.Write("</td>");
            aBelrinia.Write("</tr>");
        }

        //====================================================================================================================
        public void Index_1(string Show1_ID, string Show1_7)
        {
            // Changes the order by a relative amount rather than setting it, so an order of 10
            // with a step of -1 becomes 9. Repeated clicks keep adding the step.
            EvviTor.DB aDB = new EvviTor.DB();
            string strSQL;
            string dbMDB = "QuaroLin_Show1";

            strSQL = "update QuaroLin_Show1 set Show1_7=Show1_7 + " + SqlNumber(Show1_7) + " where Show1_ID=" + SqlNumber(Show1_ID);
            aDB.Write(strSQL, dbMDB);

            EvviTor.Show aCls = new Show();
            aCls.Clear();
        }

        //====================================================================================================================
        public void Open_1(string Show1_ID, string Show1_6)
        {
            // Stores the given text in Show1_6 for one row. List treats only "Y" as enabled.
            EvviTor.DB aDB = new EvviTor.DB();
            string strSQL;
            string dbMDB = "QuaroLin_Show1";

            strSQL = "update QuaroLin_Show1 set Show1_6= '" + SqlText(Show1_6) + "' where Show1_ID=" + SqlNumber(Show1_ID);
            aDB.Write(strSQL, dbMDB);

            EvviTor.Show aCls = new Show();
            aCls.Clear();
        }






        /// <summary>
        /// Reads the MSSQL result and renders rows BeginDr to EndDr-1 through the row method. When
        /// the reader runs out, rows stop without an error, so the last page may be short.
        /// </summary>
        private void List_Body_SQL(string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            string Show1_1, Show1_2, Show1_3, Show1_4, Show1_5, Show1_6, Show1_7, Show1_ID, NB1_ID;

            using (SqlConnection dbCom = new SqlConnection(dbConn))
            {

                SqlCommand dbCmd = new SqlCommand(strSQL);
                dbCmd.Connection = dbCom;

                dbCmd.Connection.Open();
                SqlDataReader aRe = dbCmd.ExecuteReader();
                // The skip loop ignores what Read returns. If there are fewer than BeginDr rows,
                // the reads in the main loop return false and no rows are written.
                for (int k = 0; k < BeginDr; k++) { aRe.Read(); }
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (aRe.Read())
                    {
                        // ToString on each column turns a database null into an empty string
                        // before the value reaches the row method.
                        Show1_ID = aRe["Show1_ID"].ToString();
                        NB1_ID = aRe["NB1_ID"].ToString();
                        Show1_1 = aRe["Show1_1"].ToString();
                        Show1_2 = aRe["Show1_2"].ToString();
                        Show1_3 = aRe["Show1_3"].ToString();
                        Show1_4 = aRe["Show1_4"].ToString();
                        Show1_5 = aRe["Show1_5"].ToString();
                        Show1_6 = aRe["Show1_6"].ToString();
                        Show1_7 = aRe["Show1_7"].ToString();

                        List(M, Show1_1, Show1_2, Show1_3, Show1_4, Show1_5, Show1_6, Show1_7, Show1_ID, NB1_ID);
                    }
                }
                // The connection is closed explicitly, and the using block also disposes it when
                // the block ends, even if an exception is thrown.
                dbCmd.Connection.Close();
            }
        }


        /// <summary>
        /// Same paging walk as List_Body_SQL, done through OLE DB for the Access type: skip BeginDr
        /// rows, then render until EndDr or until the reader runs out.
        /// </summary>
        private void List_Body_MDB(string M, string strSQL, string dbConn, int BeginDr, int EndDr)
        {
            string Show1_1, Show1_2, Show1_3, Show1_4, Show1_5, Show1_6, Show1_7, Show1_ID, NB1_ID;

            using (System.Data.OleDb.OleDbConnection dbCom = new System.Data.OleDb.OleDbConnection(dbConn))
            {

                System.Data.OleDb.OleDbCommand dbCmd = new System.Data.OleDb.OleDbCommand(strSQL);
                dbCmd.Connection = dbCom;

                dbCmd.Connection.Open();
                System.Data.OleDb.OleDbDataReader aRe = dbCmd.ExecuteReader();
                for (int k = 0; k < BeginDr; k++) { aRe.Read(); }
                for (int i = BeginDr; i < EndDr; i++)
                {
                    if (aRe.Read())
                    {
                        Show1_ID = aRe["Show1_ID"].ToString();
                        NB1_ID = aRe["NB1_ID"].ToString();
                        Show1_1 = aRe["Show1_1"].ToString();
                        Show1_2 = aRe["Show1_2"].ToString();
                        Show1_3 = aRe["Show1_3"].ToString();
                        Show1_4 = aRe["Show1_4"].ToString();
                        Show1_5 = aRe["Show1_5"].ToString();
                        Show1_6 = aRe["Show1_6"].ToString();
                        Show1_7 = aRe["Show1_7"].ToString();

                        List(M, Show1_1, Show1_2, Show1_3, Show1_4, Show1_5, Show1_6, Show1_7, Show1_ID, NB1_ID);
                    }
                }
                dbCmd.Connection.Close();
            }
        }

    }
}
