/*
 * Named option sets shared across the namespace: protection level, storage kind, page or module
 * kind, display language and an open/close switch. Members take values from 0 in declared order,
 * so inserting or reordering members shifts those values.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace EvviTor
{
    public enum SafeType
    {
        None,
        Low,
        Middle,
    }

    public enum dbType
    {
        Stop,
        Access,
        MSSQL,
    }

    public enum mbType
    {
        DIY,
        PageHtml,
        Share,
        User,
        BBS,
        News,
        HomePage,
        Avatar,
        Message,
        Index,
        Corporation,
        Search,
    }

    public enum lanType
    {
        GB2312,
        BIG5,
        English,
    }

    public enum nbPower
    {
        Open,
        Close,
    }
}
