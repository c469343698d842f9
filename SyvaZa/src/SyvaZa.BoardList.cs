/*
 * Renders one board's topic list page and handles a few small board actions that return to a topic
 * view. ShowBoardList runs a chain of entry gates built from per-board settings. It then loads and
 * expands a page template, fills its list section from a cached, paged count and query over
 * numbered tables, and fills pinned topics through BuildTopList and online counts. ShowMoneyForm
 * fills a two-row template from the request "Money" value and two cached user values. The Handle
 * methods read IDs from the request and pass them to Vote, VoteUser, Act, ActAdmin or
 * AgreeOnRecord. All of them use page fields such as LoginName, Guest, lan_Type, Style, CssUrl and
 * BeginTime from the partial class.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using EvviTor;

namespace SyvaZa
{
	public partial class SyvaZa:System.Web.UI.Page
	{

//ShowBoardList Begin
void ShowBoardList(){

Web Web1=new Web();
// Each gate below writes an alert and calls GoTo back to SyvaZa.aspx. NB1_ID must also be numeric,
// because it is spliced straight into SQL text further down.
string NB1_ID=Web1.ck("NB1_ID");if (NB1_ID==""){Web1.GoTo("SyvaZa.aspx");}
Str Str1=new Str();if (! Str1.IsNum(NB1_ID)){Web1.GoTo("SyvaZa.aspx");}

User User1=new User();
// The online loops at the end read an "NB1_ID" value for each user and compare it with this board.
// This call passes that same key and this board's ID for the current visitor, before any gate
// runs.
User1.Online_Up(LoginName,"NB1_ID",NB1_ID,Guest);

MB MB1=new MB();
NB NB1=new NB();
DB DB1=new DB();
Potence Potence1=new Potence();
Config Config1=new Config();
System.Text.StringBuilder sbSQL=new System.Text.StringBuilder();
System.Text.StringBuilder sbHTM=new System.Text.StringBuilder();
System.Text.StringBuilder sbCode=new System.Text.StringBuilder();
// These three flags are computed once and reused by most gates. A gate usually applies only when
// IsNull is true and neither IsBZ nor IsAD holds.
bool IsNull=Potence1.IsNull(LoginName,"68");
bool IsBZ=Potence1.IsBZ(LoginName,NB1_ID);
bool IsAD=Potence1.IsAD(LoginName,NB1_ID);

// This is a site-wide list read from config and checked with IsIn. Its alert says the user is
// blacklisted from the whole forum.
string sValue=Config1.Read("76");
if(Str1.IsIn(LoginName,sValue)){
Web1.Write("<script>alert('你被列入论坛黑名单中！不能进入任何版块！')</script>");
Web1.GoTo("SyvaZa.aspx");}

// Board settings are read by SubType. NB2_4 equal to "Y" switches a setting on, and NB2_5 or NB2_3
// carry its list or value. The same pattern repeats in every gate below.
string SubType="10";
string YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
string sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
if (YN=="Y" && Str1.IsIn(LoginName,sValue1)){
Web1.Write("<script>alert('你被这个版块列入黑名单中！不能进入这个版块！')</script>");
Web1.GoTo("SyvaZa.aspx");
}

SubType="13";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
// This works like the board blacklist above, but the client IP is matched with InIP instead of the
// login name.
if (YN=="Y" && Str1.InIP(Web1.IP(),sValue1)){
Web1.Write("<script>alert('你所在的IP地址被这个版块封锁！你不能进入这个版块！')</script>");
Web1.GoTo("SyvaZa.aspx");
}

SubType="19";
string BeginEnd=NB1.Read2(NB1_ID,SubType,"NB2_3");
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
// This is the closed-hours gate. The current hour is turned into a string (for example 14 gives
// "14") and tested against NB2_3. Users in NB2_5 are exempt, and so is anyone for whom IsNull is
// false or who holds IsBZ or IsAD.
if (YN=="Y" && Str1.IsIn(DateTime.Now.Hour.ToString(),BeginEnd) && !Str1.IsIn(LoginName,sValue1)){
if(IsNull && !IsBZ && !IsAD){
Web1.Write("<script>alert('在时间" + BeginEnd + "区间，版块自动关闭！！')</script>");
Web1.GoTo("SyvaZa.aspx");} }

string Ls_6="";
string Ls_5="";
SubType="15";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
if (YN=="Y"){
Ls_6=NB1.Read2(NB1_ID,SubType,"NB2_3");
Ls_5=sValue1;
// This is the group gate. An unprivileged user gets in only when listed in either NB2_3 (Ls_6) or
// NB2_5 (Ls_5).
if(IsNull && !IsBZ && !IsAD && !Str1.IsIn(LoginName,Ls_6) && !Str1.IsIn(LoginName,Ls_5)){
Web1.Write("<script>alert('你没有加入这个部落群组！不能进入这个版块！')</script>");
Web1.GoTo("SyvaZa.aspx");}
}

SubType="27";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
BeginEnd=NB1.Read2(NB1_ID,SubType,"NB2_3");
// The mode is taken from NB2_3. Mode "1" admits users passing IsTypeBZ or IsTypeAD with "1". Mode
// "2" admits only IsTypeAD. Mode "3" turns away everyone with IsNull true. Any other value applies
// no check.
if (YN=="Y"){
	if(BeginEnd=="1"){
		if(IsNull && !Potence1.IsTypeBZ(LoginName,"1") && !Potence1.IsTypeAD(LoginName,"1")){
		Web1.Write("<script>alert('你没有权限进入这个版块！')</script>");
		Web1.GoTo("SyvaZa.aspx");}
	}else if(BeginEnd=="2"){
		if(IsNull && !Potence1.IsTypeAD(LoginName,"1")){
		Web1.Write("<script>alert('你没有权限进入这个版块！')</script>");
		Web1.GoTo("SyvaZa.aspx");}
	}else if(BeginEnd=="3"){
			if(IsNull){
			Web1.Write("<script>alert('你没有权限进入这个版块！')</script>");
			Web1.GoTo("SyvaZa.aspx");}
	}
}

//判断外部连接
SubType="6";
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
// The target is blanked when the switch is off. So only an enabled, non-empty NB2_5 value triggers
// the redirect and WriteEnd.
if (YN!="Y"){sValue1="";}
if(sValue1!=""){
Web1.Redirect(sValue1);Web1.WriteEnd();}

string Code1_1=NB1.Read(NB1_ID,"NB1_1");
string Code1_2=NB1.Read(NB1_ID,"NB1_2");
sbSQL.Append(NB1_ID).Append(",").Append(NB1.SubID_All(NB1_ID));
sbSQL.ToString().TrimEnd(',');
// SID is compared with NB1_ID to choose the {--IsRoot--} section. The parent's NB1_1 and NB1_2
// values are passed on to Code2_5_List.
string SID=NB1.SID(NB1_ID);
string parentID=NB1.ParentID(NB1_ID);
string Code1_1_NB2=NB1.Read(parentID,"NB1_1");
string Code1_2_NB2=NB1.Read(parentID,"NB1_2");
string Code2_5;
string tableName;
string HTM="";
string sCode="";

MB1.Read(mbType.Share,"0",lan_Type,Style,ref HTM,ref sCode);
// Output starts here. Any later gate therefore writes after the shared header.
Web1.Write(Begin(HTM));

// This extra gate skips privileged users and anyone in the config "81" list. It then applies only
// when setting 11 is on and the user is not in its list. In that case BBS1.CK is given setting 8's
// values. When LsU comes back as anything other than "Y", the LsUOk text is shown with a back link
// and the page ends.
if(IsNull && !IsBZ && !IsAD &&!Str1.IsIn(LoginName,Config1.Read("81"))){
SubType="11";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
if (YN=="Y" && ! Str1.IsIn(LoginName,sValue1)){
	SubType="8";
	sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
	YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
	BeginEnd=NB1.Read2(NB1_ID,SubType,"NB2_3");
	string LsU="";
	string LsUOk="";
	BBS BBS1=new BBS();
	BBS1.CK(LoginName,"",BeginEnd,YN,sValue1,ref LsU,ref LsUOk);
	if (LsU!="Y"){
		Web1.Write(LsUOk);
		Web1.Write("<center><a href=SyvaZa.aspx style=font-size:16;color:#f00>[ 返回 ]</a></center>");
		Web1.WriteEnd();
	}
}}


SubType="7";
Code2_5="";
string Code2_5_Val="";
// The default SubType 7 template and its value list load first. When board setting 16 is enabled,
// its NB2_5 text replaces the template and Diy_4("7") supplies the value list.
MB1.Read(mbType.BBS,SubType,lan_Type,Style,ref Code2_5,ref Code2_5_Val);

SubType="16";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
sValue1=NB1.Read2(NB1_ID,SubType,"NB2_5");
if (YN=="Y"){
Code2_5=sValue1;
Code2_5_Val=MB1.Diy_4("7");
}

// The template is split on the marker. For example, "A{--IsRoot--}B{--IsRoot--}C" gives
// ["A","B","C"]. The middle part is kept only when this board is not SID, and any segment after
// arr[2] is dropped.
Regex reg=new Regex("{--IsRoot--}");
 string[] arr = reg.Split(Code2_5);
if(arr.Length >2) {
sbCode.Length=0;
sbCode.Append(arr[0]);
if(NB1_ID!=SID){sbCode.Append(arr[1]);}
sbCode.Append(arr[2]);
Code2_5=sbCode.ToString();
}


HTM="SyvaZa.aspx?A=D2_3";

Code2_5=Code2_5_List(NB1,Code2_5,Code2_5_Val,HTM,CssUrl,SID,NB1_ID,Code1_1,Code1_2,parentID,Code1_1_NB2,Code1_2_NB2);


Code2_5=Code2_5.Replace("{--NB1_ID--}",NB1_ID);


// Code2_5_Val is checked with IsIn to decide which shared fragments to load. A placeholder is
// replaced only when its name appears in that value list.
if (Str1.IsIn("Share_All",Code2_5_Val)){
string Ls="";
string Ls2="";
MB1.Read(mbType.Share,"1",lan_Type,Style,ref Ls,ref Ls2);
Code2_5=Code2_5.Replace("{--Share_All--}",Ls);
}
if (Str1.IsIn("Share",Code2_5_Val)){
string Ls="";
string Ls2="";
MB1.Read(mbType.BBS,"0",lan_Type,Style,ref Ls,ref Ls2);
Code2_5=Code2_5.Replace("{--Share--}",Ls);
}



Code2_5=Code2_5.Replace("{--CssUrl--}",CssUrl);

//置顶 Begin
reg=new Regex("{--ListTop--}");
arr = reg.Split(Code2_5);
if(arr.Length>2){
string Ls2=arr[1].ToString();
Code2_5=arr[0].ToString()+"{--ListTopHTML--}"+arr[2].ToString();}


string TableReset="";
//发帖按钮
SubType="20";
YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
BeginEnd=NB1.Read2(NB1_ID,SubType,"NB2_3");
if (YN=="Y" && !Str1.IsIn(LoginName,BeginEnd)){
 if(IsNull && !IsBZ && !IsAD){
     TableReset="1";}
}
	SubType="4";
 	BeginEnd=NB1.Read2(NB1_ID,SubType,"NB2_3");
	YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
	if(YN=="Y"){
	   if(IsNull && !IsBZ && !IsAD){
	     TableReset=BeginEnd;}
	}

reg=new Regex("{--PostBT--}");
arr = reg.Split(Code2_5);
if(arr.Length>2){
// The values "1" and "3" strip the {--PostBT--} section. Any other value, including empty, keeps
// it.
if (TableReset=="1" || TableReset=="3"){Code2_5=arr[0]+arr[2];}else{Code2_5=arr[0]+arr[1]+arr[2];}}


// The middle part of {--List--} is the row template (Code3_1). arr[0] stays in sbCode, and arr[2]
// is appended after the rows in the cached body.
reg=new Regex("{--List--}");
 arr = reg.Split(Code2_5);
if(arr.Length>2) {
  App App1=new App();
  string LsF=NB1_ID+","+NB1.SubID_All(NB1_ID);LsF=LsF.TrimEnd(',');
  sbCode.Length=0;
  sbCode.Append(arr[0]);
  string Code3_1=arr[1].ToString();
  tableName="QuaroLin_B1";
  // TableRead may overwrite these defaults. TableNoMax is the highest table suffix and is looped
  // inclusively, so a TableNoMax of 2 means tables _0, _1 and _2.
  string Code3_7="24";int MaxRowCount=200000;int RestartNum=0;int TableNoMax=0;Config1.TableRead(Code3_7,ref MaxRowCount,ref TableNoMax,ref RestartNum);
  string SqlConn="";dbType DB_Type=new dbType();Road Road1=new Road();Road1.Read(tableName,ref DB_Type,ref SqlConn);

   //更新缓存
   PageBelrinia PageBelrinia1=new PageBelrinia();
   int NextPage=1;string strNextPage=Web1.ck("NextPage");
   // A missing or unparsable value, or one above the Int16 range, leaves NextPage at 1. Negative
   // values are clamped to 0 on the next line.
   try {NextPage=System.Convert.ToInt16(strNextPage);} catch( Exception err){}
   if (NextPage<0){NextPage=0;}
   // Both cache keys are built per board and per page number, so each page has its own cached
   // count and body.
   string ListCache_1="ListTZ_"+NB1_ID+"_Page_"+NextPage;
   string CacheMax="ListTZMax_"+NB1_ID+"_Page_"+NextPage;
   // A page number above 3 forces a rebuild on every request. Pages 0 to 3 rebuild only when
   // App1.Reset with 5 says so.
   int NumberOfRecordeAUpdate=3;int NumberOfRecordeAUpdate_2=5;
   System.Text.StringBuilder sbCache=new System.Text.StringBuilder();

   int SumOfTable=0;
   string strSQL1="";
   // Only rows with B1_7 equal to '0' are listed here. BuildTopList reads B1_7 values '1' to '4',
   // so pinned topics never repeat in the normal list.
   string condition=" where NB1_ID in("+LsF+") and B1_5<>'0' and B1_6<>1 and B1_7='0' ";
   string orderBy=" order by B1_2  ";

   //显示页面全部更新
   if (App1.Reset(CacheMax,NumberOfRecordeAUpdate_2) || NextPage>NumberOfRecordeAUpdate){
   for(int Ts1=0;Ts1<=TableNoMax;Ts1++){
   strSQL1="select count(*) as c"+" from "+tableName+"_"+Ts1+condition;
   SumOfTable=SumOfTable+DB1.Max(strSQL1,tableName);
   }
   App1.Write(CacheMax,SumOfTable.ToString());
   }
   SumOfTable=System.Convert.ToInt32(App1.Read(CacheMax));
   //显示页面全部更新

   //PageBelrinia
   PageBelrinia1.MaxDr=SumOfTable;
   PageBelrinia1.Url="D2_3"+"&NB1_ID="+NB1_ID+"&NB1_1="+Code1_1;
   // Page size comes from Config1.Read with key "33" and a second argument of 30. When board
   // setting 7 is enabled and its NB2_3 value is numeric, that value replaces it.
   PageBelrinia1.PageNum=Config1.Read("33",30);
   SubType="7";
   YN=NB1.Read2(NB1_ID,SubType,"NB2_4");
   sValue1=NB1.Read2(NB1_ID,SubType,"NB2_3");
   if (YN=="Y" && Str1.IsNum(sValue1)){PageBelrinia1.PageNum=System.Convert.ToInt16(sValue1);}
   int NextPageInput=1;strNextPage=Web1.ck("NextPageInput");
   try {NextPageInput=System.Convert.ToInt16(strNextPage);} catch( Exception err){}
   string NextPageInputYN=Web1.ck("NextPageInputYN");
   PageBelrinia1.NextPage=NextPage;
   PageBelrinia1.NextPageInput=NextPageInput;
   PageBelrinia1.NextPageInputYN=NextPageInputYN;
   // All paging inputs are set before Init. BeginDr, EndDr, Get_strSQL and Code are read only
   // after it.
   PageBelrinia1.Init();
   //PageBelrinia

   //显示页面
   if (App1.Reset(ListCache_1,NumberOfRecordeAUpdate_2) || NextPage>NumberOfRecordeAUpdate){
	   sbHTM.Length=0;
	   string strSQL=PageBelrinia1.Get_strSQL(TableNoMax,tableName,condition,orderBy);
	   // The database type from Road1.Read chooses the renderer. With any other type no rows are
	   // added, but arr[2] is still appended.
	   switch(DB_Type){
	   case dbType.Access:
	   sbHTM.Append(this.List_MDB(Code3_1, Code2_5_Val, strSQL, PageBelrinia1.BeginDr, PageBelrinia1.EndDr,SqlConn));
	   break;
	   case dbType.MSSQL:
	   sbHTM.Append(this.List_SQL(Code3_1, Code2_5_Val, strSQL, PageBelrinia1.BeginDr, PageBelrinia1.EndDr,SqlConn));
	   break;}
	   sbHTM.Append(arr[2]);
	   // sbCache refers to the same builder as sbHTM, and StringBuilder.Replace edits it in place.
	   // The cached text therefore already contains the page links.
	   sbCache=sbHTM;
	   sbCache=sbCache.Replace("{--PageCode--}",PageBelrinia1.Code("Down"));
       App1.Write(ListCache_1,sbCache.ToString());
   }
   // The uncached template head in sbCode is joined with the cached rows and tail.
   Code2_5=sbCode+App1.Read(ListCache_1);
   //显示页面

   //置顶更新
	if (NextPage<2){
	string ListCache_2="ListZD_"+NB1_ID;
	if (App1.Reset(ListCache_2,5)){App1.Write(ListCache_2,this.BuildTopList(NB1,Code3_1, Code2_5_Val,SID,NB1_ID,DB_Type,RestartNum,SqlConn));}
	//置顶更新

	Code2_5=Code2_5.Replace("{--ListTopHTML--}",App1.Read(ListCache_2));//置顶加载
	}else{Code2_5=Code2_5.Replace("{--ListTopHTML--}","");}

}


//在线人数
  int UserNum=0;int GuestNum=0;int TotalUser=0;int NumOfUser=0;
  sbSQL.Length=0;

  // There are two passes, one over registered users and one over guests (the "Y" list). TotalUser
  // counts entries whose Code1_1 is "4" in either list, whatever board they are on. Only entries
  // whose stored NB1_ID matches this board are rendered, and hidden users are shown as 隐身用户.
  string Online_User=User1.Online_User("");
  string[] tmpArr = Online_User.Split(',');int arrLen = tmpArr.Length;
	for (int i = 0; i < arrLen; i++){
        Online_User= tmpArr[i].ToString();if (Online_User==""){continue;}
		string UserCode1_1=User1.Online_Read(Online_User,"","Code1_1");
		string Ls = User1.Online_Read(Online_User,"","NB1_ID");
		string Ls2 = User1.Online_Read(Online_User,"","Hidden");
		if (UserCode1_1=="4"){TotalUser++;}
		if (Ls==NB1_ID){
			UserNum++;
			if(NumOfUser<1){sbSQL.Append("<tr>");}
			if(Ls2=="Y"){Online_User="隐身用户";}
			sbSQL.Append("<td><img src=").Append(CssUrl).Append("/img/user.gif> <a href=TalvoRio.aspx?A=D1_4&U1_1=").Append(Online_User).Append(" target=_blank><nobr>").Append(Online_User).Append("</nobr></a></td>");
			// NumOfUser counts cells in the current row and resets after the sixth cell. The
			// counter is shared by both loops, so guest cells continue the row the registered
			// users started.
			NumOfUser++;if (NumOfUser>5){sbSQL.Append("<tr>");NumOfUser=0;}
			}
        }
		Online_User=User1.Online_User("Y");
		tmpArr = Online_User.Split(',');arrLen = tmpArr.Length;
	for (int i = 0; i < arrLen; i++){
        Online_User= tmpArr[i].ToString();if (Online_User==""){continue;}
		string UserCode1_1=User1.Online_Read(Online_User,"Y","Code1_1");
		string Ls = User1.Online_Read(Online_User,"Y","NB1_ID");
		if (UserCode1_1=="4"){TotalUser++;}
		if (Ls==NB1_ID){
			GuestNum++;
			if(NumOfUser<1){sbSQL.Append("<tr>");}
			sbSQL.Append("<td><img src=").Append(CssUrl).Append("/img/guest.gif> <nobr>").Append(Online_User).Append("</nobr></td>");
			NumOfUser++;if (NumOfUser>5){sbSQL.Append("<tr>");NumOfUser=0;}
        }
        }

	// The four online placeholders are filled last, after the list and pinned sections have been
	// merged into Code2_5.
	Code2_5=Code2_5.Replace("{--TotalOnlineUser--}",TotalUser.ToString());
	Code2_5=Code2_5.Replace("{--OnlineUser--}",UserNum.ToString());
	Code2_5=Code2_5.Replace("{--OnlineGuest--}",GuestNum.ToString());
	Code2_5=Code2_5.Replace("{--OnlineUserName--}",sbSQL.ToString());

Web1.Write(Code2_5);
Web1.Write(Web1.End(BeginTime));}
//ShowBoardList End


//BuildTopList Begin
object BuildTopList(NB nb,string HTM,string Code2_5,string SID,string NB1_ID,dbType db_Type,int TableNoMax,string dbConn){
  // Builds pinned rows in four passes over every numbered table, with levels in a fixed order.
  // B1_7 '4' is taken from all boards, '3' from this board plus SID's sub-boards, '2' from this
  // board plus its own sub-boards, and '1' from this board alone. Each pass clears the scratch
  // builder and appends its result to the returned builder. With any other db_Type the result is
  // empty.
  System.Text.StringBuilder Code2_5_List_ZD = new System.Text.StringBuilder();
  System.Text.StringBuilder Code2_5_List_ZD_1 = new System.Text.StringBuilder();
  string strSQL;
  string tableName="QuaroLin_B1";
  string LsF;
	switch(db_Type){
	case dbType.Access:
	Code2_5_List_ZD.Length=0;
	for(int i = 0; i <= TableNoMax; i++){
	strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and B1_7='4' ";
	Code2_5_List_ZD.Append(ListTop_MDB(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	LsF=NB1_ID+","+nb.SubID_All(SID);//subID2
	LsF=LsF.TrimEnd(',');
	for(int i=0;i<=TableNoMax;i++){strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and NB1_ID in("+LsF+") and B1_7='3' ";Code2_5_List_ZD.Append(ListTop_MDB(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	LsF=NB1_ID+","+nb.SubID_All(NB1_ID);//subID
	LsF=LsF.TrimEnd(',');
	for(int i=0;i<=TableNoMax;i++){strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and NB1_ID in("+LsF+") and B1_7='2' ";Code2_5_List_ZD.Append(ListTop_MDB(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	for(int i = 0; i <= TableNoMax; i++){strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and NB1_ID ="+NB1_ID+" and B1_7='1' ";Code2_5_List_ZD.Append(ListTop_MDB(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);
	break;
	case dbType.MSSQL:
	Code2_5_List_ZD.Length=0;
	for(int i = 0; i <= TableNoMax; i++){
	strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and B1_7='4' ";
	Code2_5_List_ZD.Append(ListTop_SQL(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	LsF=NB1_ID+","+nb.SubID_All(SID);//subID2
	LsF=LsF.TrimEnd(',');
	for(int i=0;i<=TableNoMax;i++){strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and NB1_ID in("+LsF+") and B1_7='3' ";Code2_5_List_ZD.Append(ListTop_SQL(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	LsF=NB1_ID+","+nb.SubID_All(NB1_ID);//subID
	LsF=LsF.TrimEnd(',');
	for(int i=0;i<=TableNoMax;i++){strSQL = "select * from "+tableName+"_"+i+"  where B1_5<>'0' and NB1_ID in("+LsF+") and B1_7='2' ";Code2_5_List_ZD.Append(ListTop_SQL(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);

	Code2_5_List_ZD.Length=0;
	for(int i = 0; i <= TableNoMax; i++){strSQL = "select * from "+tableName+"_"+i+"  where NB1_ID ="+NB1_ID+" and B1_5<>'0' and B1_7='1' ";Code2_5_List_ZD.Append(ListTop_SQL(HTM,Code2_5,strSQL,dbConn));}
	Code2_5_List_ZD_1.Append(Code2_5_List_ZD);
	break;
	}

return Code2_5_List_ZD_1;}
//BuildTopList End

//ShowMoneyForm Begin
void ShowMoneyForm(){
	// Fills the SubType 8 template from request values. The IsRoot split, Code2_5_List expansion
	// and share placeholders follow the same steps as ShowBoardList.
	Web Web1=new Web();

	string NB1_ID=Web1.ckm("NB1_ID");
	string Code1_1=Web1.ckm("NB1_1");
	if (NB1_ID==""){Web1.GoTo("SyvaZa.aspx");}

	NB NB1=new NB();
	MB MB1=new MB();

	string Ls="";
	string Ls2="";
	MB1.Read(mbType.Share,"0",lan_Type,Style,ref Ls,ref Ls2);
	Web1.Write(Begin(Ls));

	string SubType="8";
	string Ls_1="";
	string Ls_2="";
	MB1.Read(mbType.BBS,SubType,lan_Type,Style,ref Ls_2,ref Ls_1);

	System.Text.StringBuilder sbCode=new System.Text.StringBuilder();
	System.Text.StringBuilder sbCache=new System.Text.StringBuilder();

	Code1_1=NB1.Read(NB1_ID,"NB1_1");
	string Code1_2=NB1.Read(NB1_ID,"NB1_2");

	sbCache.Append(NB1_ID).Append(",").Append(NB1.SubID_All(NB1_ID));
	string Code2=sbCache.ToString();
	Code2.TrimEnd(',');

	string SID=NB1.SID(NB1_ID);
	string parentID=NB1.ParentID(NB1_ID);
	string Code1_1_NB2=NB1.Read(parentID,"NB1_1");
	string Code1_2_NB2=NB1.Read(parentID,"NB1_2");

	Regex reg=new Regex("{--IsRoot--}");
	string[] arr = reg.Split(Ls_2);
	if(arr.Length >2) {
	sbCode.Length=0;
	sbCode.Append(arr[0]);
	if(NB1_ID!=SID){sbCode.Append(arr[1]);}
	sbCode.Append(arr[2]);
	Ls_2=sbCode.ToString();
	}

	string HTM="SyvaZa.aspx?A=D2_3";

	Ls_2=Code2_5_List(NB1,Ls_2,Ls_1,HTM,CssUrl,SID,NB1_ID,Code1_1,Code1_2,parentID,Code1_1_NB2,Code1_2_NB2);

	 //--NB1_ID--
	 Ls_2=Ls_2.Replace("{--NB1_ID--}",NB1_ID);

	Str Str1=new Str();
	if (Str1.IsIn("Share_All",Ls_1)){
	string Ls3="";
	string Ls4="";
	MB1.Read(mbType.Share,"1",lan_Type,Style,ref Ls3,ref Ls4);
	Ls_2=Ls_2.Replace("{--Share_All--}",Ls3);
	}
	if (Str1.IsIn("Share",Ls_1)){
	string Ls3="";
	string Ls4="";
	MB1.Read(mbType.BBS,"0",lan_Type,Style,ref Ls3,ref Ls4);
	Ls_2=Ls_2.Replace("{--Share--}",Ls3);
	}

	Ls_2=Ls_2.Replace("{--CssUrl--}",CssUrl);

	string Code2_5="";
	string B1_ID=Web1.ck("B1_ID");
	string B1_TB=Web1.ck("B1_TB");
	string B2_7=Web1.ck("B2_7");
	int Today_Num=0;
	string Today="0";
	string LastTime="0";
	User User1=new User();
	// Today and LastTime stay "0" when IsNull is true for the login. Otherwise they come from the
	// cached U3_3 and U3_5 fields.
	if(!User1.IsNull(LoginName)){
      Today=User1.ReadCache(LoginName,"U3_3");
      LastTime=User1.ReadCache(LoginName,"U3_5");
	}


  // Request values are HTML-encoded before they go into the template.
  Ls_2=Ls_2.Replace("{--B1_ID--}",HttpUtility.HtmlEncode(B1_ID));
  Ls_2=Ls_2.Replace("{--B1_TB--}",HttpUtility.HtmlEncode(B1_TB));

   Ls="";
   // The review note is shown unless B2_7 is "9".
   if(B2_7!="9"){Ls="但还需要管理员审核！";}
   Ls_2=Ls_2.Replace("{--Check--}",Ls);


   string Money=Web1.ck("Money");
   // Money must be an integer string, because Convert.ToInt32 below throws FormatException
   // otherwise. An empty value becomes "0".
   if (Money==""){Money="0";}

      reg=new Regex("{--List--}");
      arr = reg.Split(Ls_2);
	// The row template is used twice. For example, with Today 100, Money 10 and LastTime 500, the
	// first row (可用分) shows MoneyOld 110, Money 10 and Value 100. The second row (积分池) shows
	// MoneyOld 500, Money 20 (Money doubled) and Value 500.
	if(arr.Length >2) {
       sbCode.Length=0;
	   sbCode.Append(arr[0]);
	   Code2_5=arr[1].ToString();

		string Code2_5_Val=Code2_5;
		Code2_5_Val=Code2_5_Val.Replace("{--U--}","可用分");

		Today_Num=System.Convert.ToInt32(Today)+System.Convert.ToInt32(Money);
		Code2_5_Val=Code2_5_Val.Replace("{--MoneyOld--}",Today_Num.ToString());
		Code2_5_Val=Code2_5_Val.Replace("{--ZT--}","↓");
		Code2_5_Val=Code2_5_Val.Replace("{--Money--}",HttpUtility.HtmlEncode(Money));
		Code2_5_Val=Code2_5_Val.Replace("{--Value--}",Today);
		sbCode.Append(Code2_5_Val);


		int Pool_Num=System.Convert.ToInt32(Money)*2;
		Code2_5_Val=Code2_5;
		Code2_5_Val=Code2_5_Val.Replace("{--U--}","积分池");
		Today_Num=System.Convert.ToInt32(LastTime)-Today_Num;
		Code2_5_Val=Code2_5_Val.Replace("{--MoneyOld--}",LastTime.ToString());
		Code2_5_Val=Code2_5_Val.Replace("{--ZT--}","↑");
		Code2_5_Val=Code2_5_Val.Replace("{--Money--}",Pool_Num.ToString());
		Code2_5_Val=Code2_5_Val.Replace("{--Value--}",LastTime);
		sbCode.Append(Code2_5_Val);

		sbCode.Append(arr[2]);
		Ls_2=sbCode.ToString();
		}

	Web1.Write(Ls_2);

	Web1.Write(Web1.End(BeginTime));

}//ShowMoneyForm End


//HandleVote
void HandleVote(){
// Topic and vote IDs are read with cfm. Vote runs before GoTo returns to the topic view built from
// B1_ID and B1_TB.
Web Web1=new Web();
NB NB1=new NB();

string B1_ID=Web1.cfm("B1_ID");
string B1_TB=Web1.cfm("B1_TB");

string T1_ID=Web1.cfm("T1_ID");
string T1_TB=Web1.cfm("T1_TB");
string VoteNo=Web1.cfm("VoteNo");

string NB1_ID=Web1.cfm("NB1_ID");
string Code1_1=NB1.Read(NB1_ID,"NB1_1");

Vote(T1_ID,T1_TB,VoteNo);
Web1.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);
}//HandleVote End


//HandleVoteUser
void HandleVoteUser(){
// The topic fields come from cfm, while the vote fields come from ckm. Unlike the other handlers,
// this one calls no GoTo after VoteUser.
Web Web1=new Web();

string B1_ID=Web1.cfm("B1_ID");
string B1_TB=Web1.cfm("B1_TB");

string T1_ID=Web1.ckm("T1_ID");
string T1_TB=Web1.ckm("T1_TB");
string VoteNo=Web1.ckm("VoteNo");

string NB1_ID=Web1.cfm("NB1_ID");

VoteUser(T1_ID,T1_TB,VoteNo);}
//HandleVoteUser End

//HandleAct
void HandleAct(){
// Act receives only F1_ID and F1_TB. B1_ID and B1_TB are used just to build the return address.
Web Web1=new Web();
NB NB1=new NB();

string B1_ID=Web1.cfm("B1_ID");
string B1_TB=Web1.cfm("B1_TB");

string F1_ID=Web1.cfm("F1_ID");
string F1_TB=Web1.cfm("F1_TB");

string NB1_ID=Web1.cfm("NB1_ID");
string Code1_1=NB1.Read(NB1_ID,"NB1_1");

Act(F1_ID,F1_TB);
Web1.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);}
//HandleAct End

//HandleActAdmin
void HandleActAdmin(){
		  // Every field here is read with ckm. ActAdmin receives F1_ID, F1_TB, F2_ID and F2_2
		  // before the return to the topic view.
		  Web Web1=new Web();
		  NB NB1=new NB();

		  string B1_ID=Web1.ckm("B1_ID");
		  string B1_TB=Web1.ckm("B1_TB");

		  string F2_ID=Web1.ckm("F2_ID");
		  string F1_ID=Web1.ckm("F1_ID");
		  string F1_TB=Web1.ckm("F1_TB");
		  string F2_2=Web1.ckm("F2_2");

		  string NB1_ID=Web1.ckm("NB1_ID");
		  string Code1_1=NB1.Read(NB1_ID,"NB1_1");

		  ActAdmin(F1_ID,F1_TB,F2_ID,F2_2);
		  Web1.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);
}//HandleActAdmin End

//HandleAgree
void HandleAgree(){
// AgreeOnRecord receives A1_ID and A1_TB, and then GoTo returns to the topic given by B1_ID and
// B1_TB.
Web Web1=new Web();
NB NB1=new NB();

string B1_ID=Web1.cfm("B1_ID");
string B1_TB=Web1.cfm("B1_TB");

string A1_ID=Web1.cfm("A1_ID");
string A1_TB=Web1.cfm("A1_TB");

string NB1_ID=Web1.cfm("NB1_ID");
string Code1_1=NB1.Read(NB1_ID,"NB1_1");

AgreeOnRecord(A1_ID,A1_TB);
Web1.GoTo("SyvaZa.aspx?A=D3_1&B1_ID="+B1_ID+"&B1_TB="+B1_TB);}
//HandleAgree End

	}}
