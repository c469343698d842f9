/*
 * Renders and carries out the back-office file manager pages: a folder tree, a listing of the
 * current folder, a text editor, and cut, copy, paste, rename, create and delete for files and
 * folders under the folder returned by web.Path(). GoTo writes the template text from MB.Read,
 * dispatches on the action code, then writes web.End. The action codes are D1_2 for the listing,
 * D1_3 for context-menu actions, D1_4 for the paste-target browser, and D1_5 to D1_8 for form
 * posts that change the disk. The pages post back to ObraLix.aspx with We=Admin_File, so each
 * click re-enters GoTo with a new action code. A cut or copy spans two requests: D1_3 stores the
 * source in session keys, and D1_5, D1_6 or D1_8 read them back once a target is chosen, each disk
 * change first passing the InServerPath test.
 */
using System;
namespace ObraLix
{
    public class Admin_File
    {
        /// <summary>
        /// Every method of the class writes its HTML through this one instance.
        /// </summary>
        EvviTor.Web web = new EvviTor.Web();
        private string m_LoginName="";
        /// <summary>
        /// Set once in the constructor. Its enum name becomes part of CssUrl, and it is handed to
        /// the template reader and to every permission check.
        /// </summary>
        private EvviTor.lanType lan_Type;
        /// <summary>
        /// 后台用户名
        /// </summary>
        public string LoginName
        {
            // Write-only and empty by default. The value is passed to Potence.Check_Power and to
            // each Admin_Menu built here, so it must be set before GoTo runs.
            set { m_LoginName=value; }
        }
        private string Style;
        private string M;
        private string CssUrl;
        /// <summary>
        /// Folder segment of CssUrl. Changing it moves where every icon on these pages is loaded
        /// from.
        /// </summary>
        private string DirName="Admin";
        private DateTime BeginTime;
        /// <summary>
        /// Fixes style "1" and GB2312 and derives CssUrl from them, so the icon folder is decided
        /// once per instance.
        /// </summary>
        public Admin_File()
        {
            lan_Type =EvviTor.lanType.GB2312;
            Style = "1";
            // Concatenating an enum yields its member name. With the values above, CssUrl is
            // "style/1/GB2312/Admin/File", and an icon becomes for example
            // "style/1/GB2312/Admin/File/up.gif".
            this.CssUrl = "style/" + Style + "/" + this.lan_Type + "/" +  this.DirName + "/File";
            // Taken at construction and handed to web.End at the close of GoTo.
            BeginTime = System.DateTime.Now;
            M = web.ck("M");
        }
        /// <summary>
        /// Entry point, where A is the action code. The template top is written before the switch
        /// and web.End after it, so every action, including the ones that only redirect, runs
        /// between those two writes.
        /// </summary>
        public void GoTo(string A)
        {
            EvviTor.MB MB = new EvviTor.MB();
            string strTop = "", strBottom = "";
            // strTop and strBottom are passed by reference to MB.Read; only strTop is written out
            // here.
            MB.Read(EvviTor.mbType.Share, "0", lan_Type, Style, ref strTop, ref strBottom);
            web.Write(web.PowerBy(strTop));
            switch (A)
            {
                case "D1_2":
                    D1_2();
                    break;
                case "D1_3":
                    D1_3();
                    break;
                case "D1_4":
                    D1_4();
                    break;
                case "D1_5":
                    D1_5(); 
                    break;
                case "D1_6":
                    D1_6();
                    break;
                case "D1_7":
                    D1_7();
                    break;
                case "D1_8":
                    D1_8();
                    break;

                // Any unmatched code, including an empty one, shows the admin menu's default page
                // for the same login name.
                default:
                    Admin_Menu Admin_Menu = new Admin_Menu();
                    Admin_Menu.LoginName = m_LoginName;
                    Admin_Menu.Default();
                    break;
            }
            web.Write(web.End(BeginTime));
        }
        /// <summary>
        /// Called only by the posting actions D1_5 to D1_8, before their permission check. When
        /// Safe.Url_Check returns false, the page gets an alert script and web.WriteEnd is called.
        /// </summary>
        private void Url_Check()
        {
            EvviTor.Safe Safe = new EvviTor.Safe();
            if (!Safe.Url_Check())
            {
                web.Write("<script>alert('网址来源不合法！')</script>");
                web.WriteEnd();
            }
        }
        /// <summary>
        /// Containment test run before every disk change. Both paths go through Path.GetFullPath,
        /// so relative segments are resolved before comparing. Any exception while resolving, such
        /// as one from illegal characters, counts as outside.
        /// </summary>
        private bool InServerPath(string ServerPath, string FullPath)
        {
            try
            {
                // The root gets exactly one trailing separator, so a sibling folder sharing the
                // prefix does not match. Example: ServerPath "C:\site" gives root "C:\site\", so
                // "C:\site2\a.txt" fails. An empty ServerPath means the current directory.
                string root = System.IO.Path.GetFullPath(ServerPath == "" ? "." : ServerPath).TrimEnd('\\', '/') + System.IO.Path.DirectorySeparatorChar;
                // The comparison ignores case. The root itself, "C:\site", lacks the trailing
                // separator and does not pass; only entries below it do.
                return System.IO.Path.GetFullPath(FullPath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Listing page: a permission check, then a two-column table with the folder tree on the
        /// left and the contents of the requested folder on the right.
        /// </summary>
        private void D1_2()
        {
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string M = web.ck("M");
            Admin_Menu Admin_Menu = new Admin_Menu();
            Admin_Menu.LoginName = m_LoginName;
            Admin_Menu.Top();
            Admin_Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=1 class=bg1>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=bg5>");
            string path;
            // Link base for folder entries, so clicking a folder returns to this action.
            string Url = "ObraLix.aspx?We=Admin_File&A=D1_2";
            // Here the path is only URL-decoded, not stripped of dots. List itself falls back to
            // the root when the path contains "..".
            path = web.UrlDecode(web.ckm("path"));
            Dir(path);
            web.Write("</td>");
            web.Write("<td align=center class=bg5 width=80% valign=top>");
            List(path,Url);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Admin_Menu.End();

        }
        /// <summary>
        /// Handles a post from the menus or buttons in List. Sel names the operation, and Admin
        /// runs it inside the same tree-plus-content layout, so actions that render a page (edit,
        /// cut, copy) appear in the right column.
        /// </summary>
        private void D1_3()
        {
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            EvviTor.Str Str = new EvviTor.Str();
            string path;
            // Every dot is removed from path and PathName, so no ".." segment reaches the path
            // joins; "a/../b" arrives as "a//b".
            string _path = web.UrlDecode(web.ckm("path")).Replace(".", "");
            string _PathName = web.UrlDecode(web.ckm("PathName")).Replace(".", "");
            path = web.Path();
            string Sel = web.ck("Sel");
            string FileName = web.ckm("FileName");
            // List_Sub puts Str.ToNum(name, 1) into the form through SetFile; this is the matching
            // Str.ToNumUn call with the same second argument.
            FileName = Str.ToNumUn(FileName, 1);
            // NewFileName and NewDirName come from the prompts in List and are not stripped of
            // dots, so file extensions survive.
            string NewFileName = web.cfm("NewFileName");
            string NewDirName = web.cfm("NewDirName");
            string M = web.ck("M");
            Admin_Menu Admin_Menu = new Admin_Menu();
            Admin_Menu.LoginName = m_LoginName;
            Admin_Menu.Top();
            Admin_Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=1 class=bg1>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=bg5>");
            Dir(_path);
            web.Write("<br>");
            web.Write("</td>");
            web.Write("<td align=center class=bg5 width=80% valign=top>");
            // path is web.Path(), the root that all joins start from; _path is the folder relative
            // to it.
            Admin(path, _path, FileName, _PathName, NewFileName, NewDirName, Sel);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Admin_Menu.End();

        }
        /// <summary>
        /// Paste-target browser, reached through the up and folder links that Cut writes. It
        /// redraws Cut for another folder and carries Post along.
        /// </summary>
        private void D1_4()
        {
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string path;
            string _path = web.UrlDecode(web.ckm("path")).Replace(".","");
            path = web.Path();
            // Post is the action code the paste form will submit (D1_5, D1_6 or D1_8). It is
            // passed through unchanged from the link query.
            string Post = web.ck("Post");
            
            Admin_Menu Admin_Menu = new Admin_Menu();
            Admin_Menu.LoginName = m_LoginName;
            Admin_Menu.Top();
            Admin_Menu.Begin();
            web.Write("<table width=100% cellspacing=1 cellpadding=1 class=bg1>");
            web.Write("<tr>");
            web.Write("<td width=200 valign=top class=bg5>");
            Dir(_path);
            web.Write("<br>");
            web.Write("</td>");
            web.Write("<td align=center class=bg5 width=80% valign=top>");
            Cut(path, _path, Post);
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            Admin_Menu.End();

        }
        /// <summary>
        /// Paste after a file cut. The source comes from session; the target folder comes from the
        /// form Cut rendered.
        /// </summary>
        private void D1_5()
        {
            // Runs before the permission check. These four actions (D1_5 to D1_8) are the form
            // posts that change the disk.
            this.Url_Check();
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string path;
            path = web.Path();
            string _path = web.UrlDecode(web.cfm("path")).Replace(".", "");
            string _CutToPath = web.UrlDecode(web.cfm("CutToPath")).Replace(".", "");
            CutTo(path, _path, _CutToPath);


        }
        /// <summary>
        /// Paste after a file copy. It takes the same inputs as D1_5, but the source stays in
        /// place.
        /// </summary>
        private void D1_6()
        {
            this.Url_Check();
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string path;
            path = web.Path();
            string _path = web.UrlDecode(web.cfm("path")).Replace(".","");
            string _CutToPath = web.UrlDecode(web.cfm("CutToPath")).Replace(".", "");
            CopyTo(path, _path, _CutToPath);

        }
        /// <summary>
        /// Save target of the editor form written by Admin_1, used both by the submit button and by
        /// the Ctrl+S post into the hidden frame.
        /// </summary>
        private void D1_7()
        {
            this.Url_Check();
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string ServerPath = web.Path();
            // The folder loses its dots, but FileName is used as posted, so a name like
            // "index.html" keeps its extension.
            string path = web.UrlDecode(web.cfm("path")).Replace(".","");
            string FileName = web.cfm("FileName");
            string TXT = web.cfo("TXT");
            string Save = web.cfm("Save");
            Edit(ServerPath, path, Save, TXT, FileName);


        }
        /// <summary>
        /// Paste after a folder cut. CutPathTo reads the folder to move from the CutDirPath and
        /// CutPathName session keys.
        /// </summary>
        private void D1_8()
        {
            this.Url_Check();
            EvviTor.Potence Potence = new EvviTor.Potence();
            Potence.Check_Power(lan_Type, m_LoginName, "35", "ObraLix.aspx");
            string path;
            path = web.Path();
            string _path = web.UrlDecode(web.cfm("path")).Replace(".","");
            string _CutToPath = web.UrlDecode(web.cfm("CutToPath")).Replace(".","");
            CutPathTo(path, _path, _CutToPath);

        }
        /// <summary>
        /// 目录
        /// </summary>
        /// <param name="Path">装入路径</param>
        public void Dir(string Path)
        {
            // The tree is always built from web.Path(). Path only decides which entry is
            // highlighted and which branches start open.
            string path = web.Path();
            string FileType, Url;
            string Img1 = this.CssUrl + "/line_0.gif";
            string Img2 = this.CssUrl + "/line_2.gif";
            Url = "ObraLix.aspx?We=Admin_File&A=D1_2";
            FileType = "*.*";
            web.Write("<table width=100% cellspacing=1 cellpadding=3 class=bg>");
            web.Write("<tr height=24 style=background-color:#ddd;font-weight:900>");
            web.Write("<td>");
            web.Write("目录列表");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("<tr class=bgtr>");
            web.Write("<td>");
            // The root link uses path=".", which makes List's Tpath "<root>/." and so lists the
            // root itself.
            web.Write("<div class=r><a href=ObraLix.aspx?We=Admin_File&A=D1_2&path=.  ><img src=" + this.CssUrl + "/root.gif align=absmiddle>" + web.ServerName() + "</a></div>");
            // Img1 and Img2 are the open and closed connector images that the toggle script swaps.
            this.Dir(path, Path, FileType, Url, Img1, Img2);
            web.Write("<br><br>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
        }
        /// <summary>
        /// 文件列表
        /// </summary>
        /// <param name="PathDir">文件夹</param>
        /// <param name="Url">路径</param>
        public void List(string PathDir, string Url)
        {
            // pathD, the parent used by the up link, defaults to ".", meaning the root.
            EvviTor.Str Str = new EvviTor.Str();
            string pathD, pathT;
            pathD = ".";
            pathT = web.Path();
            // Backslashes become slashes, Str.ToNum is applied, and its "-47-" markers are turned
            // back into "/" so that slash positions can be found.
            string PathT = Str.ToNum(PathDir.Replace("\\", "/")).Replace("-47-", "/");
            // LastIndexOf returns -1 when there is no slash and 0 for a single leading one; both
            // keep pathD at ".". Only a later slash sends its index to Str.Sub, and that result,
            // passed back through Str.ToNumUn, becomes pathD.
            int iLen = PathT.LastIndexOf("/");
            if (iLen > 0)
            {
                PathT = Str.Sub(PathT, iLen).Replace("/", "-47-");
                pathD = Str.ToNumUn(PathT);
            }
            // Disables the browser's own context menu, so the right-click handlers below can open
            // the menus written further down.
            web.Write("<body oncontextmenu='return false' >");
            web.Write("<script src=js/quarolin.js></script>");
            web.Write("<script src=js/showmenu.js></script>");
            web.Write("<script>");
            // Prompt texts used by the scripts: a file-name prompt defaulting to "新文件.txt", a
            // folder-name prompt defaulting to "新建文件夹", and the delete confirmation.
            web.Write("d43='请输入文件名：';");
            web.Write("d44='新文件.txt';");
            web.Write("d45='请输入文件夹名：';");
            web.Write("d46='新建文件夹';");
            web.Write("d47='真的要删除吗？';");
            web.Write("</script>");
            web.Write("<script>");
            // MyDo puts the operation code into the hidden Sel field and posts form P to D1_3,
            // where Admin switches on it. The prompt helpers fill NewFileName or NewDirName first,
            // and submit only when the prompt was not cancelled (null).
            web.Write("function MyDo(Sel)");
            web.Write("{");
            web.Write("P.Sel.value=Sel;");
            web.Write("document.all.P.submit();return;");
            web.Write("}");
            web.Write("function SetFile(File)");
            web.Write("{");
            web.Write("P.FileName.value=File;");
            web.Write("}");
            web.Write("function SetNewFile5()");
            web.Write("{");
            web.Write("File=prompt(d43,d44);");
            web.Write("if(File!=null){P.NewFileName.value=File;MyDo('5')}");
            web.Write("}");
            web.Write("function SetNewFile6()");
            web.Write("{");
            web.Write("File=prompt(d43,d44);");
            web.Write("if(File!=null){P.NewFileName.value=File;MyDo('6')}");
            web.Write("}");
            web.Write("function SetNewFile7()");
            web.Write("{");
            web.Write("Dir=prompt(d45,d46);");
            web.Write("if(Dir!=null){P.NewDirName.value=Dir;MyDo('7')}");
            web.Write("}");
            web.Write("function SetNewPath10()");
            web.Write("{");
            web.Write("Dir=prompt(d45,d46);");
            web.Write("if(Dir!=null){P.NewDirName.value=Dir;MyDo('10')}");
            web.Write("}");
            web.Write("function SetPath(dir)");
            web.Write("{");
            web.Write("P.PathName.value=dir;");
            web.Write("}");
            web.Write("</script>");
            // Form P carries the current folder plus whatever the right-click handlers stored:
            // FileName from SetFile and PathName from SetPath.
            web.Write("<form name=P method=post action='ObraLix.aspx'>");
            web.Write("<input type=hidden name=A value='D1_3'>");
            web.Write("<input type=hidden name=We value='Admin_File'>");
            web.Write("<input type=hidden name=Sel value=''>");
            // The current folder is echoed back through Str.ConvertToHTM10, so D1_3 acts on the
            // folder being shown.
            web.Write("<input type=hidden name=path value='" + Str.ConvertToHTM10(PathDir) + "'>");
            web.Write("<input type=hidden name=PathName value=''>");
            web.Write("<input type=hidden name=FileName valiue=''>");
            web.Write("<input type=hidden name=NewFileName valiue=''>");
            web.Write("<input type=hidden name=NewDirName valiue=''>");
            web.Write("</form>");
            web.Write("<div id='Win' style='BORDER-RIGHT:#d1d1d1 1px solid; BORDER-TOP: #d1d1d1 1px solid; Z-INDEX: 1; BORDER-LEFT: #d1d1d1 1px solid; BORDER-BOTTOM: #d1d1d1 1px solid; '>");
            // File menu codes: 1 edit, 2 cut, 3 copy, 4 delete after a confirmation, 5 rename
            // through a prompt.
            web.Write("<table class=rm width=100 ID=itemMenu cellspacing=2 cellpadding=2 style=position:absolute;display:none;z-index:999;cursor:default>");
            web.Write("<tr><td height=8></td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();MyDo('1') onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;编辑</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();MyDo('2') onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;剪切</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();MyDo('3') onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;复制</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();javascript:IS(\"MyDo('4')\",d47)  onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;删除</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();SetNewFile5() onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;重命名</td></tr>");
            web.Write("<tr><td class=rm1 height=8></td></tr>");
            web.Write("</table>");
            // Folder menu codes: 8 cut, 9 delete after a confirmation, 10 rename through a prompt.
            web.Write("<table width=100 ID=itemMenu2 cellspacing=2 cellpadding=2 style=position:absolute;display:none;z-index:999;cursor:default>");
            web.Write("<tr><td height=8></td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();MyDo('8') onmouseover=this.className='rm2' onmouseout=this.className='m1'>&nbsp;&nbsp;剪切</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();javascript:IS(\"MyDo('9')\",d47)  onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;删除</td></tr>");
            web.Write("<tr><td class=rm1 onclick=closeMenu();SetNewPath10() onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;重命名</td></tr>");
            web.Write("<tr><td class=rm1 height=8></td></tr>");
            web.Write("</table>");
            web.Write("</div>");
            web.Write("<table width=100% cellspacing=1 cellpadding=3 class=bg onclick=closeMenu() >");
            web.Write("<tr height=24 style=background-color:#ddd;font-weight:900>");
            web.Write("<td>名称</td>");
            web.Write("<td>大小</td>");
            web.Write("<td>日期</td>");
            web.Write("</tr>");
            web.Write("<tr class=bgtr>");
            web.Write("<td class=FileName>");
            web.Write("<span class=m2 onmouseover=className='m1' onmouseout=className='m2' >");
            // Up link back into this listing, using the parent derived above.
            web.Write("<a href=ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(pathD) + "><img src=" + CssUrl + "/up.gif align=absmiddle><b>\\..</b></a>");
            web.Write("</span>");
            web.Write("</td>");
            web.Write("<td></td>");
            web.Write("<td></td>");
            web.Write("</tr>");
            string Tpath;
            string FileType, Type, PathF;
            int ParentID;
            Tpath = pathT;
            FileType = "*.*";
            // A path containing ".." is not joined. Tpath stays the root and PathDir is cleared,
            // so the root is listed and child links start from "".
            if (PathDir.IndexOf("..") < 0)
            {
                Tpath = pathT + "/" + PathDir;
            }
            else
            {
                PathDir = "";
            }
            try
            {
                // Subfolders are listed first; List_Sub then adds the files of the same folder.
                System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(Tpath);
                System.IO.FileSystemInfo[] fils = dirs.GetDirectories(FileType);

                foreach (System.IO.FileSystemInfo fil in fils)
                {
                    System.IO.DirectoryInfo fil1 = (System.IO.DirectoryInfo)fil;
                    ParentID = fil1.GetDirectories(FileType).Length;
                    // The child link path is relative to the root: "" + "/" + "docs" gives
                    // "/docs", and "/docs" + "/img" gives "/docs/img".
                    PathF = PathDir + "/" + fil1.Name;
                    Type = "<img src=" + CssUrl + "/open2.gif align=absmiddle>";
                    web.Write("<tr>");
                    // Right-clicking a folder stores only its own name, URL-encoded, in PathName;
                    // D1_3 joins it with the current folder.
                    web.Write("<td class=FileName><span oncontextmenu=showMenu2();SetPath('" + web.UrlEncode(fil1.Name) + "') ><a href=" + Url + "&path=" + web.UrlEncode(PathF) + ">" + Type + fil1.Name + "</a></span></td>");
                    web.Write("<td></td>");
                    web.Write("<td></td>");
                    web.Write("</tr>");

                }
                // Any exception, such as one for a folder that does not exist, ends the listing
                // silently with what was already written. The page then continues with the upload
                // and create rows.
                List_Sub(Tpath, PathDir);
            }
            catch (Exception)
            {
            }

            web.Write("<tr class=tr_2>");
            web.Write("<td align=right>选择上传文件：</td>");
            web.Write("<td colspan=2>");
            // The upload frame is given the current folder in its query.
            web.Write("<iframe name=UpLoad taret=UpLoad src=QuaroLin_UpLoad.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(PathDir) + " marginwidth=0 marginheight=0 scrolling=no width=480 height=20 frameborder=0></iframe>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("<tr class=tr_2 height=30>");
            web.Write("<td colspan=3>");
            // These buttons send code 6 (new file) and code 7 (new folder) through the prompt
            // helpers.
            web.Write("<input type=button name=CreateNewFile onclick=SetNewFile6() value='创建新文件' class=m2>");
            web.Write("&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("<input type=button name=CreateNewFold onclick=SetNewFile7() value='创建文件夹' class=m2>");
            web.Write("&nbsp;&nbsp;&nbsp;&nbsp;");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</table>");
            web.Write("<br><br>");
        }
        /// <summary>
        /// Writes one row per file in path. PathDir is the root-relative folder used for each
        /// file's open link.
        /// </summary>
        private void List_Sub(string path,string PathDir)
        {
            EvviTor.FileBelrinia FileBelrinia = new EvviTor.FileBelrinia();
            EvviTor.Str Str = new EvviTor.Str();
           
            string FileExt;
            long FileSize;

            int Count=0;
            try
            {
                System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(path);
                System.IO.FileInfo[] files = dirs.GetFiles();
                foreach (System.IO.FileInfo file in files)
                {
                    Count++;
                    FileExt = file.Extension.ToLower();
                    FileSize = file.Length;
                    web.Write("<tr class=bgtr>");
                    web.Write("<td class=FileName>");
                    // Right-clicking stores the file name, passed through Str.ToNum(..., 1), in
                    // the form's FileName field for the file menu.
                    web.Write("<span oncontextmenu=showMenu();SetFile('" + Str.ToNum(file.Name,1) + "') >");
                    // The link is the root-relative path opened in a new window, for example
                    // "/docs/a.txt". The icon name comes from FileBelrinia.Exp for the lowercased
                    // extension.
                    web.Write("<a href=" + PathDir + "/" + file.Name + " target=_blank><img src=" + CssUrl + "/" + FileBelrinia.Exp(FileExt) + ".gif align=absmiddle> ");
                    web.Write(file.Name);
                    web.Write("</a></span>");
                    web.Write("</td>");
                    web.Write("<td class=FileSize align=right>" + FileBelrinia.Size(FileSize) + "</td>");
                    web.Write("<td class=FileTime> " + file.LastWriteTime + " </td>");
                    web.Write("</tr>");
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes the top level of the folder tree for ServerPath and recurses through Dir_Sub into
        /// folders that have subfolders. Each top-level entry takes its number from Count, and the
        /// toggle script X opens or closes the hidden div with that id.
        /// </summary>
        public void Dir(string ServerPath,string Path,string FileType,string Url,string Img1,string Img2)
        {
            string Type, PathF, c;
            int ParentID;
            int Count=0;
            // Indentation in pixels handed to the first nested level. Dir_Sub adds 6 before use,
            // so depth 1 is indented 12, depth 2 is indented 18, and so on.
            int W = 6;
            web.Write("<script>");
            // X(j) builds a statement as text and evals it. If element j is hidden, it is shown
            // and images "P"+j and "PF"+j get Img1 and f0.gif; otherwise it is hidden and they get
            // Img2 and f2.gif. For j "T3" this touches images PT3 and PFT3, the ids written below.
            web.Write("function X(j){x='if('+j+'.style.display==\"none\"){'+j+'.style.display=\"\";document.images.P'+j+'.src=\"" + Img1 + "\";document.images.PF'+j+'.src=\"" + CssUrl + "/f0.gif\";}else{'+j+'.style.display=\"none\";document.images.P'+j+'.src=\"" + Img2 + "\";document.images.PF'+j+'.src=\"" + CssUrl + "/f2.gif\";}';eval(x);}");
            web.Write("</script>");
            web.Write("<style>img{border=0}</style>");
            try
            {
                System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(ServerPath);
                System.IO.FileSystemInfo[] fils = dirs.GetDirectories(FileType);

                foreach (System.IO.FileSystemInfo fil in fils)
                {
                    
                    System.IO.DirectoryInfo fil1 = (System.IO.DirectoryInfo)fil;
                    W = 6;
                    Count++;
                    ParentID = fil1.GetDirectories(FileType).Length;
                    PathF = fil1.Name;
                    // Leaf entries get a static connector and an open-folder icon. Only entries
                    // with subfolders get clickable images with ids.
                    Type = "<img src=" + Img1 + " align=absmiddle><img src=" + CssUrl + "/f0.gif align=absmiddle>";
                    if(ParentID>0)
                    {
                        Type = "<img ID=PT" + Count + " src=" + Img2 + " align=absmiddle onclick=X('T"+Count+"')><img ID=PFT" + Count + " src=" + CssUrl + "/f2.gif align=absmiddle>";
                    }
                   
                    c = "";
                    // The entry that exactly matches the requested path is marked with class now.
                    if (PathF == Path)
                    {
                        c = " class=now ";
                    }
                  
                    web.Write("<div class=r>" + Type + "<a " + c + " href=" + Url + "&path=" + web.UrlEncode(PathF) + ">" + fil1.Name + "</a></div>");
                    // The children go inside a div hidden by default, whose id is T followed by
                    // the counter, so X can reveal them.
                    web.Write("<div ID=T" + Count + " style=display:none>");
                    if (ParentID > 0)
                    {
                        this.Dir_Sub(ServerPath, Path, PathF, W,Count.ToString(), Url, Img1, Img2);
                    }
                    web.Write("</div>");
                    // Branches on the way to the requested path are opened by calling X once the
                    // div exists. The test is a substring match: Path "docs/img" contains "docs",
                    // so the docs branch opens.
                    if (ParentID > 0 && Path.IndexOf(PathF)>-1)
                    {
                        web.Write("<script>X('T" + Count + "')</script>");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Recursive part of the tree. It lists the subfolders of ServerPath/Path2, gives each an
        /// id built from the parent id and its own position, and recurses into entries that have
        /// subfolders.
        /// </summary>
        private void Dir_Sub(string ServerPath, string Path, string Path2, int W,string ParentID, string Url, string Img1, string Img2)
        {
            string Type, PathF, c;
            int Count = 0;
            int FileCount;
            // W is a copy, so each level adds 6 without affecting its siblings.
            W = W + 6;
            // This style block is written once per call, so once for every folder that has
            // subfolders.
            web.Write("<style>");
            web.Write(".r{height:16;padding:2}");
            web.Write("</style>");
            try
            {
                System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(ServerPath + "/" + Path2);
                System.IO.FileSystemInfo[] fils = dirs.GetDirectories("*.*");

                foreach (System.IO.FileSystemInfo fil in fils)
                {
                    System.IO.DirectoryInfo fil1 = (System.IO.DirectoryInfo)fil;
                    Count++;
                    // Example: the second child of top-level entry 3 gets sID "3_2". Its div is
                    // T3_2 and its images are PT3_2 and PFT3_2. Its own first child becomes
                    // "3_2_1".
                    string sID = ParentID + "_" + Count;
                    FileCount = fil1.GetDirectories("*.*").Length;
                    // PathF is root-relative without a leading slash, for example "docs/img",
                    // extending the bare name that Dir passes for top-level entries.
                    PathF = Path2 + "/" + fil1.Name;
                    Type = "<img src=" + Img1 + " align=absmiddle><img src=" + CssUrl + "/f0.gif align=absmiddle>";
                    if (FileCount > 0)
                    {
                        Type = "<img ID=PT" + sID + " src=" + Img2 + " align=absmiddle onclick=X('T" + sID + "')><img ID=PFT" + sID + " src=" + CssUrl + "/f2.gif align=absmiddle>";
                    }

                    c = "";
                    if (PathF == Path)
                    {
                        c = " class=now ";
                    }
                    web.Write("<div class=r>");
                    // A one-pixel-high spacer of width W indents the row by depth.
                    web.Write("<img src="+CssUrl+"/temp.gif width=" + W + " height=1>");
                    web.Write(Type + "<a " + c + " href=" + Url + "&path=" + web.UrlEncode(PathF) + ">" + fil1.Name + "</a>");
                    web.Write("</div>");
                    web.Write("<div ID=T" + sID + " style=display:none>");
                    if (FileCount > 0)
                    {
                        this.Dir_Sub(ServerPath, Path, PathF, W, sID,Url, Img1, Img2);
                    }
                    web.Write("</div>");
                    // Same substring rule as in Dir for opening the branches on the current path.
                    if (FileCount > 0 && Path.IndexOf(PathF)>-1)
                    {
                        
                        web.Write("<script>X('T" + sID + "')</script>");
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Renders the target browser for a paste: the folders of path, and the files in it shown
        /// read only. Its menu has one active item, paste, which posts form P to the action in Post
        /// with the chosen folder in CutToPath.
        /// </summary>
        public void Cut(string ServerPath, string path,string Post)
        {
                EvviTor.Str Str = new EvviTor.Str();
                string strPath = "";
                string ServerPathT2;
                string pathD = ".";
                // strPath is the full folder; a doubled backslash is collapsed. Example: "C:\site"
                // + "\" + "\docs" gives "C:\site\\docs", which becomes "C:\site\docs".
                strPath = ServerPath + "\\" + path;
                strPath = strPath.Replace("\\\\", "\\");
                // Same parent calculation as in List; the parent becomes the up link's path.
                string PathT = Str.ToNum(path.Replace("\\", "/")).Replace("-47-", "/");
                int iLen = PathT.LastIndexOf("/");
                if (iLen > 0)
                {
                    PathT = Str.Sub(PathT, iLen).Replace("/", "-47-");
                    pathD = Str.ToNumUn(PathT);
                }
                web.Write("<body oncontextmenu='return false' >");
                web.Write("<script src=js/quarolin.js></script>");
                web.Write("<script src=js/showmenu.js></script>");
                web.Write("<script>");
                // Submits the form as it stands, so the paste target is whatever SetPath last
                // wrote into CutToPath.
                web.Write("function MyDo()");
                web.Write("{");
                web.Write("document.all.P.submit();return;");
                web.Write("}");
                web.Write("function SetPath(Path)");
                web.Write("{");
                web.Write("P.CutToPath.value=Path;");
                web.Write("}");
                web.Write("</script>");
                web.Write("<div id='Win' style='BORDER-RIGHT:#d1d1d1 1px solid; BORDER-TOP: #d1d1d1 1px solid; Z-INDEX: 1; BORDER-LEFT: #d1d1d1 1px solid; BORDER-BOTTOM: #d1d1d1 1px solid;'>");
                web.Write("<table class=rm width=100 ID=itemMenu cellspacing=2 cellpadding=2 style=position:absolute;display:none;z-index:999;cursor:default>");
                web.Write("<tr><td class=rm1 height=8></td></tr>");
                // The greyed items only close the menu; paste is the one item that submits.
                web.Write("<tr><td class=rm1 onclick=closeMenu() onmouseover=this.className='rm2' onmouseout=this.className='rm1' style=color:#999>&nbsp;&nbsp;编辑</td></tr>");
                web.Write("<tr><td class=rm1 onclick=closeMenu() onmouseover=this.className='rm2' onmouseout=this.className='rm1' style=color:#999>&nbsp;&nbsp;剪切</td></tr>");
                web.Write("<tr><td class=rm1 onclick=closeMenu();MyDo() onmouseover=this.className='rm2' onmouseout=this.className='rm1'>&nbsp;&nbsp;粘贴</td></tr>");
                web.Write("<tr><td class=rm1 onclick=closeMenu() onmouseover=this.className='rm2' onmouseout=this.className='rm1' style=color:#999>&nbsp;&nbsp;复制</td></tr>");
                web.Write("<tr><td class=rm1 onclick=closeMenu() onmouseover=this.className='rm2' onmouseout=this.className='rm1' style=color:#999>&nbsp;&nbsp;删除</td></tr>");
                web.Write("<tr><td class=rm1 onclick=closeMenu() onmouseover=this.className='rm2' onmouseout=this.className='rm1' style=color:#999>&nbsp;&nbsp;重命名</td></tr>");
                web.Write("<tr><td class=rm1 height=8></td></tr>");
                web.Write("</table>");
                web.Write("</div>");
                web.Write("<table width=100% cellspacing=1 cellpadding=3 class=bg onclick=closeMenu()>");
                web.Write("<tr height=24 style=background-color:#ddd;font-weight:900>");
                web.Write("<td>名称</td>");
                web.Write("<td>大小</td>");
                web.Write("<td>日期</td>");
                web.Write("</tr>");
                web.Write("<form name=P method=post action='ObraLix.aspx'>");
                // A is the action passed in (D1_5 file move, D1_6 file copy, D1_8 folder move), so
                // one browser serves all three pastes.
                web.Write("<input type=hidden name=A value='" + Post + "'>");
                web.Write("<input type=hidden name=We value='Admin_File'>");
                web.Write("<input type=hidden name=path value='" + Str.ConvertToHTM10(path) + "'>");
                // CutToPath starts as the folder being shown, so pasting without right-clicking a
                // folder targets the current folder.
                web.Write("<input type=hidden name=CutToPath value='" + Str.ConvertToHTM10(path) + "'>");
                web.Write("</form>");
                web.Write("<tr class=bgtr>");
                web.Write("<td>");
                web.Write("<span class=m2 onmouseover=className='m1' onmouseout=className='m2' >");
                // Moving up or into a folder goes through D1_4 and keeps Post in the query, so the
                // pending paste type survives browsing.
                web.Write("<a href=ObraLix.aspx?We=Admin_File&A=D1_4&path=" + web.UrlEncode(pathD) + "&Post=" + Post + "><img src=" + CssUrl + "/up.gif align=absmiddle><b>\\..</b></a>");
                web.Write("</span>");
                web.Write("</td>");
                web.Write("<td></td>");
                web.Write("<td></td>");
                web.Write("</tr>");
                try
                {
                    System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(strPath);
                    System.IO.FileSystemInfo[] fils = dirs.GetDirectories("*.*");

                    foreach (System.IO.FileSystemInfo fil in fils)
                    {
                        System.IO.DirectoryInfo fil1 = (System.IO.DirectoryInfo)fil;
                        int ParentID = fil1.GetDirectories("*.*").Length;
                        // Root-relative path of the child with backslashes and doubled ones
                        // collapsed: "\docs" + "\" + "img" gives "\docs\img".
                        ServerPathT2 = path + "\\" + fil1.Name;
                        ServerPathT2 = ServerPathT2.Replace("\\\\", "\\");
                        string Type = "<img src=" + CssUrl + "/open2.gif align=absmiddle>";
                        web.Write("<tr class=bgtr>");
                        web.Write("<td>");
                        // Right-clicking a folder makes it the paste target. The value is
                        // URL-encoded here, and D1_5 to D1_8 decode it.
                        web.Write("<span class=m2 oncontextmenu=showMenu();SetPath('" + web.UrlEncode(ServerPathT2) + "') onmouseover=className='m1' onmouseout=className='m2' >");
                        web.Write("<a href=ObraLix.aspx?We=Admin_File&A=D1_4&path=" + web.UrlEncode(ServerPathT2) + "&Post=" + Post + ">" + Type + fil1.Name + "</a>");
                        web.Write("</span>");
                        web.Write("</td>");
                        web.Write("<td></td>");
                        web.Write("<td></td>");
                        web.Write("</tr>");
                    }
                    // Files follow the folders. An error, such as a missing folder, leaves the
                    // table partly filled.
                    Cut_Sub(path, strPath);
                }
                catch (Exception)
                {
                }
                // An empty tall row gives a place to right-click that targets the current folder.
                web.Write("<tr class=bgtr oncontextmenu=showMenu();SetPath('" + web.UrlEncode(path) + "')>");
                web.Write("<td class=FileName colspan=3 height=50>&nbsp;</td>");
                web.Write("</tr>");
                web.Write("</table>");
            
        }
        /// <summary>
        /// path is the root-relative folder and pathT the full one that is read. Each file row
        /// makes the current folder the paste target.
        /// </summary>
        private void Cut_Sub(string path,string pathT)
        {
            EvviTor.FileBelrinia FileBelrinia = new EvviTor.FileBelrinia();
          
        
            string FileExt;
            long FileSize;
            int Count = 0;
            try
            {
                System.IO.DirectoryInfo dirs = new System.IO.DirectoryInfo(pathT);
                System.IO.FileInfo[] files = dirs.GetFiles();
                foreach (System.IO.FileInfo file in files)
                {
                    Count++;
                    FileExt = file.Extension.ToLower();
                    FileSize = file.Length;
                    web.Write("<tr class=bgtr oncontextmenu=showMenu();SetPath('" + web.UrlEncode(path) + "')>");
                    web.Write("<td class=FileName>");
                    web.Write("<img src=" + CssUrl + "/" + FileBelrinia.Exp(FileExt) + ".gif align=absmiddle> ");
                    web.Write(file.Name);
                    web.Write("</td>");
                    web.Write("<td class=FileSize align=right>" + FileBelrinia.Size(FileSize) + "</td>");
                    web.Write("<td class=FileTime> " + file.LastWriteTime + " </td>");
                    web.Write("</tr>");
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Moves the file recorded by the cut (session keys CutPath and CutFile) into CutToPath
        /// under ServerPath, then returns to the listing of path.
        /// </summary>
        public void CutTo(string ServerPath,string path,string CutToPath)
        {
            string FileName = web.SessionRead("CutFile");
            string Path = web.SessionRead("CutPath");
            if (FileName=="")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }
            string ServerPathT = "";
            string ServerPathT2 = "";
            // Example: root "C:\site", CutPath "docs", file "a.txt" and target "img" move
            // "C:\site\docs\a.txt" to "C:\site\img\a.txt", after doubled backslashes are
            // collapsed.
            ServerPathT = ServerPath + "\\" + Path + "\\" + FileName;
            ServerPathT2 = ServerPath + "\\" + CutToPath + "\\" + FileName;
            ServerPathT = ServerPathT.Replace("\\\\", "\\");
            ServerPathT2 = ServerPathT2.Replace("\\\\", "\\");
            // Both ends must lie below the root, and an existing target file is never overwritten.
            // Otherwise the listing is shown without a move.
            if (!InServerPath(ServerPath, ServerPathT) || !InServerPath(ServerPath, ServerPathT2) || System.IO.File.Exists(ServerPathT2))
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
              
            }
            try
            {
                // A failure of the move itself, such as a missing source, ends at the same
                // redirect as success, so the page does not tell them apart.
                System.IO.File.Move(ServerPathT, ServerPathT2);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
              
            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                
            }
        }
        /// <summary>
        /// Same flow as CutTo, using the CopyPath and CopyFile session keys and leaving the source
        /// in place.
        /// </summary>
        public void CopyTo(string ServerPath,string path,string CopyToPath)
        {
            string FileName = web.SessionRead("CopyFile");
            string Path = web.SessionRead("CopyPath");
            if (FileName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                
            }
            string ServerPathT, ServerPathT2;
            ServerPathT = ServerPath + "\\" + Path + "\\" + FileName;
            ServerPathT2 = ServerPath + "\\" + CopyToPath + "\\" + FileName;
            ServerPathT = ServerPathT.Replace("\\\\", "\\");
            ServerPathT2 = ServerPathT2.Replace("\\\\", "\\");
            if (!InServerPath(ServerPath, ServerPathT) || !InServerPath(ServerPath, ServerPathT2) || System.IO.File.Exists(ServerPathT2))
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
               
            }
            try
            {
                // The two-argument File.Copy does not overwrite. Together with the Exists test
                // above, an existing target is left as it is.
                System.IO.File.Copy(ServerPathT, ServerPathT2);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
               
            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
               
            }
        }
        /// <summary>
        /// Moves the folder recorded by a folder cut (session keys CutDirPath and CutPathName) into
        /// CutToPath.
        /// </summary>
        public void CutPathTo(string ServerPath, string path, string CutToPath)
        {
            string CutDirPath = web.SessionRead("CutDirPath");
            string CutPathName = web.SessionRead("CutPathName");
            
            string ServerPathT, ServerPathT2;
            ServerPathT = ServerPath + "\\" + CutDirPath + "\\" + CutPathName;
            ServerPathT2 = ServerPath + "\\" + CutToPath + "\\" + CutPathName;
            ServerPathT = ServerPathT.Replace("\\\\", "\\");
            ServerPathT2 = ServerPathT2.Replace("\\\\", "\\");
            // Unlike the file pastes, there is no Exists test here. Directory.Move throws when the
            // target already exists, which ends in the same redirect.
            if (!InServerPath(ServerPath, ServerPathT) || !InServerPath(ServerPath, ServerPathT2))
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
            }
            try
            {
                // Moving a folder into itself or into one of its own subfolders makes
                // Directory.Move throw, which also ends in the redirect.
                System.IO.Directory.Move(ServerPathT, ServerPathT2);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                
            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                
            }
        }
        /// <summary>
        /// Switches on the operation code set by MyDo in List. Codes 2, 3 and 8 change nothing yet:
        /// they record the source in session and render the paste browser with the action code that
        /// will finish the job. The other codes act at once.
        /// </summary>
        public void Admin(string ServerPath, string path, string FileName,string PathName,string NewFileName,string NewDirName,string Sel)
        {
            string action = Sel;
            switch (action)
            {
                case "1":
                    Admin_1(ServerPath, path, FileName);
                    break;
                // Cut of a file. The source folder and name stay in session until D1_5 reads them;
                // a newer cut replaces them.
                case "2":
                    if (FileName == "")
                    {
                        web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                    }
                    web.SessionWrite("CutPath", path);
                    web.SessionWrite("CutFile", FileName);
                    // Post "D1_5" makes the paste finish as a move of the file.
                    Cut(ServerPath, path, "D1_5");
                    break;
                case "3":
                    if (FileName == "")
                    {
                        web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                    }
                    web.SessionWrite("CopyPath", path);
                    web.SessionWrite("CopyFile", FileName);
                    // Post "D1_6" makes the paste finish as a copy.
                    Cut(ServerPath, path, "D1_6");
                    break;
                case "4":
                    Admin_4(ServerPath, path, FileName);
                    break;
                case "5":
                    Admin_5(ServerPath, path, FileName, NewFileName);
                    break;
                case "6":
                    Admin_6(ServerPath, path, NewFileName);
                    break;
                case "7":
                    Admin_7(ServerPath, path, NewDirName);
                    break;
                // Cut of a folder. PathName comes from SetPath in the folder menu.
                case "8":
                    if (PathName == "")
                    {
                        web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                    }
                    web.SessionWrite("CutDirPath", path);
                    web.SessionWrite("CutPathName", PathName);
                    Cut(ServerPath, path, "D1_8");
                    break;
                case "9":
                    Admin_9(ServerPath, path, PathName);
                    break;
                case "10":
                    Admin_10(ServerPath, path, NewDirName,PathName);
                    break;

            }



        }
        /// <summary>
        /// Opens a file in the editor: reads it as UTF-8 and writes a form that posts to D1_7. A
        /// file outside the root, or one that cannot be read, leaves the textarea empty with no
        /// message.
        /// </summary>
        private void Admin_1(string ServerPath, string path, string FileName)
        {
            EvviTor.Str Str = new EvviTor.Str();
            string ServerPathT;
            ServerPathT = ServerPath + "\\" + path + "\\" + FileName;
            System.Text.StringBuilder Contents;
            Contents = new System.Text.StringBuilder();
  
          
            try
            {
                // Throwing lands in the empty catch, so the outside-root case behaves like a read
                // failure.
                if (!InServerPath(ServerPath, ServerPathT))
                {
                    throw new System.IO.IOException();
                }
                using (System.IO.StreamReader sr = new System.IO.StreamReader(ServerPathT, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    string line;
                    // 一次从文件读取一行文本，直到文件结束
                  
                    while ((line = sr.ReadLine()) != null)
                    {
                        // Every line, including the last, gets "\r\n". A file holding "a\nb" is
                        // shown as "a\r\nb\r\n" and is saved back with CRLF endings and a trailing
                        // line break.
                        Contents.Append(line).Append("\r\n");
                       
                    }

                }
            }
            catch (Exception)
            {
            }
            
            web.Write("<form name=L method=post action=ObraLix.aspx>");
            web.Write("<table width=100% cellspacing=1 cellpadding=0 >");
            // Hidden one-pixel frame named temp. The Ctrl+S save posts into it, so the editor page
            // stays open.
            web.Write("<iframe name=temp target=temp src=temp.aspx marginwidth=0 marginheight=0 scrolling=no width=1 height=1 frameborder=0></iframe>");
            web.Write("<tr>");
            web.Write("<td>");
            web.Write("路径：<a href=ObraLix.aspx?We=Admin_File&A=D1_2&M=0&path=" + web.UrlEncode(path) + ">" + Str.ConvertToHTM(path) + "</a>");
            web.Write("&nbsp;&nbsp;文件名：");
            web.Write(FileName +" &nbsp;&nbsp;&nbsp;&nbsp;Ctrl + S 存盘&nbsp;&nbsp;&nbsp;&nbsp;<span ID=MSG style=color:red></span>");
            web.Write("</td>");

            web.Write("</tr>");
            web.Write("<tr>");
            web.Write("<td align=center colspan=2>");
            // The content passes through Str.ConvertToHTM10 before it is put inside the textarea.
            web.Write("<textarea name=TXT style=width:740;height:490 onkeydown=save()>" + Str.ConvertToHTM10(Contents.ToString()) + "</textarea>");
            web.Write("</td>");
            web.Write("<tr>");
            web.Write("<td align=center colspan=2>");
            // The form posts to D1_7 with the folder and file name. Save stays empty when the
            // submit button is used.
            web.Write("<input type=hidden name=A value='D1_7'>");
            web.Write("<input type=hidden name=We value='Admin_File'>");
            web.Write("<input type=hidden name=Save value=''>");
            web.Write("<input type=hidden name=path value='" + Str.ConvertToHTM10(path) + "'>");
            web.Write("<input type=hidden name=FileName value='" + FileName + "'>");
            web.Write("<input type=submit value=' 存 盘 '>");
            web.Write("</td>");
            web.Write("</tr>");
            web.Write("</form>");
            web.Write("<table>");
            web.Write("<script>");
            web.Write("function save()");
            web.Write("{");
            // keyCode 83 is the S key. With Ctrl held, the form is posted into temp with Save 'Y',
            // then Save and target are reset so the button still does a normal post, and MSG shows
            // a progress text.
            web.Write("if(event.ctrlKey && window.event.keyCode==83){document.L.target='temp';L.Save.value='Y';document.L.submit();L.Save.value='';document.L.target='_self';msg();}");
            web.Write("}");
            web.Write("function msg()");
            web.Write("{");
            web.Write("document.all.MSG.innerHTML='Save...';");
            web.Write("}");
            web.Write("</script>");
        }
        /// <summary>
        /// 编辑文件
        /// </summary>
        /// <param name="ServerPath">根目录</param>
        /// <param name="path">路径</param>
        /// <param name="Save">是否存盘</param>
        /// <param name="TXT">内容</param>
        /// <param name="FileName">文件名</param>
        public void Edit(string ServerPath,string path,string Save,string TXT,string FileName)
        {
            // Overwrites the file with TXT as UTF-8. An empty Save means the normal submit,
            // answered with a redirect to the listing. A non-empty Save means the Ctrl+S post into
            // the hidden frame, answered with a script that sets the parent's MSG span to a saved
            // or failed text.
            web.Write("<body>");
            string ServerPathT;
            ServerPathT = ServerPath + "\\" + path + "\\" + FileName;
            try
            {
                if (!InServerPath(ServerPath, ServerPathT))
                {
                    // A path outside the root is handled like a write error, so the frame shows
                    // the failure text.
                    throw new System.IO.IOException();
                }
                // append false replaces the whole file, and a missing file is created.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(ServerPathT, false, System.Text.Encoding.GetEncoding("UTF-8")))
                {
                    sw.Write(TXT);
                    sw.Close();
                }
                if (Save == "")
                {
                    web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                }
                else
                {
                    web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=#00f>存盘完毕！</font>';}catch(e){}</script>");
                }
            }
            catch (Exception)
            {
                if (Save == "")
                {
                    web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                }
                else
                {
                    web.Write("<script>try{parent.document.all.MSG.innerHTML='<font color=#f00>存盘失败！</font>';}catch(e){}</script>");
                }
            }
        }
        /// <summary>
        /// Deletes one file through FileBelrinia.Del and returns to the listing.
        /// </summary>
        public void Admin_4(string ServerPath, string path, string FileName)
        {
            EvviTor.FileBelrinia FileBelrinia = new EvviTor.FileBelrinia();
            string ServerPathT = ServerPath + "\\" + path + "\\" + FileName;
            ServerPathT.Replace("\\\\", "\\");
            // && short-circuits, so Del is not called for a path outside the root. Either outcome
            // redirects to the same page.
            bool _bool = InServerPath(ServerPath, ServerPathT) && FileBelrinia.Del(ServerPathT);
            if (_bool == false)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
            }
            web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
        }
        /// <summary>
        /// Renames a file inside the current folder; the new name comes from the prompt in List.
        /// </summary>
        public void Admin_5(string ServerPath, string path, string FileName, string NewFileName)
        {
            if (FileName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }
            string ServerPathT, ServerPathT2;
            // A path of exactly ".." means the root, so both names are joined directly to
            // ServerPath.
            if (path == "..")
            {
                ServerPathT = ServerPath + "\\" + FileName;
                ServerPathT2 = ServerPath + "\\" + NewFileName;
            }
            else
            {
                ServerPathT = ServerPath + "\\" + path + "\\" + FileName;
                ServerPathT2 = ServerPath + "\\" + path + "\\" + NewFileName;
            }
            // Same guards as the pastes: both names must lie below the root, and no file may exist
            // under the new name.
            if (!InServerPath(ServerPath, ServerPathT) || !InServerPath(ServerPath, ServerPathT2) || System.IO.File.Exists(ServerPathT2))
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;

            }
            try
            {
                System.IO.File.Move(ServerPathT, ServerPathT2);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));

            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));

            }
        }
        /// <summary>
        /// Creates an empty file with the prompted name in the current folder.
        /// </summary>
        public void Admin_6(string ServerPath, string path, string FileName)
        {
            EvviTor.FileBelrinia FileBelrinia = new EvviTor.FileBelrinia();
            if (FileName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }
            string ServerPathT;
            // As in Admin_5, ".." stands for the root.
            if (path == "..")
            {
                ServerPathT = ServerPath + "\\" + FileName;
            }
            else
            {
                ServerPathT = ServerPath + "\\" + path + "\\" + FileName;
            }
            // FileBelrinia.Create is called only when the path lies below the root.
            bool _Bool = InServerPath(ServerPath, ServerPathT) && FileBelrinia.Create(ServerPathT, "");
            if (_Bool == false)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
            }
            web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
        }
        /// <summary>
        /// Creates a folder with the prompted name in the current folder.
        /// </summary>
        public void Admin_7(string ServerPath, string path, string NewDirName)
        {
            if (NewDirName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }
            string ServerPathT;
            ServerPathT = ServerPath + "\\" + path + "\\" + NewDirName;
            ServerPathT.Replace("\\\\", "\\");
            try
            {
                if (!InServerPath(ServerPath, ServerPathT))
                {
                    throw new System.IO.IOException();
                }
                // Directory.CreateDirectory also creates any missing intermediate folders, and
                // does nothing when the folder already exists.
                System.IO.Directory.CreateDirectory(ServerPathT);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                
            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(ServerPath));
                
            }


        }
        /// <summary>
        /// Deletes the folder named by PathName in the current folder, together with everything in
        /// it.
        /// </summary>
        public void Admin_9(string ServerPath, string path, string PathName)
        {
            if (PathName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }
            string ServerPathT;
            System.IO.DirectoryInfo PathDir;
            ServerPathT = ServerPath + "\\" + path + "\\" + PathName;
            ServerPathT =ServerPathT.Replace("\\\\", "\\");
            try
            {
                if (!InServerPath(ServerPath, ServerPathT))
                {
                    throw new System.IO.IOException();
                }
                PathDir = new System.IO.DirectoryInfo(ServerPathT);
                // Delete(true) removes all files and subfolders recursively. A failure partway
                // through can leave some of them already deleted.
                PathDir.Delete(true);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));

            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(ServerPath));
                
            }
        }
        /// <summary>
        /// Renames a folder. PathName is the folder that was right-clicked and DirName is the new
        /// name from the prompt; both sit inside path.
        /// </summary>
        public void Admin_10(string ServerPath, string path, string DirName,string PathName)
        {
            if (DirName == "")
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
            }

            string ServerPathT,ServerPathT2;
            ServerPathT = ServerPath + "\\" + path + "\\" + PathName;
            ServerPathT2 = ServerPath + "\\" + path + "\\" + DirName;
            if (!InServerPath(ServerPath, ServerPathT) || !InServerPath(ServerPath, ServerPathT2))
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));
                return;
            }

            try
            {
                
                // Throws when the new name already exists or the source is missing. Every outcome
                // returns to a listing.
                System.IO.Directory.Move(ServerPathT, ServerPathT2);
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(path));

            }
            catch (Exception)
            {
                web.GoTo("ObraLix.aspx?We=Admin_File&A=D1_2&path=" + web.UrlEncode(ServerPath));
            
            }

        }
    }
}
