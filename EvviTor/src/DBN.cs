/*
 * Creates numbered copies of a set of database tables and builds the SQL Server scripts that
 * define them. Each creator takes a table number and rejects it if it contains any character other
 * than a letter, a digit or an underscore. It then passes a base name to Road.Read to get a
 * database kind and a connection string. On Access it copies an empty template table whose name
 * ends in _0, and on SQL Server it runs a CREATE TABLE script from one of the Get methods. The
 * group methods such as User and BBS call several creators in a row, and each creator does its own
 * check, lookup and write. The index scripts and the scripts for the shared, unnumbered tables are
 * only returned as text and are never run from this class.
 */
namespace EvviTor
{
    using System;
    using System.Web;


    /// <summary>
    /// Builds the numbered per-member, forum, article and file sub-tables and produces the CREATE
    /// TABLE and CREATE INDEX scripts for the shared tables. Every sub-table name is a base name,
    /// an underscore and the table number, so "3" gives QuaroLin_A1_3.
    /// </summary>
    public class DBN
    {
        /// <summary>
        /// Base names serve two purposes: they are the key passed to Road.Read, and they are the
        /// prefix of the numbered table names. QuaroLin_U2, QuaroLin_U3 and QuaroLin_U4 use
        /// TableUser only for the lookup and spell their Access table names as literals. Renaming
        /// this field therefore changes where those three connect, but not which tables they copy
        /// on Access.
        /// </summary>
        private string TableUser = "QuaroLin_U1";
        /// <summary>
        /// QuaroLin_B1 and QuaroLin_B2 both look up their connection under this name. Only
        /// QuaroLin_B1 builds its Access table names from it; QuaroLin_B2 uses literal names.
        /// </summary>
        private string TableBBS = "QuaroLin_B1";
        /// <summary>
        /// Each of the T, A and F base names serves exactly one creator. That creator uses the
        /// field for the connection lookup and for both the new name and the _0 template name on
        /// Access.
        /// </summary>
        private string TableT1 = "QuaroLin_T1";
        private string TableA1 = "QuaroLin_A1";
        private string TableA2 = "QuaroLin_A2";
        private string TableF1 = "QuaroLin_F1";
        private string TableF2 = "QuaroLin_F2";
        private string TableF3 = "QuaroLin_F3";

        /// <summary>
        /// Every creator runs this check first, because the table number is joined straight into
        /// table names and SQL text. A false result makes the creator return before any lookup or
        /// write, and the caller gets no sign that nothing was created.
        /// </summary>
        private static bool IsSafeTableNo(string TableNo)
        {
            // Null or empty passes the check, and the name then ends in a bare underscore, such as
            // QuaroLin_A1_.
            if (string.IsNullOrEmpty(TableNo))
                return true;
            // Each character must be a letter, a digit or an underscore. char.IsLetterOrDigit
            // follows Unicode, so letters and digits from any script pass, not just ASCII. For
            // example, "3" and "3_a" pass, while "3 a" and "3;" fail at the space or the
            // semicolon.
            foreach (char c in TableNo)
            {
                if (!char.IsLetterOrDigit(c) && c != '_')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Creates the four numbered member tables, U1 to U4, in that order for one table number.
        /// Each call repeats the check and the lookup under the U1 base name. A write that throws
        /// inside one creator is caught there, so the later tables are still attempted. An
        /// exception from Road.Read is outside those try blocks and ends the whole sequence.
        /// </summary>
        public void User(string TableNo)
        {
            #region 生成代码
            QuaroLin_U1(TableNo);
            QuaroLin_U2(TableNo);
            QuaroLin_U3(TableNo);
            QuaroLin_U4(TableNo);
            #endregion
        }
        /// <summary>
        /// Creates the two numbered forum tables for one number, B1 before B2, both on the
        /// connection found under the B1 base name. Nothing here checks that B1 was created before
        /// B2 is attempted.
        /// </summary>
        public void BBS(string TableNo)
        {
            #region 生成代码
            QuaroLin_B1(TableNo);
            QuaroLin_B2(TableNo);
            #endregion
        }

        /// <summary>
        /// This group has only one table, so the call comes down to a single QuaroLin_T1 with the
        /// same number.
        /// </summary>
        public void T1(string TableNo)
        {
            #region 生成代码

            QuaroLin_T1(TableNo);
            #endregion
        }

        /// <summary>
        /// Creates F1 and then F2 for the same number. Each one looks up its connection under its
        /// own base name, so the two tables can end up in different databases. F3 has its own entry
        /// point and is not created here.
        /// </summary>
        public void F1(string TableNo)
        {
            #region 生成代码
            QuaroLin_F1(TableNo);
            QuaroLin_F2(TableNo);
            #endregion
        }

        /// <summary>
        /// Creates only the F3 sub-table. Calling F1 does not create it, so a new number needs both
        /// F1 and F3 called to get all three F tables.
        /// </summary>
        public void F3(string TableNo)
        {
            #region 生成代码
            QuaroLin_F3(TableNo);
            #endregion
        }
        /// <summary>
        /// Creates A1 and then A2 for one number. They look up their connections under QuaroLin_A1
        /// and QuaroLin_A2 respectively, so the two tables need not share a database.
        /// </summary>
        public void A1(string TableNo)
        {
            #region 生成代码
            QuaroLin_A1(TableNo);
            QuaroLin_A2(TableNo);
            #endregion
        }

        #region A1 分表

        /// <summary>
        /// Creates QuaroLin_A1_&lt;TableNo&gt;. On Access it copies the empty structure of QuaroLin_A1_0.
        /// On SQL Server it runs the script from GetA1_X_MSSQL. On any other database kind it does
        /// nothing.
        /// </summary>
        public void QuaroLin_A1(string TableNo)
        {
            // A number that fails the character check ends the call here, before Road is even
            // created.
            if (!IsSafeTableNo(TableNo)) return;
            string Sql_0 = this.TableA1;
            string ConnSet = "";
            // dbType starts as Stop, which no case in the switch handles. If Road.Read leaves it
            // unchanged, the method falls through to default and writes nothing.
            dbType dbType = dbType.Stop;
            Road r = new Road();
            // The lookup sits outside the try block. An exception from Road.Read therefore reaches
            // the caller, while one thrown by Write is caught below.
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // With TableNo "3" this reads: select top 1 * into QuaroLin_A1_3 from
                        // QuaroLin_A1_0 where U1_1=null. In Access SQL, SELECT ... INTO creates a
                        // new table from the columns of the query, and a comparison with null is
                        // never true, so the template's column list is all that is carried over.
                        string head = "select top 1 * into " + this.TableA1 + "_" + TableNo + " from " + this.TableA1 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // The SQL Server path builds the table from a script rather than copying a
                        // template. A column change therefore has to be made both in GetA1_X_MSSQL
                        // and in the Access QuaroLin_A1_0 template to keep the two database kinds
                        // alike.
                        ms_x.Write(GetA1_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }
        #endregion

        // 分表
        #region A2 分表

        public void QuaroLin_A2(string TableNo)
        {
            // The steps are the same as in QuaroLin_A1, with the A2 base name used both for the
            // lookup and for the Access table names.
            if (!IsSafeTableNo(TableNo)) return;
            string Sql_0 = this.TableA2;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            // A2 is looked up under its own base name. QuaroLin_A2_n can therefore sit in a
            // different database from QuaroLin_A1_n, even though the A2 script carries A1_ID and
            // A1_TB.
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The template filter uses U1_1, the same column the other content tables
                        // filter on. GetA2_X_MSSQL also declares U1_1, so both database kinds have
                        // it.
                        string head = "select top 1 * into " + this.TableA2 + "_" + TableNo + " from " + this.TableA2 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        ms_x.Write(GetA2_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        // 分表
        #region F1 分表

        public void QuaroLin_F1(string TableNo)
        {
            // Same sequence as the other creators: check the number, look up the connection under
            // the F1 base name, then copy or run a script.
            if (!IsSafeTableNo(TableNo)) return;
            string Sql_0 = this.TableF1;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // With TableNo "6" the Access statement becomes: select top 1 * into
                        // QuaroLin_F1_6 from QuaroLin_F1_0 where U1_1=null.
                        string head = "select top 1 * into " + this.TableF1 + "_" + TableNo + " from " + this.TableF1 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // Only the _X script is used here. Its twin, GetF1_MSSQL, has the same
                        // text but is not called by any creator, so an edit to GetF1_MSSQL alone
                        // does not change what gets created.
                        ms_x.Write(GetF1_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        // 分表
        #region F2 分表

        public void QuaroLin_F2(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // F2 uses its own base name, not the F1 one. As a result, QuaroLin_F1_n and
            // QuaroLin_F2_n can land in different databases, although the F2 script carries F1_ID
            // and F1_TB.
            string Sql_0 = this.TableF2;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        string head = "select top 1 * into " + this.TableF2 + "_" + TableNo + " from " + this.TableF2 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // GetF2_X_MSSQL has no text column and ends with ON [PRIMARY] alone.
                        // Adding a text column would also require a TEXTIMAGE_ON clause in that
                        // script.
                        ms_x.Write(GetF2_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        // 分表
        #region F3 分表

        public void QuaroLin_F3(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // F3 uses its own base name for the lookup, so it does not have to share a database
            // with F1 or F2.
            string Sql_0 = this.TableF3;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        string head = "select top 1 * into " + this.TableF3 + "_" + TableNo + " from " + this.TableF3 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // The F3 script declares F3_ID and F3_TB but no F1_ID, so none of its
                        // columns link to F1 rows the way F2's do.
                        ms_x.Write(GetF3_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region T	子表
        // 分表
        public void QuaroLin_T1(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // T1 uses the same check, lookup and branch as the other content tables, keyed on the
            // TableT1 field.
            string Sql_0 = this.TableT1;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        string head = "select top 1 * into " + this.TableT1 + "_" + TableNo + " from " + this.TableT1 + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // In GetT1_X_MSSQL, T1_3 is nvarchar(4000), the largest fixed length
                        // nvarchar accepts. Anything longer needs a text or max-length column,
                        // such as the text columns T1_4 and T1_7.
                        ms_x.Write(GetT1_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }
        #endregion

        #region U 分表

        /// <summary>
        /// Creates QuaroLin_U1_&lt;TableNo&gt; from the QuaroLin_U1_0 template on Access, or from
        /// GetU1_X_MSSQL on SQL Server.
        /// </summary>
        public void QuaroLin_U1(string TableNo)
        {
            // The character check comes first here as well. U1 through U4 repeat it one by one, so
            // one bad number makes all four return early.
            if (!IsSafeTableNo(TableNo)) return;
            string Sql_0 = this.TableUser;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The member template is QuaroLin_U1_0, and both names are built from
                        // TableUser. With TableNo "5" the new table is QuaroLin_U1_5.
                        string head = "select top 1 * into " + this.TableUser + "_" + TableNo + " from " + this.TableUser + "_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // The numbered U1 table gets only U1_ID and U1_1. The shared QuaroLin_U1
                        // from GetU1_MSSQL also has U1_TB. These are separate scripts, and editing
                        // one does not change the other.
                        ms_x.Write(GetU1_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region U2分表

        /// <summary>
        /// Creates QuaroLin_U2_&lt;TableNo&gt;. The connection is looked up under the U1 base name, so
        /// all the member sub-tables go to the same database as U1.
        /// </summary>
        public void QuaroLin_U2(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // The lookup key is TableUser, not a U2 name, so this table always goes to the
            // database configured for U1.
            string Sql_0 = this.TableUser;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The Access template is QuaroLin_U2_0. The null filter copies its columns
                        // with no rows.
                        string head = "select top 1 * into QuaroLin_U2_" + TableNo + " from QuaroLin_U2_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // Only the table is created here. Its index script, GetU2_X_Index_MSSQL,
                        // is separate and this method does not run it.
                        ms_x.Write(GetU2_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region U3分表

        /// <summary>
        /// Creates QuaroLin_U3_&lt;TableNo&gt;, using the same connection lookup as U1.
        /// </summary>
        public void QuaroLin_U3(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // As with U2, the connection comes from the TableUser lookup and the Access names are
            // literals further down.
            string Sql_0 = this.TableUser;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The Access template is QuaroLin_U3_0. The null filter copies its columns
                        // with no rows.
                        string head = "select top 1 * into QuaroLin_U3_" + TableNo + " from QuaroLin_U3_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // Only the table is created here. The 26 statements from
                        // GetU3_X_Index_MSSQL are not run by this method, so a new U3 table has no
                        // indexes until a caller runs that script.
                        ms_x.Write(GetU3_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region U4分表

        /// <summary>
        /// Creates QuaroLin_U4_&lt;TableNo&gt;, using the same connection lookup as U1.
        /// </summary>
        public void QuaroLin_U4(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // U4 follows the same lookup as U2 and U3, under the U1 base name.
            string Sql_0 = this.TableUser;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The Access template is QuaroLin_U4_0. The null filter copies its columns
                        // with no rows.
                        string head = "select top 1 * into QuaroLin_U4_" + TableNo + " from QuaroLin_U4_0 where U1_1=null";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // No index script for U4 exists in this class, so this CREATE TABLE is all
                        // the SQL Server setup U4 gets from here.
                        ms_x.Write(GetU4_X_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region B1分表

        /// <summary>
        /// Creates QuaroLin_B1_&lt;TableNo&gt; from the QuaroLin_B1_0 template on Access, or from
        /// GetB1_MSSQL on SQL Server.
        /// </summary>
        public void QuaroLin_B1(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // The forum tables are looked up under TableBBS. B1 also uses that field for its
            // Access names.
            string Sql_0 = this.TableBBS;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // Here the Access filter is on B1_ID = -1 rather than on U1_1. With
                        // TableNo "2" it reads: select top 1 * into QuaroLin_B1_2 from
                        // QuaroLin_B1_0 where B1_ID=-1.
                        string head = "select top 1 * into " + this.TableBBS + "_" + TableNo + " from " + this.TableBBS + "_0 where B1_ID=-1";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // Unlike the content tables, B1 is built from GetB1_MSSQL, which has no _X
                        // twin. The indexes in GetB1_Index_MSSQL are not run here.
                        ms_x.Write(GetB1_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        /// <summary>
        /// Creates QuaroLin_B2_&lt;TableNo&gt;. Its connection is looked up under the B1 base name, so
        /// both forum tables share one database.
        /// </summary>
        public void QuaroLin_B2(string TableNo)
        {
            if (!IsSafeTableNo(TableNo)) return;
            // The lookup uses TableBBS, not a B2 name, so B2 follows wherever B1 is configured.
            string Sql_0 = this.TableBBS;
            string ConnSet = "";
            dbType dbType = dbType.Stop;
            Road r = new Road();
            r.Read(Sql_0, ref dbType, ref ConnSet);
            try
            {
                switch (dbType)
                {
                    case dbType.Access:
                        MDB md_x = new MDB();
                        md_x.ConnSet = ConnSet;
                        // The template QuaroLin_B2_0 is filtered on B1_ID = -1. That column exists in
                        // B2 as the link to B1.
                        string head = "select top 1 * into QuaroLin_B2_" + TableNo + " from QuaroLin_B2_0 where B1_ID=-1";
                        md_x.Write(head);
                        break;
                    case dbType.MSSQL:
                        MS_SQL ms_x = new MS_SQL();
                        ms_x.ConnSet = ConnSet;
                        // GetB2_MSSQL builds only the table. Its clustered index on B2_ID comes
                        // from GetB2_Index_MSSQL, which this method does not run.
                        ms_x.Write(GetB2_MSSQL(TableNo));
                        break;
                    default:
                        break;
                }

            }
            catch (Exception e_x) { }
        }

        #endregion

        #region T 代码
        /// <summary>
        /// SQL Server script for QuaroLin_T1_&lt;TableNo&gt;. It has the same column list as
        /// GetT1_MSSQL.
        /// </summary>
        public string GetT1_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // With TableNo "7" the script begins CREATE TABLE [dbo].[QuaroLin_T1_7] ( and the
            // column fragments follow with no line breaks. Every fragment ends in a comma except
            // the last, which must not have one before the closing parenthesis.
            strb.Append("CREATE TABLE [dbo].[QuaroLin_T1_" + TableNo + "] (");
            // decimal(18,0) IDENTITY (1, 1) numbers rows from 1 in steps of 1, and each numbered
            // table counts on its own. An id alone therefore does not pick out a row across
            // several T1 tables. None of these scripts declares a primary key, unique or foreign
            // key constraint.
            strb.Append("[T1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[T1_TB] [int] NULL ,");
            // U1_1 is nvarchar(20) in every table that carries it, so a change to its length has
            // to be repeated in each script. COLLATE Chinese_PRC_CI_AS makes comparisons
            // case-insensitive and accent-sensitive.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_2] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_3] [nvarchar] (4000) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_4] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_6] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_7] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_8] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_9] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_10] [datetime] NULL ,");
            strb.Append("[T1_11] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            // ON [PRIMARY] puts the table in the PRIMARY filegroup, and TEXTIMAGE_ON [PRIMARY]
            // puts its text columns there too. SQL Server rejects TEXTIMAGE_ON for a table with no
            // text or other large columns. That is why scripts without text columns, such as
            // GetF2_X_MSSQL, end with ON [PRIMARY] alone.
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        #endregion

        #region A1 代码
        /// <summary>
        /// SQL Server script for QuaroLin_A1_&lt;TableNo&gt;. Its text matches GetA1_MSSQL.
        /// </summary>
        public string GetA1_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_A1_" + TableNo + "] (");
            // A1_ID is the identity of each A1 sub-table. GetA2_X_MSSQL repeats it as a plain
            // decimal(18,0) column of the same type.
            strb.Append("[A1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[A1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_1] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_2] [datetime] NULL ,");
            strb.Append("[A1_3] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            // A1_6 is the last column and has no trailing comma. Adding a column after it means
            // adding a comma here first.
            strb.Append("[A1_6] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// SQL Server script for QuaroLin_A2_&lt;TableNo&gt;. A1_ID and A1_TB point to a row in an A1
        /// sub-table: A1_TB holds the table number and A1_ID holds the row id.
        /// </summary>
        public string GetA2_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_A2_" + TableNo + "] (");
            strb.Append("[A2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Here A1_ID is not an identity column, just decimal(18,0) NULL. Together with A1_TB
            // as int, it matches the types in the A1 script, so joins back to A1 need no
            // conversion.
            strb.Append("[A1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[A1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A2_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A2_2] [datetime] NULL ,");
            strb.Append("[A2_3] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            strb.Append("");
            return strb.ToString();
        }
        #endregion

        #region F 代码

        /// <summary>
        /// SQL Server script for QuaroLin_F1_&lt;TableNo&gt;. Its text matches GetF1_MSSQL.
        /// </summary>
        public string GetF1_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F1_" + TableNo + "] (");
            // F1_ID and F1_TB reappear in the F2 script with the same decimal(18,0) and int types.
            // In the B2 script they appear as nvarchar(10) and nvarchar(4).
            strb.Append("[F1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[F1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_2] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_4] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_6] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_7] [int] NULL ,");
            strb.Append("[F1_8] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_9] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_10] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_11] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            // F1_12 closes the column list, so it has no comma. F1_8 and F1_11 are the text
            // columns that make TEXTIMAGE_ON valid here.
            strb.Append("[F1_12] [datetime] NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// SQL Server script for QuaroLin_F2_&lt;TableNo&gt;. F1_ID and F1_TB together point to a row
        /// in an F1 sub-table.
        /// </summary>
        public string GetF2_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F2_" + TableNo + "] (");
            strb.Append("[F2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[F1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[F1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_3] [datetime] NULL ,");
            strb.Append("[F2_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            // F2 has no text column, so the statement ends without TEXTIMAGE_ON.
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// SQL Server script for QuaroLin_F3_&lt;TableNo&gt;. Its text matches GetF3_MSSQL.
        /// </summary>
        public string GetF3_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F3_" + TableNo + "] (");
            strb.Append("[F3_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // F3 has its own identity F3_ID and F3_TB, matching the pattern of the other content
            // tables. No column here points to F1 or F2.
            strb.Append("[F3_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_1] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_3] [int] NULL ,");
            strb.Append("[F3_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_6] [datetime] NULL ,");
            strb.Append("[F3_7] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_8] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_9] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_10] [int] NULL ,");
            strb.Append("[F3_11] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_12] [int] NULL ,");
            strb.Append("[F3_13] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_14] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ");
            // F3_9 is the only text column in F3, and it is the reason TEXTIMAGE_ON is present.
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        #endregion

        #region S 代码

        /// <summary>
        /// Script for the shared table QuaroLin_S1. It has no table number. S1_1 is the only NOT NULL
        /// column.
        /// </summary>
        public string GetS1_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_S1] (");
            // S1 has no identity column. S1_1 is the only required value, and nothing in this
            // script makes it unique.
            strb.Append("[S1_1] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NOT NULL ,");
            strb.Append("[S1_2] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for the shared table QuaroLin_S2.
        /// </summary>
        public string GetS2_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_S2] (");
            // S2 has an identity S2_ID and no text column, so the statement ends with ON [PRIMARY]
            // alone.
            strb.Append("[S2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S2_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S2_2] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S2_3] [datetime] NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for the shared table QuaroLin_S3. Its columns are the same as QuaroLin_S2.
        /// </summary>
        public string GetS3_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_S3] (");
            // S3 has the same columns and types as S2, with S3 in the names. An edit to one script
            // is not picked up by the other.
            strb.Append("[S3_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S3_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S3_2] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[S3_3] [datetime] NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        #endregion

        #region U 代码
        /// <summary>
        /// Script for the shared QuaroLin_U1 table. U1_TB holds a table number as an int, linking a
        /// member to the numbered sub-tables.
        /// </summary>
        public string GetU1_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U1] (");
            strb.Append("[U1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Both U1_1 and U1_TB are NOT NULL, so every row must have a member value and a
            // number. For a row with U1_TB 3, the names the creators build for that number are
            // QuaroLin_U1_3 through QuaroLin_U4_3.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NOT NULL ,");
            strb.Append("[U1_TB] [int] NOT NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_U1_&lt;TableNo&gt;, which holds only an id and U1_1.
        /// </summary>
        public string GetU1_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U1_" + TableNo + "] (");
            strb.Append("[U1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // U1_1 is also NOT NULL here. This table has no U1_TB column; the number appears only
            // in the table name.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NOT NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_U2_&lt;TableNo&gt;. U1_1 is NOT NULL here, unlike the content tables.
        /// </summary>
        public string GetU2_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U2_" + TableNo + "] (");
            // U2, U3 and U4 have no identity column, and U1_1 is the only NOT NULL column in each.
            // U1_1 is therefore the one value every row is sure to have.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NOT NULL ,");
            strb.Append("[U2_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_3] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_6] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_7] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_8] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_9] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_10] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_11] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U2_12] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            // U2_13 is the only text column in U2, which is why this script ends with
            // TEXTIMAGE_ON.
            strb.Append("[U2_13] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// The index name IX_QuaroLin_U2_0 does not include the table number. SQL Server only requires
        /// index names to be unique within one table, so the same name can be reused on each U2
        /// sub-table.
        /// </summary>
        public string GetU2_X_Index_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // With TableNo "4" this gives CREATE INDEX [IX_QuaroLin_U2_0] ON
            // [dbo].[QuaroLin_U2_4]([U1_1]) ON [PRIMARY], a nonclustered index on the member
            // column. The table must exist before this runs.
            strb.Append("CREATE  INDEX [IX_QuaroLin_U2_0] ON [dbo].[QuaroLin_U2_" + TableNo + "]([U1_1]) ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_U3_&lt;TableNo&gt;. It has mostly int and float columns, and each one
        /// gets its own index in GetU3_X_Index_MSSQL.
        /// </summary>
        public string GetU3_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U3_" + TableNo + "] (");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NOT NULL ,");
            strb.Append("[U3_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U3_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U3_3] [int] NULL ,");
            strb.Append("[U3_4] [int] NULL ,");
            strb.Append("[U3_5] [int] NULL ,");
            strb.Append("[U3_6] [int] NULL ,");
            strb.Append("[U3_7] [int] NULL ,");
            strb.Append("[U3_8] [int] NULL ,");
            strb.Append("[U3_9] [int] NULL ,");
            strb.Append("[U3_10] [int] NULL ,");
            strb.Append("[U3_11] [int] NULL ,");
            strb.Append("[U3_12] [int] NULL ,");
            strb.Append("[U3_13] [int] NULL ,");
            strb.Append("[U3_14] [int] NULL ,");
            // U3_15, U3_23 and U3_24 are float, an approximate type, so decimal fractions stored
            // there may not come back exactly.
            strb.Append("[U3_15] [float] NULL ,");
            strb.Append("[U3_16] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U3_17] [datetime] NULL ,");
            strb.Append("[U3_18] [datetime] NULL ,");
            strb.Append("[U3_19] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U3_20] [datetime] NULL ,");
            strb.Append("[U3_21] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U3_22] [int] NULL ,");
            strb.Append("[U3_23] [float] NULL ,");
            strb.Append("[U3_24] [float] NULL ,");
            strb.Append("[U3_25] [int] NULL ");
            // U3 has no text column, so ON [PRIMARY] closes the statement alone.
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Builds 26 CREATE INDEX statements for one U3 sub-table as a single string: one clustered
        /// index on U3_1, then nonclustered ones. Index _k covers U3_(k+1) for k from 1 to 7 and
        /// from 9 to 24, _8 is the composite (U1_1, U3_9), and _25 is U1_1 alone. With TableNo "3"
        /// the names run from IX_QuaroLin_U3_3 and IX_QuaroLin_U3_3_1 up to IX_QuaroLin_U3_3_25.
        /// Each statement starts right after the closing bracket of the one before it.
        /// </summary>
        public string GetU3_X_Index_MSSQL(string TableNo)
        {
            //index
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            // A table can have only one clustered index, so this is the only CLUSTERED statement
            // here. It orders the rows of the sub-table by the one-character U3_1.
            strb.Append(" CREATE  CLUSTERED  INDEX [IX_QuaroLin_U3_" + TableNo + "] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_1]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_1] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_2]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_2] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_3]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_3] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_4]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_4] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_5]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_5] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_6]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_6] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_7]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_7] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_8]) ON [PRIMARY]");
            // The composite index puts U1_1 first. It can serve lookups on U1_1 alone or on U1_1
            // together with U3_9, in addition to the plain U1_1 index _25.
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_8] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U1_1], [U3_9]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_9] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_10]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_10] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_11]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_11] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_12]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_12] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_13]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_13] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_14]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_14] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_15]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_15] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_16]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_16] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_17]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_17] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_18]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_18] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_19]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_19] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_20]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_20] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_21]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_21] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_22]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_22] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_23]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_23] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_24]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_24] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U3_25]) ON [PRIMARY]");
            // The last index covers U1_1 on its own. Adding a U3 column with its own index means
            // continuing the suffixes from _26.
            strb.Append("CREATE  INDEX [IX_QuaroLin_U3_" + TableNo + "_25] ON [dbo].[QuaroLin_U3_" + TableNo + "]([U1_1]) ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_U4_&lt;TableNo&gt;.
        /// </summary>
        public string GetU4_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U4_" + TableNo + "] (");
            // U4 has one datetime column, U4_13, and no text column, so there is no TEXTIMAGE_ON
            // clause.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NOT NULL ,");
            strb.Append("[U4_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_2] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_3] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_4] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_6] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_7] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_8] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_9] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_10] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_11] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_12] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U4_13] [datetime] NULL ,");
            strb.Append("[U4_14] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the shared table QuaroLin_U5.
        /// </summary>
        public string GetU5_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U5] (");
            // U5_ID is the identity, but the U6 script carries U5_1 rather than U5_ID.
            strb.Append("[U5_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[U5_1] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U5_2] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U5_3] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U5_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the shared table QuaroLin_U6. It holds two member columns, U1_1 and U1_1_2, and
        /// a U5_1 code of the same length as in U5.
        /// </summary>
        public string GetU6_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_U6] (");
            // U6 has no identity column and every column is nullable, so the schema alone does not
            // rule out repeated or empty rows.
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U5_1] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U6_1] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U6_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U6_3] [datetime] NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_B1_&lt;TableNo&gt;. NB1_ID and SubID carry the same names as the
        /// columns in QuaroLin_NB1.
        /// </summary>
        public string GetB1_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_B1_" + TableNo + "] (");
            strb.Append("[B1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // B1_TB is int here, while the B2 and B3 scripts also carry B1_TB, as decimal(18,0) in
            // B2 and int in B3. SQL Server compares int with decimal by implicit conversion.
            strb.Append("[B1_TB] [int] NULL ,");
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            // NB1_ID and SubID are decimal(18,0), the same types as the NB1_ID and SubID in the
            // NB1 script, so they compare without conversion.
            strb.Append("[SubID] [decimal](18, 0) NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_1] [datetime] NULL ,");
            strb.Append("[B1_2] [datetime] NULL ,");
            strb.Append("[B1_3] [int] NULL ,");
            strb.Append("[B1_4] [int] NULL ,");
            strb.Append("[B1_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_6] [int] NULL ,");
            strb.Append("[B1_7] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_8] [datetime] NULL ,");
            strb.Append("[B1_9] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_10] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_11] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_12] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_13] [nvarchar] (60) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_14] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B1_15] [int] NULL ,");
            strb.Append("[B1_16] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ");
            // B1 has no text column, so ON [PRIMARY] ends the statement alone.
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Builds twelve index statements for one B1 sub-table as a single string: one clustered
        /// index on NB1_ID, then eleven nonclustered ones with suffixes _1 to _11. With TableNo "2"
        /// the first is CREATE CLUSTERED INDEX [IX_QuaroLin_B1_2] ON
        /// [dbo].[QuaroLin_B1_2]([NB1_ID]). No creator in this class runs it, so it has to be run
        /// after the table exists.
        /// </summary>
        public string GetB1_Index_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            // Clustering on NB1_ID stores the rows of each B1 sub-table in NB1_ID order rather
            // than in the order of the B1_ID identity.
            strb.Append("CREATE  CLUSTERED  INDEX [IX_QuaroLin_B1_" + TableNo + "] ON [dbo].[QuaroLin_B1_" + TableNo + "]([NB1_ID]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_1] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_2]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_2] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_7]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_3] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_5]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_4] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_6]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_5] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_16]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_6] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_1]) ON [PRIMARY]");

            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_7] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_2]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_8] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_5]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_9] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_6]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_10] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_7]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B1_" + TableNo + "_11] ON [dbo].[QuaroLin_B1_" + TableNo + "]([B1_10]) ON [PRIMARY]");

            return strb.ToString();
        }
        /// <summary>
        /// Script for QuaroLin_B2_&lt;TableNo&gt;. Here F1_ID, A1_ID and T1_ID are stored as
        /// nvarchar(10), and their _TB numbers as nvarchar(4), not as the decimal or int types used
        /// in their own tables. Joins on them need a conversion.
        /// </summary>
        public string GetB2_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_B2_" + TableNo + "] (");
            strb.Append("[B2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[B1_ID] [decimal](18, 0) NULL ,");
            // In B2, B1_TB is decimal(18,0), while the B1 script declares it as int.
            strb.Append("[B1_TB] [decimal](18, 0) NULL ,");
            strb.Append("[SubID] [decimal](18, 0) NULL ,");
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[F1_ID] [nvarchar] (10) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_TB] [nvarchar] (4) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_ID] [nvarchar] (10) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_TB] [nvarchar] (4) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_ID] [nvarchar] (10) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_TB] [nvarchar] (4) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_1] [datetime] NULL ,");
            strb.Append("[B2_2] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_3] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_4] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_5] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_6] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_7] [int] NULL ,");
            strb.Append("[B2_8] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_9] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_10] [int] NULL ,");
            strb.Append("[B2_11] [int] NULL ,");
            strb.Append("[B2_12] [int] NULL ,");
            strb.Append("[B2_13] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_14] [int] NULL ,");
            strb.Append("[B2_15] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_16] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_17] [nvarchar] (60) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_18] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_19] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B2_20] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            // B2 has four text columns, B2_4, B2_5, B2_19 and B2_20, so the statement ends with
            // TEXTIMAGE_ON.
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Builds three statements for one B2 sub-table: a clustered index on the B2_ID identity,
        /// then nonclustered indexes on B1_ID and SubID with suffixes _1 and _2. With TableNo "2"
        /// the names are IX_QuaroLin_B2_2, IX_QuaroLin_B2_2_1 and IX_QuaroLin_B2_2_2. No creator in
        /// this class runs it.
        /// </summary>
        public string GetB2_Index_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();

            strb.Append("CREATE  CLUSTERED  INDEX [IX_QuaroLin_B2_" + TableNo + "] ON [dbo].[QuaroLin_B2_" + TableNo + "]([B2_ID]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B2_" + TableNo + "_1] ON [dbo].[QuaroLin_B2_" + TableNo + "]([B1_ID]) ON [PRIMARY]");
            strb.Append("CREATE  INDEX [IX_QuaroLin_B2_" + TableNo + "_2] ON [dbo].[QuaroLin_B2_" + TableNo + "]([SubID]) ON [PRIMARY]");


            return strb.ToString();
        }

        /// <summary>
        /// Script for the shared table QuaroLin_B3, which refers to B2 rows by B2_ID and to the B1
        /// sub-table number by B1_TB.
        /// </summary>
        public string GetB3_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_B3] (");
            strb.Append("[B3_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // B2_ID here is decimal(18,0), the same type as the B2 identity. B1_TB is int, as in
            // B1, not decimal as in B2.
            strb.Append("[B2_ID] [decimal](18, 0) NULL ,");
            strb.Append("[B1_TB] [int] NULL ,");
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_3] [int] NULL ,");
            strb.Append("[B3_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_5] [nvarchar] (255) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_6] [datetime] NULL ,");
            strb.Append("[B3_7] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[B3_8] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the shared table QuaroLin_Show. Show4_ID refers to QuaroLin_Show4.
        /// </summary>
        public string GetShow_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show] (");
            strb.Append("[Show_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Show4_ID is decimal(18,0), the type of the Show4 identity, so it joins to
            // QuaroLin_Show4 without a cast.
            strb.Append("[Show4_ID] [decimal](18, 0) NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show_1] [datetime] NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Show1. Show1_2 is an nvarchar(8) key that Show2, Show3 and Show4
        /// repeat.
        /// </summary>
        public string GetShow1_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show1] (");
            strb.Append("[Show1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Show1 and Show4 carry NB1_ID, while Show2 and Show3 do not. Those two repeat the
            // nvarchar(8) keys instead.
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[Show1_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show1_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show1_3] [int] NULL ,");
            strb.Append("[Show1_4] [int] NULL ,");
            strb.Append("[Show1_5] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show1_6] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show1_7] [int] NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Show2. It carries Show1_2 and its own Show2_2 key.
        /// </summary>
        public string GetShow2_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show2] (");
            strb.Append("[Show2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Show1_2 is repeated with the same nvarchar(8) type and collation as in Show1, so the
            // values compare under the same rules.
            strb.Append("[Show1_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_4] [int] NULL ,");
            strb.Append("[Show2_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_6] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Show3. It carries the Show1_2 and Show2_2 keys above it.
        /// </summary>
        public string GetShow3_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show3] (");
            strb.Append("[Show3_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // Show3 carries both upper keys, Show1_2 and Show2_2, and adds its own nvarchar(8)
            // Show3_2.
            strb.Append("[Show1_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_4] [int] NULL ,");
            strb.Append("[Show3_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_6] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_7] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_8] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_9] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_10] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_11] [int] NULL ,");
            strb.Append("[Show3_12] [int] NULL ,");
            strb.Append("[Show3_13] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_14] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Show4. It carries all three Show keys and NB1_ID.
        /// </summary>
        public string GetShow4_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show4] (");
            strb.Append("[Show4_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            // Show4 carries all three nvarchar(8) keys. A length change to any of them has to be
            // made in Show1 to Show4 together.
            strb.Append("[Show1_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show2_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show3_2] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_2] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_5] [int] NULL ,");
            strb.Append("[Show4_6] [int] NULL ,");
            strb.Append("[Show4_7] [int] NULL ,");
            strb.Append("[Show4_8] [int] NULL ,");
            strb.Append("[Show4_9] [int] NULL ,");
            strb.Append("[Show4_10] [int] NULL ,");
            strb.Append("[Show4_11] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_12] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_13] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_14] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_15] [int] NULL ,");
            strb.Append("[Show4_16] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_17] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_18] [int] NULL ,");
            strb.Append("[Show4_19] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_20] [int] NULL ,");
            strb.Append("[Show4_21] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_22] [int] NULL ,");
            strb.Append("[Show4_23] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show4_24] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the numbered QuaroLin_Show5_&lt;TableNo&gt;. No creator method in this class
        /// calls it.
        /// </summary>
        public string GetShow5_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // With TableNo "1" this makes QuaroLin_Show5_1. It is the only numbered Show table
            // among these scripts.
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Show5_" + TableNo + "] (");
            strb.Append("[Show5_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[Show4_ID] [decimal](18, 0) NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show5_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show5_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Show5_3] [datetime] NULL ,");
            strb.Append("[Show5_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Returns the same A1 script as GetA1_X_MSSQL. The creators call only the _X version, so
        /// editing this one alone does not change the tables QuaroLin_A1 makes.
        /// </summary>
        public string GetA1_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_A1_" + TableNo + "] (");
            strb.Append("[A1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[A1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_1] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_2] [datetime] NULL ,");
            strb.Append("[A1_3] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A1_6] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Has the same column text as GetA2_X_MSSQL. QuaroLin_A2 calls the _X one, not this one.
        /// </summary>
        public string GetA2_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_A2_" + TableNo + "] (");
            strb.Append("[A2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[A1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[A1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A2_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[A2_2] [datetime] NULL ,");
            strb.Append("[A2_3] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Same script as GetF1_X_MSSQL. QuaroLin_F1 does not call this version.
        /// </summary>
        public string GetF1_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F1_" + TableNo + "] (");
            strb.Append("[F1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[F1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_2] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_4] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_6] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_7] [int] NULL ,");
            strb.Append("[F1_8] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_9] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_10] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_11] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F1_12] [datetime] NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Same script as GetF2_X_MSSQL, including the ending without TEXTIMAGE_ON. QuaroLin_F2
        /// calls the _X one.
        /// </summary>
        public string GetF2_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F2_" + TableNo + "] (");
            strb.Append("[F2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[F1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[F1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F2_3] [datetime] NULL ,");
            strb.Append("[F2_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Same script as GetF3_X_MSSQL. QuaroLin_F3 uses the _X one, so the two only stay in step
        /// if both are edited.
        /// </summary>
        public string GetF3_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_F3_" + TableNo + "] (");
            strb.Append("[F3_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[F3_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_1] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_3] [int] NULL ,");
            strb.Append("[F3_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_6] [datetime] NULL ,");
            strb.Append("[F3_7] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_8] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_9] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_10] [int] NULL ,");
            strb.Append("[F3_11] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_12] [int] NULL ,");
            strb.Append("[F3_13] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[F3_14] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }
        /// <summary>
        /// Same script as GetT1_X_MSSQL. QuaroLin_T1 calls the _X one.
        /// </summary>
        public string GetT1_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_T1_" + TableNo + "] (");
            strb.Append("[T1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[T1_TB] [int] NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_1] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_2] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_3] [nvarchar] (4000) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_4] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_5] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_6] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_7] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_8] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_9] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[T1_10] [datetime] NULL ,");
            strb.Append("[T1_11] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the shared QuaroLin_NB1 table. Its NB1_ID is the value referred to by B1, B3,
        /// NB2, Code1 and Show tables.
        /// </summary>
        public string GetNB1_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_NB1] (");
            strb.Append("[NB1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // SubID sits next to the NB1_ID identity with the same decimal(18,0) type, and the B1
            // and B2 scripts carry both columns too.
            strb.Append("[SubID] [decimal](18, 0) NULL ,");
            strb.Append("[NB1_1] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB1_2] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB1_3] [int] NULL ,");
            strb.Append("[NB1_4] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB1_5] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Returns two statements for the shared NB1 table: a clustered index on NB1_1 named
        /// IX_QuaroLin_NB1_1, and a nonclustered one on NB1_3 named IX_QuaroLin_NB1. The names
        /// carry no number because NB1 is not a numbered table. The second statement follows the
        /// closing bracket of the first with no separator.
        /// </summary>
        public string GetNB1_Index_MSSQL()
        {
            //index
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The clustered index orders NB1 rows by the nvarchar(3) NB1_1, not by the NB1_ID
            // identity.
            sb.Append(" CREATE  CLUSTERED  INDEX [IX_QuaroLin_NB1_1] ON [dbo].[QuaroLin_NB1]([NB1_1]) ON [PRIMARY]");
            sb.Append("CREATE  INDEX [IX_QuaroLin_NB1] ON [dbo].[QuaroLin_NB1]([NB1_3]) ON [PRIMARY]");
            return sb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_NB2. Each row points to one NB1 row through NB1_ID.
        /// </summary>
        public string GetNB2_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_NB2] (");
            strb.Append("[NB2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            // NB1_ID is nullable here, unlike in Code1, so an NB2 row can be stored with no NB1
            // value.
            strb.Append("[NB1_ID] [decimal](18, 0) NULL ,");
            strb.Append("[NB2_1] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB2_2] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB2_3] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB2_4] [nvarchar] (250) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[NB2_5] [text] COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Returns two nonclustered indexes for the shared NB2 table: IX_QuaroLin_NB2 on NB2_1 and
        /// IX_QuaroLin_NB2_1 on NB1_ID. This script gives NB2 no clustered index.
        /// </summary>
        public string GetNB2_Index_MSSQL()
        {
            //index
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append("CREATE  INDEX [IX_QuaroLin_NB2] ON [dbo].[QuaroLin_NB2]([NB2_1]) ON [PRIMARY]");
            sb.Append("CREATE  INDEX [IX_QuaroLin_NB2_1] ON [dbo].[QuaroLin_NB2]([NB1_ID]) ON [PRIMARY]");
            return sb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Code1. NB1_ID is NOT NULL, so every row must belong to an NB1 entry.
        /// </summary>
        public string GetCode1_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Code1] (");
            strb.Append("[Code1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[NB1_ID] [decimal](18, 0) NOT NULL ,");
            strb.Append("[Code1_1] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code1_2] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code1_3] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for QuaroLin_Code2. Code1_ID is NOT NULL, so every row must belong to a Code1 entry.
        /// </summary>
        public string GetCode2_MSSQL()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            strb.Append("CREATE TABLE [dbo].[QuaroLin_Code2] (");
            strb.Append("[Code2_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[Code1_ID] [decimal](18, 0) NOT NULL ,");
            strb.Append("[Code2_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code2_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code2_3] [text] COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code2_4] [datetime] NULL ,");
            // Code2_5 is nvarchar(4000), the longest fixed nvarchar. TEXTIMAGE_ON is valid here
            // because of the text column Code2_3.
            strb.Append("[Code2_5] [nvarchar] (4000) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code2_6] [nvarchar] (3) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[Code2_7] [nvarchar] (8) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY] TEXTIMAGE_ON [PRIMARY]");
            return strb.ToString();
        }

        /// <summary>
        /// Script for the numbered QuaroLin_M1_&lt;TableNo&gt;, which holds two member columns. No
        /// creator method in this class calls it.
        /// </summary>
        public string GetM1_X_MSSQL(string TableNo)
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder();
            // With TableNo "2" this makes QuaroLin_M1_2. Like B1, B3, Show, Show5 and U6, it
            // carries both U1_1 and U1_1_2 as nvarchar(20).
            strb.Append("CREATE TABLE [dbo].[QuaroLin_M1_" + TableNo + "] (");
            strb.Append("[M1_ID] [decimal](18, 0) IDENTITY (1, 1) NOT NULL ,");
            strb.Append("[U1_1] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[U1_1_2] [nvarchar] (20) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[M1_1] [nvarchar] (50) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[M1_2] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[M1_3] [nvarchar] (1) COLLATE Chinese_PRC_CI_AS NULL ,");
            strb.Append("[M1_4] [datetime] NULL ,");
            strb.Append("[M1_5] [nvarchar] (4000) COLLATE Chinese_PRC_CI_AS NULL ");
            strb.Append(") ON [PRIMARY]");
            return strb.ToString();
        }

        #endregion
    }
}
