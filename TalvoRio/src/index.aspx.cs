/*
 * Renders the site's index page or hands the request elsewhere. Page_Load first checks a
 * host-to-URL list from config key "94" through Domain. Then, if cfg.Index reports the setting as
 * "Y", it sends the request to a target chosen by TrunUrl. Only after those steps does it set the
 * style fields, call user.Login and render through D1_1. D1_1 combines templates read via MB with
 * a header from Begin and a footer from web.End, which uses the BeginTime stored in Page_Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using EvviTor;
namespace TalvoRio
{
    public class index : System.Web.UI.Page
    {
        private string LoginName, Hidden, Guest;
        private lanType lan_Type;
        private string Style, CssUrl, DirName;
        private DateTime BeginTime;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Web web = new Web();
            Config cfg = new Config();
            string IndexSet = "", DomainSet = "", IndexUrl = "";
            // An empty value skips host-based redirection entirely.
            string SaveDomainSet = cfg.Read("94");
            if (SaveDomainSet != "")
                Domain(web, SaveDomainSet);
            cfg.Index(ref IndexSet, ref DomainSet, ref IndexUrl);
            if (IndexSet == "Y")//启用
                TrunUrl(web, IndexUrl, DomainSet);

            LoginName = "";
            DirName = "Index";
            lan_Type = 0;
            Style = "1";
            CssUrl = "style/" + Style + "/" + lan_Type + "/" + DirName;
            // This is captured before login and rendering so that web.End in D1_1 receives the
            // page's start time.
            BeginTime = DateTime.Now;
            User user = new User();
            user.Login(mbType.Index, ref LoginName, ref Hidden, ref Guest);
            D1_1();

        }
        private StringBuilder Begin(string PageEnd)
        {
            Web web = new Web();
            StringBuilder a = new StringBuilder();

            // PageEnd is the first value read for share template "0" in D1_1.
            a.Append( web.PowerBy(PageEnd));
            a.Append("<link rel=stylesheet href=" + CssUrl + "\\style.css type=text/css>");
            a.Append("<script>");
            a.Append("LoginName='" + LoginName + "';");
            // Backslashes are doubled so that CssUrl stays intact inside a single-quoted script
            // string.
            a.Append("CssUrl='" + CssUrl.Replace(@"\", @"\\") + "';");
            a.Append("Guest='" + Guest + "';");
            a.Append("</script>");
            return a;
        }
        private string Check(string str)
        {
            // Strips spaces, carriage returns and line feeds anywhere in the string, so " a b\r\n"
            // becomes "ab".
            return str.Replace(" ", "").Replace("\r", "").Replace("\n", "");
        }
        private void TrunUrl(Web web,string IndexUrl,string IndexSet)
        {
            IndexUrl = Check(IndexUrl);
            // Values other than "0" to "4" skip the transfer but still reach WriteEnd.
            switch (IndexSet)
            {
                case "0":
                    web.Transfer(IndexUrl); break;
                case "1":
                    web.Transfer("TalvoRio.aspx"); break;
                case "2":
                    web.Transfer("SyvaZa.aspx"); break;
                case "3":
                    web.Transfer("QuaroLin_Show.aspx"); break;
                case "4":
                    web.Transfer("QuaroLin_News.aspx"); break;
            }
            web.WriteEnd();
        }
        //=====Sign{0},{1}|{0},{1}|{0},{1}|{0},{1}
        private void Domain(Web web, string DomainSet)
        {
            string Host, Url;
            string Now = web.Domain();
            string[] Set = new string[2 + 1]{
                "","",""            
            };
            // Example: "a.com,b.com|c.com" yields two entries; "c.com" has no URL part, so Set[1]
            // stays empty and that entry never triggers a transfer.
            string[] DomainSetArr = DomainSet.Split('|');
            string[] DomainArr = new string[2 + 1];
            for (int i = 0, C = DomainSetArr.Length; i < C; i++)
            {
                Host = DomainSetArr[i].ToString();
                if (Host == "")
                    continue;
                DomainArr = Host.Split(',');
                int Count = DomainArr.Length;
                // Fields after the second are ignored.
                if (Count > 2) Count = 2;
                // Both slots are cleared on each pass, so an entry without a URL does not reuse
                // the previous entry's value.
                Set[0] = "";
                Set[1] = "";
                for (int k = 0; k < Count; k++)
                    Set[k] = DomainArr[k];
                Host = Set[0].ToString();
                Url = Check(Set[1].ToString());
                // A URL equal to the host is skipped, which keeps a host from being sent to
                // itself.
                if (Now == Host && Url != "" && Url != Host)
                {
                    web.Transfer(Url);
                    web.WriteEnd();
                }
            }
        }
        private void D1_1()
        {
            Web web = new Web();
            Str str = new Str();
            MB mb = new MB();
            string MBNametmp = "";
            string MBName = "";
            // MBNametmp from share template "0" becomes the PageEnd argument of Begin.
            mb.Read(mbType.Share, "0", lan_Type, Style, ref MBNametmp, ref MBName);
            web.Write(Begin(MBNametmp));

            string MB = "1";
            string MBTitle = "", MBContent = "";
            mb.Read(mbType.Index, MB, lan_Type, Style, ref MBTitle, ref MBContent);
            // The tests look at MBContent, while the placeholders are replaced in MBTitle, which
            // is what gets written.
            if (str.IsIn("Share_All", MBContent))
            {
                string SMB = "", SMBName = "";
                mb.Read(mbType.Share, "1", lan_Type, Style, ref SMB, ref SMBName);
                MBTitle = MBTitle.Replace("{--Share_All--}", SMB);
            }
            if (str.IsIn("Share", MBContent))
            {
                string fMB = "", fMBName = "";
                mb.Read(mbType.Index, "0", lan_Type, Style, ref fMB, ref fMBName);
                MBTitle = MBTitle.Replace("{--Share--}", fMB);
            }
            // This runs after the share templates are merged in, so a {--CssUrl--} inside them is
            // replaced as well.
            MBTitle = MBTitle.Replace("{--CssUrl--}", CssUrl);
            web.Write(MBTitle);
            web.Write(web.End(BeginTime));
        }
    }
}
