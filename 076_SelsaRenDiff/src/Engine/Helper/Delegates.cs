using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Db.CatalogObjects;

namespace SelsaRen.Diff.Engine.Helper
{
    /// <summary>
    /// Compares two sub objects (constraints, indexes...) of a matched object.
    /// </summary>
    internal delegate bool DelegateOnCompareSubObjects(SqlSubObject obj1, SqlSubObject obj2, CatalogObject co);

    /// <summary>
    /// Compares two columns (or parameters, event types, contracts) of a matched object.
    /// </summary>
    internal delegate bool DelegateOnCompareColumns(IColumn obj1, IColumn obj2, CatalogObject co);

    internal delegate bool DelegateOnCompareColumnsEx(IColumn obj1, IColumn obj2, CatalogObject co);

    /// <summary>
    /// Writes the ALTER script of a matched object.
    /// </summary>
    public delegate bool DelegateOnGenerateAlterScript(CatalogObject obj, StreamWriter scriptBefore, StreamWriter scriptAfter);
}
