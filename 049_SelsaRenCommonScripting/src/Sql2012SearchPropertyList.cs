/*
 * Models a search property list and scripts its creation and removal. The constructor wires
 * SearchProperties so that XML loading routes each child through AddToSearchProperty. ScriptCreate
 * emits one CREATE statement followed by one ALTER ... ADD per search property, all in a single
 * batch. The owner can be a principal object or a bare name and id; a set principal takes
 * precedence in every getter.
 */
#region Using

using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;

#endregion

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Search property list
    /// </summary>
    public class Sql2012SearchPropertyList : SqlObject, ISql2012Object
    {
        #region Fields

        /// <summary>
        /// When set, this principal supplies the owner id and name, overriding the two fields
        /// below.
        /// </summary>
        ISql2005DatabasePrincipal owningPrincipal;
        string owningPrincipalName;

        /// <summary>
        /// -1 means no owner id; the OwningPrincipal setter writes it back on every assignment.
        /// </summary>
        int principalId = -1;

        /// <summary>
        /// Child search properties; the name passed in is the collection's serialization name.
        /// </summary>
        readonly SubObjectsCollection searchProperties = new SubObjectsCollection("SearchProperties");
        #endregion Fields

        #region Construction

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012SearchPropertyList()
        {
            objectClass = SqlObjClass.SearchPropertyList;

            // XML deserialization of the collection calls AddToSearchProperty for each child
            // element.
            searchProperties.OnAddToCollection2 += AddToSearchProperty;

            InitOrder();
        }

        #endregion Construction

        #region Properties overrides
        public override string ObjectClassName => "SearchPropertyList";
        public override SqlObjClass ObjectClass => SqlObjClass.SearchPropertyList;
        /// <summary>
        /// Only the name is quoted; the list is not schema-qualified.
        /// </summary>
        public override string QualifiedName => Formater.SquareQuoted(Name);
        #endregion Properties overrides

        #region Methods overrides

        public override bool ScriptCreate(StreamWriter script)
        {
            // Targets strictly below Sql2012 yet above SqlAzureV12 are skipped, and true is
            // returned with nothing written; every other level, Azure V12 and below included, is
            // scripted.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2012 &&
                Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.SqlAzureV12)
            {
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            // The existence check comes before the statement text so it can guard it.
            ScriptCheckBeforeCreate(script);

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("CREATE SEARCH PROPERTY LIST {0}", QualifiedName);

            if (!string.IsNullOrEmpty(OwningPrincipalName))
            {
                // The owner clause is added only for a non-empty owner name; it uses a literal CR
                // LF rather than Formater.Cr.
                builder.AppendFormat("\r\n{0}AUTHORIZATION {1}", Formater.Tab, Formater.SquareQuoted(OwningPrincipalName));
            }

            // Ends the CREATE so each search property can follow as its own ALTER statement.
            builder.Append(";");

            //Search properties
            foreach (Sql2012SearchProperty prop in searchProperties)
            {
                // Each element is cast to Sql2012SearchProperty; an element of any other type
                // throws InvalidCastException.
                builder.AppendFormat("{0}ALTER SEARCH PROPERTY LIST {1}{0}{2}ADD {3}",
                    Formater.Cr, QualifiedName, Formater.Tab, Formater.SqlQuoted(prop.Name));

                builder.AppendFormat("{0}{1}WITH (", Formater.Cr, Formater.Tab);
                builder.AppendFormat("{0}{1}      PROPERTY_SET_GUID = {2},",
                    Formater.Cr, Formater.Tab, Formater.SqlQuoted(prop.PropertyGuid.ToString()));
                builder.AppendFormat("{0}{1}      PROPERTY_INT_ID = {2}",
                    Formater.Cr, Formater.Tab, prop.IntId);
                // The comma sits before PROPERTY_DESCRIPTION, so without a description
                // PROPERTY_INT_ID stays the last entry and needs none.
                if (!string.IsNullOrEmpty(prop.Description))
                {
                    builder.AppendFormat(",{0}{1}      PROPERTY_DESCRIPTION = {2}",
                    Formater.Cr, Formater.Tab, Formater.SqlQuoted(prop.Description));
                }
                builder.AppendFormat("{0}{1}      );", Formater.Cr, Formater.Tab);
            }

            // With existence checks and a non-parser script type, the whole batch, CREATE and
            // ALTERs alike, is wrapped by EncloseInExecuteSql.
            if (Formater.Options.ScriptType != ObjectScriptType.Parser && Formater.Options.CheckForExistence)
            {
                script.Write(Formater.EncloseInExecuteSql(builder.ToString()));
            }
            else
            {
                script.Write(builder.ToString());
            }

            script.Write(Formater.Delimiter);

            script.Flush();

            // The base runs only after this object's statements are written and flushed, and its
            // result becomes the method's result.
            return base.ScriptCreate(script);
        }

        public override string ExistsStatement
        {
            get
            {
                // Matches by name only, using the SQL-quoted Name.
                return string.Format("EXISTS(SELECT * FROM sys.registered_search_property_lists WHERE [name] = {0})", Formater.SqlQuoted(Name));
            }
        }

        public override bool ScriptDrop(System.IO.StreamWriter script)
        {
            // Same skip range as ScriptCreate: nothing is written and true is returned.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2012 &&
                Formater.Options.ScriptCompatibility > ScriptCompatibilityLevel.SqlAzureV12)
            {
                return true;
            }

            // A false from the base aborts the drop and is passed on.
            if (!base.ScriptDrop(script))
            {
                return false;
            }

            // System lists return true without writing a DROP.
            if (IsSystemObject)
            {//Don't script system objects
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));

            ScriptCheckBeforeDrop(script);

            script.Write("DROP SEARCH PROPERTY LIST {0};", QualifiedName);

            script.Write(this.Formater.Delimiter);

            script.Flush();

            return true;
        }

        #endregion Methods overrides

        #region Public Properties

        /// <summary>
        /// Prefers the principal's Id when a principal is set, otherwise the stored id.
        /// </summary>
        [XmlSerializable]
        public int PrincipalId
        {
            get
            {
                if (OwningPrincipal != null)
                    return OwningPrincipal.Id;

                return principalId;
            }
            set
            {
                principalId = value;
            }
        }

        public ISql2005DatabasePrincipal OwningPrincipal
        {
            get
            {
                return owningPrincipal;
            }
            set
            {
                owningPrincipal = value;

                // Keeps principalId in step with the principal; clearing the principal resets it
                // to -1.
                if (value != null)
                {
                    principalId = owningPrincipal.Id;
                }
                else
                {
                    principalId = -1;
                }
            }
        }

        /// <summary>
        /// Reads and writes the raw field. Setting it after OwningPrincipal leaves PrincipalId
        /// still returning the principal's Id.
        /// </summary>
        [XmlSerializable]
        public int OwningPrincipalId
        {
            get => principalId;
            set => principalId = value;
        }

        public string OwningPrincipalName
        {
            get
            {
                // Principal name first, then the stored name, then an empty string, so the result
                // is never null.
                return OwningPrincipal != null ? OwningPrincipal.Name : owningPrincipalName ?? string.Empty;
            }
            set
            {
                // Ignored while a principal is set, since the getter would not read it anyway.
                if (OwningPrincipal == null)
                    owningPrincipalName = value;
            }
        }

        /// <summary>
        /// Represents search properties for search property list
        /// </summary>
        [XmlSerializableMember]
        public SubObjectsCollection SearchProperties => searchProperties;


        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Sets Parent before adding; no duplicate check is made.
        /// </summary>
        public void AddSearchProperty(Sql2012SearchProperty searchProperty)
        {
            searchProperty.Parent = this;

            searchProperties.Add(searchProperty);
        }

        /// <summary>
        /// Add search property from xml node
        /// </summary>
        /// <param name="objectToAdd">Object to be added.</param>
        /// <param name="xmlReader">Input Xml reader</param>
        /// <returns>Object added</returns>
        public virtual object AddToSearchProperty(object objectToAdd, XmlReader xmlReader)
        {
            // Reuses the supplied object when it is a search property, otherwise creates a new one
            // to fill from XML.
            Sql2012SearchProperty searchPropertyToAdd = objectToAdd as Sql2012SearchProperty ?? new Sql2012SearchProperty();

            searchPropertyToAdd.Formater = Formater;
            // Formater is assigned first so FromXml can use it.
            searchPropertyToAdd.FromXml(xmlReader);

            searchPropertyToAdd.Parent = this;

            AddSearchProperty(searchPropertyToAdd);

            return searchPropertyToAdd;
        }
        #endregion Public Methods 
    }
}
