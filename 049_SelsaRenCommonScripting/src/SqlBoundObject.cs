/*
 * Holds the scripting logic shared by rules and defaults that are bound through system procedures
 * to a table column or to a user-defined type. Subclasses supply the bind and unbind templates.
 * This class builds the two quoted names that fill those templates and writes the create and drop
 * scripts in a fixed order: action summary, existence check, statement, delimiter, then extended
 * properties on create. Both script methods return true even when they write nothing, and matching
 * is decided by column name alone.
 */
using System.Globalization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public abstract class SqlBoundObject : SqlSubObject
    {
        private int id;
        /// <summary>
        /// An empty value means the binding targets the parent object itself; QualifiedObjectName
        /// and the subclasses' ExistsStatement branch on it.
        /// </summary>
        private string columnName = string.Empty;
        /// <summary>
        /// An empty value leaves the bound name without an owner prefix in QualifiedBoundName.
        /// </summary>
        private string ownerName = string.Empty;

        #region Constructors
        internal SqlBoundObject()
            : base()
        {}

        internal SqlBoundObject( int id, string name, string columnName, ISqlObject parent, 
                                IScriptFormatProvider formater)
            : base( parent, formater)
        {
            this.id = id;
            Name = name;
            this.columnName = columnName;
        }
        #endregion
        #region Public members

        [XmlSerializable]
        public string ColumnName
        {
            get {return columnName;}
            set {columnName = value;}
        }

        [XmlSerializable]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        [XmlSerializable]
        public string OwnerName
        {
            get { return ownerName; }
            set { ownerName = value; }
        }
        #endregion
        #region Protected members
        protected abstract string BindFormatString { get;} 
        protected abstract string UnbindFormatString { get;}
        /// <summary>
        /// Target name for the bind and unbind templates. For example, ColumnName "Qty" with a
        /// parent qualified name "[dbo].[Orders]" gives "[dbo].[Orders]." plus SquareQuoted("Qty"),
        /// passed through SqlQuoted as one value, because the procedures take table and column as a
        /// single dotted name.
        /// </summary>
        protected virtual string QualifiedObjectName
        {
            get {
                if( ColumnName.Length > 0)
                {
                    return Formater.SqlQuoted(
						string.Format(CultureInfo.InvariantCulture,
                                      "{0}.{1}",
                                      Parent.QualifiedName,
                                      Formater.SquareQuoted(ColumnName)));
                }
                else
                {
                    return Formater.SqlQuoted( Parent.QualifiedName);
                }
            }
        }

        /// <summary>
        /// Name of the rule or default itself, prefixed with the square-quoted owner when OwnerName
        /// is set. The result is passed through SqlQuoted so it can follow an N prefix in the
        /// templates.
        /// </summary>
        protected virtual string QualifiedBoundName
        {
            get
            {
                if( OwnerName.Length > 0)
                {
                    return Formater.SqlQuoted(
						string.Format(CultureInfo.InvariantCulture,
                                      "{0}.{1}",
                                      Formater.SquareQuoted(OwnerName),
                                      Formater.SquareQuoted(Name)));
                }
                else
                {
                    return Formater.SqlQuoted(Formater.SquareQuoted(Name));
                }
            }
        }
        protected abstract string XmlObjectName { get;}
        #endregion
        #region  ISqlScript Members

        /// <summary>
        /// Each per-type ignore flag skips scripting only while IgnoreOptions is false; setting
        /// IgnoreOptions makes every ignore flag be disregarded.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script )
        {
            // configurability of scripting of bound rules and defaults
            if ((this is SqlBoundRule && Formater.Options.IgnoreBoundRules
                    && false == Formater.Options.IgnoreOptions)
                || (this is SqlBoundDefault && Formater.Options.IgnoreBoundDefaults 
                    && false == Formater.Options.IgnoreOptions))
            {
                return true;
            }
            // bound default or rule isn't scripted
            // Azure(V11) doesn't support Bound Rule or Bound Default
            if (IsScriptForAzureV11 && ((this is SqlBoundDefault) || (this is SqlBoundRule)))
			{
				return true;
			}

            script.Write(Formater.ProcessSummary(ScriptActionType.Bind, this));
            ScriptCheckBeforeCreate(script);

			// The bound object fills {0} and the target fills {1}; StreamWriter.Write substitutes
			// them the way string.Format does.
			script.Write(BindFormatString, QualifiedBoundName, QualifiedObjectName);
            script.Write(Formater.Delimiter);
            // Extended properties are scripted only when at least one exists.
            if (ExProperties.Count > 0)
            {
                ExProperties.ScriptCreate( script);
            }
            script.Flush();
            return true;
            }

        /// <summary>
        /// Reports success without writing anything.
        /// </summary>
        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            return true;
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            // configurability of scripting of bound rules and defaults
            if ((this is SqlBoundRule && Formater.Options.IgnoreBoundRules
                    && false == Formater.Options.IgnoreOptions)
                || (this is SqlBoundDefault && Formater.Options.IgnoreBoundDefaults 
                    && false == Formater.Options.IgnoreOptions))
            {
                return true;
            }
            script.Write(Formater.ProcessSummary(ScriptActionType.Unbind, this));
            ScriptCheckBeforeDrop( script);

            // The unbind template takes only the target, so dropping does not need the bound name.
            script.Write(UnbindFormatString, QualifiedObjectName);
            script.Write(Formater.Delimiter);
            script.Flush();
            return true;
        }

        #endregion

        #region ISqlObject Members
        /// <summary>
        /// Any SqlBoundObject is accepted, so a rule and a default on the same column compare as
        /// matching. Name and OwnerName are not compared; column names are compared under the
        /// formatter's case option.
        /// </summary>
        public override bool Matches(SqlSubObject subObjectToMatch)
        {
            if ((subObjectToMatch is SqlBoundObject) == false)
            {
                return false;
            }

            SqlBoundObject nboSubObject = (SqlBoundObject)subObjectToMatch;

            return Formater.CaseOptedEqualNames(ColumnName, nboSubObject.ColumnName);
        }
        #endregion
    }
}
