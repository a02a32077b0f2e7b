/*
 * Scripts table constraints as an abstract base for the concrete constraint, index and key kinds.
 * It stores an id and option flags marked for XML serialization. It builds qualified names through
 * the shared formatter, falling back to the bare name when the parent has no owner.
 * ExistsStatement chooses between the sys.objects and dbo.sysobjects catalogs. ScriptDrop writes,
 * in order, a summary, an existence check, the ALTER TABLE DROP statement and a delimiter, then
 * flushes. It writes nothing when the subtype's Ignore option is on.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public abstract class SqlConstraint : SqlSubObject, ISqlConstraint
    {

        /// <summary>
        /// Set only through the Id property or the full constructor; the base class never reads it.
        /// </summary>
        private int id;
        /// <summary>
        /// Gets the id of the object.
        /// </summary>
        /// <value>The id.</value>

        [XmlSerializable()]
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private bool withNoCheck;
        [XmlSerializable()]
        public bool WithNoCheck
        {
            get { return withNoCheck; }
            set { withNoCheck = value; }
        }

        private bool notForReplication;
        [XmlSerializable()]
        public bool NotForReplication
        {
            get { return notForReplication; }
            set { notForReplication = value; }
        }

        private bool isDisabled;
        [XmlSerializable()]
        public bool IsDisabled
        {
            get { return isDisabled; }
            set { isDisabled = value; }
        }

        /// <summary>
        /// Scripts the object disable state.
        /// </summary>
        /// <param name="tab">The tab.</param>
        /// <returns></returns>
        public virtual string ScriptDisableState(string tab)
        {
            // This base version emits nothing, whatever IsDisabled or the other flags hold; only
            // an override can script a disable state.
            return String.Empty;
        }

        public string QualifiedName
        {
            get { return this.Formater.BuildQualifiedName(this.Name); }
        }

        public string QualifiedNameForCheckExistance
        {
            get
            {
                // Parent must be a SqlObject for these casts to succeed. A null or empty OwnerName
                // falls through to the unqualified branch.
                if (Parent != null &&
                    (((SqlObject)Parent).OwnerName != null &&
                    ((SqlObject)Parent).OwnerName.Length > 0))
                {
                    return this.Formater.BuildQualifiedName(((SqlObject)Parent).OwnerName,
                        Name);
                }
                else
                {
                    return this.Formater.BuildQualifiedName(Name);
                }
            }
        }

        internal SqlConstraint()
        {
        }

        internal SqlConstraint(int id, string name, ISqlObject parent, IScriptFormatProvider formater)
            : base(parent, formater)
        {
            // The field is assigned directly, while Name goes through the inherited property.
            this.id = id;

            Name = name;
        }

        /// <summary>
        /// Writes nothing to the script but still reports success.
        /// </summary>
        public override bool ScriptAlter(object anotherObject, StreamWriter script)
        {
            // do nothing
            return true;
        }

        public override string ExistsStatement
        {
            get
            {
                // The enum is compared as an integer, so any level at or above Sql2005, or any
                // Azure target, uses sys.objects. Older levels use the dbo.sysobjects
                // compatibility view.
                if (((int)Formater.Options.ScriptCompatibility >= (int)ScriptCompatibilityLevel.Sql2005)
                    || IsScriptForAzure)
                {
                    return string.Format("EXISTS (SELECT * FROM sys.objects WHERE [object_id]=OBJECT_ID(N{0}) AND [parent_object_id]=OBJECT_ID(N{1}))",
                        Formater.SqlQuoted(Formater.BuildQualifiedName(Parent.Owner, Name)), //N'.....'
                        Formater.SqlQuoted(Parent.QualifiedName) //N'.....'
                        );
                }
                else
                {
                    return string.Format("EXISTS (SELECT * FROM dbo.sysobjects WHERE [id]=OBJECT_ID(N{0}) AND [parent_obj]=OBJECT_ID(N{1}))",
                        Formater.SqlQuoted(Formater.BuildQualifiedName(Parent.Owner, Name)), //N'.....'
                        Formater.SqlQuoted(Parent.QualifiedName) //N'.....'
                        );
                }
            }
        }

        public override bool ScriptDrop(StreamWriter script)
        {
            // Each subtype is tested against its own option, and both SqlForeignKey and
            // SqlReference follow IgnoreForeignKeys. For example, an SqlIndex with IgnoreIndexes
            // true and IgnoreOptions false returns true with nothing written. Setting
            // IgnoreOptions to true disables every skip.
            if (((this is SqlDefaultConstraint && Formater.Options.IgnoreDefaults) ||
                 (this is SqlCheckConstraint && Formater.Options.IgnoreChecks) ||
                 (this is SqlIndex && Formater.Options.IgnoreIndexes) ||
                 (this is SqlStatistics && Formater.Options.IgnoreStatistics) ||
                 (this is SqlPrimaryKey && Formater.Options.IgnorePrimaryKeys) ||
                 (this is SqlUnique && Formater.Options.IgnoreUniques) ||
                 (this is SqlForeignKey && Formater.Options.IgnoreForeignKeys) ||
                 (this is SqlReference && Formater.Options.IgnoreForeignKeys))
                && Formater.Options.IgnoreOptions == false)
            {
                return true;
            }

            script.Write(this.Formater.ProcessSummary(ScriptActionType.Drop, this));

            // The existence check must come before the DROP text so that it guards that statement.
            ScriptCheckBeforeDrop(script);

            script.Write("ALTER TABLE {0} DROP CONSTRAINT {1}", Parent.QualifiedName, QualifiedName);
            script.Write(this.Formater.Delimiter);
            script.Flush();

            return true;
        }
    }
}
