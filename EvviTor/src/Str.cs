using System;
using System.Web;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace EvviTor
{
	public class Str
	{
		//是否逗号列表中的一项(完全相同)，同Web.IsIn
		public bool IsIn( string str, string JH )
		{
			Web w = new Web();
			return w.IsIn( str, JH ) == "Y";
		}

		public bool IsIn( string str, string[] JH )
		{
			return IsIn( str, string.Join( ",", JH ) );
		}

		public bool IsNum( string str )
		{
			return str != null && Regex.IsMatch( str, @"\A[0-9]+\z" );
		}

		//编码：每个字符写成 -(字符码+Key)- ，只有数字和"-"；ToNumUn用同一Key还原
		public string ToNum( string str )
		{
			return ToNum( str, 0 );
		}

		public string ToNum( string str, int Key )
		{
			StringBuilder s = new StringBuilder();
			foreach ( char c in str )
			{
				s.Append( "-" ).Append( ( c + Key ) & 0xFFFF ).Append( "-" );
			}
			return s.ToString();
		}

		public string ToNumUn( string str )
		{
			return ToNumUn( str, 0 );
		}

		public string ToNumUn( string str, int Key )
		{
			StringBuilder s = new StringBuilder();
			int c;
			foreach ( string n in str.Split( '-' ) )
			{
				if ( int.TryParse( n, out c ) )
				{
					s.Append( (char)( ( c - Key ) & 0xFFFF ) );
				}
			}
			return s.ToString();
		}

		//HTML编码(& < > " ')，在UBB转换之前
		public string ConvertToHTM( string str )
		{
			return HttpUtility.HtmlEncode( str );
		}

		//放入textarea或表单value时的编码
		public string ConvertToHTM10( string str )
		{
			return ConvertToHTM( str );
		}

		//切除字符串，取前n个字符
		public string Sub( string str, int n )
		{
			if ( str.Length <= n )
			{
				return str;
			}
			return str.Substring( 0, n );
		}

		public string MD5( string str )
		{
			byte[] b = System.Security.Cryptography.MD5.Create().ComputeHash( Encoding.UTF8.GetBytes( str ) );
			return BitConverter.ToString( b ).Replace( "-", "" ).ToLower();
		}

		//32位MD5的16位形式(第9到24位)
		public string ConverToMD16( string str )
		{
			return str.Substring( 8, 16 );
		}

		//帐号、编码只留英文字母、数字和"_"
		public string CheckEName( string str )
		{
			return Regex.Replace( str, "[^A-Za-z0-9_]", "" );
		}

		public bool IsEName( string str )
		{
			return str != "" && CheckEName( str ) == str;
		}

		//昵称去掉非法字符
		public string CheckCName( string str )
		{
			return Regex.Replace( str, "['\"<>,;&|\\\\/%]", "" ).Trim();
		}

		public bool IsNoChar( string str )
		{
			return CheckCName( str ) == str.Trim();
		}

		public bool IsEmail( string str )
		{
			return Regex.IsMatch( str, @"\A[A-Za-z0-9_.+-]+@[A-Za-z0-9_-]+(\.[A-Za-z0-9_-]+)+\z" );
		}

		//IP列表：127.0.0.1,192.168.0.1-192.168.0.9
		public bool InIP( string IP, string JH )
		{
			Func<string, long> N = s =>
			{
				long n = 0, x;
				string[] p = s.Trim().Split( '.' );
				if ( p.Length != 4 ) return -1;
				foreach ( string i in p )
				{
					if ( !long.TryParse( i, out x ) || x < 0 || x > 255 ) return -1;
					n = n * 256 + x;
				}
				return n;
			};
			long a = N( IP );
			foreach ( string s in JH.Split( ',' ) )
			{
				string[] r = s.Split( '-' );
				if ( ( IP != "" && s.Trim() == IP ) || ( a >= 0 && r.Length < 3 && N( r[0] ) <= a && a <= N( r[r.Length - 1] ) ) )
				{
					return true;
				}
			}
			return false;
		}

		//去掉版块链接关键字中与系统关键字相同的项，格式：关健字,Url|关健字,Url
		public string GetLinkWord( string Words, string BoardWords )
		{
			StringBuilder k = new StringBuilder();
			StringBuilder s = new StringBuilder();
			foreach ( string w in Words.Split( '|' ) )
			{
				k.Append( w.Split( ',' )[0].Trim() ).Append( "," );
			}
			foreach ( string w in BoardWords.Split( '|' ) )
			{
				if ( w.Trim() != "" && !IsIn( w.Split( ',' )[0].Trim(), k.ToString() ) )
				{
					s.Append( s.Length > 0 ? "|" : "" ).Append( w );
				}
			}
			return s.ToString();
		}

		//关健字变成链接(标签内不替换)
		public string LinkWord( string str, string Words )
		{
			Dictionary<string, string> Url = new Dictionary<string, string>();
			StringBuilder k = new StringBuilder( "(<[^>]*>)" );
			foreach ( string w in Words.Split( '|' ) )
			{
				string[] a = w.Split( ',' );
				if ( a.Length > 1 && a[0].Trim() != "" && !Url.ContainsKey( a[0].Trim() ) )
				{
					Url[a[0].Trim()] = a[1].Trim();
					k.Append( "|" ).Append( Regex.Escape( a[0].Trim() ) );
				}
			}
			if ( Url.Count == 0 )
			{
				return str;
			}
			return Regex.Replace( str, k.ToString(), m => m.Groups[1].Success ? m.Value : "<a href=\"" + HttpUtility.HtmlAttributeEncode( Url[m.Value] ) + "\" target=_blank>" + m.Value + "</a>" );
		}

		//系统禁词(配置4，逗号分隔)换成"*"(标签和实体内不替换)
		public string DelBadWord( string str )
		{
			Config c = new Config();
			StringBuilder k = new StringBuilder( "(<[^>]*>|&#?\\w+;)" );
			foreach ( string w in c.Read( "4" ).Split( ',' ) )
			{
				if ( w.Trim() != "" )
				{
					k.Append( "|" ).Append( Regex.Escape( w.Trim() ) );
				}
			}
			return Regex.Replace( str, k.ToString(), m => m.Groups[1].Success ? m.Value : new string( '*', m.Length ), RegexOptions.IgnoreCase );
		}

		public bool IsBadWord( string str )
		{
			Config c = new Config();
			foreach ( string w in c.Read( "4" ).Split( ',' ) )
			{
				if ( w.Trim() != "" && str.IndexOf( w.Trim(), StringComparison.OrdinalIgnoreCase ) >= 0 )
				{
					return true;
				}
			}
			return false;
		}

		//字节长度，双字节字符算2
		public int Byte( string str )
		{
			int n = 0;
			foreach ( char c in str )
			{
				n += c > 255 ? 2 : 1;
			}
			return n;
		}

		public int strByte( string str )
		{
			return Byte( str );
		}

		//随机文件名部分，n段
		public string Rnd( int n )
		{
			StringBuilder s = new StringBuilder();
			for ( int i = 0; i < n; i++ )
			{
				s.Append( Guid.NewGuid().ToString( "N" ) );
			}
			return s.ToString();
		}

		public string RndTime()
		{
			return DateTime.Now.ToString( "yyyyMMddHHmmssfff" ) + Rnd( 1 ).Substring( 0, 4 );
		}

		//隐藏IP后两段
		public string IP_Hidden( string IP )
		{
			string[] p = IP.Split( '.' );
			if ( p.Length != 4 )
			{
				return "*";
			}
			return p[0] + "." + p[1] + ".*.*";
		}
	}
}
