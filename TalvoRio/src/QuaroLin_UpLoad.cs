/*
 * Stores files uploaded through the UpFileName input and reports each result by writing script
 * that sets fields on the parent window. Page_Load fills LoginName, Hidden and Guest through
 * User.Login and writes a stylesheet link. Up_Click then dispatches on the ck value for A to a D1_
 * handler, and an unmatched value adds nothing. Handlers configure a FileBelrinia with folder,
 * allowed types, limits and file name, call UpLoad, then write the stored path on Succ or an alert
 * with MsgCode on failure. D1_3 to D1_5 look up three folder names and share ShowUpLoad; D1_6 also
 * records the file in numbered QuaroLin_F3_ tables.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Security.Cryptography;

namespace TalvoRio
{
	public class QuaroLin_UpLoad : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Reg;
		/// <summary>
		/// The file input whose PostedFile every handler passes to UpLoad.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputFile UpFileName;
		protected System.Web.UI.WebControls.Button Up;
		private string LoginName;
		private string Hidden;
		private string Guest;
		private EvviTor.lanType lan_Type;
		private string Style;
		private string CssUrl;
		private string DirName;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Login fills LoginName by reference; handlers that check it treat an empty value as
			// not logged in and return.
			LoginName="";
			DirName="User";
			lan_Type=EvviTor.lanType.BIG5;
			// Gives CssUrl "style/1/BIG5/User", which is used in the link written below.
			Style="1";
			//更换CSS目录
			CssUrl="style/"+Style+"/"+lan_Type+"/"+DirName;
			//实例化User
			EvviTor.User phpNet_User=new EvviTor.User();
			//读取状态帐号密码判断是否合法
			phpNet_User.Login(EvviTor.mbType.User,ref LoginName,ref Hidden,ref Guest);
			//首部
			Response.Write("<link rel=stylesheet href="+CssUrl+"/style.css type=text/css>");
		}
		//上传事件
		protected void Up_Click(object sender, System.EventArgs e)
		{
			//实例化Web控件
			EvviTor.Web phpNet=new EvviTor.Web();
			//获取页面操控码
			string doAN=phpNet.ck("A") ;
			// Up_Click runs after Page_Load on the postback, so LoginName is already filled when a
			// handler reads it.
			switch (doAN)
			{
				//文件管理
				case "D1_1":D1_1();break;	
				//文件管理
				case "D1_2":D1_2();break;		
				// D1_3 and D1_3_2 differ only in the parent fields they fill, and D1_4 and D1_5
				// likewise.
				case "D1_3":D1_3();break;	
				case "D1_3_2":D1_3_2();break;	
				case "D1_4":D1_4();break;
				case "D1_5":D1_5();break;
				case "D1_6":D1_6();break;
				//法师设置
				case "D1_7":D1_7();break;
				//座谈室
				case "D1_8":D1_8();break;
			}
		}
		//数字判断
		private static bool IsNumber(string s){
			// Only ASCII digits pass; null and empty strings fail too.
			if(s==null || s.Length==0){return false;}
			foreach(char c in s){
				if(c<'0' || c>'9'){return false;}
			}
			return true;
		}
		//SQL字符转义
		private static string SqlText(string s){
			if(s==null){return "";}
			// Doubling quotes keeps a value inside a single-quoted SQL literal, e.g. ab'c becomes
			// ab''c; null becomes empty.
			return s.Replace("'","''");
		}
		//文件管理 头像
		private void D1_1(){
			//实例化User
			EvviTor.User phpNet_User=new EvviTor.User();
			//判断登陆状态
			string s_L;
			s_L=LoginName;
			// Both early returns write nothing, so the parent page sees no change.
			if(s_L==""){return;}
			string Path=phpNet_User.Path(s_L);
			if(Path==""){return ;}
			// Doubling backslashes lets the path survive the single-quoted script strings below;
			// e.g. u\5 is written as u\\5 and read back as u\5.
			string doPath=Path.Replace("\\","\\\\");
			//获取HTML文件控件
			System.Web.HttpPostedFile  File = UpFileName.PostedFile;
			//实例化EvviTor.FilePnx类
			EvviTor.FileBelrinia phpNetFile=new EvviTor.FileBelrinia();
			//实例化EvviTor.Str类
			EvviTor.Str phpNetStr=new EvviTor.Str();
			phpNetFile.CanCreateDir=true;
			phpNetFile.FileType="gif,bmp,jpg,pic";
			phpNetFile.FilePath=(Server.MapPath("")+"\\"+Path);
			// Width and height limits of 180 each are handed to FileBelrinia.
			phpNetFile.MaxW=180;
			phpNetFile.MaxH=180;
			phpNetFile.PicSet="0";
			phpNetFile.FileName="Face_"+phpNetStr.Rnd(1);
			// FileName_S is set equal to FileName, and the parent receives the path built from
			// FileName.
			phpNetFile.FileName_S=phpNetFile.FileName;
			phpNetFile.UpLoad(File);
			
			//实例化EvviTor.Web
			EvviTor.Web phpNetWeb=new EvviTor.Web();
			phpNetWeb.Write("<script>");
			if(phpNetFile.Succ){
				// FileExt is read only after UpLoad, so the path is assembled after the call.
				phpNetWeb.Write("parent.document.all.L.U2_5.value='"+doPath+"/"+phpNetFile.FileName+"."+phpNetFile.FileExt+"';");
				phpNetWeb.Write("parent.document.all.MyFace.innerHTML='<img src="+doPath+"/"+phpNetFile.FileName+"."+phpNetFile.FileExt+">';");
			}else{
				phpNetWeb.Write("alert('"+phpNetFile.MsgCode+"');");
			}
			phpNetWeb.Write("</script>");
		}
		//文件管理 上传
		private void D1_2(){
			//权限判断
			EvviTor.Potence Potence=new EvviTor.Potence();
			// The permission check runs before the folder or file name is read.
			Potence.Check_Power(lan_Type,LoginName,"35","ObraLix.aspx");
			//实例化EvviTor.Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//读取当前文件夹目录
			string path_v=phpNet.UrlDecode(phpNet.ckm("path")).Replace(".","");
			//得到文件目录
			string Path=Server.MapPath("")+"\\"+path_v;
			// path_v has every dot removed after URL-decoding, so "../x" becomes "/x" and "a.b"
			// becomes "ab"; this Replace then collapses doubled backslashes at the join, e.g.
			// "root\\x" to "root\x".
			Path=Path.Replace("\\\\","\\");
			//读取上传Files信息
			string s_Files_File_Name;
			System.Web.HttpPostedFile  File = UpFileName.PostedFile;
			s_Files_File_Name=File.FileName;
			//截最后一个“\”后的数据
			int s_x=s_Files_File_Name.LastIndexOf('\\')+1;
			// LastIndexOf gives -1 when the name has no backslash, and the +1 turns that into 0 so
			// the whole name is kept; "C:\d\pic.jpg" becomes "pic.jpg".
			s_Files_File_Name=s_Files_File_Name.Substring(s_x);
			//截掉不要的后缀
			s_x=s_Files_File_Name.LastIndexOf('.');
			// The text after the last dot is dropped: "pic.jpg" becomes "pic", a name without a
			// dot stays whole, and ".cfg" becomes empty.
			string FileName=s_x<0?s_Files_File_Name:s_Files_File_Name.Substring(0,s_x);
			//实例化EvviTor.FilePnx类
			EvviTor.FileBelrinia phpNetFile=new EvviTor.FileBelrinia();
			phpNetFile.CanCreateDir=false;
			// Any type and widths or heights up to 18000 are passed here, and the client's own
			// base name is kept.
			phpNetFile.FileType="*.*";
			phpNetFile.FilePath=Path;
			phpNetFile.MaxW=18000;
			phpNetFile.MaxH=18000;
			phpNetFile.PicSet="0";
			phpNetFile.FileName=FileName;
			phpNetFile.FileName_S=phpNetFile.FileName;
			phpNetFile.UpLoad(File);
			Response.Write("<script>");
			if(phpNetFile.Succ){
				// On success the parent reloads the file list at the same folder, re-encoding
				// path_v for the query string.
				Response.Write("parent.location='ObraLix.aspx?We=Admin_File&A=D1_2&path="+phpNet.UrlEncode(path_v)+"';");
			}else{
				Response.Write("alert('"+phpNetFile.MsgCode+"')");
			}
			Response.Write("</script>");
		}
		private void D1_3(){
			//实例化EvviTor.Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//读取SQL
			string s_SQL;
			string s_SQL_2="QuaroLin_Show2";
			//读取post值
			string s_Show3_ID = phpNet.ck("Show3_ID") ;
			string s_Show2_ID = phpNet.ck("Show2_ID") ;
			string s_BC = phpNet.ck("AB") ;
			// Both IDs must be present, and Show3_ID must be all digits because it goes into the
			// SQL text as a number.
			if(s_Show2_ID=="" || s_Show3_ID=="")
			{
				return;
			}
			if(!IsNumber(s_Show3_ID))
			{
				return;
			}

			//读取相册和栏目对应
			string[] tpIDs=new string[3];
			// All three slots start empty and are taken in the order of the column list Show1_2,
			// Show2_2, Show3_2.
			for(int x=0;x<3;x++)
			{
				tpIDs[x]="";
			}
			EvviTor.DB phpNetDB=new EvviTor.DB();
			s_SQL="select * from QuaroLin_Show3 where Show3_ID="+s_Show3_ID;
			phpNetDB.Read(s_SQL,s_SQL_2,"Show1_2,Show2_2,Show3_2",ref tpIDs);
			string s_Show1_2=tpIDs[0].ToString();
			string s_Show2_2=tpIDs[1].ToString();
			string s_Show3_2=tpIDs[2].ToString();
			// With stored names 1, 2 and 3, the folder is Show\1\2\3 under the application root.
			string s_ShowPath="Show\\"+s_Show1_2+"\\"+s_Show2_2+"\\"+s_Show3_2;
			//获取HTML文件控件
			System.Web.HttpPostedFile  oFile = UpFileName.PostedFile;
			// An AB value of "B" selects the Show3_13 field; anything else selects Show3_6.
			ShowUpLoad(oFile,s_ShowPath,s_BC=="B"?"Show3_13":"Show3_6");
		}
		private void D1_3_2(){
			//实例化EvviTor.Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//读取SQL
			string s_SQL;
			string s_SQL_2="QuaroLin_Show2";
			//读取post值
			string s_Show3_ID = phpNet.ck("Show3_ID") ;
			string s_Show2_ID = phpNet.ck("Show2_ID") ;
			string s_BC = phpNet.ck("AB") ;
			if(s_Show2_ID=="" || s_Show3_ID=="")
			{
				return;
			}
			if(!IsNumber(s_Show3_ID))
			{
				return;
			}
			//读取相册和栏目对应
			string[] tpIDs=new string[3];
			for(int x=0;x<3;x++)
			{
				tpIDs[x]="";
			}
			EvviTor.DB phpNetDB=new EvviTor.DB();
			s_SQL="select * from QuaroLin_Show3 where Show3_ID="+s_Show3_ID;
			phpNetDB.Read(s_SQL,s_SQL_2,"Show1_2,Show2_2,Show3_2",ref tpIDs);
			string s_Show1_2=tpIDs[0].ToString();
			string s_Show2_2=tpIDs[1].ToString();
			string s_Show3_2=tpIDs[2].ToString();
			string s_ShowPath="Show\\"+s_Show1_2+"\\"+s_Show2_2+"\\"+s_Show3_2;
			System.Web.HttpPostedFile  oFile = UpFileName.PostedFile;
			// Same lookup as D1_3, but the fields are Show3_14 or Show3_8.
			ShowUpLoad(oFile,s_ShowPath,s_BC=="B"?"Show3_14":"Show3_8");
		}
		private void D1_4(){
			//实例化EvviTor.Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//读取SQL
			string s_SQL;
			string s_SQL_2="QuaroLin_Show4";
			//读取post值
			string s_Show4_ID = phpNet.ck("Show4_ID") ;
			string s_BC = phpNet.ck("AB") ;
			if(s_Show4_ID=="")
			{
				return;
			}
			if(!IsNumber(s_Show4_ID))
			{
				return;
			}
			//读取相册和栏目对应
			string[] tpIDs=new string[3];
			for(int x=0;x<3;x++)
			{
				tpIDs[x]="";
			}
			EvviTor.DB phpNetDB=new EvviTor.DB();
			// D1_4 and D1_5 read the folder names from QuaroLin_Show4 by Show4_ID instead.
			s_SQL="select * from QuaroLin_Show4 where Show4_ID="+s_Show4_ID;
			phpNetDB.Read(s_SQL,s_SQL_2,"Show1_2,Show2_2,Show3_2",ref tpIDs);
			string s_Show1_2=tpIDs[0].ToString();
			string s_Show2_2=tpIDs[1].ToString();
			string s_Show3_2=tpIDs[2].ToString();
			string s_ShowPath="Show\\"+s_Show1_2+"\\"+s_Show2_2+"\\"+s_Show3_2;
			System.Web.HttpPostedFile  oFile = UpFileName.PostedFile;
			ShowUpLoad(oFile,s_ShowPath,s_BC=="B"?"Show4_16":"Show4_2");
		}
		private void D1_5(){
			//实例化EvviTor.Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//读取SQL
			string s_SQL;
			string s_SQL_2="QuaroLin_Show4";
			//读取post值
			string s_Show4_ID = phpNet.ck("Show4_ID") ;
			string s_BC = phpNet.ck("AB") ;
			if(s_Show4_ID=="")
			{
				return;
			}
			if(!IsNumber(s_Show4_ID))
			{
				return;
			}
			//读取相册和栏目对应
			string[] tpIDs=new string[3];
			for(int x=0;x<3;x++)
			{
				tpIDs[x]="";
			}
			EvviTor.DB phpNetDB=new EvviTor.DB();
			s_SQL="select * from QuaroLin_Show4 where Show4_ID="+s_Show4_ID;
			phpNetDB.Read(s_SQL,s_SQL_2,"Show1_2,Show2_2,Show3_2",ref tpIDs);
			string s_Show1_2=tpIDs[0].ToString();
			string s_Show2_2=tpIDs[1].ToString();
			string s_Show3_2=tpIDs[2].ToString();
			string s_ShowPath="Show\\"+s_Show1_2+"\\"+s_Show2_2+"\\"+s_Show3_2;
			System.Web.HttpPostedFile  oFile = UpFileName.PostedFile;
			// AB of "B" selects Show4_17, otherwise Show4_3; D1_4 uses Show4_16 and Show4_2.
			ShowUpLoad(oFile,s_ShowPath,s_BC=="B"?"Show4_17":"Show4_3");
		}
		//型象图片上传：存入s_ShowPath，路径写回父窗体的s_Field
		private void ShowUpLoad(System.Web.HttpPostedFile oFile,string s_ShowPath,string s_Field){
			EvviTor.FileBelrinia FileUp=new EvviTor.FileBelrinia();
			FileUp.CanCreateDir=true;
			FileUp.FileType="gif,bmp,jpg,pic,png";
			FileUp.FilePath=Server.MapPath("")+"\\"+s_ShowPath;
			FileUp.MaxW=18000;
			FileUp.MaxH=18000;
			FileUp.PicSet="0";
			// The file name comes from RndTime, and the extension is appended only after UpLoad
			// sets FileExt.
			FileUp.FileName=new EvviTor.Str().RndTime();
			FileUp.FileName_S=FileUp.FileName;
			FileUp.UpLoad(oFile);
			Response.Write("<script>");
			if(FileUp.Succ){
				// Backslashes become slashes for the URL: Show\1\2\3 with name n and extension jpg
				// gives Show/1/2/3/n.jpg.
				Response.Write("parent.document.L."+s_Field+".value='"+s_ShowPath.Replace("\\","/")+"/"+FileUp.FileName+"."+FileUp.FileExt+"';");
			}else{
				Response.Write("alert('"+FileUp.MsgCode+"');");
			}
			Response.Write("</script>");
		}
		//论坛附件上传
		private void D1_6(){
			//实例化User
			EvviTor.User phpNet_User=new EvviTor.User();
			//实例化EvviTor.FilePnx类
			EvviTor.FileBelrinia phpNetFile=new EvviTor.FileBelrinia();
			//实例化Web控件
			EvviTor.Web phpNetWeb=new EvviTor.Web();
			//===上传框宽度框正常	
			phpNetWeb.Write("<style>");
			// The style block is written before the login checks, so it is emitted even when the
			// handler returns early.
			phpNetWeb.Write("{");
			phpNetWeb.Write("inputUP{width:300}");
			phpNetWeb.Write("}");
			phpNetWeb.Write("</style>");
			//判断登陆状态
			string s_Name;
			s_Name=LoginName;
			if(s_Name==""){return;}		
			//判断用户是否在线
			bool goOnline=phpNet_User.Online(LoginName,"");
			// Returns without any script when not logged in or when Online returns false.
			if(goOnline==false){return;}
			//全局目录
			string Path=phpNet_User.Path(s_Name)+"\\bbs";
			string doPath=Path.Replace("\\","\\\\");
			//获取设置类
			EvviTor.Config phpNetConfig=new EvviTor.Config();
			//获取常用类
			EvviTor.Str phpStr=new EvviTor.Str();
			//获取HTML文件控件
			System.Web.HttpPostedFile fileup = UpFileName.PostedFile;
			phpNetFile.CanCreateDir=true;
			phpNetFile.AddWater=true;
			phpNetFile.FileType=phpNetConfig.Read("37","*.*");
			phpNetFile.FilePath=Server.MapPath("")+"\\"+Path;
			phpNetFile.MaxW=18000;
			phpNetFile.MaxH=18000;
			phpNetFile.MaxS=phpNetConfig.Read("38",690);
			phpNetFile.MaxSizeKB=200*1024;
			phpNetFile.PicSet="2";
			phpNetFile.FileName=phpStr.RndTime();
			phpNetFile.NewFileExt=".QuaroLin";
			// FileName_S gets an "_S" suffix here, unlike D1_1, where it equals FileName.
			phpNetFile.FileName_S=phpNetFile.FileName+"_S";
			phpNetFile.UpLoad(fileup);
			//输出
			Response.Write("<script>");
			string sql;
			string s_ResultID="";
			string s_File=phpNetFile.FileName;//文件
			string s_FileExt=phpNetFile.FileExt;//类型
			string s_FileSizeByte=phpNetFile.FileSizeByte.ToString();//类型大小
			string s_Ding="0";//顶
			string s_ServerPath=Path;//服务器路径
			// DateTime.Now.ToString uses the server's current culture, so the stored text follows
			// that format.
			string s_U1_1_4=System.DateTime.Now.ToString();//上传时间
			string s_U1_1_6="";//相关会员名
			string s_U1_1_7="";//包含字符
			string s_U1_1_8="";//所属会员的栏目
			string s_F3_13="0";//包含会员信息
			string s_IsBaoHan="1";//是否包含文件系统
			string s_OtherFileID="0";//关联其它文件
			string s_Width=phpNetFile.PicWidth.ToString();//宽度
			string s_Height=phpNetFile.PicHeight.ToString();//高度

			EvviTor.DB phpNetDB=new EvviTor.DB();
			//读取F3Set:41
			string s_Config="41";
			int s_F3PageSize=200000;
			int s_U1_5=0;
			int s_U1_TB=0;
			// These starting values go by reference to TableRead with key "41". The code then uses
			// them as rows per table, the current table number and the highest table number.
			phpNetConfig.TableRead(s_Config,ref s_F3PageSize,ref s_U1_TB,ref s_U1_5);
			//当前表记录已满则换新表
			sql="select count(*) as c from QuaroLin_F3_"+s_U1_TB;
			int s_F3Count=phpNetDB.Max(sql,"QuaroLin_F3");
			// For example, with 200000 rows per table and table 3 already holding 200000 rows, the
			// number becomes 4. If the highest known table is 3, that also becomes 4 and
			// DBN.F3("4") is called, then the config is written back. Only one step is taken per
			// upload.
			if(s_F3Count>=s_F3PageSize){
				s_U1_TB++;
				if(s_U1_TB>s_U1_5){s_U1_5=s_U1_TB;EvviTor.DBN DBN=new EvviTor.DBN();DBN.F3(s_U1_TB.ToString());}
				phpNetConfig.TableWrite(s_Config,s_F3PageSize,s_U1_TB,s_U1_5);
			}
			EvviTor.Road Road10 = new EvviTor.Road();
			string ConnSet_10="";
			EvviTor.dbType SType_10=EvviTor.dbType.Stop;
			// Road.Read supplies the engine type and connection string. SType_10 starts as Stop,
			// so a type other than Access or MSSQL skips the insert and leaves s_ResultID empty.
			Road10.Read("QuaroLin_F3_"+s_U1_TB,ref SType_10,ref ConnSet_10);
			EvviTor.MDB EvviTorDB_10;		//声明Access类
			EvviTor.MS_SQL EvviTorSQL_10;	//声明MSSQL类
			switch(SType_10){
				case EvviTor.dbType.Access:
					EvviTorDB_10=new EvviTor.MDB();					//实例化Access类
					EvviTorDB_10.ConnSet=ConnSet_10;				//连接地址
					sql="insert into QuaroLin_F3_"+s_U1_TB+"( F3_TB,U1_1,F3_1,F3_2,F3_3,F3_4,F3_5,F3_6,F3_7,F3_8,F3_9,F3_10,F3_11,F3_12,F3_13,F3_14) values("+s_U1_TB+",'"+SqlText(LoginName)+"','"+s_File+"','"+SqlText(s_FileExt)+"',"+s_FileSizeByte+",'"+s_Ding+"','"+s_ServerPath+"','"+s_U1_1_4+"','"+s_U1_1_6+"','"+s_U1_1_7+"','"+s_U1_1_8+"',"+s_F3_13+",'"+s_IsBaoHan+"',"+s_OtherFileID+",'"+s_Width+"','"+s_Height+"')";
					EvviTorDB_10.Write(sql);		//执行MDB添加
					//选择相关信息返回值
					sql="select F3_ID from QuaroLin_F3_"+s_U1_TB+" where U1_1='"+SqlText(LoginName)+"' order by F3_ID DESC ";
					// On Access, the new row's ID is taken as the highest F3_ID among this user's
					// rows.
					s_ResultID=EvviTorDB_10.Read(sql,"F3_ID");
				break;
				case EvviTor.dbType.MSSQL:
					EvviTorSQL_10=new EvviTor.MS_SQL();				//实例化MS_SQL类
					EvviTorSQL_10.ConnSet=ConnSet_10;				//连接地址
					sql="insert into QuaroLin_F3_"+s_U1_TB+"( F3_TB,U1_1,F3_1,F3_2,F3_3,F3_4,F3_5,F3_6,F3_7,F3_8,F3_9,F3_10,F3_11,F3_12,F3_13,F3_14) values("+s_U1_TB+",'"+SqlText(LoginName)+"','"+s_File+"','"+SqlText(s_FileExt)+"',"+s_FileSizeByte+",'"+s_Ding+"','"+s_ServerPath+"','"+s_U1_1_4+"','"+s_U1_1_6+"','"+s_U1_1_7+"','"+s_U1_1_8+"',"+s_F3_13+",'"+s_IsBaoHan+"',"+s_OtherFileID+",'"+s_Width+"','"+s_Height+"')";
					// On MSSQL, the new ID comes straight from Write_Ref_NewID.
					s_ResultID=EvviTorSQL_10.Write_Ref_NewID(sql);//执行MS_SQL添加
				break;
			}
			//kv32
			string kv32=phpStr.ToNum(s_U1_TB+","+s_ResultID,71);
			// ToNum receives the table number and row ID joined by a comma, e.g. "4,1532", plus
			// 71. The result is appended to the parent's B2_19 field inside [upload_autoplay]
			// tags.
			if(phpNetFile.Succ){
				Response.Write("parent.document.all.L.B2_19.value+='[upload_autoplay]"+kv32+"[/upload_autoplay]';");
			}else{
				Response.Write("alert('"+phpNetFile.MsgCode+"')");
			}
			Response.Write("</script>");
		}
		//法师设置 上传
		private void D1_7(){
			//实例化Potence
			EvviTor.Potence Potence=new EvviTor.Potence();
			//实例化Web
			EvviTor.Web phpNet=new EvviTor.Web();
			//===上传框宽度框正常	
			phpNet.Write("<style>");
			phpNet.Write("{");
			phpNet.Write("input{width:300}");
			phpNet.Write("}");
			phpNet.Write("</style>");
			//判断相应权限
			string MyPath;
			//读取城市缩写
			string MyNB1_ID=phpNet.ck("NB1_ID");
			if(MyNB1_ID==""){return;}
			// An empty ID, or one holding slashes, colons, quotes or angle brackets, ends the
			// handler, since the ID becomes the file name.
			if(MyNB1_ID.IndexOfAny(new char[]{'\\','/',':','\'','"','<','>'})>=0){return;}
			//权限判断
			if(Potence.IsNull(LoginName,"68") && Potence.IsBZ(LoginName,MyNB1_ID)==false && Potence.IsAD(LoginName,MyNB1_ID)==false){return ;}
			//上传类型
			MyPath="img/bbs/nb";
			string MyNB1_ID_File=MyNB1_ID;//缩写
			//获取设置类
			EvviTor.Config phpNetConfig=new EvviTor.Config();
			//获取常用类
			EvviTor.Str phpStr=new EvviTor.Str();
			//获取HTML文件控件
			System.Web.HttpPostedFile fileup = UpFileName.PostedFile;
			//实例化FilePnx类
			EvviTor.FileBelrinia FileUp=new EvviTor.FileBelrinia();
			FileUp.CanCreateDir=false;
			FileUp.FileType="gif,bmp,jpg,pic,png";
			FileUp.FilePath=Server.MapPath("")+"\\"+MyPath;
			FileUp.MaxW=18000;
			FileUp.MaxH=18000;
			FileUp.MaxS=phpNetConfig.Read("74",80);//缩图大小
			FileUp.MaxSizeKB=200*1024;
			FileUp.PicSet="1";
			FileUp.FileName=MyNB1_ID_File;
			FileUp.FileName_S=FileUp.FileName;
			FileUp.UpLoad(fileup);
			// The name is the ID plus the extension set by UpLoad, e.g. ab and gif give ab.gif, so
			// the same ID and type map to the same file name.
			MyNB1_ID_File=MyNB1_ID_File+"."+FileUp.FileExt;
			Response.Write("<script>");
			if(FileUp.Succ){
				Response.Write("parent.document.L.NB2_3.value='"+MyNB1_ID_File+"';");
				Response.Write("parent.document.all.Demo.innerHTML='<img src=img/bbs/nb/"+MyNB1_ID_File+">';");
			}
			Response.Write("</script>");
			// The MsgCode alert is written after the script block on success and failure alike.
			Response.Write("<script>alert('"+FileUp.MsgCode+"');</script>");
		}
		//座谈室 上传
		private void D1_8(){
			//实例化User
			EvviTor.User phpNet_User=new EvviTor.User();
			//判断登陆状态
			string s_L;
			s_L=LoginName;
			// Like D1_1, it returns silently without a login or a user path.
			if(s_L==""){return;}
			string Path=phpNet_User.Path(s_L);
			if(Path==""){return ;}
			string doPath=Path.Replace("\\","\\\\");
			//获取HTML文件控件
			System.Web.HttpPostedFile  File = UpFileName.PostedFile;
			//实例化EvviTor.FilePnx类
			EvviTor.FileBelrinia phpNetFile=new EvviTor.FileBelrinia();
			//实例化EvviTor.Str类
			EvviTor.Str phpNetStr=new EvviTor.Str();
			phpNetFile.CanCreateDir=true;
			phpNetFile.FileType="gif,bmp,jpg,pic";
			phpNetFile.FilePath=(Server.MapPath("")+"\\"+Path);
			phpNetFile.MaxW=160;
			phpNetFile.MaxH=200;
			phpNetFile.MaxS=160;
			// Limits are 160 wide by 200 high with MaxS 160, and the second name gets "_S".
			phpNetFile.PicSet="2";
			phpNetFile.FileName="zj_"+phpNetStr.Rnd(1);
			phpNetFile.FileName_S=phpNetFile.FileName+"_S";
			phpNetFile.UpLoad(File);
			
			//实例化EvviTor.Web
			EvviTor.Web phpNetWeb=new EvviTor.Web();
			phpNetWeb.Write("<script>");
			if(phpNetFile.Succ){
				// The parent gets the "_S" variant, e.g. zj_x_S.jpg when FileName is zj_x and
				// FileExt is jpg.
				phpNetWeb.Write("parent.document.getElementById('L').U4_5.value='"+doPath+"/"+phpNetFile.FileName+"_S."+phpNetFile.FileExt+"';");
				phpNetWeb.Write("parent.document.getElementById('ZJ').innerHTML='<img src="+doPath+"/"+phpNetFile.FileName+"_S."+phpNetFile.FileExt+">';");
			}else{
				phpNetWeb.Write("alert('"+phpNetFile.MsgCode+"');");
			}
			phpNetWeb.Write("</script>");
		}
	}
}
