using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SSRSLoader.CatalogItemDefinitions.Base;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.v2005
{
  
  /// <summary>
  /// Wraps a MatrixRow element; cells are read once, Height on every call.
  /// </summary>
  public class MatrixRowType : XmlDefinitionBase
  {
    #region Fields

    private readonly Lazy<IEnumerable<MatrixCellType>> m_matrixCells;

    #endregion
    #region Constructors

    public MatrixRowType(Context context, ICatalogItem host, XElement definition)
      : base(context, host, definition)
    {
      m_matrixCells = new Lazy<IEnumerable<MatrixCellType>>(GetMatrixCells);
    }

    #endregion
    #region Properties

    
    public string Height
    {
      // Height is the raw size text, not parsed.
      get { return Definition.ElementValueRawSafe(DefinitionNamespace + "Height"); }
    }
    
    public IEnumerable<MatrixCellType> MatrixCells
    {
      get { return m_matrixCells.Value; }
    }

    #endregion
    #region Methods

    private IEnumerable<MatrixCellType> GetMatrixCells()
    {
      // Cells come from MatrixCell children of a MatrixCells container, in document order.
      return Definition.ElementModelsSafe(DefinitionNamespace + "MatrixCells",
        DefinitionNamespace + "MatrixCell",
        x => new MatrixCellType(Context, Host, x));
    }

    #endregion
  }
}
