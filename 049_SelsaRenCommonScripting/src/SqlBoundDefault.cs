/*
 * Describes a default object bound either to a table column or to a user-defined type. It supplies
 * the SQL text that SqlBoundObject plugs into its create and drop flow: bind and unbind templates,
 * an existence test chosen by compatibility level, and a batch that unbinds every bound default
 * from one table. An empty ColumnName means the parent itself is the binding target rather than
 * one of its columns, and every query below branches on that.
 */
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    public class SqlBoundDefault : SqlBoundObject
    {
        public const string CLASS_NAME = "Bound Default";
        #region Constructors
        public SqlBoundDefault()
            : base()
        {}

        public SqlBoundDefault(int id, string name, string columnName, ISqlObject parent,
                            IScriptFormatProvider formater)
            : base(id, name, columnName, parent, formater)
        {}
        #endregion

        #region SqlBoundObject Members
        protected override string BindFormatString
        {
            // SqlBoundObject.ScriptCreate fills {0} with QualifiedBoundName and {1} with
            // QualifiedObjectName; both values land right after an N prefix, so they must already
            // be complete string literals.
            get { return "EXEC sp_bindefault @defname=N{0}, @objname=N{1}"; }
        }

        protected override string UnbindFormatString
        {
            // Only the target is named, because sp_unbindefault locates the default from the
            // column or type it is bound to.
            get { return "EXEC sp_unbindefault N{0}"; }
        }
        protected override string XmlObjectName
        {
            get { return "BoundDefault"; }
        }

        #endregion
        #region SqlSubObject Members

        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }

        /// <summary>
        /// Four variants: a column target or a type target, each against either the catalog views
        /// (compatibility 90 and above, or any Azure target) or the older system tables. The column
        /// forms match the parent table, the bound default and the column name. The sys.types form
        /// also narrows by schema through Parent.Owner, while systypes is matched on the type name
        /// alone.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                if (ColumnName.Length > 0)
                {
                    if ((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
                    {
                        return string.Format(CultureInfo.InvariantCulture,
                                             "EXISTS(SELECT * FROM sys.columns" +
                                             " WHERE [object_id]=OBJECT_ID(N{0})" +
                                             " AND [default_object_id]=OBJECT_ID(N{1})" +
                                             " AND [name]=N{2})",
                                             Formater.SqlQuoted(Parent.QualifiedName),
                                             QualifiedBoundName,
                                             Formater.SqlQuoted(ColumnName));
                    }
                    else
                    {
                        return string.Format(CultureInfo.InvariantCulture,
                                             "EXISTS(SELECT * FROM syscolumns" +
                                             " WHERE [id]=OBJECT_ID(N{0})" +
                                             " AND [cdefault]=OBJECT_ID(N{1})" +
                                             " AND [name]=N{2})",
                                             Formater.SqlQuoted(Parent.QualifiedName),
                                             QualifiedBoundName,
                                             Formater.SqlQuoted(ColumnName));
                    }
                }
                else
                {
                    if ((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
                    {
                        return string.Format(CultureInfo.InvariantCulture,
                                             "EXISTS(SELECT * FROM sys.types" +
                                             " WHERE [name]=N{0}" +
                                             " AND [schema_id]=SCHEMA_ID(N{1})" +
                                             " AND [default_object_id]=OBJECT_ID(N{2}))",
                                             Formater.SqlQuoted(Parent.Name),
                                             Formater.SqlQuoted(Parent.Owner),
                                             QualifiedBoundName);
                    }
                    else
                    {
                        return string.Format(CultureInfo.InvariantCulture,
                                             "EXISTS(SELECT * FROM systypes" +
                                             " WHERE [name]=N{0}" +
                                             " AND [tdefault]=OBJECT_ID(N{1}))",
                                             Formater.SqlQuoted(Parent.Name),
                                             QualifiedBoundName);
                    }
                }
            }
        }
        #endregion
        #region SqlObject Members
        protected override string DropAllScriptTemplate
        {
            get
            {
                return @"  EXEC sp_executesql N'
  DECLARE @sql nvarchar(4000)
  DECLARE CRBND CURSOR LOCAL FAST_FORWARD READ_ONLY FOR
       SELECT ''EXEC sp_unbindefault N''''''+REPLACE(@table,'''''''','''''''''''')+''.''+REPLACE(QUOTENAME(c.name),'''''''','''''''''''')+''''''''
       FROM dbo.syscolumns c
       INNER JOIN dbo.sysobjects d ON d.id=c.cdefault
       WHERE c.id=OBJECT_ID(@table)
       AND d.xtype=''D''
       AND d.parent_obj=0
  OPEN CRBND
  FETCH CRBND INTO @sql
  WHILE @@FETCH_STATUS=0
  BEGIN 
      EXEC sp_executesql @sql
      FETCH CRBND INTO @sql
  END
  CLOSE CRBND DEALLOCATE CRBND',N'@table nvarchar(261)',N";
            }
        }
        #endregion
    }
}
