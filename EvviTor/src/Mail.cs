using System;
using System.Net;
using System.Net.Mail;
using System.Text;

namespace EvviTor
{
	public class Mail
	{
		public string SmtpServer = "", SmtpUserName = "", SmtpUserPassword = "", From = "", To = "", Subject = "", Body = "";
		public int SmtpPort = 25;

		//读配置11：服务器,端口,帐号,密码
		public void Init()
		{
			Config c = new Config();
			string[] s = ( c.Read( "11" ) + ",,," ).Split( ',' );
			int Port;
			SmtpServer = s[0];
			if ( int.TryParse( s[1], out Port ) )
			{
				SmtpPort = Port;
			}
			SmtpUserName = s[2];
			SmtpUserPassword = s[3];
			From = SmtpUserName;
		}

		//服务器接受时为true
		public bool Send()
		{
			try
			{
				using ( MailMessage m = new MailMessage( From, To, Subject, Body ) )
				using ( SmtpClient c = new SmtpClient( SmtpServer, SmtpPort ) )
				{
					m.SubjectEncoding = Encoding.UTF8;
					m.BodyEncoding = Encoding.UTF8;
					if ( SmtpUserName != "" )
					{
						c.Credentials = new NetworkCredential( SmtpUserName, SmtpUserPassword );
					}
					c.Send( m );
				}
				return true;
			}
			catch ( Exception )
			{
				return false;
			}
		}
	}
}
