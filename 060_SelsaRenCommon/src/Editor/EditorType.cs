using System.ComponentModel;

namespace SelsaRen.Common.Editor
{
    /// <summary>
    /// The values are explicit, so reordering members does not change them. The SSMS entries use
    /// numbers spaced by ten in release order.
    /// </summary>
    public enum EditorType
    {
        /// <summary>
        /// Internal integrated editor
        /// </summary>
        [Description("Integrated editor")]
        InternalSql = 0,
        /// <summary>
        /// External editor which is specified by path
        /// </summary>
        [Description("External editor")]
        External = 1,
        /// <summary>
        /// Microsoft SQL Server Management Studio 2005
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 2005")]
        Ssms2005 = 90,
        /// <summary>
        /// Microsoft SQL Server Management Studio 2008
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 2008")]
        Ssms2008 = 100,
        /// <summary>
        /// Microsoft SQL Server Management Studio 2012
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 2012")]
        Ssms2012 = 110,
        /// <summary>
        /// Microsoft SQL Server Management Studio 2014
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 2014")]
        Ssms2014 = 120,
        /// <summary>
        /// Microsoft SQL Server Management Studio 2016
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 2016")]
        Ssms2016 = 130,
        /// <summary>
        /// Microsoft SQL Server Management Studio 17
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 17")]
        Ssms17 = 140,
        /// <summary>
        /// Microsoft SQL Server Management Studio 18
        /// </summary>
        [Description("Microsoft SQL Server Management Studio 18")]
        Ssms18 = 150
    }
}
