/*
 * Manages two levels of admin records and renders their admin pages: Show1 items, whose Show1_2
 * code also names a folder under Show, and Show2 categories, which point to their parent through
 * Show1_2 and carry their own Show2_2 code. Render methods write HTML forms that post back to
 * ObraLix.aspx, with hidden We and A fields naming the next action. Handler methods take the
 * posted values and write to the QuaroLin_Show1 or QuaroLin_Show2 table. After each write they
 * call Show.Clear for Show1 changes or Show.Clear2 for Show2 changes. List pages Show2 rows
 * through PageBelrinia and passes each row to List2. Every value placed into SQL goes through
 * SqlStr or SqlNum.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Globalization;
using System.Web;
using EvviTor;

namespace ObraLix
{
	public partial class Admin_Show
	{
		/// <summary>
		/// Handles a bulk action on Show1 records. Show1_ID holds comma-separated ids from the
		/// checked boxes, and SelDo chooses "1" (delete) or "2" (edit the first id).
		/// </summary>
		public void Admin(String SelDo,String Show1_ID,String M)
		{
			Web Web = new Web();
			DB db = new DB();
			String strSQL,Show1_2;
			String dbConn = "QuaroLin_Show1";
			// Split always returns at least one element, so id[0] exists for case "2" even when
			// Show1_ID is empty. Empty pieces, such as those from "3,,5,", are skipped in case
			// "1".
			String[] id = Show1_ID.Split(',');
			switch (SelDo)
			{
				case "1":
					foreach(String v_Show1_ID in id)
					{
						if (v_Show1_ID != "")
						{
							strSQL = "select Show1_2 from QuaroLin_Show1 where Show1_ID="+SqlNum(v_Show1_ID);
							Show1_2 = db.Read(strSQL,dbConn,"Show1_2");
							// Skipping an empty code matters here. With an empty Show1_2, the
							// folder path built below would be the Show folder itself, and that
							// whole folder would be deleted.
							if (String.IsNullOrEmpty(Show1_2))
							{
								continue;
							}
							//如果型象目录下没有数据，就清除
							strSQL = "select Show1_2 from QuaroLin_Show2 where Show1_2='"+SqlStr(Show1_2)+"'";
							// The row and its folder are removed only when this query for Show2
							// rows using the same code gives db.IsNull true. An item that still
							// has categories is left untouched and raises no message.
							if (db.IsNull(strSQL,"QuaroLin_Show2"))
							{
								strSQL = "delete from QuaroLin_Show1 where Show1_ID = "+SqlNum(v_Show1_ID);
								db.Write(strSQL,dbConn);
								///////////////////////////////////////
								//请空对应的虚拟型象的文件夹
								///////////////////////////////////////
								String Path = Web.Path()+"\\Show\\"+Show1_2;
								// Exceptions from the recursive delete are swallowed, so a folder
								// that is absent or cannot be deleted does not stop the loop over
								// the remaining ids. The database row is already deleted by this
								// point.
								try
								{
									DirectoryInfo dir = new DirectoryInfo(Path);
									dir.Delete(true);
								}
								catch(Exception)
								{}

							}
						}
					}
					///////////////////////////////////////
					//清空缓存
					///////////////////////////////////////
					Show s = new Show();
					// Clear runs once after the whole loop, not once per deleted id, and it runs
					// even when nothing was deleted.
					s.Clear();
					Web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_3&M="+HttpUtility.UrlEncode(M));
					break;
				case "2":
					//单条数据修改
					Edit(id[0].ToString(),M);
					break;
				default:
					break;
			}
		}
		/// <summary>
		/// Renders the edit form for one Show1 record, filled with its stored values. The form
		/// posts back with A=D1_5 and the record id in a hidden field.
		/// </summary>
		public void Edit(String Show1_ID,String M)
		{
			Web Web = new Web();
			DB db = new DB();

			String strSQL;
			String dbConn = "QuaroLin_Show1";
			//取出原始数据
			String[] Show1 = new String[7];
			// Each slot is preset to "", so a column that Read leaves unset stays empty instead of
			// null, and the ToString calls below cannot fail.
			for (int i=0;i<7;i++)
			{
				Show1[i] = "";
			}
			strSQL = "select * from QuaroLin_Show1 where Show1_ID="+SqlNum(Show1_ID);
			// Read fills the array in the order of the column list, so Show1[0] is Show1_1 and
			// Show1[6] is Show1_7.
			db.Read(strSQL,dbConn,"Show1_1,Show1_2,Show1_3,Show1_4,Show1_5,Show1_6,Show1_7",ref Show1);
			
			String Show1_1  = Show1[0].ToString();
			String Show1_2  = Show1[1].ToString();
			String Show1_3 = Show1[2].ToString();
			String Show1_4 = Show1[3].ToString();
			String Show1_5 = Show1[4].ToString();
			String Show1_6 = Show1[5].ToString();
			String Show1_7 = Show1[6].ToString();


			#region 生成页面
			Web.Write("<script src=js/quarolin.js></script>");
			Web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
			Web.Write("<table width=100% class=bg5 >");
			Web.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 修改虚拟型象</td></tr></table></td></tr>");
			Web.Write("<tr class=bg5><td>");
			Web.Write("<table width=100% >");
			Web.Write("<tr><td align=right>型象名称</td><td><input name=Show1_1 size=30 maxlength=50 value='"+HtmlAttr(Show1_1)+"'></td></tr>");
			Web.Write("<tr><td align=right>备注</td><td><input name=Show1_5 size=30 maxlength=50 value='"+HtmlAttr(Show1_5)+"'></td></tr>");
			// Show1_2 is shown as text, not as an input, so this form cannot change it. The update
			// method below does not touch it either. This keeps the code consistent with the
			// folder name and with the Show2 rows that refer to it.
			Web.Write("<tr><td align=right>编码</td><td>"+HtmlAttr(Show1_2)+"</td></tr>");

			Web.Write("<tr><td align=right>宽度</td><td><input name=Show1_3 size=8 maxlength=8 value='"+HtmlAttr(Show1_3)+"'></td></tr>");
			Web.Write("<tr><td align=right>高度</td><td><input name=Show1_4 size=8 maxlength=8 value='"+HtmlAttr(Show1_4)+"'></td></tr>");


			Web.Write("<tr>");
			Web.Write("<td align=right>启用状态</td>");
			Web.Write("<td>");
			// Web.Checked gets the stored Show1_6 and one option value, so the radio that matches
			// the stored value is pre-selected.
			Web.Write("<input name=Show1_6 type=radio value='Y' "+Web.Checked(Show1_6, "Y" )+">启用&nbsp;&nbsp;");
			Web.Write("<input name=Show1_6 type=radio value='N' "+Web.Checked(Show1_6, "N" )+">停用&nbsp;&nbsp;");
			Web.Write("</td>");
			Web.Write("</tr>");

			Web.Write("<tr><td align=right>排队</td><td><input name=Show1_7 size=8 maxlength=8 value='"+HtmlAttr(Show1_7)+"'></td></tr>");
			Web.Write("<tr><td height=4 colspan=8></td></tr>");
			Web.Write("<tr><td height=4 colspan=8><hr></td></tr>");
			Web.Write("<tr><td align=center colspan=2>");
			
			Web.Write("<input type=hidden name=A value='D1_5'>");
			Web.Write("<input type=hidden name=We value='Admin_Show'>");
			Web.Write("<input type=hidden name=M value='"+HtmlAttr(M)+"'>");
			Web.Write("<input type=hidden name=Show1_ID value='"+HtmlAttr(Show1_ID)+"'>");
			Web.Write("<input type=submit value=' 确 定 '>");
			Web.Write("</td></tr>");
			Web.Write("</table>");
			Web.Write("</td></tr>");
			Web.Write("</table>");
			Web.Write("</form>");
			// ck() checks the fields in order. At the first field whose helper returns 0, it
			// selects that field and returns false, which cancels submission. When every check
			// passes it returns nothing, and the form submits.
			Web.Write("<script>");
			Web.Write("function ck()");
			Web.Write("{");
			Web.Write("if(Txt2(document.L.Show1_1.value)==0) {document.L.Show1_1.select(); return false;}");
			Web.Write("if(Num(document.L.Show1_3.value)==0) {document.L.Show1_3.select(); return false;}");
			Web.Write("if(Num(document.L.Show1_4.value)==0) {document.L.Show1_4.select(); return false;}");
			Web.Write("if(Txt2(document.L.Show1_7.value)==0) {document.L.Show1_7.select(); return false;}");
			Web.Write("if(Num(document.L.Show1_7.value)==0) {document.L.Show1_7.select(); return false;}");
			Web.Write("}");
			Web.Write("</script>");
			#endregion
		}
		/// <summary>
		/// Saves the edit form's fields into one Show1 row. Show1_3, Show1_4 and Show1_7 go in as
		/// unquoted numbers through SqlNum. The text fields are quoted and pass through SqlStr.
		/// </summary>
		public void Edit(String Show1_ID, 		String Show1_1, 		String Show1_3, 		String Show1_4, 		String Show1_5, 		String Show1_6, 		String Show1_7)
		{
			DB db = new DB();

			String strSQL;
			String dbConn = "QuaroLin_Show1";

			strSQL = "update QuaroLin_Show1 set"+
				" Show1_1='"+SqlStr(Show1_1)+"',"+
				"Show1_3="+SqlNum(Show1_3)+","+
				"Show1_4="+SqlNum(Show1_4)+","+
				"Show1_5='"+SqlStr(Show1_5)+"',"+
				"Show1_6='"+SqlStr(Show1_6)+"',"+
				"Show1_7="+SqlNum(Show1_7)+
				" where Show1_ID="+SqlNum(Show1_ID);
			db.Write(strSQL,dbConn);
			//清除缓存
			Show s = new Show();
			s.Clear();
		}



		/// <summary>
		/// Renders the form for adding a Show2 category under the given Show1 record. List nests it
		/// in a hidden cell, and clicking the red link toggles that cell.
		/// </summary>
		public void Add(String Show1_ID, String M)
		{
			Web Web = new Web();

			#region 生成页面
			Web.Write("<script src=js/quarolin.js></script>");
			Web.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
			Web.Write("<table width=100% class=bg5 >");
			Web.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 添加大类</td></tr></table></td></tr>");
			Web.Write("<tr class=bg5><td>");
			Web.Write("<table width=100% >");
			Web.Write("<tr><td align=right>大类名称</td><td><input name=Show2_1 size=30 maxlength=50 ></td></tr>");
			Web.Write("<tr><td align=right>备注</td><td><input name=Show2_6 size=30 maxlength=50 ></td></tr>");
                
			Web.Write("<tr><td align=right>排拆</td><td><input name=Show2_2 size=30 maxlength=8 onKeyPress=isnum() >"+
				"编码//只能填数字 ( 如：1,2,3,4... )"+
				"</td></tr>");


			Web.Write("<tr><td align=right>排拆</td><td>");
			Web.Write("<input name=Show2_3 size=80 maxlength=250 >");
			Web.Write("</td></tr>");

			// The display order starts at 50. The status radios start at N (disabled), so a new
			// category is disabled until someone enables it.
			Web.Write("<tr><td align=right>显示顺序</td><td><input name=Show2_4 size=8 maxlength=8 value=50 onKeyPress=isnum() ></td></tr>");



			Web.Write("<tr><td align=right>启用状态</td><td>");
			Web.Write("<input name=Show2_5 type=radio value=Y >启用&nbsp;&nbsp;");
			Web.Write("<input name=Show2_5 type=radio value=N checked >停用&nbsp;&nbsp;");
			Web.Write("</td></tr>");

			Web.Write("<tr><td height=4 colspan=8></td></tr>");

			Web.Write("<tr><td height=4 colspan=8><hr></td></tr>");
			Web.Write("<tr><td align=center colspan=2>");
			Web.Write("<input type=hidden name=A value='D1_7'>");
			Web.Write("<input type=hidden name=We value='Admin_Show'>");
			Web.Write("<input type=hidden name=M value='"+HtmlAttr(M)+"'>");
			Web.Write("<input type=hidden name=Show1_ID value='"+HtmlAttr(Show1_ID)+"'>");
			Web.Write("<input type=submit value=' 确 定 '>");
			Web.Write("</td></tr>");
			Web.Write("</table>");
			Web.Write("</td></tr>");
			Web.Write("</table>");
			Web.Write("</form>");
			Web.Write("<script>");
			Web.Write("function ck()");
			Web.Write("{");
			Web.Write("if(Txt2(document.L.Show2_1.value)==0) {document.L.Show2_1.select(); return false;}");
			// Show2_2 must pass three checks: Txt, Txt2 and Num. The label next to it asks for
			// digits only.
			Web.Write("if(Txt(document.L.Show2_2.value)==0) {document.L.Show2_2.select(); return false;}");
			Web.Write("if(Txt2(document.L.Show2_2.value)==0) {document.L.Show2_2.select(); return false;}");
			Web.Write("if(Num(document.L.Show2_2.value)==0) {document.L.Show2_2.select(); return false;}");
			Web.Write("if(Num(document.L.Show2_4.value)==0) {document.L.Show2_4.select(); return false;}");
			Web.Write("}");
			Web.Write("</script>");
			#endregion
		}

		/// <summary>
		/// Inserts a new Show2 row under the parent named by Show1_ID. The row stores the parent's
		/// Show1_2 code rather than its id, so the parent's code is looked up first.
		/// </summary>
		public void Add2(String Show1_ID, 		String Show2_1, 		String Show2_2, 		String Show2_3, 		String Show2_4, 		String Show2_5, 		String Show2_6)
		{
			DB db = new DB();
			Web Web = new Web();
			String strSQL;
			String dbConn = "QuaroLin_Show2";

			///////////////////////////////////////
			//取出对应的目录名
			///////////////////////////////////////

			strSQL = "select Show1_2 from QuaroLin_Show1 where Show1_ID="+SqlNum(Show1_ID);
			String Show1_2 = db.Read(strSQL,"QuaroLin_Show1","Show1_2");

			///////////////////////////////////////
			//查询目标编码是否存在
			///////////////////////////////////////
			strSQL = "select * from QuaroLin_Show2 where Show1_2='"+SqlStr(Show1_2)+"' and Show2_2='"+SqlStr(Show2_2)+"'";
			// The duplicate test covers only this parent's categories. The same Show2_2 may exist
			// under a different Show1_2. When a match is found, the page gets an alert and a
			// history step back.
			if (!db.IsNull(strSQL,dbConn))
			{
				Web.Write("<script>alert(d36);window.history.go(-1)</script>");
				Web.WriteEnd();
			}

			// Show2_4 is the only unquoted value, as it is numeric. A non-numeric entry reaches
			// the insert as SQL NULL, through SqlNum.
			strSQL = " insert into QuaroLin_Show2(Show1_2,Show2_1,Show2_2,Show2_3,Show2_4,Show2_5,Show2_6) values('"+SqlStr(Show1_2)+"','"+SqlStr(Show2_1)+"','"+SqlStr(Show2_2)+"','"+SqlStr(Show2_3)+"',"+SqlNum(Show2_4)+",'"+SqlStr(Show2_5)+"','"+SqlStr(Show2_6)+"')";
			db.Write(strSQL,dbConn);
			
			///////////////////////////////////////
			//清空缓存
			///////////////////////////////////////
			Show s = new Show();
			s.Clear2();

		}
		/// <summary>
		/// Renders the category list for one Show1 record. The page has a breadcrumb, the hidden
		/// add form, one page of Show2 rows and the bulk-action controls. With an empty id it
		/// writes nothing at all.
		/// </summary>
		public void List(String Show1_ID, String M)
		{
			Web Web = new Web();
			DB db = new DB();
			String strSQL;
			String dbConn = "QuaroLin_Show1";
			String Show1_1,Show1_2;

			if (Show1_ID=="")
			{
				return;
			}
			String[] Show1 = {"",""};
			strSQL = "select * from QuaroLin_Show1 where Show1_ID="+SqlNum(Show1_ID);
			// Show1_1 goes into the breadcrumb and Show1_2 filters the Show2 rows. The array's ""
			// defaults cover a record that is not found.
			db.Read(strSQL,dbConn,"Show1_1,Show1_2",ref Show1);
			Show1_1 = Show1[0].ToString();
			Show1_2 = Show1[1].ToString();


			#region 生成页面
			Web.Write("<script src=js/quarolin.js></script>");

			//大类添加
			Web.Write("<table width=100% class=bg1 cellspacing=1>");
			Web.Write("<tr>");
			Web.Write("<td>当前位置 > ");
			Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M="+HttpUtility.UrlEncode(M)+">型象列表</a> > ");
			Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M="+HttpUtility.UrlEncode(M)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID)+">"+HtmlAttr(Show1_1)+"</a> > ");
			Web.Write("<span onclick=Co('Add') style=cursor:hand;color:red>/添加大类</span>");
			Web.Write("</td>");
			Web.Write("</tr>");
			Web.Write("<tr>");
			Web.Write("<td ID=Add style=display:none>");
			// Add writes its form straight into the current output, so calling it between these
			// cell tags places the form inside the collapsible cell.
			Add(Show1_ID, M);
			Web.Write("</td>");
			Web.Write("</tr>");
			Web.Write("</table>");

			Web.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");

			Web.Write("<table width=100% class=bg1 cellspacing=1>");

			Web.Write("<tr align=center height=25 class=bg7>");
			Web.Write("<td>选择</td>");
			Web.Write("<td>大类名称</td>");
			Web.Write("<td>启用状态</td>");
			Web.Write("<td>备注</td>");
			Web.Write("<td>编码</td>");
			Web.Write("<td>排斥的部位</td>");
			Web.Write("<td>显示顺序</td>");
			Web.Write("</tr>");

			///////////////////////////////////////
			//读路径
			///////////////////////////////////////
			dbConn = "QuaroLin_Show2";
			Web.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
			String dbPath="";
			dbType d = new dbType();
			Road R = new Road();
			// The database type read here picks the ADO.NET provider; a type other than Access or MSSQL
			// matches no case below, so no rows are rendered.
			R.Read(dbConn,ref d,ref dbPath);

			///////////////////////////////////////
			//读需要的参数
			///////////////////////////////////////
			PageBelrinia PageBelrinia = new PageBelrinia();
			// MaxDr counts only this parent's categories, so the pager's page total matches the
			// rows that the filtered query below returns.
			PageBelrinia.MaxDr = db.Max("select count(*) as c from "+dbConn+" where Show1_2='"+SqlStr(Show1_2)+"'",dbConn);
			PageBelrinia.Url = "D1_6&We=Admin_Show&M="+HttpUtility.UrlEncode(M)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID);
			PageBelrinia.PageNum = 15;
			int NextPage = 1;
			String NextPageText = Web.ck("NextPage");
			try
			{
				// A value that is non-numeric or outside the Int16 range throws, and the catch
				// leaves the default of 1. For example, "abc" or "40000" both give page 1.
				NextPage = Convert.ToInt16(NextPageText);
			}
			catch(Exception)
			{

			}
			int NextPageInput = 1;
			String NextPageInputText = Web.ck("NextPageInput");
			try
			{
				NextPageInput = Convert.ToInt16(NextPageInputText);
			}
			catch(Exception)
			{

			}
			String NextPageInputYN = Web.ck("NextPageInputYN");
			PageBelrinia.NextPage = NextPage;
			PageBelrinia.NextPageInput = NextPageInput;
			PageBelrinia.NextPageInputYN  = NextPageInputYN;
			// Init uses MaxDr, PageNum, NextPage and NextPageInput to set BeginDr and EndDr, so
			// every one of them must be assigned before this call.
			PageBelrinia.Init();
			// Fetches only the first EndDr rows and lets the reader loops skip the rows before
			// BeginDr; the page window is cut by counting rows in List_SQL and List_MDB. Ordering
			// by Show2_4 descending means a higher order value lists earlier, which matches the up
			// arrow adding 1.
			strSQL = "select top "+PageBelrinia.EndDr+" * from "+dbConn+" where Show1_2='"+SqlStr(Show1_2)+"' order by Show2_4 DESC";
			// Both branches get dbPath from Road.Read as the connection string for their own
			// provider.
			switch (d)
			{
				case dbType.Access:
					List_MDB(Show1_ID, M, strSQL,dbPath,PageBelrinia.BeginDr,PageBelrinia.EndDr);
					break;
				case dbType.MSSQL:
					List_SQL(Show1_ID, M, strSQL,dbPath,PageBelrinia.BeginDr,PageBelrinia.EndDr);
					break;
			}

			Web.Write("<tr class=bg5><td align=right colspan=18>");
			Web.Write("<table width=50%>");
			Web.Write("<tr align=center>");
			Web.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show2_ID')>全选</td>");
			Web.Write("<td><input type=radio name=SelDo value='1'>删除</td>");
			Web.Write("<td><input type=radio name=SelDo value='2'>修改</td>");
			Web.Write("<td>");
			Web.Write("<input type=hidden name=M value='"+HtmlAttr(M)+"'>");
			Web.Write("<input type=hidden name=Show1_ID value='"+HtmlAttr(Show1_ID)+"'>");
			Web.Write("<input type=hidden name=A value='D1_8'>");
			Web.Write("<input type=hidden name=We value='Admin_Show'>");
			Web.Write("</td>");
			Web.Write("<td width=50% align=right><input type=submit value=' 执 行 '></td>");
			Web.Write("</table>");
			Web.Write("</td></tr>");
			Web.Write("</table>");

			Web.Write("</form>");

			// The pager links are written after the form closes, so they are not part of the Reg
			// form's post.
			Web.Write(PageBelrinia.Code("Down"));
			Web.Write("<script>");
			Web.Write("function Ck2()");
			Web.Write("{");
			// Ck2 blocks submission unless at least one Show2_ID box is checked (alert d6) and one
			// SelDo radio is chosen (alert d7).
			Web.Write("n=Reg.elements.length;S=0;");
			Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show2_ID'){if(Reg.elements[i].checked==true){S++;}}}");
			Web.Write("if(S<1){alert(d6);return false;}");
			Web.Write("S=0;");
			Web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
			Web.Write("if(S<1){alert(d7);return false;}");
			Web.Write("}");
			Web.Write("</script>");
			#endregion
		}
		/// <summary>
		/// Writes one table row for a Show2 record. It has a checkbox holding the id, the name
		/// linking to A=D2_1, a status toggle link, the remaining fields and the order arrows.
		/// Every field is attribute-encoded, and every id is URL-encoded.
		/// </summary>
		private void List2(
			String Show1_ID, 
			String M, 
			String Show2_1,
			String Show2_2,
			String Show2_3,
			String Show2_4,
			String Show2_5,
			String Show2_6,
			String Show2_ID)
		{
			Web Web = new Web();
			#region 生成页面
			Web.Write("<tr align=center class=bg5 height=20>");
			Web.Write("<td>");
			Web.Write("<input type=checkbox name=Show2_ID value='"+HtmlAttr(Show2_ID)+"'>");
			Web.Write("</td>");
			Web.Write("<td align=left><a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M="+HttpUtility.UrlEncode(M)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID)+" style=color:#f00>"+HtmlAttr(Show2_1)+"</a></td>");
			Web.Write("<td>");
			// The toggle link always sends the opposite value. Only an exact "Y" links to N, so
			// "N", "" or any other value links to Y.
			if (Show2_5 == "Y")
			{
				Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1_2&M="+HttpUtility.UrlEncode(M)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID)+"&Show2_5=N style=color:#f00;font-size:14>"+HtmlAttr(Show2_5)+"</a>");
			}
			else
			{
				Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1_2&M="+HttpUtility.UrlEncode(M)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID)+"&Show2_5=Y style=color:#f00;font-size:14>"+HtmlAttr(Show2_5)+"</a>");
			}
			Web.Write("</td>");
			Web.Write("<td>"+HtmlAttr(Show2_6)+"</td>");
			Web.Write("<td>"+HtmlAttr(Show2_2)+"</td>");
			Web.Write("<td>"+HtmlAttr(Show2_3)+"</td>");
			Web.Write("<td>");
			// The down arrow sends Show2_4=-1 and the up arrow sends 1. Both go to A=D2_1_1 as a
			// relative step, not as a new absolute value.
			Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1_1&M="+HttpUtility.UrlEncode(M)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID)+"&Show2_4=-1><img src="+CssUrl+"/show/12/Down.gif onmouseover=this.src='"+CssUrl+"/show/12/Down_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Down.gif'></a>");
			Web.Write(" "+HtmlAttr(Show2_4)+" ");
			Web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1_1&M="+HttpUtility.UrlEncode(M)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID)+"&Show2_4=1><img src="+CssUrl+"/show/12/Up.gif onmouseover=this.src='"+CssUrl+"/show/12/Up_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Up.gif'></a>");
			Web.Write("</td>");
			Web.Write("</tr>");
			#endregion

		}
		/// <summary>
		/// Adds the posted step to the stored order inside the SQL statement itself. For example,
		/// with a stored 50 and a step of -1, the row is saved with 49.
		/// </summary>
		public void Index(String Show2_ID, 		String Show2_4)
		{
			DB db = new DB();

			String strSQL;
			String dbConn = "QuaroLin_Show2";
			strSQL = "update QuaroLin_Show2 set Show2_4=Show2_4 + "+SqlNum(Show2_4)+" where Show2_ID="+SqlNum(Show2_ID);
			db.Write(strSQL,dbConn);
			///////////////////////////////////////
			//清空缓存
			///////////////////////////////////////
			Show s = new Show();
			s.Clear2();
		}
		/// <summary>
		/// Sets the enabled flag to whatever value is posted. The only values offered come from
		/// List2's toggle links, Y and N.
		/// </summary>
		public void Open2(String Show2_ID, 		String Show2_5)
		{
			DB db = new DB();

			String strSQL;
			String dbConn = "QuaroLin_Show2";
			strSQL = "update QuaroLin_Show2 set Show2_5= '"+SqlStr(Show2_5)+"' where Show2_ID="+SqlNum(Show2_ID);
			db.Write(strSQL,dbConn);
			///////////////////////////////////////
			//清空缓存
			///////////////////////////////////////
			Show s = new Show();
			s.Clear2();
		}

		/// <summary>
		/// Reads one page of Show2 rows with SqlClient and passes each row to List2. dbConn here is
		/// the connection string from Road.Read, not a table name.
		/// </summary>
		private void List_SQL(String Show1_ID, String M,String strSQL,String dbConn,int BeginDr,int EndDr)
		{
			String Show2_ID,	
				Show2_1,	
				Show2_2,	
				Show2_3,	
				Show2_4,	
				Show2_5,	
				Show2_6;
			SqlConnection myConnection = new SqlConnection(dbConn);
			try
			{
				SqlCommand myCommand = new SqlCommand(strSQL);
				myCommand.Connection = myConnection;
				myCommand.Connection.Open();
				SqlDataReader dr = myCommand.ExecuteReader();
				for (int i=0;i<BeginDr && dr.Read();i++)
				{
				}
				// The first BeginDr rows are skipped above, then the loop runs EndDr minus
				// BeginDr times, so the rows shown are rows BeginDr to EndDr. When the reader
				// runs out early, the remaining iterations do nothing.
				for (int i=BeginDr;i<EndDr;i++)
				{
					if (dr.Read())
					{
						Show2_ID = dr["Show2_ID"].ToString();	
						Show2_1 = dr["Show2_1"].ToString();	
						Show2_2 = dr["Show2_2"].ToString();	
						Show2_3 = dr["Show2_3"].ToString();	
						Show2_4 = dr["Show2_4"].ToString();	
						Show2_5 = dr["Show2_5"].ToString();	
						Show2_6 = dr["Show2_6"].ToString();
						List2(Show1_ID,M, 
							Show2_1,
							Show2_2,
							Show2_3,
							Show2_4,
							Show2_5,
							Show2_6,
							Show2_ID);
					}
				}
				myCommand.Connection.Close();
				myConnection.Close();
			}
			finally
			{
				// Dispose in finally releases the connection even when Open, ExecuteReader or a
				// row write throws. On the normal path the Close calls above run first.
				myConnection.Dispose();
			}
		}
		/// <summary>
		/// Does the same job as List_SQL through OleDb, for Access. Only the provider classes
		/// differ.
		/// </summary>
		private void List_MDB(String Show1_ID, String M,String strSQL,String dbConn,int BeginDr,int EndDr)
		{
			String Show2_ID,	
				Show2_1,	
				Show2_2,	
				Show2_3,	
				Show2_4,	
				Show2_5,	
				Show2_6;	
			OleDbConnection myConnection = new OleDbConnection(dbConn);
			try
			{
				OleDbCommand myCommand = new OleDbCommand(strSQL);
				myCommand.Connection = myConnection;
				myCommand.Connection.Open();
				OleDbDataReader dr = myCommand.ExecuteReader();
				for (int i=0;i<BeginDr && dr.Read();i++)
				{
				}
				// Same row-window behaviour as the SQL Server reader: one Read per iteration,
				// starting after the skipped BeginDr rows, and stopping output quietly once the
				// reader is exhausted.
				for (int i=BeginDr;i<EndDr;i++)
				{
					if (dr.Read())
					{
						Show2_ID = dr["Show2_ID"].ToString();	
						Show2_1 = dr["Show2_1"].ToString();	
						Show2_2 = dr["Show2_2"].ToString();	
						Show2_3 = dr["Show2_3"].ToString();	
						Show2_4 = dr["Show2_4"].ToString();	
						Show2_5 = dr["Show2_5"].ToString();	
						Show2_6 = dr["Show2_6"].ToString();
						List2(Show1_ID,M, 
							Show2_1,
							Show2_2,
							Show2_3,
							Show2_4,
							Show2_5,
							Show2_6,
							Show2_ID);
					}
				}
				myCommand.Connection.Close();
				myConnection.Close();
			}
			finally
			{
				myConnection.Dispose();
			}
		}


		/// <summary>
		/// Handles a bulk action on Show2 categories. Show2_ID is comma-separated. Show1_ID is used
		/// only to redirect back to the parent's list and to pass to the edit call.
		/// </summary>
		public void Admin(String SelDo,String Show1_ID,String Show2_ID,String M)
		{
			Web Web = new Web();
			DB db = new DB();
			String[] str = {"",""};
			String strSQL,Show1_2,Show2_2;
			String dbConn = "QuaroLin_Show2";
			String[] id = Show2_ID.Split(',');
			switch (SelDo)
			{
				case "1":
					foreach(String v_Show2_ID in id)
					{
						if (v_Show2_ID != "")
						{
							#region 删除文件
							strSQL = "select Show1_2,Show2_2 from QuaroLin_Show2 where Show2_ID="+SqlNum(v_Show2_ID);
							// str is declared once outside the loop and refilled for each id, and
							// both codes are taken from this single Read.
							db.Read(strSQL,"Dot_Show2","Show1_2,Show2_2",ref str);
							Show1_2 = str[0].ToString();
							Show2_2 = str[1].ToString();
							// Both codes are needed. With an empty Show2_2 the path below would
							// point at the parent's folder, and with an empty Show1_2 it would
							// point at a folder directly under Show.
							if (String.IsNullOrEmpty(Show1_2) || String.IsNullOrEmpty(Show2_2))
							{
								continue;
							}
							//如果虚拟型象大类目录下没有数据，就清除
							strSQL = "select Show3_ID from QuaroLin_Show3 "+
								"where Show1_2='"+SqlStr(Show1_2)+"' "+
								"and Show2_2='"+SqlStr(Show2_2)+"'";
							// A category is deleted only when no Show3 row matches both its parent
							// code and its own code. A category in use is skipped with no message.
							if (db.IsNull(strSQL,"QuaroLin_Show3"))
							{
								strSQL = "delete from QuaroLin_Show2 where Show2_ID ="+SqlNum(v_Show2_ID);
								db.Write(strSQL,dbConn);
								///////////////////////////////////////
								//请空对应的虚拟型象的文件夹
								///////////////////////////////////////
								String Path = Web.Path()+"\\Show\\"+Show1_2+"\\"+Show2_2;
								try
								{
									DirectoryInfo dir = new DirectoryInfo(Path);
									dir.Delete(true);
								}
								catch(Exception)
								{}
							}
							#endregion
						}
					}
					///////////////////////////////////////
					//清空缓存
					///////////////////////////////////////
					{
						Show s = new Show();
						s.Clear2();
					}
					// After the loop the page returns to this parent's category list (A=D1_6), the
					// same page the Reg form was posted from.
					Web.GoTo("ObraLix.aspx?We=Admin_Show&A=D1_6&M="+HttpUtility.UrlEncode(M)+"&Show1_ID="+HttpUtility.UrlEncode(Show1_ID));
					break;
				case "2":
					//单条数据修改
					Edit(Show1_ID,id[0].ToString(),M);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Doubles every single quote so the value can sit inside a quoted SQL literal. For
		/// example, O'Neil becomes O''Neil, and null becomes "".
		/// </summary>
		private String SqlStr(String v)
		{
			if (v == null)
			{
				return "";
			}
			return v.Replace("'","''");
		}

		/// <summary>
		/// Turns the input into an invariant-culture number, or into the SQL keyword NULL. For
		/// example, " 7 " gives 7, "1,000" gives 1000 (Number style allows thousands separators),
		/// and "abc" or null gives NULL.
		/// </summary>
		private String SqlNum(String v)
		{
			decimal d;
			if (v != null && decimal.TryParse(v.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out d))
			{
				// Decimal keeps trailing zeros on output, so "12.50" stays 12.50. The invariant
				// culture keeps a period as the decimal mark whatever the server's culture is.
				return d.ToString(CultureInfo.InvariantCulture);
			}
			return "NULL";
		}
	}
}
