using System;
using System.Text.RegularExpressions;

namespace EvviTor
{
	public class Ubb
	{
		//UBB转HTML，文本须先经Str.ConvertToHTM；[upload]、[upload_autoplay]原样留给论坛的UpLoad
		public string Web( string str )
		{
			string Url = @"((?:https?|ftp)://[^\[\]\s]+)";
			string[,] Code = {
				{ @"\[(b|i|u)\](.*?)\[/\1\]", "<$1>$2</$1>" },
				{ @"\[url\]" + Url + @"\[/url\]", "<a href=\"$1\" target=_blank>$1</a>" },
				{ @"\[url=" + Url + @"\](.*?)\[/url\]", "<a href=\"$1\" target=_blank>$2</a>" },
				{ @"\[img\]" + Url + @"\[/img\]", "<img src=\"$1\" border=0>" },
				{ @"\[email\]([\w.+-]+@[\w.-]+)\[/email\]", "<a href=\"mailto:$1\">$1</a>" },
				{ @"\[color=(#?\w+)\](.*?)\[/color\]", "<font color=\"$1\">$2</font>" },
				{ @"\[size=([1-7])\](.*?)\[/size\]", "<font size=\"$1\">$2</font>" },
				{ @"\[quote\](.*?)\[/quote\]", "<blockquote class=quote>$1</blockquote>" },
				{ @"\[code\](.*?)\[/code\]", "<code>$1</code>" } };
			string Old;
			for ( int i = 0; i < Code.GetLength( 0 ); i++ )
			{
				//重复到不再变化，嵌套的同名标签由内向外转换
				do
				{
					Old = str;
					str = Regex.Replace( str, Code[i, 0], Code[i, 1], RegexOptions.IgnoreCase | RegexOptions.Singleline );
				}
				while ( str != Old );
			}
			return str;
		}

		//换行变<br>
		public string BR( string str )
		{
			return str.Replace( "\r\n", "<br>" ).Replace( "\n", "<br>" ).Replace( "\r", "<br>" );
		}

		//最后一步：保留连续空格和Tab(HTML会合并空白)
		public string HTML( string str )
		{
			return str.Replace( "\t", "&nbsp; &nbsp; " ).Replace( "  ", "&nbsp; " );
		}
	}
}
