/*
 * Exposes one database-level DDL trigger by drawing on two sources. The scripter trigger passed to
 * the constructor supplies identity, dates, enabled, encrypted and system flags, the CLR details
 * and the CREATE script. The SMO trigger from the parent database supplies text, option settings
 * and events. The SMO trigger, the event set and the extended properties are each built on first
 * use and then cached for the life of the object.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Enforce.SqlMetaData;

using Microsoft.SqlServer.Management.Smo;

using System;
using IScriptable = SelsaRen.Enforce.SqlMetaData.IScriptable;
using ImplementationType = SelsaRen.Enforce.SqlMetaData.ImplementationType;

namespace SelsaRen.Enforce.SqlServer
{
  public sealed class DatabaseDdlTrigger : DatabaseSubObject, IScriptable
  {
    /// <summary>
    /// Keeps the trigger in its own field as well as passing it to the base, so that properties can
    /// test for the CLR subtype.
    /// </summary>
    internal DatabaseDdlTrigger(Sql2005DDLTrigger t, Database db)
      : base(db, t)
    {
      m_Trigger = t;
    }

    #region Public: Properties

    #region Public: Properties: Normal

    public bool AnsiNullsStatus
    {
      get
      {
        return SmoTrigger.AnsiNullsStatus;
      }
    }

    public string AssemblyName
    {
      get
      {
        // The cast yields null for a T-SQL trigger, so such triggers report an empty string here
        // rather than null.
        Sql2005CLRDDLTrigger t = m_Trigger as Sql2005CLRDDLTrigger;
        if (t != null)
        {
          return t.AssemblyName;
        }
        return string.Empty;
      }
    }

    public int BodyStartIndex
    {
      get
      {
        return SmoTrigger.BodyStartIndex;
      }
    }

    public string ClassName
    {
      get
      {
        Sql2005CLRDDLTrigger t = m_Trigger as Sql2005CLRDDLTrigger;
        if (t != null)
        {
          return t.AssemblyClass;
        }
        return string.Empty;
      }
    }

    public DateTime CreateDate
    {
      get
      {
        return m_Trigger.CreateDate;
      }
    }

    public DateTime DateLastModified
    {
      get
      {
        return SmoTrigger.DateLastModified;
      }
    }

    public DatabaseDdlTriggerEventSet DdlTriggerEvents
    {
      get
      {
        // Wrapped once from the SMO event set and reused, so later changes on the server are not
        // picked up by this instance.
        if (tes == null)
        {
          tes = new DatabaseDdlTriggerEventSet(SmoTrigger.DdlTriggerEvents);
        }

        return tes;
      }
    }

    public ExtendedPropertyCollection ExtendedProperties
    {
      get
      {
        // Created on first access from the scripter trigger, with this object as the owner, and
        // cached after that.
        if (eps == null)
        {
          eps = new ExtendedPropertyCollection(m_Trigger, this);
        }
        return eps;
      }
    }

    public int ID
    {
      get
      {
        return m_Trigger.Id;
      }
    }

    public ImplementationType ImplementationType
    {
      get
      {
        // Any trigger that is not the CLR subtype is reported as Transact-SQL.
        if (m_Trigger is Sql2005CLRDDLTrigger)
        {
          return ImplementationType.SqlClr;
        }
        else
        {
          return ImplementationType.TransactSql;
        }
      }
    }

    public bool IsEnabled
    {
      get
      {
        return m_Trigger.IsEnabled;
      }
    }

    public bool IsEncrypted
    {
      get
      {
        return m_Trigger.IsEncripted;
      }
    }

    public bool IsSystemObject
    {
      get
      {
        return m_Trigger.IsSystemObject;
      }
    }

    public string MethodName
    {
      get
      {
        Sql2005CLRDDLTrigger t = m_Trigger as Sql2005CLRDDLTrigger;
        if (t != null)
        {
          return t.AssemblyMethod;
        }
        return string.Empty;
      }
    }

    public bool NotForReplication
    {
      get
      {
        return SmoTrigger.NotForReplication;
      }
    }

    public bool QuotedIdentifierStatus
    {
      get
      {
        return SmoTrigger.QuotedIdentifierStatus;
      }
    }

    public override SqlObjectTypeScope SqlObjectType
    {
      get
      {
        return SqlObjectTypeScope.DatabaseDdlTrigger;
      }
    }

    public string Text
    {
      get
      {
        return SmoTrigger.Text;
      }
    }

    public string TextBody
    {
      get
      {
        return SmoTrigger.TextBody;
      }
    }

    public string TextHeader
    {
      get
      {
        return SmoTrigger.TextHeader;
      }
    }

    public bool TextMode
    {
      get
      {
        return SmoTrigger.TextMode;
      }
    }

    #endregion

    #endregion

    #region Public: Methods

    public string Script()
    {
      string result;
      // ScriptCreate returns its script through the out parameter, which is passed back unchanged.
      m_Trigger.ScriptCreate(out result);
      return result;
    }

    #endregion

    #region Private: Properties

    private Microsoft.SqlServer.Management.Smo.DatabaseDdlTrigger SmoTrigger
    {
      get
      {
        // Looked up once by this object's Name in the parent database's SMO trigger collection and
        // cached; every SMO-backed property goes through this lookup.
        if (trigger == null)
        {
          trigger = Database.SmoDatabase.Triggers[Name];
        }
        return trigger;
      }
    }

    #endregion

    #region Private: Fields

    private readonly Sql2005DDLTrigger m_Trigger;
    /// <summary>
    /// Lazily filled cache for DdlTriggerEvents.
    /// </summary>
    private DatabaseDdlTriggerEventSet tes;
    private ExtendedPropertyCollection eps;
    private Microsoft.SqlServer.Management.Smo.DatabaseDdlTrigger trigger;

    #endregion
  }
}
