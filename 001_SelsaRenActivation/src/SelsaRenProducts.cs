/*
 * Lists the products as long-valued enum members, each tagged with a Description attribute holding
 * its display name, which reflection can read to show a name for a given value.
 */
using System;
using System.ComponentModel;

namespace SelsaRen.Activation
{
    [Serializable]
    public enum SelsaRenProducts : long
    {
        [Description("SelsaRen Recover")]
        Recover2014 = 3001006812014,
        [Description("SelsaRen Comply")]
        Comply2014 = 3001006802014,
        [Description("SelsaRen Data Diff")]
        DataDiff2014 = 3002676122014,
        /// <summary>
        /// Each value ends in the digits 2014, the same as its member name.
        /// </summary>
        [Description("SelsaRen Diff")]
        Diff2014 = 1678312014,
        [Description("SelsaRen Diff API")]
        DiffAPI2014 = 3001718372014,
        [Description("SelsaRen Doc")]
        Doc2014 = 2026962014,
        [Description("SelsaRen Restore")]
        Restore2014 = 3005280102014,
        [Description("SelsaRen Log")]
        Log2014 = 1832362014,
        [Description("SelsaRen Log API")]
        LogAPI2014 = 3001687962014,
        [Description("SelsaRen Monitor")]
        Monitor2014 = 3001015152014,
        [Description("SelsaRen Audit")]
        Audit2014 = 1415732014,
        [Description("SelsaRen Audit Viewer")]
        AuditViewer2014 = 3001006782014,
        [Description("SelsaRen Build")]
        Build2014 = 3004316712014,
        [Description("SelsaRen Clean")]
        Clean2014 = 1434802014,
        [Description("SelsaRen Profile")]
        Profile2014 = 3001718382014,
        [Description("SelsaRen Script")]
        Script2014 = 1411412014,
        [Description("SelsaRen Source Control")]
        SourceControl2014 = 3004821622014,
    }
}
