using System;
using SelsaRen.Engine;

namespace SelsaRen.Backup
{
  // The halves of Table and Row that read from the native engine (082/171, not part of this
  // build): they ask the engine, which refuses.
  public sealed partial class Table
  {
    private bool m_hasClusteredIndex;
    private bool m_hasPrimaryKey;
    private bool m_hasIdentityColumn;

    public bool HasClusteredIndex
    {
      get
      {
        LazyInitialization();
        return m_hasClusteredIndex;
      }
    }

    public bool HasPrimaryKey
    {
      get
      {
        LazyInitialization();
        return m_hasPrimaryKey;
      }
    }

    public bool HasIdentityColumn
    {
      get
      {
        LazyInitialization();
        return m_hasIdentityColumn;
      }
    }

    /// <summary>
    /// The columns and keys of a table are read by the engine.
    /// </summary>
    private void LazyInitialization()
    {
      if (!m_initialized)
      {
        throw new NativeEngineUnavailableException();
      }
    }
  }

  public sealed partial class Row
  {
    /// <summary>
    /// The field values of a row are decoded by the engine.
    /// </summary>
    private void CreateValuesFromCoreRow()
    {
      throw new NativeEngineUnavailableException();
    }
  }
}
