/*
 * Stores and reads per-column settings kept as rows of the QuaroLin_S1 table, where S1_1 is the
 * key and S1_2 the value, and caches each value in application state under "Set_" plus the key.
 * Write inserts or updates the row and then drops the cache entry, so the next Read reloads it
 * from the database. Read fills the cache on a miss. The typed Read overloads, TableRead, Water
 * and Index all build on Read and split a comma-separated value into fixed slots with defaults,
 * while TableWrite joins three integers back into that format.
 */
using System; 
using System.Data.SqlClient; 
using System.Text; 

namespace EvviTor
{ 
    public class Config
    {
        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, e.g. a'b becomes
        /// a''b; null becomes an empty string.
        /// </summary>
        static string SqlText(string s)
        {
            return s==null?"":s.Replace("'","''");
        }

        /// <summary>
        /// 写（栏目号，栏目内容）
        /// </summary>
        /// <param name="S1_1"></param>
        /// <param name="S1_2"></param>
        public void Write(string S1_1,string S1_2)
        { 
            DB a=new DB();
            string strSQL;
            string TableName="QuaroLin_S1";
            strSQL="select S1_1 from QuaroLin_S1 where S1_1='"+SqlText(S1_1)+"'";
            // IsNull serves as an existence check: when the select finds no row a new row is
            // inserted, otherwise only S1_2 of the found row is updated, so this method never adds
            // a second row for a key it finds.
            if(a.IsNull(strSQL,TableName))
            {
               strSQL="insert into QuaroLin_S1(S1_1,S1_2) values('"+SqlText(S1_1)+"','"+SqlText(S1_2)+"')";  
               a.Write(strSQL,TableName);
            }
            else
            {
               strSQL="update QuaroLin_S1 set S1_2='"+SqlText(S1_2)+"' where S1_1='"+SqlText(S1_1)+"'";  
               a.Write(strSQL,TableName);
            }
            // The cached copy is dropped after the database write so that Read does not keep
            // returning the old value.
            Clear(S1_1);
        }

        /// <summary>
        /// 读（栏目号）
        /// </summary>
        /// <param name="S1_1"></param>
        /// <returns></returns>
        public string Read(string S1_1)
        { 
            DB a=new DB();
            Web fpj=new Web();
            //查询APP是否不为空
            App b=new App();
            string strSQL,SysName;
            StringBuilder SysRead=new StringBuilder();
            // This is the same cache name that Clear deletes.
            SysName="Set_"+S1_1;
            SysRead.Append(b.Read(SysName));
            // On a cache miss the builder is emptied, the value is read from S1_2, and it is
            // stored in application state so later reads skip the database.
            if(b.IsNull(SysName))
            {
                SysRead.Length=0;
                strSQL="select S1_2 from QuaroLin_S1 where S1_1='"+SqlText(S1_1)+"'";
                SysRead.Append(a.Read(strSQL,"QuaroLin_S1","S1_2"));
                b.Write(SysName,SysRead.ToString());
            }
            return SysRead.ToString();
        }

        /// <summary>
        /// 读（栏目号为整数,提取int值）
        /// </summary>
        /// <param name="S1_1"></param>
        /// <returns></returns>
        public int Read(string S1_1,int Default)
        { 
            string s=Read(S1_1);
            if(s==""){return Default;}
            // Only the empty string falls back to Default; a non-empty value that is not an
            // integer makes Convert.ToInt32 throw.
            return Convert.ToInt32(s);
        }

        /// <summary>
        /// 读（栏目号,默认文本）
        /// </summary>
        /// <param name="S1_1"></param>
        /// <param name="Default"></param>
        /// <returns></returns>
        public string Read(string S1_1,string Default)
        { 
            string s=Read(S1_1);
            if(s==""){return Default;}
            return s;
        }

        /// <summary>
        /// 更新栏目的缓存（栏目号）
        /// </summary>
        /// <param name="S1_1"></param>
        public void Clear(string S1_1)
        { 
             App a=new App();
             string _APP="Set_"+S1_1;
             a.Del(_APP);
        }
       
        /// <summary>
        /// 读取栏目表名记录条数信息(栏目号,ref 条数,ref 编号,ref 编号最大值)
        /// </summary>
        public void TableRead(string S1_1,ref int TableMax,ref int TableNo,ref int TableNoMax)
        { 
            string s=Read(S1_1);
            // The three slots are count, number and maximum number, and an empty or missing item
            // keeps its default. For example, "5000,,7" gives 5000, 0 and 7, and an empty value
            // gives 200000, 0 and 0.
            string[] TableRead={"200000","0","0"};   //初始默认记录条数
            string[] Old=s.Split(',');
            int i=Old.Length;
            // Items after the third are ignored.
            if(i>3){i=3;}
            int k;
            for(k=0;k<i;k++)
            { 
               s=Old[k].ToString();
               if(s!=""){TableRead[k]=s;}
            }
            // A non-numeric item makes Convert.ToInt32 throw here.
            TableMax=Convert.ToInt32(TableRead[0].ToString());
            TableNo=Convert.ToInt32(TableRead[1].ToString());
            TableNoMax=Convert.ToInt32(TableRead[2].ToString());
        }

        /// <summary>
        /// 写入栏目表名记录条数信息(栏目号,条数,编号,编号最大值)
        /// </summary>
        public void TableWrite(string S1_1,int TableMax,int TableNo,int TableNoMax)
        { 
            // Written in the order TableRead parses it, e.g. 200000, 3 and 9 become "200000,3,9".
            string TableTxt=TableMax+","+TableNo+","+TableNoMax;
            Write(S1_1,TableTxt);
        }

        /// <summary>
        /// 水印(ref 水印图片,ref 水印文字,ref 水印选择,ref 是否加水印)    
        /// </summary>
        /// <param name="WaterPic"></param>
        /// <param name="WaterTxt"></param>
        /// <param name="WaterSel"></param>
        /// <param name="WaterIf"></param>
        public void Water(ref string WaterPic,ref string WaterTxt,ref string WaterSel,ref string WaterIf)
        { 
            // Setting "15" holds up to four comma-separated items; fewer items leave the remaining
            // slots empty, and items past the fourth are dropped.
            string IMG=Read("15");
            string[] TableRead={"","","",""};
            int i;
            for(i=0;i<4;i++){TableRead[i]="";}
            string[] k=IMG.Split(',');
            int j=k.Length;if(j>4){j=4;}
            for(i=0;i<j;i++){TableRead[i]=k[i];}
            WaterPic=TableRead[0].ToString();
            WaterTxt=TableRead[1].ToString();
            // The third item goes to WaterIf and the fourth to WaterSel, which is not the order of
            // the parameters.
            WaterIf=TableRead[2].ToString();
            WaterSel=TableRead[3].ToString();
        }

        /// <summary>
        /// 首页设置(ref IndexYN, ref IndexSet,ref IndexUrl)
        /// </summary>
        /// <param name="IndexYN"></param>
        /// <param name="IndexSet"></param>
        /// <param name="IndexUrl"></param>
        public void Index(ref string IndexYN, ref string IndexSet,ref string IndexUrl)
        { 
            // Setting "93" is split the same way as in Water, but only the first three slots are
            // returned.
            string IMG=Read("93");
            string[] TableRead={"","","",""};
            int i;
            for(i=0;i<4;i++){TableRead[i]="";}
            string[] k=IMG.Split(',');
            int j=k.Length;if(j>4){j=4;}
            for(i=0;i<j;i++){TableRead[i]=k[i];}
            IndexYN=TableRead[0].ToString();
            IndexSet=TableRead[1].ToString();
            IndexUrl=TableRead[2].ToString();
        }
   }
}
