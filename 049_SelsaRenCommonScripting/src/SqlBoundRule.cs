/*
 * Describes a rule bound to a table column or to a user-defined type. It gives SqlBoundObject the
 * sp_bindrule and sp_unbindrule templates, an existence test, and a batch that unbinds every rule
 * from one table. It mirrors the bound default, except that rule bindings are found through
 * rule_object_id in the catalog views and through the domain column in the older system tables.
 */
namespace SelsaRen.Common.Scripting
{
    public class SqlBoundRule: SqlBoundObject
    {
        public const string CLASS_NAME = "Bound Rule";
        #region Constructors

        public SqlBoundRule()
            :base()
        {}

        public SqlBoundRule(int id, string name, string columnName, ISqlObject parent,
                            IScriptFormatProvider formater)
            :base( id, name, columnName, parent, formater)
        {}

        #endregion
        #region SqlBoundObject Members
        protected override string BindFormatString
        {
            // {0} is the quoted rule name and {1} the quoted target; SqlBoundObject.ScriptCreate
            // fills both.
            get { return "EXEC sp_bindrule @rulename=N{0}, @objname=N{1}"; }
        }

        protected override string UnbindFormatString
        {
            // Only the target is named; sp_unbindrule works from the column or type the rule is
            // bound to.
            get { return "EXEC sp_unbindrule N{0}"; }
        }

        protected override string XmlObjectName
        {
            get { return "BoundRule"; }
        }

        #endregion
        #region SqlSubObject Members
        public override string ObjectClassName
        {
            get { return CLASS_NAME; }
        }

        /// <summary>
        /// Uses the catalog views at compatibility 90 and above or for any Azure target, and the
        /// system tables otherwise. An empty ColumnName switches the test from a column of the
        /// parent table to the parent type, which sys.types also narrows by schema using
        /// Parent.Owner.
        /// </summary>
        public override string ExistsStatement
        {
            get
            {
                if( ColumnName.Length > 0)
                {
                    if ((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
                    {
                        return string.Format("EXISTS(SELECT * FROM sys.columns" +
                                             " WHERE [object_id]=OBJECT_ID(N{0})" +
                                             " AND [rule_object_id]=OBJECT_ID(N{1})" +
                                             " AND [name]=N{2})",
                                Formater.SqlQuoted( Parent.QualifiedName),
                                QualifiedBoundName,
                                Formater.SqlQuoted(ColumnName));
                    }
                    else
                    {
                        return string.Format("EXISTS(SELECT * FROM syscolumns" +
                                             " WHERE [id]=OBJECT_ID(N{0})" +
                                             " AND [domain]=OBJECT_ID(N{1})" +
                                             " AND [name]=N{2})",
                                Formater.SqlQuoted( Parent.QualifiedName),
                                QualifiedBoundName,
                                Formater.SqlQuoted(ColumnName));
                    }
                }
                else
                {
                    if ((int)Formater.Options.ScriptCompatibility >= 90 || IsScriptForAzure)
                    {
                        return string.Format("EXISTS(SELECT * FROM sys.types" +
                                             " WHERE [name]=N{0}" +
                                             " AND [schema_id]=SCHEMA_ID(N{1})" +
                                             " AND [rule_object_id]=OBJECT_ID(N{2}))",
                                Formater.SqlQuoted( Parent.Name),
                                Formater.SqlQuoted( Parent.Owner),
                                QualifiedBoundName);
                    }
                    else
                    {
                        return string.Format("EXISTS(SELECT * FROM systypes" +
                                             " WHERE [name]=N{0}" +
                                             " AND [domain]=OBJECT_ID(N{1}))",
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
                // A cursor over the syscolumns rows of @table, joined to sysobjects through
                // domain, keeps only rule objects (xtype R). Each row yields an sp_unbindrule
                // command for table.column, which is executed in turn. Quotes are doubled because
                // the batch is itself one N'...' literal, and REPLACE doubles apostrophes inside
                // names. The trailing N expects a quoted table name to be appended as the @table
                // value.
                return @"  EXEC sp_executesql N'
  DECLARE @sql nvarchar(4000)
  DECLARE CRBND CURSOR LOCAL FAST_FORWARD READ_ONLY FOR
       SELECT ''EXEC sp_unbindrule N''''''+REPLACE(@table,'''''''','''''''''''')+''.''+REPLACE(QUOTENAME(c.name),'''''''','''''''''''')+''''''''
       FROM dbo.syscolumns c
       INNER JOIN dbo.sysobjects r ON r.id=c.domain
       WHERE c.id=OBJECT_ID(@table)
       AND r.xtype=''R''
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
