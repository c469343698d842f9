/*
 * Updates forum statistics after a post is sent and turns upload tags in a post's text into HTML.
 * Work upserts rows of QuaroLin_NB2 for the board NB1_ID, bumps numbered Config counters, and
 * adjusts the poster's QuaroLin_U3 fields by the returned Money. It also rolls a per-day post
 * counter, keyed on the date stored in config 57. UpLoad scans chr twice, for [upload] and then
 * [upload_autoplay], and resolves each tag to a QuaroLin_F3_<Key> row. It replaces the tag with
 * markup chosen by file extension, sets B1_16, and then calls UpLoadDel. UpLoadDel builds a select
 * over QuaroLin_F3_0 and hands it to the Access or MSSQL variant.
 */
using System;
using System.Web;
using System.Web.UI;
using EvviTor;
using System.Text.RegularExpressions;
using System.Data.OleDb;

namespace SyvaZa
{
	public partial class SyvaZa : Page
	{
		/// <summary>
		/// Money is both input and output: SendType "1" and "2" set it from config 16 or 17, and it
		/// is zeroed when config 49 is not "1"; for any other SendType with config 49 equal to "1",
		/// the caller's value is kept and applied to the U3 fields.
		/// </summary>
		private void Work(string NB1_ID,string B1_ID,string B1_TB,string SendType,string B2_18,string U1_1,ref int Money)
		{
			NB NB=new NB();
			string  str;
			int     count;
			DateTime Now =DateTime.Now;
			NB.Read(NB1_ID,"NB1_1");
			NB.Read(NB1_ID,"NB1_13");
			string sdf;
			sdf=NB.Read(NB1_ID,"NB1_14");
			DateTime Date;
			
			Config Config=new Config();			
			Str Str=new Str();
			DB DB=new DB();
			App App=new App();
			User User=new User();
				
			// Fallback of two days before now, kept when NB1_14 does not parse as a date.
			Date=Now.AddDays(-2.0);
			try
			{
				Date=Convert.ToDateTime(sdf);
			}
			catch
			{
			}
		
			// Every NB2_2 row this method writes shares NB2_1 = "1".
			string Kind="1";
			string Key;
			string Value;
			string Value_ALL="";
			string Value_Cache;
			int  n=0;
			int  n2=0;
			int  n3=0;
			if (SendType=="1")
			{
				Key="102";
				Value=LoginName;
				Value_ALL=Now.ToString()+","+B1_ID+","+B1_TB;
				Value_Cache=B2_18;
				// Key 102 keeps LoginName in NB2_3, "time,B1_ID,B1_TB" in NB2_4 and B2_18 in
				// NB2_5; the cache is written first, then the row is inserted or updated depending
				// on whether one exists for this board, kind and key.
				NB.Cache2_Write(NB1_ID,Key,Value,Value_ALL,Value_Cache);
				str="select * from QuaroLin_NB2 where NB1_ID="+NB1_ID+" and NB2_1='"+Kind+"' and NB2_2='"+Key+"'";
				if (DB.IsNull(str,"QuaroLin_NB2"))
				{			
					str="insert into QuaroLin_NB2(NB1_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5) values("+NB1_ID+",'"+Kind+"','"+Key+"','"+SqlText(Value)+"','"+SqlText(Value_ALL)+"','"+SqlText(Value_Cache)+"')";
					DB.Write(str,"QuaroLin_NB2");	
				}
				else
				{
					str="update QuaroLin_NB2 set NB2_3='"+SqlText(Value)+"',NB2_4='"+SqlText(Value_ALL)+"',NB2_5='"+SqlText(Value_Cache)+"' where NB1_ID="+NB1_ID+" and NB2_1='"+Kind+"' and NB2_2='"+Key+"'";
					DB.Write(str,"QuaroLin_NB2");
				}
				// Read-modify-write with default 0, so a missing entry becomes "1".
				n=Config.Read("50",0);
				n++;

				Config.Write("50",n.ToString());
				n=Config.Read("51",0);
				n++;
				Config.Write("51",n.ToString());
				
				// Config 16 with default 2 supplies the Money for this send type.
				Money=Config.Read("16",2);
			}
			else if (SendType=="2")
			{
				Key="100";
				// A non-numeric or empty NB2_5 leaves n2 at 0, so the stored value becomes "1".
				Value_Cache=NB.Read2(NB1_ID,Key,"NB2_5");
				try
				{
					n2=Convert.ToInt32(Value_Cache);
				}
				catch
				{
				}
				n2++;
				Value_Cache=n2.ToString();
				NB.Cache2_Write(NB1_ID,Key,"NB2_5",Value_Cache);
				// Only an update is issued here, unlike key 102's insert-or-update.
				str="update QuaroLin_NB2 set NB2_5='"+SqlText(Value_Cache)+"' where NB1_ID="+NB1_ID+" and NB2_1='"+Kind+"' and NB2_2='"+Key+"'";
				DB.Write(str,"QuaroLin_NB2");

				n=Config.Read("51",0);
				n++;
				Config.Write("51",n.ToString());
		
				// Config 17 with default 1 supplies the Money for this send type.
				Money=Config.Read("17",1);
			}
            // Example with Money = 2: U3_5 rises by 4, U3_3 falls by 2 and U3_6 rises by 1.
            if (Config.Read("49")=="1")
			{
				User.Flash(LoginName);
				User.Update(LoginName,"U3_5",Convert.ToInt32(User.ReadCache(LoginName,"U3_5"))+Money*2,"QuaroLin_U3");
				User.Update(LoginName,"U3_3",Convert.ToInt32(User.ReadCache(LoginName,"U3_3"))-Money,"QuaroLin_U3");				
				User.Update(LoginName,"U3_6",Convert.ToInt32(User.ReadCache(LoginName,"U3_6"))+1,"QuaroLin_U3");
			}
			else
			{
				Money=0;
				// U3_6 is still incremented for every send type except "3", even though no Money
				// is applied.
				if (SendType!="3")
				{					
					User.Update(LoginName,"U3_6",Convert.ToInt32(User.ReadCache(LoginName,"U3_6"))+1,"QuaroLin_U3");
				}
			}
			// The user U1_1 gets U3_25 incremented only when it is someone other than the current
			// poster.
			if(U1_1!=LoginName)
			{
				User.Update(U1_1,"U3_25",Convert.ToInt32(User.ReadCache(U1_1,"U3_25"))+1,"QuaroLin_U3");
			}

			// Config 57 holds the time of the last day rollover; the default of Now makes a first
			// run count as the same day. The test compares year, month and day separately: for
			// example, 31 Jan against 1 Feb passes on the month.
			Date=Convert.ToDateTime(Config.Read("57",Now.ToString()));
			count=Config.Read("52",0);
			if(Now.Year>Date.Year||Now.Month>Date.Month||Now.Day>Date.Day)
			{
				// New day: the previous count goes to 53, count 52 restarts at 1 for this post,
				// the rollover time is stamped, and NB2_3 of every key-101 row on every board is
				// reset to "0".
				Config.Write("53",count.ToString());
				Config.Write("52","1");
				Config.Write("57",Now.ToString());
				str="update QuaroLin_NB2 set NB2_3='0' where NB2_1='1' and NB2_2='101'";
				DB.Write(str,"QuaroLin_NB2");	
				NB.Read2(str);
			}
			else
			{
				// Same day: when the count beats the record in 54, the record and its time (58)
				// are updated before 52 is written.
				count++;
				if (count>Config.Read("54",0))
				{
					Config.Write("58",Now.ToString());			
					Config.Write("54",count.ToString());
				}
				Config.Write("52",count.ToString());
			}
			Key="101";
			// Key 101 keeps three numeric counters in NB2_3, NB2_4 and NB2_5.
			Value=NB.Read2(NB1_ID,Key,"NB2_3");
			Value_ALL=NB.Read2(NB1_ID,Key,"NB2_4");
			Value_Cache=NB.Read2(NB1_ID,Key,"NB2_5");
			n=0;
			n2=0;
			n3=0;
			// All three parse in one try, so the first failure leaves the remaining counters at 0.
			// For example, if NB2_4 is blank, n keeps its value while n2 and n3 stay 0.
			try
			{
				n=Convert.ToInt32(Value);
				n2=Convert.ToInt32(Value_ALL);
				n3=Convert.ToInt32(Value_Cache);
			}
			catch
			{
			}
			// SendType "1" bumps all three counters, "2" bumps NB2_3 and NB2_5 only, and other
			// types write the parsed values back unchanged.
			if (SendType=="1")
			{
				n++;
				n2++;
				n3++;
			}
			else if (SendType=="2")
			{
				n++;
				n3++;
			}
			Value=n.ToString();
			Value_ALL=n2.ToString();
			Value_Cache=n3.ToString();
			NB.Cache2_Write(NB1_ID,Key,Value,Value_ALL,Value_Cache);
			str="select * from QuaroLin_NB2 where NB1_ID="+NB1_ID+" and NB2_1='1' and NB2_2='101'";
			if (DB.IsNull(str,"QuaroLin_NB2"))
			{
				// The values are digit strings from int.ToString, so they are concatenated
				// directly.
				str="insert into QuaroLin_NB2(NB1_ID,NB2_1,NB2_2,NB2_3,NB2_4,NB2_5) values("+NB1_ID+",'1','101','"+Value+"','"+Value_ALL+"','"+Value_Cache+"')";
				DB.Write(str,"QuaroLin_NB2");	
			}
			else
			{
				str="update QuaroLin_NB2 set NB2_3='"+Value+"',NB2_4='"+Value_ALL+"',NB2_5='"+Value_Cache+"' where NB2_1='1' and NB2_2='101' and NB1_ID="+NB1_ID;
				DB.Write(str,"QuaroLin_NB2");
			}
		}
		/// <summary>
		/// chr is rewritten in place. B1_16 ends as the code of the last resolved file: 1 for
		/// image, 2 for swf, 3 for audio, 4 for video, 5 for anything else, or 6 when more than one
		/// category occurs. It is left untouched if no tag resolves.
		/// </summary>
		private void UpLoad(ref string chr,ref string B1_16)
		{
			DB DB=new DB();
			Str Str=new Str();
			FileBelrinia FileBelrinia=new FileBelrinia();
			int State=0;
			int State_Img=0;
			int State_Flash=0;
			int State_Music=0;
			int State_Video=0;
			int State_File=0;
			int State_Other=0;
			string sql;
			string Key;
			string Type;
			string U1_1;
			string F3_1;
			string F3_2;
			string F3_3;
			string F3_5;
			string F3_11;
			string F3_12;
			string F3_13;
			// Reused across every match of both passes; the two ids are copied into its first
			// slots, and DB.Read is then given it for the eight listed columns.
			string[] MyArray={"","","","","","","","","",""};
			int i;
			for(i=0;i<10;i++)
			{
				MyArray[i]="";
			}
			int i2;
			int i3;
			int i6;
			int i7;
			string r;
			string r2;
			string c;
			string d;
			string u;
			// Lazy match that cannot cross a line break, because the character class allows only
			// space, tab and non-whitespace characters.
			Regex regex=new Regex(@"(\[upload\])([ \S\t]*?)(\[\/upload\])", RegexOptions.IgnoreCase);
			for (Match match1=regex.Match(chr);match1.Success;match1=match1.NextMatch())
			{
				d=match1.Groups[2].ToString();
				// The ToNumUn result is split on commas; only the first two items are copied,
				// giving Key and Type.
				string Ids=Str.ToNumUn(d,71);
				d=HttpUtility.HtmlEncode(d);
				string[] MyArray2=Ids.Split(',');
				i2=MyArray2.Length;
				if (i2>2)
				{
					i2=2;
				}
				for(int i10=0;i10<i2;i10++)
				{
					MyArray[i10]=MyArray2[i10];
				}
				Key=MyArray[0].ToString();
				Type=MyArray[1].ToString();
				// Key becomes a table-name suffix and Type an F3_ID, so Key must be word
				// characters and Type digits.
				if (Type!=""&&Key!=""&&Regex.IsMatch(Key,@"^\w+$")&&Regex.IsMatch(Type,@"^\d+$"))
				{
					F3_1="QuaroLin_F3_"+Key;
					sql="select * from "+F3_1+" where F3_ID="+Type;
					DB.Read(sql,F3_1,"U1_1,F3_1,F3_2,F3_3,F3_5,F3_11,F3_12,F3_13",ref MyArray);
					// Values are taken by position in the requested column list. Each variable
					// therefore holds the column listed just before its own name: F3_3 is "." plus
					// column F3_2, F3_5 is column F3_3, and u is column F3_13.
					U1_1=MyArray[0].ToString();
					F3_2=MyArray[1].ToString();
					F3_3="."+MyArray[2].ToString();
					F3_5=MyArray[3].ToString();
					F3_11=MyArray[4].ToString();
					F3_12=MyArray[5].ToString();
					F3_13=MyArray[6].ToString();
					u=MyArray[7].ToString();
					// Only when U1_1 is non-empty is the tag replaced; otherwise the tag text
					// stays in chr.
					if (U1_1!="")
					{
						// Integer division at each step: 5000000 gives 4882 KB and then "4 MB";
						// exactly 1024 stays "1024 Byte" because the test is strictly greater.
						i7=Convert.ToInt32(F3_5);
						F3_5=i7+" Byte";
						if (i7>1024)
						{
							i6=i7/1024;
							F3_5=i6+" KB";
							if (i6>1024)
							{
								i3=i6/1024;
								F3_5=i3+" MB";
							}
						}
						// Incrementing F3_12 on every rendered tag keeps the row out of
						// UpLoadDel's F3_12<1 selection.
						sql="update "+F3_1+" set F3_12=F3_12+1 where F3_ID="+Type;
						DB.Write(sql,F3_1);
						// r2 is the display name, the HTML-encoded tag content plus the extension;
						// r is the path that Str.ToNum turns into the File parameter of the links.
						r2=d+F3_3;
						r=F3_11+"\\"+F3_2;
						c="";
							// The case labels are lowercase and matched exactly, so ".JPG" falls
							// through to the generic file link.
							switch (F3_3)
							{
								case ".gif":
								case ".pic":
								case ".jpg":
								case ".png":
								case ".bmp":
									// Images are rendered inline, with u passed as the W parameter
									// of the thumbnail request and a link to the full view.
									c="<a href=QuaroLin_Pub.aspx?A=D1_3&W=0&Ext=1&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=QuaroLin_Pub.aspx?A=D1_1&W="+u+"&File="+Str.ToNum(r,1)+" ></a>";
									State_Img++;
									B1_16="1";
									break;
								case ".swf":
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=2&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+" ( "+F3_5+" )</a>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+" target=_blank > ( DownLoad: "+F3_5+" )</a>";
									c=c+"</div>";
									c=c+"<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0\"";
									c=c+"width=640 height=480><param name=\"movie\" value=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\" /><param name=\"quality\" value=\"high\" /><param name=wmode value=transparent>";
									c=c+"<embed src=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\" width=640 height=480 pluginspage=\"http://www.macromedia.com/go/getflashplayer\" ";
									c=c+"type=\"application/x-shockwave-flash\" width=640 height=480 wmode=transparent></embed></object> ";
									State_Flash++;
									B1_16="2";
									break;
								case ".wmv":
								case ".rm":
								case ".rmvb":
								case ".mp4":
								case ".avi":
								case ".mov":
								case ".asv":
								case ".mpeg":
								case ".mpg":
									// Video gets a label link, a download link, and a 640x480
									// player object with autoStart 1.
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=3&Big=_S&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+"</a>&nbsp;&nbsp;";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_2&Ext=3&File="+d+" target=_blank class=upload>DownLoad ( "+F3_5+" )</a>";
									c=c+"</div>";
									State_Video++;
									B1_16="4";
									c=c+"<center><object id=\"myPlayer\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" style=width:640;height=480>";
									c=c+"<param NAME=\"URL\" VALUE=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\">";
									c=c+"<param NAME=\"rate\" VALUE=\"1\">";
									c=c+"<param NAME=\"balance\" VALUE=\"0\">";
									c=c+"<param NAME=\"defaultFrame\" VALUE>";
									c=c+"<param NAME=\"playCount\" VALUE=\"1\">";
									c=c+"<param NAME=\"autoStart\" VALUE=\"1\">";
									c=c+"<param NAME=\"currentMarker\" VALUE=\"0\">";
									c=c+"<param NAME=\"invokeURLs\" VALUE=\"-1\">";
									c=c+"<param NAME=\"baseURL\" VALUE>";
									c=c+"<param NAME=\"volume\" VALUE=\"50\">";
									c=c+"<param NAME=\"mute\" VALUE=\"0\">";
									c=c+"<param NAME=\"stretchToFit\" VALUE=\"1\">";
									c=c+"<param NAME=\"windowlessVideo\" VALUE=\"0\">";
									c=c+"<param NAME=\"enabled\" VALUE=\"-1\">";
									c=c+"<param NAME=\"enableContextMenu\" VALUE=\"-1\">";
									c=c+"<param NAME=\"fullScreen\" VALUE=\"0\">";
									c=c+"<param NAME=\"SAMIStyle\" VALUE>";
									c=c+"<param NAME=\"SAMILang\" VALUE>";
									c=c+"<param NAME=\"SAMIFilename\" VALUE>";
									c=c+"<param NAME=\"captioningID\" VALUE>    ";
									c=c+"</object></center>";
									break;
								case ".wma":
								case ".mid":
								case ".mp3":
									State_Music++;
									B1_16="3";
									// Audio gets a 300x45 player; in this first pass autoStart is
									// 0.
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=3&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+"</a>&nbsp;&nbsp;";
									c=c+"<a href=\"QuaroLin_Pub.aspx?A=D1_2&Ext=3&File="+d+"\" target=_blank class=upload>DownLoad ( "+F3_5+" )</a>";
									c=c+"</div>";
									c=c+"<object id=\"myPlayer\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" style=width:300;height:45>";
									c=c+"<param NAME=\"URL\" VALUE=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\">";
									c=c+"<param NAME=\"rate\" VALUE=\"1\">";
									c=c+"<param NAME=\"balance\" VALUE=\"0\">";
									c=c+"<param NAME=\"defaultFrame\" VALUE>";
									c=c+"<param NAME=\"playCount\" VALUE=\"1\">";
									c=c+"<param NAME=\"autoStart\" VALUE=\"0\">";
									c=c+"<param NAME=\"currentMarker\" VALUE=\"0\">";
									c=c+"<param NAME=\"invokeURLs\" VALUE=\"-1\">";
									c=c+"<param NAME=\"baseURL\" VALUE>";
									c=c+"<param NAME=\"volume\" VALUE=\"50\">";
									c=c+"<param NAME=\"mute\" VALUE=\"0\">";
									c=c+"<param NAME=\"stretchToFit\" VALUE=\"1\">";
									c=c+"<param NAME=\"windowlessVideo\" VALUE=\"0\">";
									c=c+"<param NAME=\"enabled\" VALUE=\"-1\">";
									c=c+"<param NAME=\"enableContextMenu\" VALUE=\"-1\">";
									c=c+"<param NAME=\"fullScreen\" VALUE=\"0\">";
									c=c+"<param NAME=\"SAMIStyle\" VALUE>";
									c=c+"<param NAME=\"SAMILang\" VALUE>";
									c=c+"<param NAME=\"SAMIFilename\" VALUE>";
									c=c+"<param NAME=\"captioningID\" VALUE>    ";
									c=c+"</object>";
									break;
								default:
									State_File++;
									B1_16="5";
									// Unrecognised extensions get only a download link carrying
									// the encoded tag text.
									c="<nobr><a href=\"QuaroLin_Pub.aspx?A=D1_2&Ext=2&File="+d+"\" target=_blank class=upload ><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+" ( "+F3_5+" )</a></nobr>";
									break;
							}
						// Replace swaps every identical tag text at once. Matching continues over
						// the text as it stood before this pass, because the Match objects keep
						// their original input.
						chr=chr.Replace(match1.Groups[0].ToString(),c);
					}
				}
			}
			// The second pass runs on the already rewritten chr. It differs only in that audio
			// starts automatically and the video label link has no Big=_S parameter.
			regex=new Regex(@"(\[upload_autoplay\])([ \S\t]*?)(\[\/upload_autoplay\])", RegexOptions.IgnoreCase);
			for (Match match1=regex.Match(chr);match1.Success;match1=match1.NextMatch())
			{
				d=match1.Groups[2].ToString();
				string Ids=Str.ToNumUn(d,71);
				d=HttpUtility.HtmlEncode(d);
				string[] MyArray2=Ids.Split(',');
				i2=MyArray2.Length;
				if (i2>2)
				{
					i2=2;
				}
				for(int i10=0;i10<i2;i10++)
				{
					MyArray[i10]=MyArray2[i10];
				}
				Key=MyArray[0].ToString();
				Type=MyArray[1].ToString();
				if (Type!=""&&Key!=""&&Regex.IsMatch(Key,@"^\w+$")&&Regex.IsMatch(Type,@"^\d+$"))
				{
					F3_1="QuaroLin_F3_"+Key;
					sql="select * from "+F3_1+" where F3_ID="+Type;
					DB.Read(sql,F3_1,"U1_1,F3_1,F3_2,F3_3,F3_5,F3_11,F3_12,F3_13",ref MyArray);
					U1_1=MyArray[0].ToString();
					F3_2=MyArray[1].ToString();
					F3_3="."+MyArray[2].ToString();
					F3_5=MyArray[3].ToString();
					F3_11=MyArray[4].ToString();
					F3_12=MyArray[5].ToString();
					F3_13=MyArray[6].ToString();
					u=MyArray[7].ToString();
					if (U1_1!="")
					{
						i7=Convert.ToInt32(F3_5);
						F3_5=i7+" Byte";
						if (i7>1024)
						{
							i6=i7/1024;
							F3_5=i6+" KB";
							if (i6>1024)
							{
								i3=i6/1024;
								F3_5=i3+" MB";
							}
						}
						sql="update "+F3_1+" set F3_12=F3_12+1 where F3_ID="+Type;
						DB.Write(sql,F3_1);
						r2=d+F3_3;
						r=F3_11+"\\"+F3_2;
						c="";
							switch (F3_3)
							{
								case ".gif":
								case ".pic":
								case ".jpg":
								case ".png":
								case ".bmp":
									c="<a href=QuaroLin_Pub.aspx?A=D1_3&W=0&Ext=1&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=QuaroLin_Pub.aspx?A=D1_1&W="+u+"&File="+Str.ToNum(r,1)+" ></a>";
									State_Img++;
									B1_16="1";
									break;
								case ".swf":
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=2&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+" ( "+F3_5+" )</a>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+" target=_blank > ( DownLoad: "+F3_5+" )</a>";
									c=c+"</div>";
									c=c+"<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=7,0,19,0\"";
									c=c+"width=640 height=480><param name=\"movie\" value=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\" /><param name=\"quality\" value=\"high\" /><param name=wmode value=transparent>";
									c=c+"<embed src=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\" width=640 height=480 pluginspage=\"http://www.macromedia.com/go/getflashplayer\" ";
									c=c+"type=\"application/x-shockwave-flash\" width=640 height=480 wmode=transparent></embed></object> ";
									State_Flash++;
									B1_16="2";
									break;
								case ".wmv":
								case ".rm":
								case ".rmvb":
								case ".mp4":
								case ".avi":
								case ".mov":
								case ".asv":
								case ".mpeg":
								case ".mpg":
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=3&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+"</a>&nbsp;&nbsp;";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_2&Ext=3&File="+d+" target=_blank class=upload>DownLoad ( "+F3_5+" )</a>";
									c=c+"</div>";
									State_Video++;
									B1_16="4";
									c=c+"<center><object id=\"myPlayer\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" style=width:640;height=480>";
									c=c+"<param NAME=\"URL\" VALUE=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\">";
									c=c+"<param NAME=\"rate\" VALUE=\"1\">";
									c=c+"<param NAME=\"balance\" VALUE=\"0\">";
									c=c+"<param NAME=\"defaultFrame\" VALUE>";
									c=c+"<param NAME=\"playCount\" VALUE=\"1\">";
									c=c+"<param NAME=\"autoStart\" VALUE=\"1\">";
									c=c+"<param NAME=\"currentMarker\" VALUE=\"0\">";
									c=c+"<param NAME=\"invokeURLs\" VALUE=\"-1\">";
									c=c+"<param NAME=\"baseURL\" VALUE>";
									c=c+"<param NAME=\"volume\" VALUE=\"50\">";
									c=c+"<param NAME=\"mute\" VALUE=\"0\">";
									c=c+"<param NAME=\"stretchToFit\" VALUE=\"1\">";
									c=c+"<param NAME=\"windowlessVideo\" VALUE=\"0\">";
									c=c+"<param NAME=\"enabled\" VALUE=\"-1\">";
									c=c+"<param NAME=\"enableContextMenu\" VALUE=\"-1\">";
									c=c+"<param NAME=\"fullScreen\" VALUE=\"0\">";
									c=c+"<param NAME=\"SAMIStyle\" VALUE>";
									c=c+"<param NAME=\"SAMILang\" VALUE>";
									c=c+"<param NAME=\"SAMIFilename\" VALUE>";
									c=c+"<param NAME=\"captioningID\" VALUE>    ";
									c=c+"</object></center>";
									break;
								case ".mid":
								case ".wma":
								case ".mp3":
									State_Music++;
									B1_16="3";
									c="<div style=padding:4>";
									c=c+"<a href=QuaroLin_Pub.aspx?A=D1_3&Ext=3&File="+Str.ToNum(r,1)+" target=_blank class=upload><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+"</a>&nbsp;&nbsp;";
									c=c+"<a href=\"QuaroLin_Pub.aspx?A=D1_2&Ext=3&File="+d+"\" target=_blank class=upload>DownLoad ( "+F3_5+" )</a>";
									c=c+"</div>";
									c=c+"<object id=\"myPlayer\" classid=\"CLSID:6BF52A52-394A-11d3-B153-00C04F79FAA6\" style=width:300;height:45>";
									c=c+"<param NAME=\"URL\" VALUE=\"QuaroLin_Pub.aspx?A=D1_1&File="+Str.ToNum(r,1)+"\">";
									c=c+"<param NAME=\"rate\" VALUE=\"1\">";
									c=c+"<param NAME=\"balance\" VALUE=\"0\">";
									c=c+"<param NAME=\"defaultFrame\" VALUE>";
									c=c+"<param NAME=\"playCount\" VALUE=\"1\">";
									c=c+"<param NAME=\"autoStart\" VALUE=\"1\">";
									c=c+"<param NAME=\"currentMarker\" VALUE=\"0\">";
									c=c+"<param NAME=\"invokeURLs\" VALUE=\"-1\">";
									c=c+"<param NAME=\"baseURL\" VALUE>";
									c=c+"<param NAME=\"volume\" VALUE=\"50\">";
									c=c+"<param NAME=\"mute\" VALUE=\"0\">";
									c=c+"<param NAME=\"stretchToFit\" VALUE=\"1\">";
									c=c+"<param NAME=\"windowlessVideo\" VALUE=\"0\">";
									c=c+"<param NAME=\"enabled\" VALUE=\"-1\">";
									c=c+"<param NAME=\"enableContextMenu\" VALUE=\"-1\">";
									c=c+"<param NAME=\"fullScreen\" VALUE=\"0\">";
									c=c+"<param NAME=\"SAMIStyle\" VALUE>";
									c=c+"<param NAME=\"SAMILang\" VALUE>";
									c=c+"<param NAME=\"SAMIFilename\" VALUE>";
									c=c+"<param NAME=\"captioningID\" VALUE>    ";
									c=c+"</object>";
									break;
								default:
									State_File++;
									B1_16="5";
									c="<nobr><a href=\"QuaroLin_Pub.aspx?A=D1_2&Ext=2&File="+d+"\" target=_blank class=upload ><img src=img/"+FileBelrinia.Exp(F3_3)+".gif align=absmiddle>"+r2+" ( "+F3_5+" )</a></nobr>";
									break;
							}
						chr=chr.Replace(match1.Groups[0].ToString(),c);
					}
				}
			}
			// State counts how many distinct categories occurred, regardless of how many files
			// each had.
			if (State_Img>0)
			{
				State++;
			}
			if (State_Flash>0)
			{
				State++;
			}
			if (State_Music>0)
			{
				State++;
			}
			if (State_Video>0)
			{
				State++;
			}
			if (State_File>0)
			{
				State++;
			}
			if (State_Other>0)
			{
				State++;
			}
			if (State>1)
			{
				B1_16="6";
			}
			// Cleanup runs after both passes, once F3_12 has been bumped for every rendered file.
			UpLoadDel();
		}
		private void UpLoadDel()
		{
			string str1;
			string str3="QuaroLin_F3";
			string Type="";
			dbType dbType=default(dbType);
			Road road=new Road();
			road.Read(str3,ref dbType,ref Type);
			// The id is fixed at "0", so the query always targets QuaroLin_F3_0.
			string id="0";
			str3=str3+"_"+id;
			str1="select * from "+str3+" where F3_12<1 and F3_11='1' and U1_1=@U1_1";
			switch (dbType)
			{
				case dbType.Access:
					UpLoadDel_MDB(str1,Type);
					break;
				case dbType.MSSQL:
					UpLoadDel_SQL(str1,Type);
					break;
			}
		}
	}
}
