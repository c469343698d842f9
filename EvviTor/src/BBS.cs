/*
 * Decides whether a user may read the content that follows, as the Chinese panel heading says, and
 * when the user may not, builds an HTML panel listing the conditions. PowerSet uses values fetched
 * through Web.cfm to build two parallel comma lists: condition codes, and encoded pairs of
 * comparison code and threshold, which CheckYN later unpacks. CK calls CheckYN, which applies the
 * white and black lists, reads the user's fields through User.ReadCache, and runs one of four
 * combination modes over the codes. For each code it calls NeedCheck, which tests one field and
 * writes a table row labelled by NeedName. Rows collect in four StringBuilders, one per mode, and
 * CK places them in matching columns.
 */
using System;
using EvviTor;
using System.Web;
using System.Text;

namespace EvviTor
{
    public class BBS
    {
        /// <summary>
        /// Rewrites Set as its non-empty codes only. Rewrites SetValue as, for each code, Str.ToNum
        /// applied to Dy + "," + Str.ToNum(value), where value and Dy come from Web.cfm with the
        /// keys obj + "Value_" + code and obj + "Dy_" + code. For example, obj "B" and Set "3,,5"
        /// read BValue_3, BDy_3, BValue_5 and BDy_5, and Set becomes "3,5". The incoming SetValue
        /// is ignored; the loop uses it as scratch space and the final assignment replaces it.
        /// </summary>
        public void PowerSet(string obj,ref string Set,ref string SetValue)
        {
            Web Web=new Web();
            Str Str=new Str();
            string S1,S;
            StringBuilder SB=new StringBuilder();
            StringBuilder SB2=new StringBuilder();
            String ATxt=Set;
            string[] SplitStr=ATxt.Split(',');
            int itemp=SplitStr.Length;
            int i;
            for(i=0;i<itemp;i++)
            {
                S1=SplitStr[i].ToString();
                if(S1!="")
                { 
                    SB2.Append(S1).Append(",");
                    S=obj + "Value_" + S1;
                    SetValue = Web.cfm(S);
                    S= obj + "Dy_" + S1;
                    string Dy=Web.cfm(S);
                    string T=Dy + "," + Str.ToNum(SetValue);
                    // The inner ToNum wraps the threshold and the outer one wraps the whole pair.
                    // CheckYN undoes them in reverse order with Str.ToNumUn, splitting on the
                    // comma in between.
                    SB.Append(Str.ToNum(T)).Append(",");
                }
            }
            // Dropping empty entries keeps Set aligned one-to-one with the SetValue list, which
            // CheckYN indexes in parallel.
            Set=SB2.ToString().TrimEnd(',');
            SetValue=SB.ToString().TrimEnd(',');
        }
        /// <summary>
        /// Sets YN to CheckYN's verdict and, only when it is not "Y", fills NeedTxt with an HTML
        /// panel; on "Y" NeedTxt stays empty. CheckUser is the user being tested; SetUser is passed
        /// through to CheckYN unchanged.
        /// </summary>
        public void CK(string CheckUser,string SetUser,string CheckIndex,string Check,string CheckValue,
             ref string YN,ref string NeedTxt)
        {
            NB NB=new NB();
            Web Web=new Web();
            NeedTxt="";
            YN="Y";
            string White="",Black="";
            StringBuilder Need1=new StringBuilder();
            StringBuilder Need2=new StringBuilder();
            StringBuilder Need3=new StringBuilder();
            StringBuilder Need4=new StringBuilder();
            // At most one of the four builders receives rows, the one matching the Check mode, so
            // the other columns render as empty tables.
            YN=this.CheckYN(Check,CheckIndex,CheckValue,CheckUser,SetUser,ref White,ref Black,ref Need1,ref Need2,ref Need3,ref Need4);
            if(YN!="Y")
            {
                NeedTxt="<center><div class=NeedMsg>";
                NeedTxt+="<center>阅读以下内容需要满足的条件</center>";
                NeedTxt+="<table width=100% cellspacing=1 cellpadding=2 class=NeedMsg_TB>";
                if(White!="")
                {
                    NeedTxt+="<tr class=NeedMsgTR><td colspan=4>白名单</td></tr>";
                    NeedTxt+="<tr class=NeedMsgTD><td colspan=4>" + White + "<br><br></td></tr>";
                }
                // Black is filled only when the user was found on the black list, so this row
                // explains a rejection by that list.
                if(Black!="")
                {
                    NeedTxt+="<tr class=NeedMsgTR><td colspan=4>黑名单</td></tr>";
                    NeedTxt+="<tr class=NeedMsgTD><td colspan=4>" + Black + "<br><br></td></tr>";
                }
                // The column headers read, in order: all conditions met, any condition met, at
                // least one not met, none met. They match Check modes 1 to 4 and Need1 to Need4.
                NeedTxt+="<tr class=NeedMsgTR>";
                NeedTxt+="<td>满足以下所有条件</td>";
                NeedTxt+="<td>满足以下任意条件</td>";
                NeedTxt+="<td>其中之一不在其列</td>";
                NeedTxt+="<td>没有其中全部条件</td>";
                NeedTxt+="</tr>";
                NeedTxt+="<tr class=NeedMsgTD>";
                NeedTxt+="<td><table width=100% cellspacing=0 cellpadding=0>" + Need1.ToString() + "</table></td>";
                NeedTxt+="<td><table width=100% cellspacing=0 cellpadding=0>" + Need2.ToString() + "</table></td>";
                NeedTxt+="<td><table width=100% cellspacing=0 cellpadding=0>" + Need3.ToString() + "</table></td>";
                NeedTxt+="<td><table width=100% cellspacing=0 cellpadding=0>" + Need4.ToString() + "</table></td>";
                NeedTxt+="</tr>";
                NeedTxt+="</table>";
                NeedTxt+="</div></center>";
            }
        }
        /// <summary>
        /// Returns "Y" or "N". Check selects the mode: "0" admits everyone, "1" needs every
        /// condition, "2" any condition, "3" at least one failing condition, "4" every condition
        /// failing; any other value falls through to "N" unless a list check decides first.
        /// CheckIndex lists condition codes, and CheckValue holds, at the same positions, the pairs
        /// PowerSet builds. Each mode returns as soon as its outcome is known, so conditions after
        /// the deciding one get no row.
        /// </summary>
        public string CheckYN(string Check,string CheckIndex,string CheckValue,
            string CheckUser,string SetUser,
            ref string White,ref string Black,ref StringBuilder Need1,ref StringBuilder Need2,ref StringBuilder Need3,ref StringBuilder Need4)
        {
            string YN="N";
            string NeedTxt;
            Str Str=new Str();
            // Mode "0" or an empty code list admits the user before any parsing or cache reads.
            if(Check=="0"||CheckIndex=="")
                return "Y";
            // Both arrays are indexed by condition code, so codes must lie in 0 to 29. A larger
            // code throws IndexOutOfRangeException, and a non-numeric one makes Convert.ToInt16
            // throw.
            string[] _Check=new string[30];
            string[] _Type=new string[30];
            for(int i=0;i<30;i++)
            {
                _Check[i]="";
                _Type[i]="";
            }
            string[] _CheckIndex=CheckIndex.Split(',');
            string[] _CheckValue=CheckValue.Split(',');
            string[] _T=new string[2];
            string CheckType;
            string CheckTemp;
            string Temp;
            string Type;
            int TypeNum;
            int _CheckIndexLen=_CheckIndex.Length;
            int j;
            for(j=0;j<_CheckIndexLen;j++)
            {
                CheckType=_CheckIndex[j].ToString();
                TypeNum=Convert.ToInt16(CheckType);
                // CheckValue needs at least as many entries as CheckIndex; the j-th value belongs
                // to the j-th code.
                CheckTemp=_CheckValue[j].ToString();
                // A decoded entry "a,b" sets _Type for that code to "a" and _Check to Str.ToNumUn
                // of "b". An entry that decodes to empty text or has no comma leaves both slots as
                // empty strings.
                Temp=Str.ToNumUn(CheckTemp);
                if (Temp!="")
                {
                    _T=Temp.Split(',');
                    if(_T.Length>1)
                    {
                        _Type[TypeNum]=_T[0];
                        _Check[TypeNum]=Str.ToNumUn(_T[1].ToString());
                    }
                }
            }
            // The white list is tested before the black list, so a user on both is admitted. Each
            // list is the stored value for its code, searched with Str.IsIn.
            if(Str.IsIn("15",_CheckIndex))
            {
                Temp=_Check[15].ToString();
                if(Str.IsIn(CheckUser,Temp)==true)
                {
                    White=Temp;
                    return "Y";
                }
            }
            if(Str.IsIn("16",_CheckIndex))
            {
                Temp=_Check[16].ToString();
                if(Str.IsIn(CheckUser,Temp)==true)
                {
                    Black=Temp;
                    return "N";
                }
            }
            // The user's fields are read once here and passed to NeedCheck for every condition.
            User U=new User();
            string U3_1=U.ReadCache(CheckUser,"U3_1");
            string U3_2=U.ReadCache(CheckUser,"U3_2");
            string U3_3=U.ReadCache(CheckUser,"U3_3");
            string U3_4=U.ReadCache(CheckUser,"U3_4");
            string U3_6=U.ReadCache(CheckUser,"U3_6");
            string U3_7=U.ReadCache(CheckUser,"U3_7");
            string U3_8=U.ReadCache(CheckUser,"U3_8");
            string U3_9=U.ReadCache(CheckUser,"U3_9");
            string U3_10=U.ReadCache(CheckUser,"U3_10");
            string U3_11=U.ReadCache(CheckUser,"U3_11");
            string U3_12=U.ReadCache(CheckUser,"U3_12");
            string U3_13=U.ReadCache(CheckUser,"U3_13");
            string U3_15=U.ReadCache(CheckUser,"U3_15");
            string U3_18=U.ReadCache(CheckUser,"U3_18");
            string U3_22=U.ReadCache(CheckUser,"U3_22");
            string U3_23=U.ReadCache(CheckUser,"U3_23");
            string U3_24=U.ReadCache(CheckUser,"U3_24");
            string U3_25=U.ReadCache(CheckUser,"U3_25");
            // A user that U.IsNull reports gets zero for every numeric field and today's date as
            // registration date, so an at-least-N-days rule with N above zero fails. U3_1 and U3_2
            // keep whatever ReadCache returned.
            if (U.IsNull(CheckUser))
            {
                U3_3="0";
                U3_4="0";
                U3_6="0";
                U3_7="0";
                U3_8="0";
                U3_9="0";
                U3_10="0";
                U3_11="0";
                U3_12="0";
                U3_13="0";
                U3_15="0";
                U3_18=System.DateTime.Now.ToShortDateString() ;
                U3_22="0";
                U3_23="0";
                U3_24="0";
                U3_25="0";
            } 
            // Mode "1": the first failing condition rejects. Code 15 has no case in NeedCheck, so
            // it stays "N" here and rejects any user the white list did not already admit. Code 16
            // is exempt because listed users were rejected above.
            if(Check=="1")
            {
                for(int i=0;i<_CheckIndexLen;i++)
                {
                    CheckType=_CheckIndex[i].ToString();
                    TypeNum=Convert.ToInt16(CheckType);
                    Type=_Type[TypeNum].ToString();
                    Temp=_Check[TypeNum].ToString();
                    // YN is reset on each pass; reaching the end of the loop means every
                    // condition other than the black list has passed.
                    YN="N";
                    NeedTxt="";
                    NeedCheck(CheckType,Type,Temp,U3_1,U3_2,U3_3,U3_4,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_15,U3_18,U3_22,U3_23,U3_24,U3_25,ref YN,ref NeedTxt);
                    Need1.Append(NeedTxt);
                    if(YN=="N"&&CheckType!="16")
                        return "N";
                }
                YN="Y";
            }
            else if(Check=="2")
            {
                // Mode "2": the first passing condition admits. If none passes, YN is still "N"
                // from the last pass and is returned.
                for(int i=0;i<_CheckIndexLen;i++)
                {
                    CheckType=_CheckIndex[i].ToString();
                    TypeNum=Convert.ToInt16(CheckType);
                    Type=_Type[TypeNum].ToString();
                    Temp=_Check[TypeNum].ToString();
                    YN="N";
                    NeedTxt="";
                    NeedCheck(CheckType,Type,Temp,U3_1,U3_2,U3_3,U3_4,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_15,U3_18,U3_22,U3_23,U3_24,U3_25,ref YN,ref NeedTxt);
                    Need2.Append(NeedTxt);
                    if(YN=="Y")
                        return "Y";
                }
            }
            else if(Check=="3")
            {
                // Mode "3": admits as soon as one condition fails, and rejects only when all pass.
                for(int i=0;i<_CheckIndexLen;i++)
                {
                    CheckType=_CheckIndex[i].ToString();
                    TypeNum=Convert.ToInt16(CheckType);
                    Type=_Type[TypeNum].ToString();
                    Temp=_Check[TypeNum].ToString();
                    YN="N";
                    NeedTxt="";
                    NeedCheck(CheckType,Type,Temp,U3_1,U3_2,U3_3,U3_4,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_15,U3_18,U3_22,U3_23,U3_24,U3_25,ref YN,ref NeedTxt);
                    Need3.Append(NeedTxt);
                    if(YN=="N")
                        return "Y";
                }
                YN="N";
            }
            else if(Check=="4")
            {
                // Mode "4": any passing condition rejects; the user is admitted only if every
                // condition fails.
                for(int i=0;i<_CheckIndexLen;i++)
                {
                    CheckType=_CheckIndex[i].ToString();
                    TypeNum=Convert.ToInt16(CheckType);
                    Type=_Type[TypeNum].ToString();
                    Temp=_Check[TypeNum].ToString();
                    YN="N";
                    NeedTxt="";
                    NeedCheck(CheckType,Type,Temp,U3_1,U3_2,U3_3,U3_4,U3_6,U3_7,U3_8,U3_9,U3_10,U3_11,U3_12,U3_13,U3_15,U3_18,U3_22,U3_23,U3_24,U3_25,ref YN,ref NeedTxt);
                    Need4.Append(NeedTxt);
                    if(YN=="Y")
                        return "N";
                }
                YN="Y";
            }
            return YN;
        }
        /// <summary>
        /// Tests one condition: B2_2 is the code, DY the comparison code ("1" means at least,
        /// anything else at most) and ValueT the threshold. T is only ever set to "Y", so the
        /// caller must preset it to "N". For a handled code, NeedTxt gets a row with the label, the
        /// operator and the threshold, followed by a one-pixel separator row.
        /// </summary>
        private void NeedCheck(string B2_2,string DY,string ValueT,
            string U3_1, string U3_2,string U3_3,string U3_4,string U3_6,string U3_7,string U3_8,string U3_9,string U3_10,string U3_11,string U3_12,string U3_13,string U3_15,string U3_18,
            string U3_22,string U3_23,string U3_24,string U3_25,
            ref string T,ref string NeedTxt)
        {
            // Local YN only marks a code without a case (the default branch), so that no row is
            // built for it; the verdict itself goes out through T.
            string YN="";
            string temp="";
            string temp2="";
            int TrueNum=0;
            int SetNum=0;
            System.DateTime LoginDate;
            System.DateTime SetDate;
            // Codes 1 to 14 and 21 each compare one user field with the threshold. For example,
            // code 3 reads U3_6: U3_6 "120", ValueT "100" and DY "1" give 120 >= 100, so T becomes
            // "Y" and the row shows the label, " ≥ " and 100. Both strings must be integers,
            // because Convert.ToInt32 throws on text or an empty string.
            switch(B2_2)
            {
                case "1":
                    TrueNum=Convert.ToInt32(U3_8);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "2":
                    TrueNum=Convert.ToInt32(U3_25);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "3":
                    TrueNum=Convert.ToInt32(U3_6);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "4":
                    TrueNum=Convert.ToInt32(U3_7);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "5":
                    TrueNum=Convert.ToInt32(U3_9);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "6":
                    TrueNum=Convert.ToInt32(U3_10);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "7":
                    TrueNum=Convert.ToInt32(U3_11);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "8":
                    TrueNum=Convert.ToInt32(U3_12);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "9":
                    TrueNum=Convert.ToInt32(U3_15);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "10":
                    TrueNum=Convert.ToInt32(U3_13);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "11":
                    TrueNum=Convert.ToInt32(U3_3);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "12":
                    TrueNum=Convert.ToInt32(U3_4);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "13":
                    TrueNum=Convert.ToInt32(U3_22);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "14":
                    TrueNum=Convert.ToInt32(U3_24);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y"; 
                    }
                    break;
                // Codes 17 to 20 test flags instead of numbers: 17 and 18 need U3_2 to be "1" or
                // "2", and 19 and 20 need U3_1 to be "1" or "0". Setting temp2 makes the row show
                // "Yes" in place of an operator and threshold.
                case "17":
                    temp2="Yes";
                    if(U3_2=="1")  T="Y";
                    break;
                case "18":
                    temp2="Yes";
                    if(U3_2=="2")  T="Y";
                    break;
                case "19":
                    temp2="Yes";
                    if(U3_1=="1")  T="Y";
                    break;
                case "20":
                    temp2="Yes";
                    if(U3_1=="0")  T="Y";
                    break;
                case "21":
                    TrueNum=Convert.ToInt32(U3_23);
                    SetNum=Convert.ToInt32(ValueT);
                    if(DY=="1")
                    {
                        if(TrueNum>=SetNum)  T="Y";
                    }
                    else
                    {
                        if(TrueNum<=SetNum)  T="Y";
                    }
                    break;
                case "22":
                    // ValueT must be an integer count of days, and U3_18 a date string that
                    // Convert.ToDateTime can parse.
                    SetNum=Convert.ToInt32(ValueT);
                    LoginDate= System.DateTime.Now;
                    // Registration date plus N days is compared with now. For example, registered
                    // on the 1st with N=30, code "1" (at least N days) passes from the 31st on, and
                    // any other code passes until then.
                    SetDate=Convert.ToDateTime(U3_18).AddDays(SetNum);    
                    if(DY=="1")
                    {
                        if(SetDate<=LoginDate)  T="Y";
                    }
                    else
                    {
                        if(SetDate>=LoginDate)  T="Y";
                    }
                    break;
                case "23":
                    break;
                case "24":
                    break;
                default:
                    YN="N";
                    break;
            }
            if(YN=="")
            {
                if(temp2=="")
                {
                    temp=" ≤ ";
                    if(DY=="1")  temp=" ≥ ";
                    NeedTxt="<tr height=18><td>" + NeedName(B2_2) + "</td><td>" + temp + "</td><td>" + SetNum + "</td></tr>";
                    NeedTxt+="<tr><td colspan=3><table width=100% cellspacing=0 cellpadding=0><td class=NeedLine height=1></td></table></td></tr>";
                }
                else
                {
                    NeedTxt="<tr height=18><td>" + NeedName(B2_2) + "</td><td></td><td>" + temp2 + "</td></tr>";
                    NeedTxt+="<tr><td colspan=3><table width=100% cellspacing=0 cellpadding=0><td class=NeedLine height=1></td></table></td></tr>";
                }
            }
        }
        /// <summary>
        /// Maps a condition code to the Chinese label shown in NeedCheck's rows, for example "3"
        /// gives 发贴数 (post count) and "22" gives 注册时间 (registration time). Codes without a case
        /// give an empty string.
        /// </summary>
        private string NeedName(string B2_2)
        {
            string temp="";
            switch(B2_2)
            {
                case "1":
                    temp="文章";
                    break;
                case "2":
                    temp="被回贴数";
                    break;
                case "3":
                    temp="发贴数";
                    break;
                case "4":
                    temp="精华数";
                    break;
                case "5":
                    temp="魅力值";
                    break;
                case "6":
                    temp="捐赠值";
                    break;
                case "7":
                    temp="等级";
                    break;
                case "8":
                    temp="在线时间";
                    break;
                case "9":
                    temp="消费累计";
                    break;
                case "10":
                    temp="信用值";
                    break;
                case "11":
                    temp="积分";
                    break;
                case "12":
                    temp="虚拟币";
                    break;
                case "13":
                    temp="体力";
                    break;
                case "14":
                    temp="威望";
                    break;
                case "15":
                    temp="白名单";
                    break;
                case "16":
                    temp="黑名单";
                    break;
                case "17":
                    temp="男";
                    break;
                case "18":
                    temp="女";
                    break;
                case "19":
                    temp="认证会员";
                    break;
                case "20":
                    temp="预备会员";
                    break;
                case "21":
                    temp="经验";
                    break;
                case "22":
                    temp="注册时间";
                    break;
                case "23":
                    temp="好友";
                    break;
                case "24":
                    temp="组织";
                    break;
            }
            return temp;
        }
    }
}
