/*
 * Carries out forum moderation commands on topics and replies. Each command takes a
 * comma-separated ID list. Every numeric ID is passed through nWeb.cf to get a numeric table
 * suffix n, which builds names such as QuaroLin_B1_n or QuaroLin_B2_n before SQL strings go to
 * nDB. Admin dispatches topic commands (flag changes, moves, permanent deletion, restore), and
 * AdminRev does the same for replies. Restores run through the UnDel overloads, which also update
 * U3_ values of the users involved. Permanent deletes run through the TrueDel overloads, and
 * Del_Clear feeds TrueDel every post whose B2_6 is '0' across all numbered B2 tables.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvviTor;
using System.Text.RegularExpressions;//正则表达式引用
//==论坛程序==================================================
namespace SyvaZa
{
    public partial class SyvaZa : System.Web.UI.Page
    {

        /// <summary>
        /// 主题管理专用
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="B1_ID"></param>
        /// <param name="Sel"></param>
        public void Admin(string NB1_ID, string B1_ID, string Sel)
        {
            // Any empty argument makes the whole command a no-op, and the online check below also
            // returns silently, so neither case writes any message.
            if (NB1_ID == "" || B1_ID == "" || Sel == "")
            {
                return;
            }
            User nUser = new User();
            // Every command below relies on LoginName having passed nUser.Online; a user who fails
            // it gets no output at all.
            if (!nUser.Online(LoginName, ""))
            {
                return;
            }

            Potence nPotence = new Potence();
            Config nConfig = new Config();
            Web nWeb = new Web();
            DB nDB = new DB();
            App nApp = new App();
            NB nNB = new NB();
            StringBuilder getStr = new StringBuilder();
            StringBuilder NoPower = new StringBuilder();
            string sqlStr;
            string DB_Name;
            string B1_TB;
            string strB1_TB;
            string UserName;
            string strNB1_ID;

            int Int32_Score;

            int Score_Release = nConfig.Read("16",2);
            int Score_Del     = nConfig.Read("17",2);

            // The ten slots start as empty strings, so ToString() on a slot that nDB.Read does not
            // fill gives "" rather than failing on null. Case "7" reuses this one array for every
            // ID in the list.
            string[] tempStr=new string[10];
            for (int tni = 0; tni < 10; tni++)
            {
                tempStr[tni]="";
            }
            string[] ArrID;
            int ArrLen;
            // Split keeps empty and non-numeric entries: "5,,x,7" gives four items. Each loop
            // below drops every item that fails IsNumericId, so only 5 and 7 are acted on.
            ArrID = B1_ID.Split(',');
            ArrLen = ArrID.Length;
            // Cases 1 to 4 and 10 decide permission once for the page's NB1_ID. Cases 5 to 8
            // decide it per topic from the topic's own NB1_ID. Cases 9, 11 and 12 repeat the
            // page-level test per item. Cases 13 to 15 use the "70" check instead of "68".
            switch(Sel)
            {
                case "1":  //删除到回收站
                    // Permission is refused only when all three tests agree: nPotence.IsNull for
                    // "68" is true and both IsBZ and IsAD are false for this board. Any one of
                    // them passing lets the whole list through.
                    if (nPotence.IsNull(LoginName, "68") &&
                        !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                    {
                        Msg_NoPower();
                        return;
                    }
                    // Unlike the other cases, the raw comma list goes to DelSubjectToRec unsplit
                    // and unfiltered.
                    DelSubjectToRec(B1_ID);
                    break;
                case "2":  //加精
                    if (nPotence.IsNull(LoginName, "68") &&
                        !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        // Two guards run before any SQL is built: the ID must be digits only, and
                        // so must the suffix nWeb.cf returns for "B1_TB" plus that ID. ID 42 with
                        // suffix 3 updates QuaroLin_B1_3 where B1_ID=42. An ID whose suffix is
                        // empty or non-numeric is skipped with no message.
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                // Cases 2, 3, 10 and 4 differ only in the value written to B1_7:
                                // '1', '2', '3' and '4' in that order. Case 5 writes '0' to the
                                // same column.
                                sqlStr = "update " + B1_TB + " set B1_7='1' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    break;
                case "3":  //取消加精
                    if (nPotence.IsNull(LoginName, "68") &&
                        !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                sqlStr = "update " + B1_TB + " set B1_7='2' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    break;
                case "10":  //置顶
                    if (nPotence.IsNull(LoginName, "68") &&
                        !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                sqlStr = "update " + B1_TB + " set B1_7='3' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    break;
                case "4":  //取消置顶
                    if (nPotence.IsNull(LoginName, "68") &&
                        !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                sqlStr = "update " + B1_TB + " set B1_7='4' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }

                    }
                    break;
                case "5":  //开启
                    // getStr collects the NB1_ID of each refused topic, each followed by a comma,
                    // and is shown in one alert after the loop.
                    getStr.Length = 0;
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                // The topic's own board is read only when the "68" check is true.
                                // Otherwise the update runs for every valid ID with no board test.
                                if (nPotence.IsNull(LoginName, "68"))
                                {
                                    sqlStr = "select NB1_ID from " + B1_TB + " where B1_ID=" + strB1_TB;
                                    strNB1_ID = nDB.Read(sqlStr, B1_TB, "NB1_ID");
                                    // The repeated "68" test is already known to be true here, so
                                    // the outcome rests on IsBZ and IsAD for the topic's board. A
                                    // refused topic is skipped with continue, and the rest of the
                                    // list still runs.
                                    if (nPotence.IsNull(LoginName, "68") &&
                                        !nPotence.IsBZ(LoginName, strNB1_ID) && !nPotence.IsAD(LoginName, strNB1_ID))
                                    {
                                        getStr.Append(strNB1_ID).Append(",");
                                        continue;
                                    }
                                }
                                sqlStr = "update " + B1_TB + " set B1_7='0' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }

                    }
                    // A length above 1 means at least one refusal, since each entry adds an ID and
                    // a comma. Refusals in boards 4 and 9 give the text "4,9,".
                    if (getStr.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + getStr.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }
                    break;
                case "6":  //关闭
                    getStr.Length = 0;
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                if (nPotence.IsNull(LoginName, "68"))
                                {
                                    sqlStr = "select NB1_ID from " + B1_TB + " where B1_ID=" + strB1_TB;
                                    strNB1_ID = nDB.Read(sqlStr, B1_TB, "NB1_ID");
                                    // Unlike case 5, only IsBZ is consulted here, so IsAD on the
                                    // topic's board does not let the close through. Case 8 uses
                                    // the same single test.
                                    if (!nPotence.IsBZ(LoginName, strNB1_ID))
                                    {
                                        getStr.Append(strNB1_ID).Append(",");
                                        continue;
                                    }
                                }
                                // Closing writes '3' to B1_5, not B1_7. Cases 7 and 8 write '4'
                                // and '2' to the same column.
                                sqlStr = "update " + B1_TB + " set B1_5='3' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    if (getStr.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + getStr.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }
                    break;
                case "7":  //推荐
                    getStr.Length = 0;
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                // Author and board come from one read into the shared tempStr,
                                // filled in the listed column order: slot 0 is U1_1, slot 1 is
                                // NB1_ID.
                                sqlStr = "select U1_1,NB1_ID from " + B1_TB + " where B1_ID=" + strB1_TB;
                                nDB.Read(sqlStr, B1_TB, "U1_1,NB1_ID", ref tempStr);
                                UserName = tempStr[0].ToString();//用户名
                                strNB1_ID = tempStr[1].ToString();
                                // Here the board is always read, and refusal needs the "68" check
                                // true and IsBZ false. IsAD is not consulted.
                                if (nPotence.IsNull(LoginName, "68") && !nPotence.IsBZ(LoginName, strNB1_ID))
                                {
                                    getStr.Append(strNB1_ID).Append(",");
                                    continue;
                                }
                                else 
                                {
                                    // Flash is called for the author before ReadCache reads U3_7.
                                    // The value is then raised by exactly one, so 12 becomes 13,
                                    // before the topic is flagged.
                                    nUser.Flash(UserName);//参数奖励分数
                                    sqlStr = nUser.ReadCache(UserName, "U3_7");
                                    Int32_Score = Convert.ToInt32(sqlStr) + 1;
                                    nUser.Update(UserName, "U3_7", Int32_Score, "QuaroLin_U3");
                                    B1_TB = "QuaroLin_B1_" + DB_Name;

                                    // Both the topic row (B1_5) and its first post in the matching
                                    // QuaroLin_B2_ table (the row with SubID=0) are set to '4'.
                                    // The table name is rebuilt from DB_Name because B1_TB is
                                    // reassigned between the two statements.
                                    sqlStr = "update " + B1_TB + " set B1_5='4' where B1_ID=" + strB1_TB;
                                    nDB.Write(sqlStr, B1_TB);
                                    B1_TB = "QuaroLin_B2_" + DB_Name;
                                    sqlStr = "update " + B1_TB + " set B2_6='4' where SubID=0 and B1_ID=" + strB1_TB;
                                    nDB.Write(sqlStr, B1_TB);
                                }
                            }
                        }
                    }
                    if (getStr.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + getStr.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }
                    break;
                case "8":  //撤销推荐
                    getStr.Length = 0;
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                if (nPotence.IsNull(LoginName, "68"))
                                {
                                    sqlStr = "select NB1_ID from " + B1_TB + " where B1_ID=" + strB1_TB;
                                    strNB1_ID = nDB.Read(sqlStr, B1_TB, "NB1_ID");
                                    if (!nPotence.IsBZ(LoginName, strNB1_ID))
                                    {
                                        getStr.Append(strNB1_ID).Append(",");
                                        continue;
                                    }
                                }
                                // Case 8 mirrors case 6, writing '2' to B1_5 after the same
                                // IsBZ-only check.
                                sqlStr = "update " + B1_TB + " set B1_5='2' where B1_ID=" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    if (getStr.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + getStr.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }
                    break;
                case "9": //移动
                    // B1_ID is reused to collect accepted IDs, each prefixed with a comma. getStr
                    // gathers the matching table suffixes in the same order, so both lists stay
                    // position-aligned for Move.
                    B1_ID="";
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            // The permission test uses the page's NB1_ID, so it gives the same
                            // answer for every item. When refused, every numeric ID lands in
                            // NoPower and nothing is moved.
                            if (nPotence.IsNull(LoginName, "68") &&
                                !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                            {
                                NoPower.Append(strB1_TB).Append(",");
                            }
                            else 
                            {
                                B1_TB = "B1_TB" + strB1_TB;
                                DB_Name = nWeb.cf(B1_TB);
                                if (IsNumericId(DB_Name))
                                {
                                    B1_ID = B1_ID + "," + strB1_TB;
                                    getStr.Append(DB_Name).Append(',');
                                }
                            }

                        }
                    }
                    // NoPower is filled only in cases 9, 11 and 12, so this length test reflects
                    // refusals from this loop alone.
                    if(NoPower.Length >1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + NoPower.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }
                    
                    // Trimming removes the leading comma: ",5,7" becomes "5,7", and getStr "2,3,"
                    // is trimmed to "2,3" at the call. If nothing survived, the method returns
                    // before Move and before WriteEnd.
                    B1_ID = B1_ID.TrimEnd(',').TrimStart(',');
                    if (B1_ID == "")
                    {
                        return;
                    }
                    // The last argument selects the move mode: "" here, "ToSub" in case 11 and
                    // "ToParent" in case 12. Apart from that the three cases build their lists the
                    // same way.
                    Move(NB1_ID, B1_ID, getStr.ToString().TrimEnd(','),"");
                    // WriteEnd runs only after Move, and only in the three move cases.
                    nWeb.WriteEnd();
                    break;
                case "11"://转版块
                    B1_ID = "";
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            if (nPotence.IsNull(LoginName, "68") &&
                                !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                            {
                                NoPower.Append(strB1_TB).Append(",");
                            }
                            else 
                            {
                                B1_TB = "B1_TB" + strB1_TB;
                                DB_Name = nWeb.cf(B1_TB);
                                if (IsNumericId(DB_Name))
                                {
                                    B1_ID =B1_ID + "," + strB1_TB;
                                    getStr.Append(DB_Name).Append(',');
                                }
                            }
                        }
                    }
                    if (NoPower.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + NoPower.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }

                    B1_ID = B1_ID.TrimEnd(',').TrimStart(',');
                    if (B1_ID == "")
                    {
                        return;
                    }
                    Move(NB1_ID, B1_ID, getStr.ToString().TrimEnd(','),"ToSub");
                    nWeb.WriteEnd();
                    break;
                case "12"://转上级版块
                    B1_ID = "";
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            if (nPotence.IsNull(LoginName, "68") &&
                                !nPotence.IsBZ(LoginName, NB1_ID) && !nPotence.IsAD(LoginName, NB1_ID))
                            {
                                NoPower.Append(strB1_TB).Append(",");
                            }
                            else
                            {
                                B1_TB = "B1_TB" + strB1_TB;
                                DB_Name = nWeb.cf(B1_TB);
                                if (IsNumericId(DB_Name))
                                {
                                    B1_ID = B1_ID + "," + strB1_TB;
                                    getStr.Append(DB_Name).Append(',');
                                }
                            }
                        }
                    }
                    if (NoPower.Length > 1)
                    {
                        nWeb.Write("<script>alert('对版块ID为" + NoPower.ToString() + "下的主题操作失败！因为你没有这些版块的操作权限！')</script>");
                    }

                    B1_ID = B1_ID.TrimEnd(',').TrimStart(',');
                    if (B1_ID == "")
                    {
                        return;
                    }
                    Move(NB1_ID, B1_ID, getStr.ToString().TrimEnd(','), "ToParent");
                    nWeb.WriteEnd();
                    break;
                case "13"://彻底删除选中的主题
                    // Permanent deletion is gated by the "70" check alone; IsBZ and IsAD play no
                    // part in cases 13 to 15.
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                // Del_True runs first with the topic ID and suffix, and only then
                                // is the topic row itself deleted from QuaroLin_B1_n.
                                Del_True(strB1_TB, DB_Name);
                                B1_TB = "QuaroLin_B1_" + DB_Name;
                                sqlStr = "delete from " + B1_TB + " where B1_ID =" + strB1_TB;
                                nDB.Write(sqlStr, B1_TB);
                            }
                        }
                    }
                    // The nApp entries are removed once, after the loop, even when every ID was
                    // skipped. nWeb.GoTo then gets the D5_4 address for the same board.
                    nApp.Del("TablePage_24_DelRev_" + NB1_ID);
                    nApp.Del("TablePage_24_Del_" + NB1_ID);
                    nWeb.GoTo("SyvaZa.aspx?A=D5_4&NB1_ID=" + NB1_ID);
                    break;
                case "14"://清空垃圾箱
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    // Emptying ignores both the ID list and NB1_ID: Del_Clear scans every numbered
                    // B2 table.
                    Del_Clear();
                    nWeb.GoTo("SyvaZa.aspx?A=D5_4&NB1_ID=" + NB1_ID);
                    break;
                case "15"://还原垃圾箱
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB1_TB = ArrID[i].ToString();
                        if (IsNumericId(strB1_TB))
                        {
                            B1_TB = "B1_TB" + strB1_TB;
                            DB_Name = nWeb.cf(B1_TB);
                            if (IsNumericId(DB_Name))
                            {
                                // Each valid ID is restored through UnDelSubject with its suffix.
                                UnDelSubject(strB1_TB, DB_Name);
                            }
                        }
                    }
                    // nNB.Clear and the removal of the two nApp entries happen once after the
                    // loop, whether or not any ID was restored.
                    nNB.Clear();
                    nApp.Del("TablePage_24_" + NB1_ID);
                    nApp.Del("TablePage_24_Del_" + NB1_ID);
                    nWeb.GoTo("SyvaZa.aspx?A=D5_4&NB1_ID=" + NB1_ID);
                    break;
            }
        }


        /// <summary>
        /// 回复的主题专用
        /// </summary>
        /// <param name="NB1_ID"></param>
        /// <param name="B2_ID"></param>
        /// <param name="Sel"></param>
        public void AdminRev(string NB1_ID, string B2_ID, string Sel)
        {
            // Follows the same shape as Admin but for reply IDs. The same empty-argument and
            // online checks return silently, and all three commands require the "70" check to be
            // false.
            if (NB1_ID == "" || B2_ID == "" || Sel == "")
            {
                return;
            }
            User nUser = new User();
            if (!nUser.Online(LoginName, ""))
            {
                return;
            }
            Potence nPotence = new Potence();
            Config nConfig = new Config();
            Web nWeb = new Web();
            App nApp = new App();
            StringBuilder getStr = new StringBuilder();

            int Score_Release = nConfig.Read("16", 2);
            int Score_Del = nConfig.Read("17", 2);

            string DB_Name;
            string B2_TB;
            string strB2_TB;
            string[] tempStr = new string[9];
            for (int tni = 0; tni < 9; tni++)
            {
                tempStr[tni] = "";
            }
            string[] ArrID;
            int ArrLen;
            ArrID = B2_ID.Split(',');
            ArrLen = ArrID.Length;
            switch (Sel)
            {
                case "16"://彻底删除
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB2_TB = ArrID[i].ToString();
                        if (IsNumericId(strB2_TB))
                        {
                            // Reply IDs use the same "B1_TB" key prefix as topic IDs. The returned
                            // suffix becomes the n of QuaroLin_B2_n inside TrueDel and UnDel.
                            B2_TB = "B1_TB" + strB2_TB;
                            DB_Name = nWeb.cf(B2_TB);
                            if (IsNumericId(DB_Name))
                            {
                                // Argument order matters. The two-argument TrueDel takes the
                                // suffix first and the post ID second, while the eleven-argument
                                // overload takes them the other way round.
                                TrueDel(DB_Name, strB2_TB);
                            }
                        }
                    }
                    // Only case 16 removes the nApp entries here. Case 17 relies on UnDel, which
                    // removes the same two entries for each restored post.
                    nApp.Del("TablePage_24_DelRev_" + NB1_ID);
                    nApp.Del("TablePage_24_Del_" + NB1_ID);
                    break;
                case "17"://还原
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    for (int i = 0; i < ArrLen; i++)
                    {
                        strB2_TB = ArrID[i].ToString();
                        if (IsNumericId(strB2_TB))
                        {
                            B2_TB = "B1_TB" + strB2_TB;
                            DB_Name = nWeb.cf(B2_TB);
                            if (IsNumericId(DB_Name))
                            {
                                UnDel(DB_Name, strB2_TB);
                            }
                        }
                    }
                    break;
                case "18"://清空
                    if (nPotence.IsNull(LoginName, "70"))
                    {
                        Msg_NoPower();
                        return;
                    }
                    // Case 18 shares Del_Clear with Admin case 14, so it empties every table
                    // regardless of NB1_ID or the ID list.
                    Del_Clear();
                    break;
            }
        }


        /// <summary>
        /// 还原主题
        /// </summary>
        /// <param name="B1_TB"></param>
        /// <param name="B2_ID"></param>
        private void UnDel(string B1_TB, string B2_ID)
        {
            string sqlStr, B2_TB, B1_ID,SubID,NB1_ID,U1_1;
          
            string[] tempStr = new string[9];
            for (int tni = 0; tni < 9; tni++)
            {
                tempStr[tni] = "";
            }
            DB nDB = new DB();
            B2_TB = "QuaroLin_B2_" + B1_TB;
            // Reads the four columns the six-argument UnDel needs from the post row. Slots that
            // nDB.Read does not fill keep "" from the pre-fill.
            sqlStr = "select NB1_ID,U1_1,SubID,B1_ID from " + B2_TB + " where B2_ID=" + B2_ID;
            nDB.Read(sqlStr, B2_TB, "NB1_ID,U1_1,SubID,B1_ID",ref tempStr);
            NB1_ID = tempStr[0].ToString();
            U1_1 = tempStr[1].ToString();
            SubID = tempStr[2].ToString();
            B1_ID = tempStr[3].ToString();
            // The six-argument overload is chosen by argument count. B1_TB here is the table
            // suffix, not a full table name.
            UnDel(B1_TB, B2_ID,B1_ID,SubID,NB1_ID,U1_1);
        }

        /// <summary>
        /// Restores one post. B2_6 becomes '2', the poster's U3_5 rises by a configured amount and
        /// U3_6 by one. For a first post (SubID "0") the topic row's B1_5 also becomes '2'. For a
        /// reply, the topic starter's U3_25 may rise by one, and the amount comes from key "17"
        /// instead of key "16".
        /// </summary>
        private void UnDel(string B1_TB, string B2_ID,string B1_ID,string SubID,string NB1_ID,string U1_1)
        {
            Config nConfig = new Config();
            User nUser = new User();
            DB nDB = new DB();
            string sqlStr,B1_1,b1_Name;
            int Conf_Score = nConfig.Read("16", 2);
            int Conf_Score2 = nConfig.Read("17",1);
            // Flash runs for the poster before any ReadCache call on that user further down.
            nUser.Flash(U1_1);
            if (SubID != "0")
            {

                B1_1 = "QuaroLin_B1_" + B1_TB;
                string[] tempStr = new string[5];
                tempStr[0] = "select U1_1 from ";
                tempStr[1] = B1_1;
                tempStr[2] = " where B1_ID=";
                tempStr[3] = B1_ID;
                // The B1_5<>'0' filter limits the author lookup to a topic whose B1_5 is not '0'.
                tempStr[4] = " and B1_5<>'0'";
                sqlStr =string.Concat(tempStr);
                b1_Name = nDB.Read(sqlStr, B1_1, "U1_1");
                // The topic starter is credited only when someone else wrote the reply. A replying
                // to B's topic raises B's U3_25 by one, while A replying to A's own topic changes
                // nothing here. Any exception from the update is swallowed.
                if (U1_1 != b1_Name)
                {
                    nUser.Flash(b1_Name);
                    try
                    {
                        nUser.Update(b1_Name, "U3_25", Convert.ToInt32(nUser.ReadCache(b1_Name, "U3_25")) + 1, "QuaroLin_U3");
                    }
                    catch (Exception) { }
                }
                // For replies, the amount added to U3_5 below becomes the key "17" value; first
                // posts keep the key "16" value.
                Conf_Score = Conf_Score2;
            }
            
            B1_1 = "QuaroLin_B2_" + B1_TB;
            sqlStr = "update " + B1_1 + " set B2_6='2' where B2_ID=" + B2_ID;
            nDB.Write(sqlStr, B1_1);
            // Both updates share one try block. A failure in the U3_5 update skips the U3_6 update
            // and is swallowed silently, while the B2_6 change above has already been written.
            try
            {
                nUser.Update(U1_1, "U3_5", Convert.ToInt32(nUser.ReadCache(U1_1, "U3_5")) + Conf_Score, "QuaroLin_U3");
                nUser.Update(U1_1, "U3_6", Convert.ToInt32(nUser.ReadCache(U1_1, "U3_6")) + 1, "QuaroLin_U3");
            }
            catch (Exception) { }

            // Only a first post restores the topic row; restoring a reply leaves B1_5 as it is.
            if (SubID == "0")
            {
                B1_1 = "QuaroLin_B1_" + B1_TB;
                sqlStr = "update " + B1_1 + " set B1_5='2' where B1_ID=" + B1_ID;
                nDB.Write(sqlStr, B1_1);
            }
            NB nNB = new NB();
            App nApp = new App();
            // This cleanup runs for every restored post, so restoring a list of five replies calls
            // nNB.Clear and removes the two nApp entries five times.
            nNB.Clear();
            nApp.Del("TablePage_24_DelRev_" + NB1_ID);
            nApp.Del("TablePage_24_Del_" + NB1_ID);
        }


        //清空垃圾箱
        private void Del_Clear()
        {
            // Finds every post whose B2_6 is '0' in each QuaroLin_B2_n table and deletes it
            // permanently through TrueDel. The table count comes from configuration, and the
            // connection comes from the QuaroLin_B1 route.
            string strSQL, DB_Name, strB1_Tb;
            string SelType = "24";
            int SelInt = 200000;
            int Art_TB = 0;//生成形成表数
            int Art_Cl = 0;//生成形成表个数
            Config nConfig = new Config();
            // Of the three values TableRead fills for type "24", only Art_TB is used afterwards,
            // as the highest table number to scan.
            nConfig.TableRead(SelType, ref SelInt, ref Art_Cl, ref Art_TB);
            DB_Name = "QuaroLin_B1";
            string strConn = "";
            dbType nDbType = default(dbType);
            Road nRoad = new Road();
            // One connection string and database type, read for QuaroLin_B1, serve the queries on
            // every QuaroLin_B2_n table.
            nRoad.Read(DB_Name, ref nDbType, ref strConn);
            string[] arrRoad = new string[10];
            for (int i = 0; i < 10; i++)
            {
                arrRoad[i] = "";
            }
            // The bound is inclusive. Art_TB 2 scans QuaroLin_B2_0, _1 and _2, three queries in
            // all, and Art_TB 0 still scans table 0.
            for (int a = 0; a <= Art_TB; a++)
            {
                strB1_Tb = a.ToString();
                DB_Name = "QuaroLin_B2_" + strB1_Tb;
                strSQL = "select F1_ID,F1_TB,A1_ID,A1_TB,T1_ID,T1_TB,B1_ID,B2_ID,B1_TB,SubID,NB1_ID from " + DB_Name + " where B2_6='0'";
                // Only Access and MSSQL are handled. For any other database type the loop runs but
                // deletes nothing.
                switch (nDbType)
                {
                    case dbType.Access:
                        Del_Clear_MDB(strSQL, strConn);
                        break;
                    case dbType.MSSQL:
                        Del_Clear_SQL(strSQL, strConn);
                        break;
                }
            }
        }

        /// <summary>
        /// Streams the selected rows over SqlClient and passes each row's eleven columns to the
        /// eleven-argument TrueDel.
        /// </summary>
        private void Del_Clear_SQL(string strSQL, string dbConn)
        {
            App nApp = new App();
            string dInt32;
            using (SqlConnection myConnection = new SqlConnection(dbConn))
            {
                SqlCommand myCommand = new SqlCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    // Argument order follows TrueDel's parameter list, with B2_ID before B1_TB and
                    // NB1_ID last.
                    dInt32 = myReader["NB1_ID"].ToString();
                    TrueDel(
                            myReader["B2_ID"].ToString(),
                            myReader["B1_TB"].ToString(),
                            myReader["F1_ID"].ToString(),
                            myReader["F1_TB"].ToString(),
                            myReader["A1_ID"].ToString(),
                            myReader["A1_TB"].ToString(),
                            myReader["T1_ID"].ToString(),
                            myReader["T1_TB"].ToString(),
                            myReader["B1_ID"].ToString(),
                            myReader["SubID"].ToString(),
                            dInt32);
                }
                // The using block disposes the connection even if a TrueDel call throws. That
                // exception ends the scan of this table and of every later one in Del_Clear.
                myCommand.Connection.Close();
                myConnection.Close();
            }
        }

        /// <summary>
        /// Works like Del_Clear_SQL, but through OleDbConnection; Del_Clear calls it when the route
        /// reports an Access database.
        /// </summary>
        private void Del_Clear_MDB(string strSQL, string dbConn)
        {
            App nApp = new App();
            string dInt32;
            using (OleDbConnection myConnection = new OleDbConnection(dbConn))
            {
                OleDbCommand myCommand = new OleDbCommand(strSQL);
                myCommand.Connection = myConnection;
                myCommand.Connection.Open();
                OleDbDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    dInt32 = myReader["NB1_ID"].ToString();
                    TrueDel(
                            myReader["B2_ID"].ToString(),
                            myReader["B1_TB"].ToString(),
                            myReader["F1_ID"].ToString(),
                            myReader["F1_TB"].ToString(),
                            myReader["A1_ID"].ToString(),
                            myReader["A1_TB"].ToString(),
                            myReader["T1_ID"].ToString(),
                            myReader["T1_TB"].ToString(),
                            myReader["B1_ID"].ToString(),
                            myReader["SubID"].ToString(),
                            dInt32);
                }
                myCommand.Connection.Close();
                myConnection.Close();
            }
        }

        /// <summary>
        /// 真正的删除主题
        /// </summary>
        /// <param name="B1_TB">表ID</param>
        /// <param name="B2_ID">主题ID</param>
        private void TrueDel(string B1_TB,string B2_ID)
        {
            // Looks up a post's linked IDs and tables by B2_ID in QuaroLin_B2_n and forwards them
            // to the eleven-argument overload, which takes the suffix and post ID in the opposite
            // order.
            DB nDB = new DB();
            string sqlStr, B2_Str;
            string[] tempStr = new string[10];
            for (int tni = 0; tni < 10; tni++)
            {
                tempStr[tni] = "";
            }
            B2_Str = "QuaroLin_B2_" + B1_TB;
            sqlStr = "select * from " + B2_Str + " where B2_ID=" + B2_ID;
            // nDB.Read fills tempStr by the position of each listed column, not by the select *
            // order. Slot 0 is F1_ID through slot 8, NB1_ID, and slot 9 stays "".
            nDB.Read(sqlStr, B2_Str,"F1_ID,F1_TB,A1_ID,A1_TB,T1_ID,T1_TB,B1_ID,SubID,NB1_ID",ref tempStr);
            string F1_ID = tempStr[0].ToString();
            string F1_TB = tempStr[1].ToString();
            string A1_ID = tempStr[2].ToString();
            string A1_TB = tempStr[3].ToString();
            string T1_ID = tempStr[4].ToString();
            string T1_TB = tempStr[5].ToString();
            string B1_ID = tempStr[6].ToString();
            string SubID = tempStr[7].ToString();
            string NB1_ID = tempStr[8].ToString();
            // B2_ID is passed first here although it arrived second.
            TrueDel(
                    B2_ID,
                    B1_TB,
                    F1_ID,
                    F1_TB,
                    A1_ID,
                    A1_TB,
                    T1_ID,
                    T1_TB,
                    B1_ID,
                    SubID,
                    NB1_ID);
        }

        /// <summary>
        /// Permanently removes one post, in this order: linked F and A rows and the T1 row when
        /// their IDs are not empty; the B2 row; the topic row when a deleted first post leaves no
        /// other qualifying post; files named by [upload] tags in Bak_Read's text; and finally the
        /// Bak_Del call.
        /// </summary>
        private void TrueDel(string B2_ID, string B1_TB,
            string F1_ID, string F1_TB, string A1_ID, string A1_TB,
            string T1_ID, string T1_TB, string B1_ID, string SubID, string NB1_ID)
        {
            DB nDB = new DB();
            Str nStr = new Str();
            Web nWeb = new Web();
            FileBelrinia nFileBelrinia = new FileBelrinia();
            string b1_Str;
            string sqlStr;
            // An empty ID means nothing of that kind is deleted. The F2 and A2 rows go before the
            // F1 and A1 rows with the same ID.
            if (F1_ID != "")
            {
                //附表
                b1_Str = "QuaroLin_F2_" + F1_TB;
                sqlStr = "delete from  " + b1_Str + " where F1_ID=" + F1_ID;
                nDB.Write(sqlStr, b1_Str);
                //主表
                b1_Str = "QuaroLin_F1_" + F1_TB;
                sqlStr = "delete from  " + b1_Str + " where F1_ID=" + F1_ID;
                nDB.Write(sqlStr, b1_Str);

            }
            if (A1_ID != "")
            {
                //附表
                b1_Str = "QuaroLin_A2_" + A1_TB;
                sqlStr = "delete from  " + b1_Str + " where A1_ID=" + A1_ID;
                nDB.Write(sqlStr, b1_Str);
                //主表
                b1_Str = "QuaroLin_A1_" + A1_TB;
                sqlStr = "delete from  " + b1_Str + " where A1_ID=" + A1_ID;
                nDB.Write(sqlStr, b1_Str);
            }
            if (T1_ID != "")
            {
                //主表
                b1_Str = "QuaroLin_T1_" + T1_TB;
                sqlStr = "delete from  " + b1_Str + " where T1_ID=" + T1_ID;
                nDB.Write(sqlStr, b1_Str);
            }

            b1_Str = "QuaroLin_B2_" + B1_TB;
            sqlStr = "delete from  " + b1_Str + " where B2_ID=" + B2_ID;
            nDB.Write(sqlStr, b1_Str);

            // Only a first post (SubID "0") can remove the topic. The B1 row is deleted when
            // nDB.IsNull is true for the query on the topic's posts whose B2_6 is not '0'; posts
            // with B2_6 '0' do not count.
            if (SubID == "0")
            {
                b1_Str = "QuaroLin_B2_" + B1_TB;
                string[] tempStr = new string[5];
                tempStr[0] = "select B2_ID from ";
                tempStr[1] = b1_Str;
                tempStr[2] = " where B1_ID=";
                tempStr[3] = B1_ID;
                tempStr[4] = " and B2_6<>'0' ";
                sqlStr =string.Concat(tempStr);
                if (nDB.IsNull(sqlStr, b1_Str))
                {
                    b1_Str = "QuaroLin_B1_" + B1_TB;
                    sqlStr = "delete from  " + b1_Str + " where B1_ID=" + B1_ID;
                    nDB.Write(sqlStr, b1_Str);
                }
            }
            //取出抬头，内容，签名，附加内容中的上传信息
            string[] artStr = new string[3];
            // artStr is shared by every match below and also receives the F3_1 and F3_5 values
            // read from the database.
            for (int u = 0; u < 3; u++)
            {
                artStr[u] = "";
            }
            // Group 2 is the text between [upload] and [/upload], in any letter case. The lazy
            // match stops at the first closing tag and cannot span a line break, since the class
            // allows only spaces, tabs and non-whitespace characters.
            Regex re = new Regex(@"(\[upload\])([ \S\t]*?)(\[\/upload\])", RegexOptions.IgnoreCase);
            // Bak_Read is called after the B2 row has been deleted. Its text, keyed by suffix and
            // post ID, is the only source of upload tags here.
            string strArt=Bak_Read(B1_TB, B2_ID);
            for (Match m = re.Match(strArt); m.Success; m = m.NextMatch())
            {
                // The tag text is decoded by nStr.ToNumUn with 71 and split on commas, and only
                // the first two parts are kept. A result of "3,45,x" gives F3 table suffix 3 and
                // F3_ID 45.
                string[] tempStr= nStr.ToNumUn(m.Groups[2].ToString(),71).Split(',');
                int ArrL = tempStr.Length;
                if (ArrL > 2)
                    ArrL=2;
                for (int i = 0; i < ArrL; i++)
                {
                    artStr[i] = tempStr[i];
                }

                b1_Str = artStr[0].ToString();
                string f3_ID = artStr[1].ToString();
                // A file is deleted only when both parts are non-empty; otherwise the match is
                // passed over.
                if (f3_ID!="" && b1_Str!="")
                {
                    string F3_TB;
                    F3_TB = "QuaroLin_F3_" + b1_Str;
                    sqlStr = "select * from " + F3_TB + " where F3_ID=" + f3_ID;
                    // F3_1 lands in slot 0 and F3_5 in slot 1; they become the file name and the
                    // folder under nWeb.Path(). F3_1 abc with F3_5 9 gives Path()\9\abc.QuaroLin.
                    nDB.Read(sqlStr, F3_TB,"F3_1,F3_5", ref artStr);
                    string FilePathStr = artStr[0].ToString();
                    string NB1_TB = artStr[1].ToString();
                    string File = nWeb.Path() + "\\" + NB1_TB + "\\" + FilePathStr + ".QuaroLin";

                    nFileBelrinia.Del(File);
                }
              }
            // Bak_Del runs last, after every upload tag from Bak_Read's text has been handled.
            Bak_Del(B1_TB,B2_ID);
        }

        //只允许纯数字的编号进入SQL语句
        private static bool IsNumericId(string value)
        {
            // Accepts only ASCII digits 0 to 9. Null and "" return false, and a sign, space,
            // decimal point or full-width digit rejects the value, while leading zeros pass: "007"
            // is true, "-5" and "12 " are false. There is no length limit.
            if (string.IsNullOrEmpty(value))
            {
                return false;
            }
            foreach (char c in value)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}//--------------------主题管理处理页面结束---------------------------
