/*
 * Declares the matrix item for the 2008, 2010 and 2016 definition families as thin subclasses of
 * the matching tablix item types. Each constructor only forwards its arguments, so all parsing and
 * properties come from the tablix base, while IMatrix lets callers treat these items as matrices.
 */
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items;
using SSRSLoader.Interfaces.CatalogItems.Base;
using System.Xml.Linq;

namespace SSRSLoader.CatalogItemDefinitions.Report.Items
{
    /// <summary>
    /// Adds no members of its own, so any change to matrix behaviour for this version has to go
    /// into Tablix2008 or its bases.
    /// </summary>
    public class Matrix2008 : Tablix2008, IMatrix
    {
        public Matrix2008(
            Context context,
            ICatalogItem host,
            XElement definition,
            Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(
                context,
                host,
                definition,
                parent)
        { }
    }
    
    public class Matrix2010 : Tablix2010, IMatrix
    {
        public Matrix2010(
            Context context,
            ICatalogItem host,
            XElement definition,
            Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(
                context,
                host,
                definition,
                parent)
        { }
    }
    
    public class Matrix2016 : Tablix2016, IMatrix
    {
        public Matrix2016(
            Context context,
            ICatalogItem host,
            XElement definition,
            Interfaces.CatalogItemDefinitions.Report.Items.Base.IItem parent)
            : base(
                context,
                host,
                definition,
                parent)
        { }
    }
}
