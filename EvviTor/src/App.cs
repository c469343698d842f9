/*
 * Wraps the ASP.NET application-state collection of the current request as a keyed store. Write,
 * Del and ReStart change it under Application.Lock, while Read and IsNull look values up without
 * locking. DelSub walks all keys and hands each one whose name contains a given substring to Del.
 * Reset keeps a timestamp under a key prefixed with "Reset_" and reports whether more than a given
 * number of seconds have passed since it was stored, restamping it when so. Every method goes
 * through HttpContext.Current, so it only works while a request is being served.
 */
using System;
using System.Text;
using System.Web;

namespace EvviTor
{
	public class App
	{
   	   	/// <summary>
		/// 快速查找并批量删除符合条件的Application
		/// </summary>
		/// <param name="Name">查找名称(部分匹配)</param>
		#region 快速查找并批量删除符合条件的Application
		public void DelSub(string Name)
     	{	
            StringBuilder TempStr = new StringBuilder();
            // The count is taken once. This holds because Del assigns null rather than removing
            // the key, so the key list keeps its length and order while the loop runs.
            int Count = HttpContext.Current.Application.Keys.Count;
            for (int a = 0; a < Count; a++)
            {
                // The builder is reused for each key. Setting Length to 0 empties it, and Append
                // of the key object yields its string form.
                TempStr.Length = 0;
                TempStr.Append(HttpContext.Current.Application.Keys[a]);
                string LName = TempStr.ToString();
                // Plain case-sensitive substring match: with Name "List", keys "NewsList_1" and
                // "List" are both cleared.
                if (LName.IndexOf(Name) > -1)
                {
                    Del(LName);
                }
            }
		}
		#endregion 

       	/// <summary>
		/// Application写入
		/// </summary>
		/// <param name="Name">写入名称(主键)</param>
		/// <param name="Value">写入值</param>
		#region Application写入
		public void Write(string Name,object Value)
		{
			HttpContext.Current.Application.Lock();
		    HttpContext.Current.Application[Name]=Value;
			HttpContext.Current.Application.UnLock();
		}
		#endregion 
		
       	/// <summary>
		/// Application删除
		/// </summary>
		/// <param name="Name">删除名称(主键)</param>
		#region Application删除
		public void Del(string Name)
		{
            HttpContext.Current.Application.Lock();
			// Setting the value to null leaves the key in the collection, and IsNull then reports
			// it as absent.
			HttpContext.Current.Application[Name]=null;
			HttpContext.Current.Application.UnLock();
		}
		#endregion 

        /// <summary>
        /// Application读取
        /// </summary>
        /// <param name="Name">读取名称(主键)</param>
        /// <returns>读取值</returns>
        #region Application读取
        public string Read(string Name)
        {
            StringBuilder Content = new StringBuilder();
            // Appending a null object adds nothing, so a missing or nulled key reads as an empty
            // string rather than null.
            Content.Append(HttpContext.Current.Application[Name]);
            return Content.ToString();
        }
        #endregion
        
        /// <summary>
        /// Application判断
        /// </summary>
        /// <param name="Name">判断名称(主键)</param>
        /// <returns>true(不存在) false(存在)</returns>
        #region Application判断
        public bool IsNull(string Name)
        {
            if (HttpContext.Current.Application[Name] == null) { return true; }
            return false;
        }
        #endregion 

        /// <summary>
       	/// 清空所有Application
       	/// </summary>
		#region 清空所有应用程序
		public void ReStart()
     	{
            HttpContext.Current.Application.Lock();    
            HttpContext.Current.Application.RemoveAll();
            HttpContext.Current.Application.UnLock();
		}
		#endregion 

         /// <summary>
        /// 按间隔判断是否需要刷新
        /// </summary>
        /// <param name="Name">判断名称(主键)</param>
        /// <param name="Second">间隔秒数</param>
        /// <returns>true(超过间隔, 已记录新时间) false(未超过间隔)</returns>
        #region 强制服务器缓存清除
        public bool Reset(string Name,int Second)
        {
            DateTime Dtn = System.DateTime.Now;
            DateTime Dte = Dtn;
            double Dtss = 1000000;
            string DName = "Reset_" + Name;
            if (HttpContext.Current.Application[DName] == null)
            {
                // The first call for a name only stamps the current time and counts as due.
                HttpContext.Current.Application[DName] = Dtn;
                return true;
            }
            // The stored DateTime is read back through its string form.
            Dte = Convert.ToDateTime(HttpContext.Current.Application[DName].ToString());
            // Whole seconds, truncated. Stamped 10:00:00 and now 10:01:30 gives 90, which exceeds
            // Second 60, so the method restamps and returns true. At 10:01:00 the value is 60,
            // which is not greater than 60, so it returns false.
            Dtss = (int)(Dtn - Dte).TotalSeconds;
            if (Dtss > Second)
            {
                HttpContext.Current.Application.Lock();
                HttpContext.Current.Application[DName] = Dtn;
                HttpContext.Current.Application.UnLock();
                return true;
            }
            return false;
        }
        #endregion 
    }
}
