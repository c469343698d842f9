/*
 * Keeps user accounts in numbered table batches (QuaroLin_U1_n, U2_n, U3_n, U4_n), with the
 * QuaroLin_U1 index mapping each user key to its batch number in U1_TB. Reads of U2 and U3 columns
 * go through ASP.NET Application state under keys "<user>_U2_<i>" and "<user>_U3_<i>", which Flash
 * fills; each cached user also gets a "<user>_UpTime" stamp and a place in "UserCache_AllID", so a
 * timed sweep can drop idle users. Update writes the database first and then patches the cache
 * through CacheUp. Login decodes a cookie or session value holding name, a Gs.MD5 form of the
 * password, a hidden flag and a guest flag, checks it against the cached password, and records
 * visitors in the "OL_" (members) and "OL_Y" (guests) online lists, which Flash_Online prunes by
 * age. Blocked users and IPs are loaded from QuaroLin_S3 into Application state, and Hack_Add
 * counts rows in QuaroLin_S2, so that Login can stop a request.
 */
using System;
using System.Web;
using System.Text;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace EvviTor
{
    /// <summary>
    /// User类独立包含的方法如下：
    /// 公开方法
    ///   CacheDel: 清空指定用户的缓存。
    ///   CacheUp(): 升级指定用户缓存中的障定栏位及值。
    ///   CheckPassword(): 用户登录验证。
    ///   CookiesWrite(): 将文本串保存于浏览器 Cookies 中。
    ///   LoginOut(): 清除 Session。
    ///   ReadCache(): 从缓存中的 U2 和 U3 两张表中读出数据。或调用 Read() 方生成缓存。
    ///   ReadCookies(): 从 Cookies 中读出由 CookiesWrite() 生成的内容。
    ///   Read(): 有两种读入方式：(1) 从 U2 或 U3 区读取。(2) 从除 U2 或 U3 之外的数据表读取。
    ///   Update(): 更新数据库。
    /// </summary>
    public class User
    {
        #region 自定义常数

        /// <summary>
        /// Builds "Upload\&lt;year&gt;\&lt;month&gt;\&lt;user&gt;" from the cached U3_18 value,
        /// which Add sets to the registration time. The month is not zero-padded, so March gives
        /// "3" and not "03". An empty U3_18 returns "", and text that Convert.ToDateTime cannot
        /// parse throws.
        /// </summary>
        public string Path(string U1_1)
        {
            string s, ss, sss;
            string sPath = "";
            s = ReadCache(U1_1, "U3_18");
            if (s == "") return "";
            DateTime d = Convert.ToDateTime(s);
            ss = d.Year.ToString();
            sss = d.Month.ToString();
            sPath = "Upload\\" + ss + "\\" + sss + @"\" + U1_1;
            return sPath;
        }

        /// <summary>
        /// Column lists shared by the inserts in Add and by db.Read in Flash. U1_1 comes first, so
        /// after a read arrTemp[0] holds the key and arrTemp[i] holds U2_i or U3_i; this is why the
        /// cache loops start at 1. U2 has 13 data columns, U3 has 25 and U4 has 14; an unknown
        /// table name returns "".
        /// </summary>
        private string Field(string U)
        {
            string s = "";
            switch (U)
            {
                case "U2":
                    s = "U1_1,U2_1,U2_2,U2_3,U2_4,U2_5,U2_6,U2_7,U2_8,U2_9,U2_10,U2_11,U2_12,U2_13";
                    break;
                case "U3":
                    s = "U1_1,U3_1,U3_2,U3_3,U3_4,U3_5,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_14,U3_15,U3_16,U3_17,U3_18,U3_19,U3_20,U3_21,U3_22,U3_23,U3_24,U3_25";
                    break;
                case "U4":
                    s = "U1_1,U4_1,U4_2,U4_3,U4_4,U4_5,U4_6,U4_7,U4_8,U4_9,U4_10,U4_11,U4_12,U4_13,U4_14";
                    break;
            }
            return s;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal; for example a'b
        /// becomes a''b. Null is returned unchanged. Only values pass through here; column and
        /// table names are concatenated as given.
        /// </summary>
        private string SqlStr(string s)
        {
            if (s == null) return s;
            return s.Replace("'", "''");
        }
        //以下是自定义常数。
        private int U2_Max = 13;
        /// <summary>
        /// U2_Max and U3_Max are the number of cached data columns per table and bound the loops in
        /// Flash and CacheDel. They must match the Field lists, or keys go unset or uncleared.
        /// </summary>
        private int U3_Max = 25;
        /// <summary>
        /// Sizes the read buffer in Flash at TableFieldMax + 1 = 26 slots: index 0 for U1_1 plus 25
        /// for the widest cached table, U3.
        /// </summary>
        private int TableFieldMax = 25;
        #endregion

        /// <summary>
        /// Looks up the user's batch number in the index and returns db.IsNull's answer for that
        /// query. IsUser and Shop use it to decide whether the account exists.
        /// </summary>
        public bool IsNull(string U1_1)
        {
            DB db = new DB();
            string inSQL, DBField;
            DBField = "QuaroLin_U1";
            inSQL = "select U1_TB from QuaroLin_U1 where U1_1='" + SqlStr(U1_1) + "'";
            return db.IsNull(inSQL, DBField);
        }
        /// <summary>
        /// 判断用户是否在户表上
        /// </summary>
        /// <param name="U1_1"></param>
        /// <returns></returns>
        public bool IsUser(string U1_1)
        {
            if (IsNull(U1_1)) return false;
            else return true;
        }
        /// <summary>
        /// 产生用户
        /// </summary>
        /// <param name="LoginName"></param>
        /// <param name="LoginPwd"></param>
        public void Add(string LoginName, string LoginPwd, string CName, string Email, string Sex)
        {
            // Registers an account. It picks a batch that still has room, writes the index row and
            // the four batch rows, and then records totals in config. No check for an existing
            // login name is made here.
            DB db = new DB();
            Web web = new Web();
            Config Cfg = new Config();
            Str Gs = new Str();

            int iMax, iRows, iBat, iBatMax;
            string inSQL, szBat, CfgNo;
            string U2_1, U2_2, U2_3, U2_4, U2_5, U2_6, U2_7, U2_8, U2_9, U2_10, U2_11, U2_12, U2_13, U2_14;
            string U3_1, U3_2, U3_3, U3_4, U3_5, U3_6, U3_7, U3_8, U3_9, U3_10, U3_11, U3_12, U3_13, U3_14, U3_15, U3_16, U3_17, U3_18, U3_19, U3_20, U3_21, U3_22, U3_23, U3_24, U3_25;
            string U4_1, U4_2, U4_3, U4_4, U4_5, U4_6, U4_7, U4_8, U4_9, U4_10, U4_11, U4_12, U4_13, U4_14;
            string DBField, DBConn;
            dbType DBType;

            Road r = new Road();
            DBField = "QuaroLin_U1";
            DBConn = "";
            DBType = dbType.Stop;
            r.Read(DBField, ref DBType, ref DBConn);

            //判断满表否？
            CfgNo = "29";
            // Batch rollover. The defaults of 200000 rows and batch 0 are passed by ref, and
            // Cfg.TableRead overwrites them with the row limit, the current batch and the highest
            // batch created so far. Rows in QuaroLin_U1_<iBat> are then counted.
            iRows = 200000;
            iBatMax = 0;
            iBat = 0;
            Cfg.TableRead(CfgNo, ref iRows, ref iBat, ref iBatMax);
            szBat = iBat.ToString();
            DBField = "QuaroLin_U1_" + szBat;
            inSQL = "select count(*) as c from " + DBField;
            iMax = db.Max(inSQL, DBField);
            // Example: limit 200000, iBat 2, iBatMax 2 and 200000 rows counted. iBat becomes 3,
            // which is above 2, so iBatMax becomes 3, DBN.User("3") is called, and TableWrite
            // stores 200000, 3, 3. A later overflow past an existing batch only moves iBat.
            if (iMax >= iRows)
            {
                iBat++;
                szBat = iBat.ToString();
                if (iBat > iBatMax)
                {
                    iBatMax = iBat;
                    DBN dbn = new DBN();
                    dbn.User(szBat);
                }
                Cfg.TableWrite(CfgNo, iRows, iBat, iBatMax);
            }


            // The local names are shifted by one against the U2 columns. U2_1 (the login name)
            // fills column U1_1, U2_2 (Gs.MD5 of the password) fills column U2_1, U2_3 fills U2_2,
            // and so on. So column U2_1 holds the stored password that CheckPassword and Login
            // read, U2_4 holds the face image and U2_7 holds "1", the mode that Face uses.
            U2_1 = SqlStr(LoginName);
            U2_2 = Gs.MD5(LoginPwd);
            U2_3 = SqlStr(Gs.CheckCName(CName)); //中文编码处理，防止出错
            U2_4 = "N";
            U2_5 = "face/10000.gif";
            U2_6 = "";
            U2_7 = "";
            U2_8 = "1";
            U2_9 = "";
            U2_10 = Cfg.Read("20");
            U2_11 = "";
            U2_12 = "";
            U2_13 = "";
            U2_14 = "";

            // The U3 locals line up with their columns. Config entries "7" and "6" are read with
            // "0" as default. U3_3 is inserted without quotes, so entry "6" must hold numeric
            // text.
            U3_1 = Cfg.Read("7", "0");
            U3_2 = SqlStr(Sex);
            U3_3 = Cfg.Read("6", "0");
            U3_4 = "0";
            U3_5 = "0";
            U3_6 = "0";
            U3_7 = "0";
            U3_8 = "0";
            U3_9 = "0";
            U3_10 = "1";
            U3_11 = "1";
            U3_12 = "0";
            U3_13 = "0";
            U3_14 = "0";
            U3_15 = "0";
            // U3_16 takes the client IP. U3_17, U3_18 and U3_20 take DateTime.Now.ToString(),
            // which follows the server culture; Path and Login parse them back with
            // Convert.ToDateTime under the same culture.
            U3_16 = SqlStr(web.IP());
            U3_17 = DateTime.Now.ToString();
            U3_18 = DateTime.Now.ToString();
            U3_19 = "0";
            U3_20 = DateTime.Now.ToString();
            U3_21 = "0";
            U3_22 = "0";
            U3_23 = "0";
            U3_24 = "0";
            U3_25 = "0";

            // U4_2 keeps the email after Gs.ConvertToHTM. U4_13 is set three days in the past, and
            // U4_14 is Gs.ToNum of the plain password with 13 as the parameter.
            U4_1 = "";
            U4_2 = SqlStr(Gs.ConvertToHTM(Email));
            U4_3 = "";
            U4_4 = "";
            U4_5 = "";
            U4_6 = "";
            U4_7 = "";
            U4_8 = "";
            U4_9 = "";
            U4_10 = "";
            U4_11 = "";
            U4_12 = "";
            U4_13 = DateTime.Now.AddDays(-3).ToString();
            U4_14 = Gs.ToNum(LoginPwd, 13);

            // The index row goes in first with the batch number unquoted, and the batch tables
            // follow. All of them use szBat, which may already be the batch opened by the rollover
            // above.
            inSQL = "insert into QuaroLin_U1(U1_1,U1_TB) values('";
            inSQL += U2_1 + "'," + szBat + ")";
            db.Write(inSQL, DBField);


            // The batch's own U1 table gets only the key column.
            inSQL = "insert into QuaroLin_U1_" + szBat;
            inSQL += "(U1_1) values('" + U2_1 + "')";
            db.Write(inSQL, DBField);

            // Every U2 value is quoted, so the whole row is stored as text.
            inSQL = "insert into QuaroLin_U2_" + szBat + "(" + Field("U2") + ") values('";
            inSQL += U2_1 + "','";
            inSQL += U2_2 + "','";
            inSQL += U2_3 + "','";
            inSQL += U2_4 + "','";
            inSQL += U2_5 + "','";
            inSQL += U2_6 + "','";
            inSQL += U2_7 + "','";
            inSQL += U2_8 + "','";
            inSQL += U2_9 + "','";
            inSQL += U2_10 + "','";
            inSQL += U2_11 + "','";
            inSQL += U2_12 + "','";
            inSQL += U2_13 + "','";
            inSQL += U2_14 + "')";
            db.Write(inSQL, DBField);

            // The quoting follows the column types: U3_1 and U3_2 are quoted, U3_3 to U3_15 are
            // bare numbers, U3_16 to U3_21 are quoted, and U3_22 to U3_25 are bare. Changing a
            // default from numeric to text breaks the statement.
            inSQL = "insert into QuaroLin_U3_" + szBat + "(" + Field("U3") + ") values('";
            inSQL += U2_1 + "','";
            inSQL += U3_1 + "','";
            inSQL += U3_2 + "',";
            inSQL += U3_3 + ",";
            inSQL += U3_4 + ",";
            inSQL += U3_5 + ",";
            inSQL += U3_6 + ",";
            inSQL += U3_7 + ",";
            inSQL += U3_8 + ",";
            inSQL += U3_9 + ",";
            inSQL += U3_10 + ",";
            inSQL += U3_11 + ",";
            inSQL += U3_12 + ",";
            inSQL += U3_13 + ",";
            inSQL += U3_14 + ",";
            inSQL += U3_15 + ",'";
            inSQL += U3_16 + "','";
            inSQL += U3_17 + "','";
            inSQL += U3_18 + "','";
            inSQL += U3_19 + "','";
            inSQL += U3_20 + "','";
            inSQL += U3_21 + "',";
            inSQL += U3_22 + ",";
            inSQL += U3_23 + ",";
            inSQL += U3_24 + ",";
            inSQL += U3_25 + ")";
            db.Write(inSQL, DBField);

            // Every U4 value is quoted text, and the login name again fills U1_1.
            inSQL = "insert into QuaroLin_U4_" + szBat + "(" + Field("U4") + ") values('";
            inSQL += U2_1 + "','";
            inSQL += U4_1 + "','";
            inSQL += U4_2 + "','";
            inSQL += U4_3 + "','";
            inSQL += U4_4 + "','";
            inSQL += U4_5 + "','";
            inSQL += U4_6 + "','";
            inSQL += U4_7 + "','";
            inSQL += U4_8 + "','";
            inSQL += U4_9 + "','";
            inSQL += U4_10 + "','";
            inSQL += U4_11 + "','";
            inSQL += U4_12 + "','";
            inSQL += U4_13 + "','";
            inSQL += U4_14 + "')";
            db.Write(inSQL, DBField);

            // After the inserts, config "55" receives the index row count, "56" the new login name
            // and "64" the time.
            Cfg.Write("55", db.Max("select count(*) as c from QuaroLin_U1", "QuaroLin_U1").ToString());
            Cfg.Write("56", LoginName);
            Cfg.Write("64", DateTime.Now.ToString());
            App App = new App();

        }
        #region 用户实名部分

        /// <summary>
        /// 测试当前标准列表编号
        /// </summary>
        /// <param name="U1_1"></param>
        /// <returns></returns>
        public string TableNo(string U1_1)
        {
            // Returns the U1_TB batch number for a key as text. The callers here (Flash, ReadDB,
            // Login) treat an empty result as no such user.
            DB db = new DB();
            string inSQL;
            inSQL = "select U1_TB from QuaroLin_U1 where U1_1='" + SqlStr(U1_1) + "'";
            return db.Read(inSQL, "QuaroLin_U1", "U1_TB");
        }
        #endregion
        /*
         * Cookies部分
         */
        #region Cookies部分
        private string CookiesTxt(string LoginName, string LoginPwd, string Hidden, string Guest)
        {
            // Joins name, Gs.MD5 of the given password, hidden flag and guest flag with commas,
            // then encodes the text with Gs.ToNum using config "5" (default 30). ReadCookies
            // decodes with the same entry, so both must see the same value. A comma inside any
            // part shifts the fields on read.
            Config Cfg = new Config();
            Str Gs = new Str();

            string s;
            s = LoginName + "," + Gs.MD5(LoginPwd) + "," + Hidden + "," + Guest;
            return Gs.ToNum(s, Cfg.Read("5", 30));
        }
        /// <summary>
        /// 写入 Cookies
        /// </summary>
        /// <param name="LoginName"></param>
        /// <param name="LoginPwd"></param>
        /// <param name="Hidden"></param>
        /// <param name="SaveTime"></param>
        /// <param name="Guest"></param>
        public void CookiesWrite(string LoginName, string LoginPwd, string Hidden, double SaveTime, string Guest)
        {
            // CookiesTxt hashes the password it receives again. LoginFromPost passes Gs.MD5(pwd),
            // so the cookie holds Gs.MD5(Gs.MD5(pwd)); Login later compares that with Gs.MD5 of
            // the cached U2_1, which is Gs.MD5(pwd).
            Web Sa = new Web();
            Sa.CookiesWrite("belrinia_4", CookiesTxt(LoginName, LoginPwd, Hidden, Guest), SaveTime);
        }

        /// <summary>
        /// Same cookie and contents as CookiesWrite, but the int SaveTime selects the int overload
        /// of Web.CookiesWrite.
        /// </summary>
        public void CookiesWriteMinute(string LoginName, string LoginPwd, string Hidden, int SaveTime, string Guest)
        {
            Web Sa = new Web();
            Sa.CookiesWrite("belrinia_4", CookiesTxt(LoginName, LoginPwd, Hidden, Guest), SaveTime);
        }

        /// <summary>
        /// Reads the cookie first and falls back to the session value that LoginFromPost writes
        /// when CookTime is 0. If both are empty, the ref arguments keep the caller's values.
        /// </summary>
        public void ReadCookies(ref string LoginName, ref string LoginPwd, ref string Hidden, ref string Guest)
        {
            Config Cfg = new Config();
            Str Gs = new Str();
            Web Sa = new Web();

            string[] arrS = new string[] { "", "", "", "" };
            string s;
            string s1;
            int iPara;
            iPara = Cfg.Read("5", 30);
            s = Sa.CookiesRead("belrinia_4");
            if (s == "") s = Sa.SessionRead("belrinia_4");

            if (s == "") return;
            s1 = Gs.ToNumUn(s, iPara);

            // arrS is padded to four "" entries, so a value with fewer parts leaves the missing
            // fields empty. The loop copies arrTmp.Length entries, so the decoded text must hold
            // at most four parts.
            string[] arrTmp = s1.Split(',');
            for (int ii = arrTmp.Length, i = 0; i < ii; i++)
            {
                arrS[i] = arrTmp[i];
            }

            LoginName = arrS[0].ToString();
            LoginPwd = arrS[1].ToString();
            Hidden = arrS[2].ToString();
            Guest = arrS[3].ToString();
        }

        #endregion

        #region Login() 用户检查

        /// <summary>
        /// Clears both stores that ReadCookies checks: the session entry, and the cookie,
        /// overwritten with "" and a time of 0.
        /// </summary>
        public void LoginOut()
        {
            Web Sa = new Web();
            Sa.SessionClear("belrinia_4");
            Sa.CookiesWriteMinute("belrinia_4", "", 0);
        }

        /// <summary>
        /// Loads a user into the cache only when "&lt;user&gt;_UpTime" is empty. Users already
        /// cached are not reread here, so their values change only through CacheUp, or through
        /// Flash after CacheDel.
        /// </summary>
        private void Read(string U1_1)
        {
            App App = new App();
            Config Cfg = new Config();

            StringBuilder temp_UserCache_AllID = new StringBuilder();
            StringBuilder temp_UpTime = new StringBuilder();

            temp_UpTime.Append(System.Web.HttpContext.Current.Application[U1_1 + "_UpTime"]);
            if (temp_UpTime.Length < 1)
            {
                //加入当前用户到列表
                temp_UpTime.Length = 0;
                // Puts the user at the front of "UserCache_AllID". When App.Reset on "Auto_0" with
                // 1800 returns true, the whole list is swept in the same pass.
                temp_UpTime.Append(U1_1).Append(",");
                temp_UpTime.Append(System.Web.HttpContext.Current.Application["UserCache_AllID"]);
                //除尘模式：定时清查一次在线名单
                //从中清查超过预定时间范围的用户清除。
                if (App.Reset("Auto_0", 1800))
                {
                    string[] s = temp_UpTime.ToString().Split(',');
                    DateTime t = DateTime.Now;
                    // Config "28" (default 120) is compared with TotalMinutes. Example with 120:
                    // an UpTime 140 minutes old fails the test, and its cache is dropped with
                    // CacheDel. An id whose UpTime is missing or unparseable lands in the empty
                    // catch and is left out of the rebuilt list without a CacheDel.
                    int iHour = Cfg.Read("28", 120);
                    int ii = s.Length;
                    temp_UpTime.Length = 0;
                    for (int i = 0; i < ii; i++)
                    {
                        string sS = s[i];
                        if (sS == "") continue;
                        //比较是否该清名单
                        temp_UserCache_AllID.Length = 0;
                        temp_UserCache_AllID.Append(System.Web.HttpContext.Current.Application[sS + "_UpTime"]);
                        try
                        {
                            DateTime dU = Convert.ToDateTime(temp_UserCache_AllID.ToString());
                            //前者18:50 - 后者18:05 = 45分钟。
                            //小于设定的分钟数，在线名单中，加入并保留。
                            if ((t - dU).TotalMinutes < iHour)
                            {
                                temp_UpTime.Append(sS).Append(",");
                            }
                            else
                            {
                                //否则，清相用户所有 Cache。
                                CacheDel(sS);
                            }
                        }
                        catch (Exception)
                        {

                        }
                    }
                }

                // The rebuilt or extended list is stored under the lock, and then Flash fills this
                // user's keys. Until Flash sets UpTime, a concurrent request can run the same
                // branch for the same user.
                System.Web.HttpContext.Current.Application.Lock();
                System.Web.HttpContext.Current.Application["UserCache_AllID"] = temp_UpTime.ToString().TrimEnd(',');
                System.Web.HttpContext.Current.Application.UnLock();
                //加入本用户 
               Flash(U1_1);
            }
        }
        /// <summary>
        /// 更新 U2、U3 的缓存。
        /// </summary>
        /// <param name="U1_1">用户编号</param>
        public void Flash(string U1_1)
        {
            StringBuilder s = new StringBuilder();
            DB db = new DB();
            string inSQL;
            string U1_TB;
            // Every slot is set to "" first, so a column that db.Read does not fill is cached as
            // "" and not null.
            int ii = TableFieldMax + 1;
            string[] arrTemp = new string[ii];
            for (int i = 0; i < ii; i++) arrTemp[i] = "";
            // An unknown user returns here without setting UpTime, so each later ReadCache for
            // that key retries the load.
            U1_TB = TableNo(U1_1);
            if (U1_TB == "") return; //本用户缓存置为空置，责返回NULL不产生缓存
            //从数据表更新到用户 Cache(1)
            System.Web.HttpContext.Current.Application[U1_1 + "_UpTime"] = DateTime.Now;
            System.Web.HttpContext.Current.Application[U1_1 + "_U1_TB"] = U1_TB;

            inSQL = "select * from QuaroLin_U2_" + U1_TB + " where U1_1='" + SqlStr(U1_1) + "'";
            // db.Read maps the row into arrTemp by the Field("U2") order. Slot i then holds column
            // U2_i and is stored under "<user>_U2_<i>".
            db.Read(inSQL, "QuaroLin_U2", Field("U2"), ref arrTemp);
            System.Web.HttpContext.Current.Application.Lock();
            for (int i = 1; i <= U2_Max; i++)
                System.Web.HttpContext.Current.Application[U1_1 + "_U2_" + i] = arrTemp[i];
            System.Web.HttpContext.Current.Application.UnLock();
            //从数据表更新到用户 Cache(2)
            inSQL = "select * from QuaroLin_U3_" + U1_TB + " where U1_1='" + SqlStr(U1_1) + "'";
            // arrTemp is reused for U3 after the U2 values have been copied out; its 25 data slots
            // are copied to "<user>_U3_<i>".
            db.Read(inSQL, "QuaroLin_U3", Field("U3"), ref arrTemp);//更新本用户的 Cache
            System.Web.HttpContext.Current.Application.Lock();
            for (int i = 1; i <= U3_Max; i++)
                System.Web.HttpContext.Current.Application[U1_1 + "_U3_" + i] = arrTemp[i];
            System.Web.HttpContext.Current.Application.UnLock();
        }


        /// <summary>
        /// 独立读取数据库
        /// </summary>
        /// <param name="U1_1"></param>
        /// <param name="U"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public string ReadDB(string U1_1, string U, string TableName)
        {
            // Reads one column straight from "<TableName>_<batch>" without using the cache; Read
            // uses it for U4. An unknown user returns "".
            string U1_TB = TableNo(U1_1);
            if (U1_TB == "") return "";
            string inSQL;
            DB db = new DB();
            inSQL = "select " + U
                + " from " + TableName + "_" + U1_TB
                + " where U1_1='" + SqlStr(U1_1) + "'";
            return db.Read(inSQL, TableName, U);
        }
        /// <summary>
        /// Read根据参数返回 Cache 或后者数值
        /// </summary>
        /// <param name="U1_1"></param>
        /// <param name="U"></param>
        /// <returns></returns>
        public string ReadCache(string U1_1, string U)
        {
            //增加进行缓存常驻判定。
            Read(U1_1);
            // The call to Read loads the cache on first use. Appending a missing Application entry
            // adds nothing, so an absent key comes back as "". U is the column name, so "U2_1"
            // reads "<user>_U2_1".
            StringBuilder temp_Query = new StringBuilder();
            temp_Query.Append(System.Web.HttpContext.Current.Application[U1_1 + "_" + U]);
            return temp_Query.ToString();
        }

        public string Read(string U1_1, string U, string TableName)
        {
            // Names are compared in lower case. U1, U2 and U3 are served from the cache, where the
            // only U1 column present is U1_TB, and U4 goes to the database. Any other table
            // returns "".
            TableName = TableName.ToLower();
            StringBuilder s = new StringBuilder();
            if (TableName == "quarolin_u1" || TableName == "quarolin_u2" || TableName == "quarolin_u3")
                return ReadCache(U1_1, U);
            if (TableName == "quarolin_u4")
                return ReadDB(U1_1, U, TableName);

            return "";
        }

        public void Update(string U1_1, string U, string Value, string TableName)
        {
            // An empty key is ignored. The batch comes from the cache, so this also loads the user
            // if needed. The database row is written before CacheUp, and only U1, U2 and U3 are
            // patched in the cache; U4 is always read fresh.
            if (U1_1 == "") return;
            DB db = new DB();
            string inSQL;
            inSQL = "update " + TableName + "_" + ReadCache(U1_1, "U1_TB") + " set " + U + "='" + SqlStr(Value) + "' where U1_1='" + SqlStr(U1_1) + "'";
            db.Write(inSQL, TableName);
            TableName = TableName.ToLower();
            if (TableName == "quarolin_u1" || TableName == "quarolin_u2" || TableName == "quarolin_u3")
                CacheUp(U1_1, U, Value);
        }

        /// <summary>
        /// Numeric overload: Value is written without quotes through double.ToString, and its
        /// string form goes to the cache.
        /// </summary>
        public void Update(string U1_1, string U, double Value, string TableName)
        {
            if (U1_1 == "") return;
            DB db = new DB();
            string inSQL;
            inSQL = "update " + TableName + "_" + ReadCache(U1_1, "U1_TB") + " set " + U + "=" + Value + " where U1_1='" + SqlStr(U1_1) + "'";
            db.Write(inSQL, TableName);
            TableName = TableName.ToLower();
            if (TableName == "quarolin_u1" || TableName == "quarolin_u2" || TableName == "quarolin_u3")
                CacheUp(U1_1, U, Value.ToString());
        }
        /// <summary>
        /// 升级指定用户缓存中的障定栏位及值。
        /// </summary>
        /// <param name="U1_1"></param>
        /// <param name="U"></param>
        /// <param name="Value"></param>
        public void CacheUp(string U1_1, string U, string Value)
        {
            // Setting UpTime along with the value keeps the user from being swept as idle. The key
            // is written even if the user was never loaded.
            System.Web.HttpContext.Current.Application.Lock();
            System.Web.HttpContext.Current.Application[U1_1 + "_UpTime"] = DateTime.Now;
            System.Web.HttpContext.Current.Application[U1_1 + "_" + U] = Value;
            System.Web.HttpContext.Current.Application.UnLock();
        }
        /// <summary>
        /// 清空指定用户的缓存。
        /// </summary>
        /// <param name="U1_1"></param>
        public void CacheDel(string U1_1)
        {
            // Nulls UpTime, U1_TB and the 13 U2 and 25 U3 keys under one lock. The id stays in
            // "UserCache_AllID" until the next sweep; the empty UpTime makes the next ReadCache
            // reload from the database.
            System.Web.HttpContext.Current.Application.Lock();
            System.Web.HttpContext.Current.Application[U1_1 + "_UpTime"] = null;
            System.Web.HttpContext.Current.Application[U1_1 + "_U1_TB"] = null;
            for (int i = 1; i <= U2_Max; i++)
                System.Web.HttpContext.Current.Application[U1_1 + "_U2_" + i] = null;
            for (int i = 1; i <= U3_Max; i++)
                System.Web.HttpContext.Current.Application[U1_1 + "_U3_" + i] = null;
            System.Web.HttpContext.Current.Application.UnLock();
        }
        /// <summary>
        /// 用户登录验证。
        /// </summary>
        /// <param name="LoginName"></param>
        /// <param name="LoginPwd"></param>
        /// <returns></returns>
        public string CheckPassword(string LoginName, string LoginPwd, string LoginPwd1)
        {

            // s is the stored U2_1 value, which Add sets to Gs.MD5 of the password. LoginFromPost
            // passes Gs.MD5(pwd) as LoginPwd1, so a plain equality test is the normal success
            // path; LoginPwd is not used in the comparison.
            Config Cfg = new Config();
            Str Gs = new Str();

            string U1_1 = LoginName;
            string s = ReadCache(U1_1, "U2_1");

            if (LoginPwd1 == s) return "Y";
            // When config "12" is "Y", a stored value equal to Gs.ConverToMD16(LoginPwd1) is also
            // accepted. It is then overwritten with LoginPwd1 through Update, so the next login
            // matches on the first test.
            if (Cfg.Read("12") == "Y")
            {
                if (s == Gs.ConverToMD16(LoginPwd1))
                {
                    //开放式购物需要升级用户的Cache
                    string DBT = "QuaroLin_U2";
                    Update(U1_1, "U2_1", LoginPwd1, DBT);
                    return "Y";
                }
            }
            return "N";
        }

        /// <summary>
        /// 检查用户并赋予权限
        /// </summary>
        /// <param name="LoginName"></param>
        /// <param name="LoginPwd"></param>
        /// <param name="Hidden"></param>
        /// <param name="CookTime"></param>
        /// <returns></returns>
        public string LoginFromPost(string LoginName, string LoginPwd, string Hidden, double CookTime)
        {
            // Result codes: "100" means logged in, "0" means a correct password while config "8"
            // is "0", and "1" or "2" mean failure, chosen against config "14" (default 8).
            Config Cfg = new Config();
            Str Gs = new Str();
            Web Sa = new Web();

            string Query; string Ruler;
            string Hack_IP = ""; int iMax; int Tmp = 0;
            Ruler = Gs.MD5(LoginPwd); Query = CheckPassword(LoginName, LoginPwd, Ruler);
            if (Query == "Y")
            {
                if (Cfg.Read("8") == "0") return "0"; //系统关闭用户登陆要额外判断

                // A CookTime of 0 means session only. The session text repeats the CookiesTxt
                // format, with Gs.MD5(Ruler) as the password and an empty guest part, and any
                // cookie is cleared so ReadCookies falls back to the session.
                if (CookTime.ToString() == "0")
                {
                    int x; string s, s1;
                    //以下为 Session
                    x = Cfg.Read("5", 30);
                    s = LoginName + "," + Gs.MD5(Ruler) + "," + Hidden + "," + Hack_IP;
                    s1 = Gs.ToNum(s, x);
                    Sa.SessionWrite("belrinia_4", s1);
                    //以下为清除Cookies
                    Sa.CookiesWriteMinute("belrinia_4", "", 0);
                }
                else
                {
                    //以下为 Cookies
                    CookiesWrite(LoginName, Ruler, Hidden, CookTime, Hack_IP);

                }
                return "100";
            }
            else
            {
                iMax = Cfg.Read("14", 8);
                if (Tmp > iMax)
                {
                    return "2";
                }
                else
                {
                    return "1";
                }
            }
        }

        #endregion
        /// <summary>
        /// 保持用户登陆状态。
        /// </summary>
        public void Login(mbType mb_Type, ref string LoginName, ref string Hidden, ref string Guest)
        {
            //Login(out) 执行流程
            //Cookies --> 登录 --> 在线名单 --> 产生新采样 --> ReadCache(join 20090222.2150)
            Web Sa = new Web();
            // Runs on each request that calls it: IP and user blocks, the timed online sweep,
            // cookie decoding, then either guest tracking or the member check. LoginName, Hidden
            // and Guest come back through ref.
            Str Gs = new Str();
            Config Cfg = new Config();

            string Hack_IP;
            // Config "89" is the blocked IP list checked by Gs.InIP. IsHack checks the QuaroLin_S3
            // blocks. Each match writes a script alert and calls WriteEnd.
            Hack_IP = Sa.IP();
            //以下是封锁ip，并判断自动防卫。过滤掉无关人员和程序
            if (Gs.InIP(Hack_IP, Cfg.Read("89")))
            { Sa.Write("<script>alert('你所在的IP地址被本站封锁！')</script>"); Sa.WriteEnd(); }
            if (IsHack(LoginName, Hack_IP))
            {
                Sa.Write("<script>alert('你的行为触发了本站自动防卫功能，你被封锁了！')</script>"); Sa.WriteEnd();
            }

            // May prune the online lists through Flash_Online, before this visitor is looked up in
            // them.
            AutoDo();


            string LoginPwd = ""; //从CookiesRead()中带出来，用于赋予约定条件。
            // LoginPwd receives the doubly hashed password from the cookie or session. A request
            // carrying neither has Guest "", so it takes the member branch below.
            ReadCookies(ref LoginName, ref LoginPwd, ref Hidden, ref Guest);

            #region 写下线文
            //定义内部变量
            string temp_U3_20 = DateTime.Now.ToString();

            //非实名通行区
            if (Guest == "Y")
            {
                // A guest without a name is keyed by IP, added to "OL_Y" and given a 365 cookie so
                // later requests keep that identity.
                if (LoginName == "")
                {
                    LoginName = Hack_IP; //游客
                    Add_Online(LoginName, temp_U3_20, Guest, mb_Type, Hidden);
                    CookiesWrite(LoginName, LoginPwd, Hidden, 365, Guest);
                    return;
                }
                else
                {
                    // A named guest who is no longer listed, for example after Flash_Online pruned
                    // the entry, is added again.
                    if (!Online(LoginName, Guest)) //在线为否
                    {
                        Add_Online(LoginName, temp_U3_20, Guest, mb_Type, Hidden);
                        return;
                    }
                }
            }
            else
            {
                // Config "90" lists names that are stopped with WriteEnd.
                if (Gs.IsIn(LoginName, Cfg.Read("90"))) { Sa.WriteEnd(); }
                //Cookies 或 Session 中的密码须与会员的密码一致
                if (IsOnline(LoginName) == true && LoginPwd == Gs.MD5(ReadCache(LoginName, "U2_1")))
                {
                    // Reached when the member is in "OL_" and Gs.MD5 of the cached U2_1 equals the
                    // cookie password. The minutes since the cached U3_20 control how often the
                    // database is written.
                    string UBT; int minutes; DateTime dStart, dPerson;
                    UBT = "QuaroLin_U3"; dStart = DateTime.Now;
                    minutes = 0; dPerson = Convert.ToDateTime(ReadCache(LoginName, "U3_20"));
                    minutes = (int)(dStart - dPerson).TotalMinutes;
                    // Example: U3_20 set 3 minutes ago, so U3_16 and U3_20 are updated and U3_12
                    // grows by 3. At 10 minutes both are updated but U3_12 stays the same. Under 1
                    // minute nothing is written.
                    if (minutes < 1) return;
                    Update(LoginName, "U3_16", Hack_IP, UBT);
                    Update(LoginName, "U3_20", temp_U3_20, UBT);
                    if (minutes < 5)
                    {
                        Update(LoginName, "U3_12", (Convert.ToInt32(ReadCache(LoginName, "U3_12")) + minutes), UBT);
                    }
                }
                else
                {
                    // Not online, or the password does not match. If there is no batch or the
                    // password differs, the request is logged out and becomes a guest keyed by IP;
                    // otherwise the member is added to "OL_" again.
                    string U1_TB = TableNo(LoginName);
                    if (U1_TB == "" || LoginPwd != Gs.MD5(ReadCache(LoginName, "U2_1")))
                    {//当Cookies或Session不属于
                        Guest = "Y";
                        LoginOut();
                        LoginName = Hack_IP;
                    }
                    Add_Online(LoginName, temp_U3_20, Guest, mb_Type, Hidden);
                    // For a member, the cached U2_1 is passed, and CookiesTxt hashes it, so the
                    // new cookie again holds Gs.MD5 of the stored value. A guest keeps the
                    // password part it arrived with.
                    CookiesWrite(LoginName, Guest == "Y" ? LoginPwd : ReadCache(LoginName, "U2_1"), Hidden, 365, Guest);
                }
            }
            #endregion
            //写下线文
        }

        /// <summary>
        /// Returns the "belrinia_1" cookie, or "GB2312" when it is empty; LoginName is not used.
        /// </summary>
        public string Language(string LoginName)
        {
            Web Sa = new Web();
            string s = Sa.CookiesRead("belrinia_1");
            if (s == "") s = "GB2312";
            return s;
        }

        /// <summary>
        /// Returns the "belrinia_2" cookie, or "1" when it is empty; the arguments are not used.
        /// </summary>
        public string Css(string LoginName, string Code1_1, string Code1_2)
        {
            Web Sa = new Web();
            string s = Sa.CookiesRead("belrinia_2");
            if (s == "") s = "1"; //纯色风格
            return s;
        }

        #region 自动化处理模块
        /// <summary>
        /// Flash_Online runs only when App.Reset on "Auto_4" with 60 returns true, so most requests
        /// skip the pruning.
        /// </summary>
        private void AutoDo()
        {
            App sa = new App();
            //设置精度阶段,定时执行一次,检查列表。
            if (sa.Reset("Auto_4", 60))
            {
                Flash_Online();
            }
        }

        /// <summary>
        /// U2_7 picks the display. For "1" it is an img of U2_4, which is how Add's defaults ("1"
        /// and face/10000.gif) are shown. For "2" it is an img of U2_5. For "3" it is Show.Me with
        /// the batch number as Path, U2_6 as Name and U3_2 as Time. Any other value gives "".
        /// </summary>
        public string Face(string U1_1)
        {
            if (U1_1 == "") return "";
            string s0, s1, s2;
            string s = "";
            s0 = ReadCache(U1_1, "U2_4");
            s1 = ReadCache(U1_1, "U2_5");
            s2 = ReadCache(U1_1, "U2_7");
            string Time = ReadCache(U1_1, "U3_2");
            string Name = ReadCache(U1_1, "U2_6");
            string Path = TableNo(U1_1);
            switch (s2)
            {
                case "1":
                    s = "<img src=" + s0 + " border=0>"; break;
                case "2":
                    s = "<img src=" + s1 + " border=0>"; break;
                case "3":
                    Show show = new Show();
                    s = show.Me(U1_1, Path, Name, Time).ToString();
                    break;
            }
            return s;
        }
        #endregion
        #region 与在线相关的函数
        /// <summary>
        /// Entry keys are "OL_&lt;Guest&gt;_&lt;name&gt;", so members use "OL__&lt;name&gt;" and
        /// guests "OL_Y_&lt;name&gt;", while the lists themselves are "OL_" and "OL_Y". A name
        /// already in the list returns early, so repeat calls do not reset BeginTime or U3_20.
        /// </summary>
        private void Add_Online(string LoginName, string U3_20, string Guest, mbType mb_Type, string Hidden)
        {
            if (LoginName == "") return;

            Web Sa = new Web();
            Str Gs = new Str();

            string DB;
            DB = "OL_" + Guest + "_" + LoginName;
            //修补由于应用初始化不同造成的缓存出错
            string AllID; StringBuilder temp = new StringBuilder();
            temp.Append(System.Web.HttpContext.Current.Application["OL_" + Guest]);
            AllID = temp.ToString(); temp.Length = 0;
            if (Gs.IsIn(LoginName, AllID)) return;
            if (System.Web.HttpContext.Current.Application[DB + "_U1_1"] == null)
            {
                // The list is rebuilt with the new name in front. TrimEnd removes the trailing
                // comma left when the list was empty.
                temp.Append(LoginName).Append(",").Append(System.Web.HttpContext.Current.Application["OL_" + Guest]);
            }
            if (System.Web.HttpContext.Current.Application[DB + "_U1_1"] == null)
            {
                System.Web.HttpContext.Current.Application.Lock();
                System.Web.HttpContext.Current.Application["OL_" + Guest] = temp.ToString().TrimEnd(',');
                System.Web.HttpContext.Current.Application[DB + "_BeginTime"] = DateTime.Now;
                System.Web.HttpContext.Current.Application[DB + "_U3_20"] = U3_20;
                System.Web.HttpContext.Current.Application[DB + "_IP"] = Sa.IP();
                System.Web.HttpContext.Current.Application[DB + "_From"] = System.Web.HttpContext.Current.Request.UrlReferrer;
                System.Web.HttpContext.Current.Application[DB + "_ToUrl"] = System.Web.HttpContext.Current.Request.Url;
                // mb_Type is stored as an Int16. BeginTime is the key that Online and IsOnline
                // test, and U3_20 is the time Flash_Online ages against.
                System.Web.HttpContext.Current.Application[DB + "_Code1_1"] = Convert.ToInt16(mb_Type);
                System.Web.HttpContext.Current.Application[DB + "_NB1_ID"] = "";
                System.Web.HttpContext.Current.Application[DB + "_WhereUrl"] = "";
                System.Web.HttpContext.Current.Application[DB + "_Hidden"] = Hidden;
                System.Web.HttpContext.Current.Application.UnLock();
            }
        }

        //在线读取
        public string Online_Read(string LoginName, string Guest, string Value)
        {
            // Returns one online field, or "" when absent. Guest must be "" for members or "Y" for
            // guests to match the stored keys.
            string DBC;
            DBC = "OL_" + Guest + "_" + LoginName;
            StringBuilder s = new StringBuilder();
            s.Append(System.Web.HttpContext.Current.Application[DBC + "_" + Value]);
            return s.ToString();
        }

        /// <summary>
        /// 删除指定用户
        /// </summary>
        /// <param name="U1_1"></param>
        public void Del(string U1_1)
        {
            // The index row is deleted before its batch is known to be valid. If no batch was
            // found, only that row is removed. Otherwise the user's rows go from U6, Show (as
            // either party), and the batch's Show5, M1, U1, U2, U3 and U4 tables, and then from
            // the member online list.
            DB db = new DB(); string inSQL; string DBT; string U1_TB;
            string sU1_1 = SqlStr(U1_1);
            DBT = "QuaroLin_U1"; inSQL = "select U1_TB from " + DBT + " where U1_1='" + sU1_1 + "'";
            U1_TB = db.Read(inSQL, DBT, "U1_TB");
            inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            if (U1_TB == "") return;
            DBT = "QuaroLin_U6"; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_Show"; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "' or U1_1_2='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_Show5_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_M1_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "' or U1_1_2='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_U1_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_U2_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_U3_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            DBT = "QuaroLin_U4_" + U1_TB; inSQL = "delete from " + DBT + " where U1_1='" + sU1_1 + "'"; db.Write(inSQL, DBT);
            Del_Online(U1_1);
        }

        public void Del_Online(string LoginName)
        {
            if (LoginName == "") return;

            StringBuilder temp_Query = new StringBuilder();
            string DB, DBC, AllOL, Guest;

            // Guest is "" when DB and DBC are built, so this works on the member list "OL_" and
            // "OL__<name>". The variable is then reused as the loop item.
            Guest = "";
            DB = "OL_" + Guest; DBC = "OL_" + Guest + "_" + LoginName;
            AllOL = Online_User(Guest);
            // The list is rebuilt without LoginName or empty entries and written back without
            // taking the lock.
            string[] arrOL = AllOL.Split(',');
            for (int ii = arrOL.Length, i = 0; i < ii; i++)
            {
                Guest = arrOL[i].ToString();
                if (Guest == "" || Guest == LoginName) continue;
                temp_Query.Append(Guest).Append(",");
            }
            System.Web.HttpContext.Current.Application[DB] = temp_Query.ToString().TrimEnd(',');
            Clear_Online(DBC);
        }
        /// <summary>
        /// 清空指定名单
        /// </summary>
        /// <param name="DB"></param>
        private void Clear_Online(string DB)
        {
            // Nulls the nine fields of one entry under the lock. The name list is not touched, so
            // callers update "OL_" or "OL_Y" themselves.
            System.Web.HttpContext.Current.Application.Lock();
            System.Web.HttpContext.Current.Application[DB + "_BeginTime"] = null;
            System.Web.HttpContext.Current.Application[DB + "_U3_20"] = null;
            System.Web.HttpContext.Current.Application[DB + "_IP"] = null;
            System.Web.HttpContext.Current.Application[DB + "_From"] = null;
            System.Web.HttpContext.Current.Application[DB + "_ToUrl"] = null;
            System.Web.HttpContext.Current.Application[DB + "_Code1_1"] = null;
            System.Web.HttpContext.Current.Application[DB + "_NB1_ID"] = null;
            System.Web.HttpContext.Current.Application[DB + "_WhereUrl"] = null;
            System.Web.HttpContext.Current.Application[DB + "_Hidden"] = null;
            System.Web.HttpContext.Current.Application.UnLock();
        }

        /// <summary>
        /// 自动清除超过时限的名单
        /// </summary>
        private void Flash_Online()
        {
            //不能采用 Lock()方法，否则下列for的第一次循环中，将被锁。从而出错。
            string AllOL = Online_User("") + "," + Online_User("Y");

            // Counts the non-empty names across both lists. Example: members "a,b" and no guests
            // give "a,b,", which splits into three parts, one of them empty, so Tmp is 2.
            string[] arrOL = AllOL.Split(',');
            string x;
            int xx = arrOL.Length;
            int iMax, Tmp;
            iMax = 0; Tmp = 0;
            //最大在线记录统计
            for (int i = 0; i < xx; i++)
            {
                x = arrOL[i].ToString();
                if (x == "") continue;
                Tmp++;
            }
            // Config "60" keeps the highest count seen and "61" the time it was reached. A stored
            // value that does not convert leaves iMax at 0, so any non-zero count is recorded.
            Config Cfg = new Config();
            try { iMax = Convert.ToInt32(Cfg.Read("60", 0)); }
            catch (Exception)
            { }
            if (Tmp > iMax)
            {
                Cfg.Write("60", Tmp.ToString());
                Cfg.Write("61", DateTime.Now.ToString());
            }

            Flash_Online("");
            Flash_Online("Y");
        }

        private void Flash_Online(string Guest)
        {
            // Config "13" (default 120) is the idle limit in minutes, measured from the entry's
            // online U3_20, which Add_Online sets.
            Config Cfg = new Config();
            App App = new App();

            StringBuilder temp_OnLine = new StringBuilder();
            string sS;
            DateTime dStart = DateTime.Now;
            DateTime dOL;
            int TimeSum = 0;
            int UpTime = Cfg.Read("13", 120);
            string[] arrLN = Online_User(Guest).Split(',');
            int ii = arrLN.Length;
            for (int i = 0; i < ii; i++)
            {
                sS = arrLN[i].ToString();
                if (sS == "") continue;
                try
                {
                    // A missing or unparseable U3_20 is counted as UpTime + 1 minutes, so the
                    // entry is dropped. Example with 120: 130 minutes is cleared and 30 is kept.
                    dOL = Convert.ToDateTime(Online_Read(sS, Guest, "U3_20"));
                    TimeSum = (int)(dStart - dOL).TotalMinutes;
                }
                catch (Exception)
                { TimeSum = UpTime + 1; }
                if (TimeSum > UpTime)
                {
                    Clear_Online("OL_" + Guest + "_" + sS);
                }
                else
                {
                    temp_OnLine.Append(sS).Append(",");
                }
            }
            // The surviving names are written back through App.Write, which replaces the list as a
            // whole.
            App.Write("OL_" + Guest, temp_OnLine.ToString().TrimEnd(','));
        }

        /// <summary>
        /// "" reads the member list "OL_" and "Y" reads the guest list "OL_Y"; an absent list gives
        /// "".
        /// </summary>
        public string Online_User(string Guest)
        {
            string DB;
            DB = "OL_" + Guest;
            StringBuilder s = new StringBuilder();
            s.Append(System.Web.HttpContext.Current.Application[DB]);
            return s.ToString();
        }

        /// <summary>
        /// Tests for a BeginTime on the entry, not for the name in the list, so the two can
        /// disagree while Del_Online or Flash_Online are running.
        /// </summary>
        public bool Online(string LoginName, string Guest)
        {
            string DB;
            DB = "OL_" + Guest + "_" + LoginName;
            StringBuilder s = new StringBuilder();
            s.Append(System.Web.HttpContext.Current.Application[DB + "_BeginTime"]);
            if (s.ToString() == "") return false;
            return true;

        }

        /// <summary>
        /// Same test as Online, fixed to the member prefix "OL__".
        /// </summary>
        public bool IsOnline(string LoginName)
        {
            string DB;
            DB = "OL__" + LoginName;
            StringBuilder s = new StringBuilder();
            s.Append(System.Web.HttpContext.Current.Application[DB + "_BeginTime"]);
            if (s.ToString() == "") return false;
            return true;

        }

        //解读：
        //游客：当为游客时，关键词Guest为 Y。

        public void Online_Up(string U1_1, string U, string Value, string Guest)
        {
            // Writes one field under the lock without checking that the entry exists, so it can
            // create fields for a visitor not in any list.
            if (U1_1 == "") return;
            string DB;
            DB = "OL_" + Guest + "_" + U1_1;
            System.Web.HttpContext.Current.Application.Lock();
            System.Web.HttpContext.Current.Application[DB + "_" + U] = Value;
            System.Web.HttpContext.Current.Application.UnLock();
        }
        #endregion
        #region 等级部分
        /*
         * 等级部分
         */
        public string LevelName(int lev, string NewSet)
        {
            // Config "19" is a comma-separated list of level names, and a non-empty NewSet
            // replaces it. An index past the end is held at the last name: for "a,b,c" and lev 5,
            // the result is "c". lev must be 0 or more.
            Config Cfg = new Config();
            string s = Cfg.Read("19");
            if (NewSet != "") s = NewSet;
            string[] arrLev = s.Split(',');
            int ii = arrLev.Length;
            if (lev >= ii) lev = ii - 1; //职务越级防范
            s = arrLev[lev].ToString();
            return s;
        }
        #endregion
        #region 与自动防卫相关的函数

        public void Hack_Add(string U1_1, string IP, string S2_2)
        {
            // Logs an event in QuaroLin_S2 with the lowercased user, IP, kind S2_2 and the current
            // time.
            Config Cfg = new Config(); Web Sa = new Web();
            DB db = new DB();

            string inSQL, inDBField, T1;
            int iMax, iPara;
            T1 = DateTime.Now.ToString();

            U1_1 = U1_1.ToLower();
            inDBField = "QuaroLin_S2";
            inSQL = "insert into " + inDBField
                + "(U1_1,S2_1,S2_2,S2_3) values('";
            inSQL += SqlStr(U1_1) + "','";
            inSQL += SqlStr(IP) + "','";
            inSQL += SqlStr(S2_2) + "','";
            inSQL += T1 + "')";
            db.Write(inSQL, inDBField);

            //以下执行自动防卫动作
            switch (S2_2)
            {
                // For kind "1", rows older than 30 days are purged first, then kind-1 rows from
                // the last 30 minutes that match the user or the IP are counted. The count
                // includes the row just written.
                case "1":
                    //最后30分钟内的日志总记录数达到一定数量，要进行防卫处理。
                    inDBField = "QuaroLin_S2";
                    inSQL = "delete from " + inDBField + " where DateDiff(\"d\",S2_3,'" + DateTime.Now + "')>30";
                    db.Write(inSQL, inDBField);
                    inSQL = "select count(*) as c from " + inDBField
                        + " where ( U1_1='" + SqlStr(U1_1) + "' or S2_1='" + SqlStr(IP) + "' ) and S2_2='1'"
                        + " and DateDiff(\"n\",S2_3,'" + DateTime.Now + "')<30";
                    iMax = db.Max(inSQL, inDBField);
                    // Example with config "14" at 8: a ninth matching row makes the count 9, which
                    // exceeds 8, so a "belrinia_5" cookie is set and a QuaroLin_S3 row is added
                    // with S3_1 as the IP, S3_2 as '1' and S3_3 thirty minutes ahead.
                    iPara = Cfg.Read("14", 8);
                    if (iMax > iPara)
                    {
                        Sa.CookiesWriteMinute("belrinia_5", "Y", 30);
                        inDBField = "QuaroLin_S3";
                        inSQL = "insert into " + inDBField
                            + "(U1_1,S3_1,S3_2,S3_3) values('";
                        inSQL += SqlStr(U1_1) + "','";
                        inSQL += SqlStr(IP) + "','1','"; //自动防卫手动
                        inSQL += DateTime.Now.AddMinutes(30) + "')";
                        db.Write(inSQL, inDBField);
                    }
                    break;
            }

            // Nulling HackID makes the next Hack_Read reload the block list, so a new block
            // applies at once.
            System.Web.HttpContext.Current.Application.Lock();
            System.Web.HttpContext.Current.Application["HackID"] = null;
            System.Web.HttpContext.Current.Application.UnLock();
        }

        /// <summary>
        /// HackID is nulled when App.Reset on "HackTime" with 60 returns true; while it is non-null
        /// the cached list stays in use.
        /// </summary>
        public void Hack_Read()
        {
            App App = new App();
            if (App.Reset("HackTime", 60))
            {
                System.Web.HttpContext.Current.Application.Lock();
                System.Web.HttpContext.Current.Application["HackID"] = null;
                System.Web.HttpContext.Current.Application.UnLock();
            }
            //缓存生成期
            if (System.Web.HttpContext.Current.Application["HackID"] != null) return;
            //下面的SQL语句只得NULL返回值，这点与 ACCESS 表现的不同。SQL语法格式应无区别。
            // 清除无效的封锁IP
            DB db = new DB();
            string inDBField, DBConn, inSQL;

            // Blocks whose S3_3 end time has passed are deleted before the reload. The DateDiff
            // syntax serves the Access and SQL Server providers selected below.
            inDBField = "QuaroLin_S3";
            inSQL = "delete from " + inDBField + " where DateDiff(\"n\",S3_3,'" + DateTime.Now + "')>0";
            db.Write(inSQL, inDBField);


            DBConn = ""; dbType DBT_Road = dbType.Stop;
            Road Road = new Road();
            Road.Read(inDBField, ref DBT_Road, ref DBConn);
            //生成或更新 Cache
            inSQL = "select * from QuaroLin_S3";
            // Road.Read reports the provider for QuaroLin_S3. Only Access and MSSQL reload the
            // cache; any other type leaves HackID null, so each call tries again.
            switch (DBT_Road)
            {
                case dbType.Access:
                    Hack_Read_MDB(inSQL, DBConn);
                    break;
                case dbType.MSSQL:
                    Hack_Read_SQL(inSQL, DBConn);
                    break;
            }
        }

        /// <summary>
        /// Each row's fields are cached under its S3_ID, and the ids go into HackID. The finally
        /// block disposes the connection even when the read throws, in which case HackID is not
        /// written.
        /// </summary>
        private void Hack_Read_SQL(string strSQL, string dbConn)
        {
            // 定义链接，指令变量数组
            StringBuilder Ao = new StringBuilder();
            string s;
            SqlConnection myConnection = new SqlConnection(dbConn);
            SqlCommand icmd;
            SqlDataReader idr;
            try
            {
                icmd = new SqlCommand(strSQL);
                icmd.Connection = myConnection;
                icmd.Connection.Open();
                idr = icmd.ExecuteReader();

                while (idr.Read())
                {
                    s = idr["S3_ID"].ToString();
                    Hack_WriteCache(idr["U1_1"].ToString(),
                        idr["S3_ID"].ToString(), idr["S3_1"].ToString(), idr["S3_2"].ToString());
                    Ao.Append(s).Append(",");
                }
                icmd.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                if (myConnection != null) { myConnection.Dispose(); }
            }
            App i = new App();
            i.Write("HackID", Ao.ToString().TrimEnd(','));
        }

        /// <summary>
        /// OleDb form of Hack_Read_SQL, used for Access, with the same caching steps.
        /// </summary>
        private void Hack_Read_MDB(string strSQL, string dbConn)
        {
            // 定义链接，指令变量数组
            StringBuilder Ao = new StringBuilder();
            string s;
            OleDbConnection myConnection = new OleDbConnection(dbConn);
            OleDbCommand icmd;
            OleDbDataReader idr;
            try
            {
                icmd = new OleDbCommand(strSQL);
                icmd.Connection = myConnection;
                icmd.Connection.Open();
                idr = icmd.ExecuteReader();
                while (idr.Read())
                {
                    s = idr["S3_ID"].ToString();
                    Hack_WriteCache(idr["U1_1"].ToString(),
                        idr["S3_ID"].ToString(), idr["S3_1"].ToString(), idr["S3_2"].ToString());
                    Ao.Append(s).Append(",");
                }
                icmd.Connection.Close();
                myConnection.Close();
            }
            finally
            {
                if (myConnection != null) { myConnection.Dispose(); }
            }
            App i = new App();
            i.Write("HackID", Ao.ToString().TrimEnd(','));
        }

        /// <summary>
        /// Stores a block row as three Application entries keyed by "&lt;S3_ID&gt;_U1_1", "_S3_1"
        /// and "_S3_2".
        /// </summary>
        private void Hack_WriteCache(string U1_1, string S3_ID, string S3_1, string S3_2)
        {
            App App = new App();
            App.Write(S3_ID + "_U1_1", U1_1);
            App.Write(S3_ID + "_S3_1", S3_1);
            App.Write(S3_ID + "_S3_2", S3_2);
        }

        /// <summary>
        /// Reads back the three entries written by Hack_WriteCache, in the same order.
        /// </summary>
        private void Hack_Read(string S3_ID, ref string U1_1, ref string S3_1, ref string S3_2)
        {
            App App = new App();
            U1_1 = App.Read(S3_ID + "_U1_1");
            S3_1 = App.Read(S3_ID + "_S3_1");
            S3_2 = App.Read(S3_ID + "_S3_2");
        }

        public bool IsHack(string U1_1, string IP)
        {
            // Refreshes the block cache if needed; an empty HackID means no active blocks.
            Hack_Read();

            App App = new App();
            string AllID = App.Read("HackID");

            if (AllID == "") return false;

            string UU1_1 = "", ss, S3_ID = "", S3_1 = "";
            string[] arrHackID = AllID.Split(',');
            int ii = arrHackID.Length;
            for (int i = 0; i < ii; i++)
            {
                ss = arrHackID[i].ToString();
                if (ss == "") continue;
                // The ref arguments are shifted: the local S3_ID receives column S3_1 (the IP),
                // and the local S3_1 receives S3_2 (the kind). The switch therefore tests the
                // kind, and only kind "1" blocks match on user or IP.
                Hack_Read(ss, ref UU1_1, ref S3_ID, ref S3_1);
                switch (S3_1)
                {
                    case "1":
                        if (U1_1 == UU1_1 || IP == S3_ID)
                        {
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        #endregion
        //以下是开放式购物使用的函数
        #region 开放式购物的积分加减。

        //JiFen,Gold两者需至少有一个从一开始，就不能为 0。
        public void Shop(string U1_1, double JiFen, double Gold)
        {
            // Unknown users are skipped.
            if (IsNull(U1_1) == true) return;

            Config Cfg = new Config();
            string x; int U_Ratio; double U_JiFen = 0;
            // Gold is converted at the config "31" rate (default 100) and added to JiFen. Example:
            // JiFen 0 and Gold 2.5 give 250. A total below 1, including any deduction, returns
            // without change.
            U_Ratio = Cfg.Read("31", 100);
            JiFen = JiFen + Gold * U_Ratio;
            if (JiFen < 1) return;
            // The current U3_15 balance comes from the cache; text that is not numeric stops the
            // update.
            x = ReadCache(U1_1, "U3_15");
            try { U_JiFen = Convert.ToDouble(x); }
            catch (Exception) { return; }
            U_JiFen = U_JiFen + JiFen;
            if (U_JiFen < 1) return;
            // Example: a balance of 40 plus 250 stores 290 through the numeric Update, which
            // writes the database and the cache.
            Update(U1_1, "U3_15", U_JiFen, "QuaroLin_U3");
        }

        #endregion
    }
}
