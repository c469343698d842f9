/*
 * Renders an admin search page that lists unassigned Show4 items, those with NB1_ID 0, filtered by
 * the parent record's Show1_2 value and optional Show2/Show3 categories, and lets checked items be
 * collected into the chosen NB1 record. The public List_Search writes the breadcrumb, category
 * form, paging and checkbox form, then hands a row query to a lister chosen by database type.
 * List_Search_SQL reads the rows and calls the private List_Search overload once per row. That
 * overload shares a cell counter n by reference to place cells in rows. AddItem and OutItem set or
 * clear NB1_ID on items, passing IDs through IdList first.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using EvviTor;
namespace ObraLix
{
	public partial class Admin_Show
	{
		public void List_Search(string NB1_ID, string NB1_1, string M)
		{
			// An empty NB1_ID ends the call before anything is written to the page.
			if (NB1_ID == ""){return;}
			Web web=new Web();
			DB db=new DB();
			NB nb=new NB();
			string NB1_2, Show1_ID,SQLstrShow1, str1, str2, Show1_2, Show1_3, Show1_4;
			string dr = "QuaroLin_Show1";
			System.Text.StringBuilder strX = new System.Text.StringBuilder();
			string[] temp1 = new string[7] ; for (int int_1 = 0; int_1 < 7; int_1++){temp1[int_1] = "";}
			// strX holds NB1_ID followed by its sub IDs here; the same builder is cleared and
			// reused for the WHERE clause further down.
			strX.Append(NB1_ID).Append(",").Append(nb.SubID_All(NB1_ID));
				string strX2 = strX.ToString();
				strX2.TrimEnd(',');
			Show1_ID = nb.SID(NB1_ID);
			NB1_2 = nb.Read(NB1_ID,"NB1_2");
			web.Write("<script src=js/quarolin.js></script>");//固定调用js
			web.Write("<table width=100% class=bg1 cellspacing=1>");
			web.Write("<tr>");
			web.Write("<td>当前位置 > ");
			web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D1_3&M="+HttpUtility.UrlEncode(M)+">型象列表</a> > ");
			web.Write("<a href=ObraLix.aspx?We=Admin_NB&A=D1_3&M=2,4&NB1_1=4>形象策划</a> >");
			web.Write("<a href=ObraLix.aspx?We=Admin_Show&A=D3_2&M=2,4&NB1_ID="+HttpUtility.UrlEncode(NB1_ID)+"&NB1_1=4>"+NB1_2+"</a>  ");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");

			SQLstrShow1 = " select * from QuaroLin_Show1 where NB1_ID ="+Show1_ID;
			// The three named columns land in temp1[0..2] in order, so str1 is Show1_2, str2 is
			// Show1_3 and the local Show1_2 holds the Show1_4 column.
			db.Read(SQLstrShow1, dr, "Show1_2,Show1_3,Show1_4",ref temp1);
			str1 = temp1[0].ToString();
			str2 = temp1[1].ToString();
			Show1_2 = temp1[2].ToString();
			int flagShow_renew_1,flagShow_renew_2;   //图片=>低                  图片=>高
			// Defaults are 100 and 150 when either stored size is empty; flagShow_renew_2 goes out
			// as the first (w) argument and flagShow_renew_1 as the second (h).
			flagShow_renew_1 = 100;flagShow_renew_2 = 150;
			if (str2  != "" && Show1_2 != ""){
				// Convert.ToInt16 throws on text that is not a number or falls outside
				// -32768..32767; nothing here catches that.
				int flagShow_h = System.Convert.ToInt16(str2);          
				int flagShow_w = System.Convert.ToInt16(Show1_2);  
				// Values above 150 are scaled to a cap of 150 and the other side is scaled in
				// proportion. For example, h=300 and w=200 gives 200*150/300 = 100. Values of 150
				// or less are used unchanged, so a zero never reaches the division.
				if (flagShow_h>150){
						flagShow_renew_1 = flagShow_w*flagShow_renew_2/flagShow_h;   
				}else {
					flagShow_renew_2 = flagShow_h;
					flagShow_renew_1 = flagShow_w;   
				}
			}

			web.Write("<table cellspacing=0 cellpadding=0 class=bg5 width=100% >");
			web.Write("<td>");
			// A hidden 1x1 iframe named temp is the target that the category select's onChange
			// script loads.
			web.Write("<iframe name=temp target=temp src=temp.aspx marginwidth=0 marginheight=0 scrolling=no width=1 height=1 frameborder=0></iframe>");
			//搜索
			web.Write("<table cellspacing=1 cellpadding=2 class=bg1>");
			web.Write("<form name=L method=post action='ObraLix.aspx'>");
			web.Write("<tr class=bg5>");
			Show Show=new Show();
			
			string Show2_ID, Too1_2, Too1_3;
			Show2_ID = Show.AllID2(str1);//用','分开所有ID
			string []Arr = Show2_ID.Split(',');
			int Arrlen = Arr.Length;
			//选项
			web.Write("<td>选择分类：</td><td>");
			// Choosing a category loads action D3_7 for that Show2_ID into the temp iframe.
			// Choosing the blank option resets the select and empties the Sel_Show3 cell written
			// below.
			web.Write("<select name=Show2_ID onChange=\"if(this.options[this.selectedIndex].value!=''){window.temp.location='ObraLix.aspx?A=D3_7&We=Admin_Show&Show2_ID='+this.options[this.selectedIndex].value+'';}else {this.selectedIndex=0;document.getElementById('Sel_Show3').innerHTML=''}\" >");
			web.Write("<option value=''>--- 全部 ---");
			for (int int2_1 = 0;int2_1 < Arrlen;int2_1++){
					Show2_ID = Arr[int2_1].ToString();
					// Split leaves empty entries, for example "3,5," gives three parts, so blanks
					// are skipped and produce no option.
					if (Show2_ID != ""){
						Too1_2 = Show.Read2(Show2_ID,"Show2_1");//二级标题
						Too1_3 = Show.Read2(Show2_ID,"Show2_2");
						web.Write("<option value='"+Show2_ID+"'>"+Too1_2+"");
					}
			}
			web.Write("</select>");
			web.Write("</td>");
			web.Write("<td ID=Sel_Show3 width=100></td>");
			web.Write("<td>");
			web.Write("<input type=hidden name=M value='"+HttpUtility.HtmlEncode(M)+"'>");
			web.Write("<input type=hidden name=NB1_ID value='"+HttpUtility.HtmlEncode(NB1_ID)+"'>");
			web.Write("<input type=hidden name=NB1_1 value='"+HttpUtility.HtmlEncode(NB1_1)+"'>");
			web.Write("<input type=hidden name=A value='D3_5'>");
			web.Write("<input type=hidden name=We value='Admin_Show'>");
			web.Write("<input type=submit value=' 搜 索 ' >");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</form>");
			web.Write("</table>");
			web.Write("<td>");
			web.Write("</table>");

			web.Write("<table width=100% class=bg1 cellspacing=0 cellpadding=0>");
			web.Write("<form name=Reg method=post action='ObraLix.aspx'>");
			web.Write("<tr>");
			web.Write("<td>");
			
			// These values come from the search form post or from the paging links, which carry
			// them again in page.Url so filters survive page changes.
			string Search = web.ck("Search");
			string Show2_ID1 = web.ck("Show2_ID");
			string Show3_ID1 = web.ck("Show3_ID");

			strX.Length = 0 ;
			// NB1_ID=0 limits the list to items not yet assigned; AddItem later sets NB1_ID on the
			// checked ones.
			strX.Append(" where NB1_ID=0 and Show1_2='"+str1+"'");
			if (Show2_ID1 != ""){
				Show1_4 = Show.Read2(Show2_ID1,"Show2_2");
				// Quotes in the category text are doubled so that a value containing ' stays
				// inside the SQL string literal.
				strX.Append(" and Show2_2='"+Show1_4.Replace("'","''")+"'");
			}
			if (Show3_ID1 != ""){
				Show1_3 = Show.Read3(Show3_ID1,"Show3_2");
				strX.Append(" and Show3_2='"+Show1_3.Replace("'","''")+"'");
			}

			string strSQLshow1;
			strSQLshow1 = strX.ToString();
			
			web.Write("<table width=100% class=bg1 cellspacing=0 cellpadding=0>");
			// Show1_ID is reused here as the item table name. road.Read fills dbType1 and dbConn1
			// for it, and these decide which lister runs and which connection it uses.
			Show1_ID = "QuaroLin_Show4";
			web.Write("<link rel=stylesheet href="+CssUrl+"/Page.css type=text/css>");
			string dbConn1 = "";
			dbType dbType1=0;
			Road road=new Road();
			road.Read(Show1_ID,ref dbType1,ref dbConn1);
			
			PageBelrinia page=new PageBelrinia();

			SQLstrShow1 = "select count(*) as c from "+Show1_ID+" "+strSQLshow1+"";
			// The count over the same filter sets page.MaxDr, which page.Init uses with PageNum 16
			// to work out BeginDr and EndDr.
			int sum = db.Max(SQLstrShow1,Show1_ID);//总数
			page.MaxDr=sum;
			page.Url="D3_5&We=Admin_Show&M="+HttpUtility.UrlEncode(M)+"&NB1_ID=" + HttpUtility.UrlEncode(NB1_ID) + "&NB1_1=" + HttpUtility.UrlEncode(NB1_1) + "&Search="+HttpUtility.UrlEncode(Search)+"&Show2_ID="+HttpUtility.UrlEncode(Show2_ID1)+"&Show3_ID="+HttpUtility.UrlEncode(Show3_ID1)+""; 
			page.PageNum=16;  
			string flag2;
			int flagNextPage=1;
			flag2 = web.ck("NextPage");
			// Missing or non-numeric input makes Convert.ToInt16 throw, and the catch leaves the
			// default page 1.
			try{ flagNextPage = System.Convert.ToInt16(flag2); }catch(Exception){}
			int flagNextPageInput=1;
			flag2 = web.ck("NextPageInput");
			try { flagNextPageInput = System.Convert.ToInt16(flag2); }catch(Exception){}
			string flagNextPageInputYN = web.ck("NextPageInputYN");
			page.NextPage=flagNextPage;
			page.NextPageInput=flagNextPageInput;//下一页输入框
			page.NextPageInputYN=flagNextPageInputYN;
			page.Init();
			
			// Only the first EndDr rows, newest Show4_ID first, are requested; the lister then
			// walks from BeginDr to EndDr.
			SQLstrShow1 = "select top "+page.EndDr+" * from "+Show1_ID+" "+strSQLshow1+" order by Show4_ID DESC"; 
			// A dbType that is neither Access nor MSSQL matches no case, so no rows are written.
			switch (dbType1)
			{
				case dbType.Access:
					List_NB_MDB(flagShow_renew_2,flagShow_renew_1,M,SQLstrShow1,dbConn1,page.BeginDr,page.EndDr);
					break;
				case dbType.MSSQL:
					List_NB_SQL(flagShow_renew_2,flagShow_renew_1,M,SQLstrShow1,dbConn1,page.BeginDr,page.EndDr);
					break;
			}

			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("<tr class=bg5>");
			web.Write("<td align=right>");
			web.Write("<table width=50%>");
			web.Write("<tr align=center>");
			web.Write("<td><input type=checkbox name=chkall onclick=CheckAll('Reg','Show4_ID')>全选</td>");
			web.Write("<td>");
			web.Write("<input type=hidden name=M value='"+HttpUtility.HtmlEncode(M)+"'>");
			web.Write("<input type=hidden name=NB1_ID value='"+HttpUtility.HtmlEncode(NB1_ID)+"'>");
			web.Write("<input type=hidden name=NB1_1 value='"+HttpUtility.HtmlEncode(NB1_1)+"'>");
			// Posting this form sends action D3_6 with the checked Show4_ID boxes and the current
			// filters, to gather the items into the record named NB1_2.
			web.Write("<input type=hidden name=A value='D3_6'>");
			web.Write("<input type=hidden name=Show2_ID value='"+HttpUtility.HtmlEncode(Show2_ID1)+"'>");
			web.Write("<input type=hidden name=Show3_ID value='"+HttpUtility.HtmlEncode(Show3_ID1)+"'>");
			web.Write("<input type=hidden name=We value='Admin_Show'>");
			web.Write("</td>");
			web.Write("<td width=50% align=right><input type=submit value='收集到[ "+NB1_2+" ]里'></td>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</form>");
			web.Write("</table>");
			web.Write(page.Code("Down"));
			//验证
			web.Write("<script>");
			// Ck2 rejects a submit unless at least one Show4_ID box and at least one SelDo box are
			// checked, alerting d6 or d7.
			web.Write("function Ck2()");
			web.Write("{");
			web.Write("n=Reg.elements.length;S=0;");
			web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='Show4_ID'){if(Reg.elements[i].checked==true){S++;}}}");
			web.Write("if(S<1){alert(d6);return false;}");
			web.Write("S=0;");
			web.Write("for(i=0;i<n;i++){if(Reg.elements[i].name=='SelDo'){if(Reg.elements[i].checked==true){S++;}}}");
			web.Write("if(S<1){alert(d7);return false;}");
			web.Write("}");
			web.Write("</script>");
}//Admin    
		private void List_Search(ref int n, int w, int h, string NB1_ID, string NB1_1, string Show4_ID, string Show4_1, string Show4_2, string Show4_3, string Show4_4, string Show4_5, string Show4_6, string Show4_7, string Show4_8, string Show4_9, string Show4_10, string Show4_11, string Show4_12, string Show4_13, string Show4_14, string Show4_15, string Show4_16, string Show4_17, string Show4_18, string Show4_19, string Show4_20, string Show4_21, string Show4_22, string Show4_23, string Show4_24,  string M)
		{
			Web web=new Web();
			// n counts cells in the current row. At 0 a row is opened; after the second cell n
			// exceeds 1, so the row is closed and n goes back to 0. Two items therefore share each
			// row.
			if (n < 1){web.Write("<tr align=center class=bg5>");}
			n = n+1;//多行的控制
			web.Write("<td valign=top>");
			web.Write("<table width=100% cellspacing=1 cellpadding=1 class=bg1>");
			web.Write("<tr class=bg5>");
			web.Write("<td align=center>");
			
			// The box uses the h and w passed in from the scaling step, so every image cell has
			// the same size.
			web.Write("<div class=3d style=height:"+h+";width:"+w+";vertical-align:middle >");
			if (Show4_3 != ""){web.Write("<img src="+Show4_3+"  >");}
			web.Write("</div>");
			web.Write("<table cellspacing=2 cellpadding=2><td><input type=checkbox name=Show4_ID value='"+Show4_ID+"'></td></table>");
			web.Write("</td>");


			web.Write("<td valign=top>");
			web.Write("<table width=100%>");
			web.Write("<tr>");
			web.Write("<td align=right>");
			web.Write("物品名称");
			web.Write("</td>");
			web.Write("<td>"+Show4_1+"</td>");
			web.Write("</tr>");
			web.Write("<tr><td align=right>品牌</td><td>"+Show4_11+"</td></tr>");
			string strTemp = "否";
			// Only "1" shows yes; any other value, including empty, shows no.
			if (Show4_4 == "1"){strTemp="是";}
			//Write
			web.Write("<tr><td align=right>对外开放</td><td>"+strTemp+"</td></tr>");
			strTemp = "积分";
			// "2" labels both prices with the coin unit; any other value uses points.
			if (Show4_13 == "2"){ strTemp = "金币";}
			//Write
			web.Write("<tr><td align=right>原价</td><td>"+Show4_6 +" "+ strTemp+"</td></tr>");
			web.Write("<tr><td align=right>现价</td><td>"+Show4_18 +" "+ strTemp+"</td></tr>");



			strTemp = "等级";
			if (Show4_19 == "2") {strTemp = "在线";}
			// The condition shows none when Show4_20 is "0" or Show4_19 is empty; otherwise the
			// level or online label is followed by the Show4_20 value.
			if (Show4_20 == "0" || Show4_19 == "" ){
				web.Write("<tr><td align=right title='"+Show4_23+"'>使用条件</td><td>无</td></tr>");
			}else {
				web.Write("<tr><td align=right title='"+Show4_23+"'>使用条件</td><td><img src=img/admin/show/12/Up.gif >"+strTemp+Show4_20+"</td></tr>");
			}

			strTemp = "积分";
			if (Show4_21 == "2") {strTemp = "魅力";}
			// Same pattern: "0" in Show4_22 or an empty Show4_21 leaves the cell blank, and "2"
			// switches the label from points to charm.
			if (Show4_22 == "0" || Show4_21 == "" ){
				web.Write("<tr><td align=right title='"+Show4_24+"'>功能用途</td><td></td></tr>");
			}else {
				web.Write("<tr><td align=right title='"+Show4_24+"'>功能用途</td><td><img src=img/admin/show/12/Up.gif >"+strTemp+Show4_22+"</td></tr>");
			}


			// "2" maps to female and "3" to both; every other value, empty included, shows male.
			strTemp = "男";
			// Create Sex
			if (Show4_14 == "2"){strTemp="女";}
			else if(Show4_14 == "3"){strTemp="通用";}

			//Write
			web.Write("<tr><td align=right>适用性别</td><td>"+strTemp+"</td></tr>");

			
			web.Write("<tr><td align=right>耐用度</td><td>"+Show4_7+"</td></tr>");
			web.Write("<tr><td align=right>魅力值</td><td>"+Show4_8+"</td></tr>");
			web.Write("<tr><td align=right>销量/库存</td><td>"+Show4_9+" / "+Show4_10+"</td></tr>");
			
			web.Write("<tr>");
			web.Write("<td align=right>A图层叠顺序</td>");
			web.Write("<td>");
			web.Write(" "+Show4_5+" ");
			web.Write("</td>");
			web.Write("</tr>");
			
			web.Write("<tr>");
			web.Write("<td align=right>B图层叠顺序</td>");
			web.Write("<td>");
			web.Write(" "+Show4_15+" ");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("</td>");
			web.Write("</tr>");
			web.Write("</table>");
			web.Write("</td>");

			if (n > 1){
				web.Write("</tr>");
				n = 0;//多行的控制
			}
			
		}
		private void List_Search_SQL(int w, int h, string Show2_ID, string Show3_ID, string M, string strSQL, string dbConn, int BeginDr, int EndDr)
		{
			// 新建 Web 类
			Web web = new Web();
			
			// 定义 'str'
			string Show4_ID, Show4_1, Show4_2, Show4_3, Show4_4, Show4_5, Show4_6, Show4_7, Show4_8, Show4_9, Show4_10, Show4_11, Show4_12, Show4_13, Show4_14, Show4_15, Show4_16, Show4_17, Show4_18, Show4_19, Show4_20, Show4_21, Show4_22, Show4_23, Show4_24;
			// 定义 'int
			int n=0,k=0;
			// 新建 SqlConnection 类
			SqlConnection conn = new SqlConnection(dbConn);
			// The finally block disposes the connection even when opening it, running the query or
			// rendering a row throws.
			try
			{
				// 新建 SqlCommand 类
				SqlCommand Comm = new SqlCommand(strSQL);

				//将连接指定给Command
				Comm.Connection = conn;

				// 打开连接
				Comm.Connection.Open();

				// 新建 SqlDataReader 类
				SqlDataReader rs = Comm.ExecuteReader();  

				//循环输出
				for ( int Dr=BeginDr; Dr<EndDr; Dr++)
				{
					// 如果可以一直读记录，就执行下面的操作
					if(rs.Read())
					{
						// 接受提交的值
						Show4_ID = rs["Show4_ID"].ToString();
						// Each column is taken as text through ToString, so a DBNull becomes an
						// empty string, which the row renderer's == "" checks rely on.
						Show4_1 = rs["Show4_1"].ToString();
						Show4_2 = rs["Show4_2"].ToString();
						Show4_3 = rs["Show4_3"].ToString();
						Show4_4 = rs["Show4_4"].ToString();
						Show4_5 = rs["Show4_5"].ToString();
						Show4_6 = rs["Show4_6"].ToString();
						Show4_7 = rs["Show4_7"].ToString();
						Show4_8 = rs["Show4_8"].ToString();
						Show4_9 = rs["Show4_9"].ToString();
						Show4_10 = rs["Show4_10"].ToString();
						Show4_11 = rs["Show4_11"].ToString();
						Show4_12 = rs["Show4_12"].ToString();
						Show4_13 = rs["Show4_13"].ToString();
						Show4_14 = rs["Show4_14"].ToString();
						Show4_15 = rs["Show4_15"].ToString();
						Show4_16 = rs["Show4_16"].ToString();
						Show4_17 = rs["Show4_17"].ToString();
						Show4_18 = rs["Show4_18"].ToString();
						Show4_19 = rs["Show4_19"].ToString();
						Show4_20 = rs["Show4_20"].ToString();
						Show4_21 = rs["Show4_21"].ToString();
						Show4_22 = rs["Show4_22"].ToString();
						Show4_23 = rs["Show4_23"].ToString();
						Show4_24 = rs["Show4_24"].ToString();



						// 自定义的输出函数
						List_Search(ref n, w,h, Show2_ID,Show3_ID,Show4_ID,Show4_1,Show4_2,Show4_3,Show4_4,Show4_5,Show4_6,Show4_7,Show4_8,Show4_9,Show4_10,Show4_11,Show4_12,Show4_13,Show4_14,Show4_15,Show4_16,Show4_17,Show4_18,Show4_19,Show4_20,Show4_21,Show4_22,Show4_23,Show4_24, M);
					}
				}
			
				// 关闭连接
				Comm.Connection.Close();
				// 关闭连接
				conn.Close();

				// Pads the last row before closing it. For example, an odd item count leaves n at
				// 1, so k = 2 empty cells are written and then </tr>.
				if (n < 3){
					k = 3-n;
					for (int x=0; x<k; x++)
					{
					web.Write("<td></td>");
					}
				web.Write("</tr>");
				}
			}
			finally
			{
				if (conn != null)
				{
					((IDisposable)conn).Dispose();
				}
			}
			
		}
		//移除
		private void OutItem(string Show4_ID, string NB1_ID, string NB1_1, string M) {
			DB db=new DB();
			// Setting NB1_ID back to 0 returns the items to the pool that the search lists.
			string SQLstr = "update QuaroLin_Show4 set NB1_ID=0 where Show4_ID in ("+IdList(Show4_ID)+")";
			db.Write(SQLstr,"QuaroLin_Show4");
			// Show.Clear4 is called after each update to QuaroLin_Show4.
			new Show().Clear4();
		}//function
//添加
		private void AddItem(string Show4_ID, string NB1_ID, string NB1_1, string M) {
			DB db=new DB();
			string SQLstr;
			// Both ID strings pass through IdList, so only digits and commas reach the statement.
			SQLstr = "update QuaroLin_Show4 set NB1_ID="+IdList(NB1_ID)+" where Show4_ID in ("+IdList(Show4_ID)+")";
			db.Write(SQLstr,"QuaroLin_Show4");
			new Show().Clear4();
		}//function
		/// <summary>
		/// Keeps only digits and commas in their order, for example "12, 34;x" becomes "12,34";
		/// null gives an empty string.
		/// </summary>
		private static string IdList(string ids)
		{
			if (ids == null){return "";}
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach (char c in ids){
				if ((c >= '0' && c <= '9') || c == ','){sb.Append(c);}
			}
			return sb.ToString();
		}
	}
}
