/*
 * Builds admin HTML pages and handles their posts for records in QuaroLin_Show2 and their child
 * rows in QuaroLin_Show3. Each form-rendering method writes markup through a new Web instance, and
 * its hidden inputs name the action (the A value) that the matching data-writing overload serves.
 * Writes go through DB.Write and are followed by Show.Clear2 or Show.Clear3. List_Sub reads the
 * parent record, embeds the add form, and pages child rows through an OleDb or SqlClient reader,
 * depending on what Road reports for the table. The helpers at the bottom encode every value
 * before it goes into HTML, URLs or SQL text.
 */
using System;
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
		/// Renders the edit form for one QuaroLin_Show2 record, with a breadcrumb back to its
		/// QuaroLin_Show1 parent, and posts A=D1_9 back to ObraLix.aspx.
		/// </summary>
		public void Edit(string Show1_ID,string Show2_ID,string M)
		{
			Web W	=new	Web();
			DB  DB=new DB();
			string dbConn;
			string strSQL,Show1_1,Show2_1,Show2_2,Show2_3,Show2_4,Show2_5,Show2_6;

			// Prefilling each slot with an empty string means a column the read does not fill
			// still yields "" rather than null when ToString is called below.
			string[] lngArrayResult=new string[6];
			int ColumnGetS=0;
			for(ColumnGetS=0;ColumnGetS < 6;ColumnGetS++)
			{
				lngArrayResult[ColumnGetS]="";
			}

			dbConn="QuaroLin_Show1";
			// SqlNumber turns a non-numeric ID into 0, so a bad Show1_ID queries ID 0 instead of
			// breaking the SQL text.
			strSQL="select * from QuaroLin_Show1 where Show1_ID="+SqlNumber(Show1_ID);
			Show1_1=DB.Read(strSQL,dbConn,"Show1_1");
			dbConn="QuaroLin_Show2";
			strSQL="select * from QuaroLin_Show2 where Show2_ID="+SqlNumber(Show2_ID);
			// The column list order decides which array slot each value lands in, so slot 0 is
			// Show2_1 and slot 5 is Show2_6.
			DB.Read(strSQL,dbConn,"Show2_1,Show2_2,Show2_3,Show2_4,Show2_5,Show2_6",ref lngArrayResult);
			Show2_1=lngArrayResult[0].ToString();
			Show2_2=lngArrayResult[1].ToString();
			Show2_3=lngArrayResult[2].ToString();
			Show2_4=lngArrayResult[3].ToString();
			Show2_5=lngArrayResult[4].ToString();
			Show2_6=lngArrayResult[5].ToString();

			// quarolin.js is loaded first because the generated ck() and the isnum key handler
			// call functions defined outside this page.
			W.Write("<script src=js/quarolin.js></script>");
			W.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
			W.Write("<table width=100% class=bg5 >");
			W.Write("<tr>");
			W.Write("<td>当前位置 > ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M="+UrlPart(M)+">型象列表</a> > ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M="+UrlPart(M)+"&Show1_ID="+UrlPart(Show1_ID)+">"+HtmlText(Show1_1)+"</a>  ");
			W.Write("</td>");
			W.Write("</tr>");
			W.Write("<tr class=bg5><td>");
			W.Write("<table width=100% >");

			W.Write("<tr><td align=right>大类名称</td><td><input name=Show2_1 size=30 maxlength=50 value='"+HtmlText(Show2_1)+"' ></td></tr>");
			W.Write("<tr><td align=right>备注</td><td><input name=Show2_6 size=30 maxlength=50 value='"+HtmlText(Show2_6)+"' ></td></tr>");
			// Show2_2 is shown as plain text with no input, so it is never posted and the update
			// overload cannot change it.
			W.Write("<tr><td align=right>编码</td><td>"+HtmlText(Show2_2)+"</td></tr>");

			W.Write("<tr><td align=right>排拆</td><td>");
			W.Write("<input name=Show2_3 size=80 maxlength=250  value='"+HtmlText(Show2_3)+"'>");
			W.Write("</td></tr>");
			W.Write("<tr><td align=right>显示顺序</td><td><input name=Show2_4 size=8 maxlength=8 onKeyPress=isnum()  value='"+HtmlText(Show2_4)+"'></td></tr>");
			W.Write("<tr><td align=right>启用状态</td><td>");
			// W.Checked is given the stored value and the radio's own value; the radio is expected
			// to come out pre-selected when the two match.
			W.Write("<input name=Show2_5 type=radio value=Y "+W.Checked(Show2_5,"Y")+">启用&nbsp;&nbsp;");
			W.Write("<input name=Show2_5 type=radio value=N "+W.Checked(Show2_5,"N")+">停用&nbsp;&nbsp;");
			W.Write("</td></tr>");
			W.Write("<tr><td height=4 colspan=8></td></tr>");
			W.Write("<tr><td height=4 colspan=8><hr></td></tr>");
			W.Write("<tr><td align=center colspan=2>");
			// These hidden fields carry the action code and both IDs through the post, so the
			// update overload receives the IDs without the user seeing them.
			W.Write("<input type=hidden name=A value='D1_9'>");
			W.Write("<input type=hidden name=We value='Admin_Show'>");
			W.Write("<input type=hidden name=M value='"+HtmlText(M)+"'>");
			W.Write("<input type=hidden name=Show1_ID value='"+HtmlText(Show1_ID)+"'>");
			W.Write("<input type=hidden name=Show2_ID value='"+HtmlText(Show2_ID)+"'>");
			W.Write("<input type=submit value=' 确 定 '>");
			W.Write("</td></tr>");
			W.Write("</table>");
			W.Write("</td></tr>");
			W.Write("</table>");
			W.Write("</form>");
			W.Write("<script>");

			// ck() is the onsubmit handler; when Txt2 or Num returns 0 for a field, it selects
			// that field and returns false, which stops the submit.
			W.Write("function ck()");
			W.Write("{");
			W.Write("if(Txt2(document.L.Show2_1.value)==0) {document.L.Show2_1.select(); return false;}");
			W.Write("if(Num(document.L.Show2_4.value)==0) {document.L.Show2_4.select(); return false;}");
			W.Write("}");
			W.Write("</script>");

		}
		/// <summary>
		/// Handles the post from the edit form above: it overwrites five columns of the
		/// QuaroLin_Show2 row matched by Show2_ID.
		/// </summary>
		public void Edit(string Show1_ID,string Show2_ID,string Show2_1,string Show2_3,string Show2_4,string Show2_5,string Show2_6,string M)
		{
			DB	DB	=new DB();
			string	strSQL;
			string	dbConn="QuaroLin_Show2";
			//更新
			strSQL="update QuaroLin_Show2 set Show2_1='"+SqlText(Show2_1)+"',Show2_3='"+SqlText(Show2_3)+"',Show2_4="+SqlNumber(Show2_4)+",Show2_5='"+SqlText(Show2_5)+"',Show2_6='"+SqlText(Show2_6)+"' where Show2_ID="+SqlNumber(Show2_ID);
			// Show2_4 goes through SqlNumber, so input such as "abc" is stored as 0 rather than
			// breaking the statement.
			DB.Write(strSQL,dbConn);

			// Clear2 is called only after the update has been written.
			Show	S=new Show();
			S.Clear2();
		}
		/// <summary>
		/// Renders the add form for a new QuaroLin_Show3 row under the given Show2_ID; List_Sub
		/// writes it into a hidden table cell.
		/// </summary>
		public void Add_Sub(string Show2_ID,string M)
		{
			Web W	=new	Web();
			DB DB	=new DB();
			W.Write("<script src=js/quarolin.js></script>");

			string	strSQL="select Show2_4 from QuaroLin_Show2 where Show2_ID="+SqlNumber(Show2_ID);
			DB.Read(strSQL,"QuaroLin_Show2","Show2_4");
			W.Write("<form name=L method=post action='ObraLix.aspx' onsubmit=return(ck())>");
			W.Write("<table width=100% class=bg5 >");
			W.Write("<tr class=bg1><td><table width=100% ><tr><td>&nbsp;当前操作 > 添加小类</td></tr></table></td></tr>");
			W.Write("<tr class=bg5><td>");
			W.Write("<table width=100% >");
			W.Write("<tr><td align=right>小类名称</td><td><input name=Show3_1 size=30 maxlength=50 ></td></tr>");
			W.Write("<tr><td align=right>备注</td><td><input name=Show3_10 size=30 maxlength=50 ></td></tr>");
			W.Write("<tr><td align=right>编码</td><td><input name=Show3_2 size=30 maxlength=8 onKeyPress=isnum() >只能填数字 ( 如：1,2,3,4... )</td></tr>");
			
			W.Write("<tr><td align=right>排拆</td><td>");
			W.Write("<input name=Show3_3 size=80 maxlength=250 >");
			W.Write("</td></tr>");
			// New rows default to 50 for both Show3_4 and Show3_11, start with Show3_5 set to N,
			// and start with Show3_9 set to 1.
			W.Write("<tr><td align=right>层叠顺序</td><td><input name=Show3_4 size=8 maxlength=8 value=50 onKeyPress=isnum() ></td></tr>");
			W.Write("<tr><td align=right>启用状态</td><td>");
			W.Write("<input name=Show3_5 type=radio value=Y >启用&nbsp;&nbsp;");
			W.Write("<input name=Show3_5 type=radio value=N checked>停用&nbsp;&nbsp;");
			W.Write("</td></tr>");
			W.Write("<tr><td align=right>换装方式</td><td>");
			W.Write("<input name=Show3_9 type=radio value=1 checked >替换&nbsp;&nbsp;");
			W.Write("<input name=Show3_9 type=radio value=2 >层叠&nbsp;&nbsp;");
			W.Write("（本类别下面的图以什么方式显示）</td></tr>");
			W.Write("<tr><td align=right>显示顺序</td><td><input name=Show3_11 size=8 maxlength=8 value='50' onKeyPress=isnum() ></td></tr>");
			W.Write("<tr><td height=4 colspan=8></td></tr>");
			W.Write("<tr><td height=4 colspan=8><hr></td></tr>");
			W.Write("<tr><td align=center colspan=2>");
			// A=D2_0 routes the post to the insert overload of Add_Sub, together with the hidden
			// Show2_ID.
			W.Write("<input type=hidden name=A value='D2_0'>");
			W.Write("<input type=hidden name=We value='Admin_Show'>");
			W.Write("<input type=hidden name=M value='"+HtmlText(M)+"'>");
			W.Write("<input type=hidden name=Show2_ID value='"+HtmlText(Show2_ID)+"'>");
			W.Write("<input type=submit DataSrc='#Language_Data_Page' DataFld='d8' value=' 确 定 '>");
			W.Write("</td></tr>");
			W.Write("</table>");
			W.Write("</td></tr>");
			W.Write("</table>");
			W.Write("</form>");
			W.Write("<script>");
			W.Write("function ck()");
			W.Write("{");
			// Show3_2 is checked three times in a row, by Txt, Txt2 and Num; the first check that
			// returns 0 selects the field and cancels the submit.
			W.Write("if(Txt2(document.L.Show3_1.value)==0) {document.L.Show3_1.select(); return false;}");
			W.Write("if(Txt(document.L.Show3_2.value)==0) {document.L.Show3_2.select(); return false;}");
			W.Write("if(Txt2(document.L.Show3_2.value)==0) {document.L.Show3_2.select(); return false;}");
			W.Write("if(Num(document.L.Show3_2.value)==0) {document.L.Show3_2.select(); return false;}");
			W.Write("if(Num(document.L.Show3_4.value)==0) {document.L.Show3_4.select(); return false;}");
			W.Write("if(Txt2(document.L.Show3_11.value)==0) {document.L.Show3_11.select(); return false;}");
			W.Write("if(Num(document.L.Show3_11.value)==0) {document.L.Show3_11.select(); return false;}");
			W.Write("}");
			W.Write("</script>");
		}
		/// <summary>
		/// Inserts a QuaroLin_Show3 row, copying Show1_2 and Show2_2 from the parent QuaroLin_Show2
		/// row so the child can later be found by that pair.
		/// </summary>
		public void Add_Sub(string Show2_ID,string Show3_1,string Show3_2,string Show3_3,string Show3_4,string Show3_5,string Show3_9,string Show3_10,string Show3_11,string Show3_12)
		{
			Web W	=new	Web();
			DB	DB	=new DB();
			string	Show1_2,Show2_2,strSQL;
			string	dbConn="QuaroLin_Show3";


			// Two slots, for Show1_2 and Show2_2, in that order.
			string[] lngArrayResult=new string[2];
			int ColumnGetS=0;
			for(ColumnGetS=0;ColumnGetS < 2;ColumnGetS++)
			{
				lngArrayResult[ColumnGetS]="";
			}
			strSQL="select * from QuaroLin_Show2 where Show2_ID=" + SqlNumber(Show2_ID);
			DB.Read(strSQL,"QuaroLin_Show2","Show1_2,Show2_2",ref lngArrayResult);
			Show1_2=lngArrayResult[0].ToString();
			Show2_2=lngArrayResult[1].ToString();

			// The duplicate check is scoped by Show1_2 alone, not by Show2_2, so a Show3_2 value
			// already used under a different Show2 record that shares the same Show1_2 still
			// counts as a match.
			strSQL="select * from QuaroLin_Show3 where Show1_2='"+SqlText(Show1_2)+"' and Show3_2='"+SqlText(Show3_2)+"'";
			// When a match exists, the page gets an alert script that steps back one history
			// entry, and then W.WriteEnd is called.
			if(DB.IsNull(strSQL,dbConn)==false)
			{
				W.Write("<script>alert(d36);window.history.go(-1)</script>");
				W.WriteEnd();
			}
			// Numeric columns (Show3_4, Show3_11, Show3_12) go through SqlNumber and are written
			// unquoted; all other values are quoted and have their apostrophes doubled by SqlText.
			strSQL=" insert into QuaroLin_Show3(Show1_2,Show2_2,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_9,Show3_10,Show3_11,Show3_12 ) values('"+SqlText(Show1_2)+"','"+SqlText(Show2_2)+"','"+SqlText(Show3_1)+"','"+SqlText(Show3_2)+"','"+SqlText(Show3_3)+"',"+SqlNumber(Show3_4)+",'"+SqlText(Show3_5)+"','"+SqlText(Show3_9)+"','"+SqlText(Show3_10)+"',"+SqlNumber(Show3_11)+","+SqlNumber(Show3_12)+")";
			DB.Write(strSQL,dbConn);

			// Clear3 is called only after the insert has been written.
			Show S=new Show();
			S.Clear3();

		}

		/// <summary>
		/// Renders the paged list of QuaroLin_Show3 rows for one Show2_ID, with the breadcrumb, the
		/// embedded add form and the bulk-action footer.
		/// </summary>
		public void List_Sub(string Show2_ID,string M)
		{
			// An empty Show2_ID ends the method before anything is written.
			if(Show2_ID == "")
			{
				return;
			}
			DB	DB	=new DB();
			Web W	=new	Web();
			string	Show1_ID,Show1_1,Show1_2,Show2_1,Show2_2;
			string	dbConn="QuaroLin_Show2";
			string	strSQL;
			string[] lngArrayResult	=new string[3];
			int ColumnGetS=0;
			for(ColumnGetS=0;ColumnGetS < 3;ColumnGetS++)
			{
				lngArrayResult[ColumnGetS]="";
			}
			strSQL	="select * from QuaroLin_Show2 where Show2_ID=" + SqlNumber(Show2_ID);
			// Fills slots 0–2 with Show1_2, Show2_1 and Show2_2, which key both the breadcrumb
			// lookup and the child-row queries below.
			DB.Read(strSQL,dbConn,"Show1_2,Show2_1,Show2_2",ref lngArrayResult);
			Show1_2=lngArrayResult[0].ToString();
			Show2_1=lngArrayResult[1].ToString();
			Show2_2=lngArrayResult[2].ToString();

			dbConn="QuaroLin_Show1";
			// The QuaroLin_Show1 parent is found by its Show1_2 value, not by an ID, because that
			// value is what the Show2 row stores.
			strSQL="select * from QuaroLin_Show1 where Show1_2='"+SqlText(Show1_2)+"'";
			// The same array is reused, so only slots 0 and 1 are overwritten, with Show1_ID and
			// Show1_1.
			DB.Read(strSQL,dbConn,"Show1_ID,Show1_1",ref lngArrayResult);

			Show1_ID=lngArrayResult[0].ToString();
			Show1_1=lngArrayResult[1].ToString();


			W.Write("<script src=js/quarolin.js></script>");
			W.Write("<table width=100% class=bg1 cellspacing=1>");
			W.Write("<tr>");
			W.Write("<td>当前位置 > ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M="+UrlPart(M)+">型象列表</a> > ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_6&M="+UrlPart(M)+"&Show1_ID="+UrlPart(Show1_ID)+">"+HtmlText(Show1_1)+"</a> > ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_1&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+">"+HtmlText(Show2_1)+"</a> > ");
			W.Write("<span onclick=Co('Add') style=cursor:hand;color:red>添加小类</span>");
			W.Write("</td>");
			W.Write("</tr>");
			W.Write("<tr>");
			W.Write("<td ID=Add style=display:none>");
			// The add form is written inside a cell styled display:none; the red span's onclick
			// calls Co with that cell's ID.
			Add_Sub(Show2_ID,M);
			W.Write("</td>");
			W.Write("</tr>");
			W.Write("</table>");

			W.Write("<form name=Reg method=post action='ObraLix.aspx' onsubmit=return(Ck2())>");
			W.Write("<table width=100% class=bg1 cellspacing=1>");
			W.Write("<tr align=center height=25 class=bg7>");
			W.Write("<td>选择</td>");
			W.Write("<td>小类名称</td>");
			W.Write("<td>启用状态</td>");
			W.Write("<td>编码</td>");

			W.Write("<td>换装方式</td>");

			W.Write("<td>排拆的部位</td>");
			W.Write("<td>显示顺序</td>");
			W.Write("<td>层叠顺序</td>");
			W.Write("<td>管理员操作</td>");
			W.Write("</tr>");

			string dbName="QuaroLin_Show3";

			W.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");

			dbName="QuaroLin_Show3";
			dbConn="";
			dbType		dbFlag	=new dbType();
			Road		RUN	=new Road();
			// RUN.Read fills dbFlag and dbConn by reference for the table name, and the switch
			// below uses them to pick the reader type.
			RUN.Read(dbName,ref dbFlag,ref dbConn);

			EvviTor.PageBelrinia PG=new EvviTor.PageBelrinia();
			// This count uses the same Show1_2 and Show2_2 filter as the row query, so PG.MaxDr
			// matches the rows that can be listed.
			strSQL="select count(*) as c from "+dbName+"  where Show1_2='"+SqlText(Show1_2)+"' and Show2_2='"+SqlText(Show2_2)+"'";
			int	MaxCount=DB.Max(strSQL,dbName);
			PG.MaxDr=MaxCount;
			// PG.Url keeps M and Show2_ID in the paging links, so moving to another page reloads
			// this same list.
			PG.Url="D2_1&We=Admin_Show&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID);
			PG.PageNum=15;
			int NextPageGetS=1;
			// The three paging values come in through W.ck.
			string NextPage=W.ck("NextPage");
			try
			{
				// Convert.ToInt16 throws on non-numeric text or on values beyond 32767; the empty
				// catch then leaves the default of 1.
				NextPageGetS=Convert.ToInt16(NextPage);
			}
			catch
			{
			}
			int NextPageInputGetS=1;
			string NextPageInput=W.ck("NextPageInput");
			try
			{
				NextPageInputGetS=Convert.ToInt16(NextPageInput);
			}
			catch
			{
			}

			// NextPageInputYN is passed through as a string; PG decides how to combine it with the
			// other two values.
			string NextPageInputYn=W.ck("NextPageInputYN");

			PG.NextPage=NextPageGetS;
			PG.NextPageInput=NextPageInputGetS;
			PG.NextPageInputYN=NextPageInputYn;

			// Init must run after MaxDr, PageNum and the NextPage values are set, because BeginDr
			// and EndDr are read from PG right after it.
			PG.Init();


			// The query takes only the top EndDr rows, ordered by Show3_11 descending, and the
			// reader methods then skip the first BeginDr of them; for example, with 15 and 30,
			// rows 16 to 30 are shown.
			strSQL="select top "+PG.EndDr+" * from "+dbName+"  where Show1_2='"+SqlText(Show1_2)+"' and Show2_2='"+SqlText(Show2_2)+"' order by Show3_11 DESC";
			// Access connections are read through OleDb and MSSQL through SqlClient; both paths
			// render rows with the same List_Sub overload.
			switch(dbFlag)
			{
				case dbType.Access:
					List_Sub_MDB(Show2_ID,M,strSQL,dbConn,PG.BeginDr,PG.EndDr);
					break;
				case dbType.MSSQL:
					List_Sub_SQL(Show2_ID,M,strSQL,dbConn,PG.BeginDr,PG.EndDr);
					break;

			}
			W.Write("<tr class=bg5><td align=right colspan=18>");
			W.Write("<table width=50%>");
			W.Write("<tr align=center>");
			// CheckAll is called with the form name and the checkbox name that each row renders.
			W.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show3_ID')>全选</td>");
			// SelDo 1 is labelled delete and 2 modify, and the footer posts them with A=D2_2 and
			// the ticked Show3_ID values.
			W.Write("<td><input type=radio name=SelDo value='1'>删除</td>");
			W.Write("<td><input type=radio name=SelDo value='2'>修改</td>");
			W.Write("<td>");
			W.Write("<input type=hidden name=M value='"+HtmlText(M)+"'>");
			W.Write("<input type=hidden name=Show2_ID value='"+HtmlText(Show2_ID)+"'>");
			W.Write("<input type=hidden name=A value='D2_2'>");
			W.Write("<input type=hidden name=We value='Admin_Show'>");
			W.Write("</td>");
			W.Write("<td width=50% align=right><input type=submit value=' 执 行 '></td>");
			W.Write("</table>");
			W.Write("</td></tr>");
			W.Write("</table>");
			W.Write("</form>");
			// The paging links are written after the closing form tag, so they are not part of the
			// Reg form.
			W.Write(PG.Code("Down"));
			W.Write("<script>");
			W.Write("function Ck2()");
			W.Write("{");
			// Ck2 blocks the submit unless at least one Show3_ID checkbox and one SelDo radio are
			// checked, showing the alerts d6 and d7 respectively.
			W.Write("n=Reg.elements.length;S=0;");
			W.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show3_ID'){if(Reg.elements[i].checked==true){S++;}}}");
			W.Write("if(S<1){alert(d6);return false;}");
			W.Write("S=0;");
			W.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
			W.Write("if(S<1){alert(d7);return false;}");
			W.Write("}");
			W.Write("</script>");
		}
		/// <summary>
		/// Writes one table row for a QuaroLin_Show3 record; both reader methods call it once per
		/// row they read.
		/// </summary>
		private void List_Sub(string Show2_ID,string M,string Show3_1,string Show3_2,string Show3_3,string Show3_4,string Show3_5,string Show3_6,string Show3_7,string Show3_8,string Show3_9,string Show3_10,string Show3_11,string Show3_ID)
		{
			Web W=new Web();
			W.Write("<tr align=center class=bg5 height=20>");
			W.Write("<td>");
			// The checkbox value is the row's Show3_ID, which is what the D2_2 post receives for
			// each ticked row.
			W.Write("<input type=checkbox name=Show3_ID value='"+HtmlText(Show3_ID)+"'>");
			W.Write("</td>");

			W.Write("<td align=left><a href=ObraLix.aspx?We=Admin_Show&A=D2_4&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+" style=color:#f00><span title='"+HtmlText(Show3_10)+"'>"+HtmlText(Show3_1)+"</span></a></td>");
			W.Write("<td>");
			// The link flips the status: a Y row links with Show3_5=N, and any other value,
			// including empty, links with Show3_5=Y.
			if(Show3_5=="Y")
			{
				W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_5&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_5=N style=color:#f00;font-size:14>"+HtmlText(Show3_5)+"</a>");
			}
			else
			{
				W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_5&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_5=Y style=color:#f00;font-size:14>"+HtmlText(Show3_5)+"</a>");
			}
			W.Write("</td>");
			W.Write("<td>"+HtmlText(Show3_2)+"</td>");
			
			String	c="";
			// Show3_9 "1" shows 替换 and "2" shows 层叠; any other value leaves the cell empty.
			switch(Show3_9)
			{
				case "1":
					c="替换";
					break;
				case "2":
					c="层叠";
					break;
			}
			W.Write("<td>"+c+"</td>");

			W.Write("<td>"+HtmlText(Show3_3)+"</td>");
			W.Write("<td>");
			
			// The arrows send a delta of -1 or 1 to Index_2 through A=D2_2_4; since the list is
			// sorted by Show3_11 descending, the +1 link moves a row up the list.
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_4&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_11=-1><img src="+CssUrl+"/show/12/Down.gif onmouseover=this.src='"+CssUrl+"/show/12/Down_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Down.gif'></a>");
			W.Write(" "+HtmlText(Show3_11)+" ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_4&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_11=1><img src="+CssUrl+"/show/12/Up.gif onmouseover=this.src='"+CssUrl+"/show/12/Up_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Up.gif'></a>");
			W.Write("</td>");
			W.Write("<td>");
			// The same arrow pattern for Show3_4 goes through A=D2_2_1 to Index_3.
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_1&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_4=-1><img src="+CssUrl+"/show/12/Down.gif onmouseover=this.src='"+CssUrl+"/show/12/Down_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Down.gif'></a>");
			W.Write(" "+HtmlText(Show3_4)+" ");
			W.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D2_2_1&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+"&Show3_4=1><img src="+CssUrl+"/show/12/Up.gif onmouseover=this.src='"+CssUrl+"/show/12/Up_on.gif' onmouseout=this.src='"+CssUrl+"/show/12/Up.gif'></a>");
			W.Write("</td>");

			W.Write("<td align=left>");
			W.Write("[ <a href=ObraLix.aspx?We=Admin_Show&A=D2_2_2&M="+UrlPart(M)+"&Show2_ID="+UrlPart(Show2_ID)+"&Show3_ID="+UrlPart(Show3_ID)+" style=color:#f00>缺省图</a> ]");
			// The 男图 and 女图 links appear only when Show3_6 or Show3_8 is non-empty, and they open
			// the stored value as the link target.
			if(Show3_6!="")
			{
				W.Write("[ <a href='"+HtmlText(Show3_6)+"' target=_blank style=color:#f00>男图</a> ]");
			}
				
			if(Show3_8!="")
			{
				W.Write("[ <a href='"+HtmlText(Show3_8)+"' target=_blank style=color:#f00>女图</a> ]");
			}
			
			W.Write("</td>");
			W.Write("</tr>");
		}

		/// <summary>
		/// Adds the signed delta to Show3_11 in SQL, so a row at 50 clicked down once becomes 49
		/// without being read first.
		/// </summary>
		public void Index_2(string Show3_ID,string Show3_11)
		{
			DB	DB	=new DB();
			string	strSQL;
			string	dbConn	="QuaroLin_Show3";
			// A non-numeric delta becomes 0 through SqlNumber, which leaves the value unchanged.
			strSQL="update QuaroLin_Show3 set Show3_11=Show3_11 + "+SqlNumber(Show3_11)+" where Show3_ID="+SqlNumber(Show3_ID);
			DB.Write(strSQL,dbConn);

			Show		S	=new Show();
			S.Clear3();

		}

		/// <summary>
		/// Sets Show3_5 to whatever the toggle link passed, which is Y or N in the links List_Sub
		/// renders.
		/// </summary>
		public void Open3(string Show3_ID,string Show3_5)
		{
			DB	DB	=new DB();
			string	strSQL;
			string	dbConn	="QuaroLin_Show3";
			// The status is written as quoted text with apostrophes doubled by SqlText.
			strSQL="update QuaroLin_Show3 set Show3_5='"+SqlText(Show3_5)+"' where Show3_ID="+SqlNumber(Show3_ID);
			DB.Write(strSQL,dbConn);

			Show		S	=new Show();
			S.Clear3();

		}









		/// <summary>
		/// Runs the paged query through SqlClient, rendering rows BeginDr up to EndDr.
		/// </summary>
		private void List_Sub_SQL(string Show2_ID,string M,string strSQL,string dbConn,int BeginDr,int EndDr)
		{
			string Show3_ID,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_10,Show3_11;
			SqlConnection GetConnection=new SqlConnection(dbConn);
			using(GetConnection)
			{
				SqlCommand GetCommand;
				GetCommand=new SqlCommand(strSQL);
				GetCommand.Connection=GetConnection;
				GetCommand.Connection.Open();
				SqlDataReader	GetReader;
				GetReader=GetCommand.ExecuteReader();
				// Reading BeginDr rows and discarding them moves the cursor to the first row of
				// the current page.
				for(int j=0;j<BeginDr;j++)
				{
					GetReader.Read();
				}
				// The loop runs EndDr − BeginDr times, but a Read that returns false writes
				// nothing, so a short last page just renders fewer rows.
				for(int i=BeginDr;i<EndDr;i++)
				{
					if(GetReader.Read()==true)
					{
						Show3_ID=GetReader["Show3_ID"].ToString();
						Show3_1=GetReader["Show3_1"].ToString();
						Show3_2=GetReader["Show3_2"].ToString();
						Show3_3=GetReader["Show3_3"].ToString();
						Show3_4=GetReader["Show3_4"].ToString();
						Show3_5=GetReader["Show3_5"].ToString();
						Show3_6=GetReader["Show3_6"].ToString();
						Show3_7=GetReader["Show3_7"].ToString();
						Show3_8=GetReader["Show3_8"].ToString();
						Show3_9=GetReader["Show3_9"].ToString();
						Show3_10=GetReader["Show3_10"].ToString();
						Show3_11=GetReader["Show3_11"].ToString();
						List_Sub(Show2_ID,M,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_10,Show3_11,Show3_ID);
					}
				}
				// The using block disposes the connection as well, so it is released even if a
				// Read or the row rendering throws.
				GetCommand.Connection.Close();
				GetConnection.Close();
			}
		}
		/// <summary>
		/// Mirrors List_Sub_SQL line for line with OleDb types, for connections the Road lookup
		/// marks as Access.
		/// </summary>
		private void List_Sub_MDB(string Show2_ID,string M,string strSQL,string dbConn,int BeginDr,int EndDr)
		{
			string Show3_ID,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_10,Show3_11;
			OleDbConnection GetConnection=new OleDbConnection(dbConn);
			using(GetConnection)
			{
				OleDbCommand GetCommand;
				GetCommand=new OleDbCommand(strSQL);
				GetCommand.Connection=GetConnection;
				GetCommand.Connection.Open();
				OleDbDataReader	GetReader;
				GetReader=GetCommand.ExecuteReader();
				for(int j=0;j<BeginDr;j++)
				{
					GetReader.Read();
				}
				for(int i=BeginDr;i<EndDr;i++)
				{
					if(GetReader.Read()==true)
					{
						Show3_ID=GetReader["Show3_ID"].ToString();
						Show3_1=GetReader["Show3_1"].ToString();
						Show3_2=GetReader["Show3_2"].ToString();
						Show3_3=GetReader["Show3_3"].ToString();
						Show3_4=GetReader["Show3_4"].ToString();
						Show3_5=GetReader["Show3_5"].ToString();
						Show3_6=GetReader["Show3_6"].ToString();
						Show3_7=GetReader["Show3_7"].ToString();
						Show3_8=GetReader["Show3_8"].ToString();
						Show3_9=GetReader["Show3_9"].ToString();
						Show3_10=GetReader["Show3_10"].ToString();
						Show3_11=GetReader["Show3_11"].ToString();
						List_Sub(Show2_ID,M,Show3_1,Show3_2,Show3_3,Show3_4,Show3_5,Show3_6,Show3_7,Show3_8,Show3_9,Show3_10,Show3_11,Show3_ID);
					}
				}
				GetCommand.Connection.Close();
				GetConnection.Close();
			}
		}







		/// <summary>
		/// Adds the signed delta to Show3_4 in SQL; for example, a row at 50 clicked up becomes 51.
		/// </summary>
		public void Index_3(string Show3_ID,string Show3_4)
		{
			DB	DB	=new DB();
			string	strSQL;
			string	dbConn="QuaroLin_Show3";
			// The delta goes through SqlNumber, so a value such as "1" is used as is and
			// non-numeric text adds 0.
			strSQL="update QuaroLin_Show3 set Show3_4=Show3_4 + "+SqlNumber(Show3_4)+" where Show3_ID="+SqlNumber(Show3_ID);
			DB.Write(strSQL,dbConn);
			Show		S	=new Show();
			S.Clear3();
		}

		/// <summary>
		/// Encodes text for both element content and the single-quoted attribute values, so a
		/// stored apostrophe or angle bracket cannot end the attribute or open a tag.
		/// </summary>
		private static string HtmlText(string value)
		{
			return HttpUtility.HtmlEncode(value);
		}

		/// <summary>
		/// Used for every query-string value; for example, a space in M is encoded as a plus sign.
		/// </summary>
		private static string UrlPart(string value)
		{
			return HttpUtility.UrlEncode(value);
		}

		/// <summary>
		/// Doubles apostrophes, so O'Neil becomes O''Neil inside a quoted SQL literal.
		/// </summary>
		private static string SqlText(string value)
		{
			// A null is returned as is; C# string concatenation treats it as empty, so the literal
			// becomes ''.
			if(value == null)
			{
				return null;
			}
			return value.Replace("'","''");
		}

		/// <summary>
		/// Produces an unquoted numeric SQL literal: " 1,000 " becomes "1000" and "-1" stays "-1".
		/// </summary>
		private static string SqlNumber(string value)
		{
			decimal number;
			// The invariant culture keeps comma as the thousands separator and dot as the decimal
			// point, whatever the server locale is.
			if(decimal.TryParse(value,NumberStyles.Number,CultureInfo.InvariantCulture,out number))
			{
				return number.ToString(CultureInfo.InvariantCulture);
			}
			// Null, empty or non-numeric input all become "0", so the statement always gets a
			// valid number.
			return "0";
		}

	}
}
