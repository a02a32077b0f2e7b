/*
 * Extends the 2016 XML index with two child collections, namespaces and paths, and scripts a
 * CREATE SELECTIVE XML INDEX statement when the index type is 2. Other index types fall back to
 * the base scripting. Children reach the collections either through the Add methods or through
 * handlers run while the collections read XML. In both cases each child gets this index's
 * Formater, so it formats its own fragment the same way the index does. ScriptCreate writes the
 * header, then the WITH XMLNAMESPACES list, then the FOR path list, then the index options,
 * delimiter, optional disable and extended properties, in that order.
 */
namespace SelsaRen.Common.Scripting
{
    using SelsaRen.Common.Scripting.Types;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;
    using System.IO;
    using System.Xml;
    using System.Globalization;

    public class Sql2017XmlIndex : Sql2016XmlIndex
    {
        private byte xmlIndexType;
        private int parentId;

        public Sql2017XmlIndex()
        {
            // Hooks the XML-load events so children read from XML become typed namespace and path
            // objects that share this index's formatter.
            Namespaces.OnAddToCollection2 += Namespaces_OnAddToCollection2;
            Paths.OnAddToCollection2 += Paths_OnAddToCollection2;
        }

        private readonly SubObjectsCollection namespaces = new SubObjectsCollection("Namespaces");
        [XmlSerializableMember]
        public SubObjectsCollection Namespaces
        {
            get { return namespaces; }
        }

        private readonly SubObjectsCollection paths = new SubObjectsCollection("Paths");
        [XmlSerializableMember]
        public SubObjectsCollection Paths
        {
            get { return paths; }
        }

        [XmlSerializable]
        public byte XmlIndexType
        {
            get { return xmlIndexType; }
            set { xmlIndexType = value; }
        }

        public int ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        /// <summary>
        /// A namespace without a name gets its 1-based position as its name; with two namespaces
        /// already present, a nameless one becomes "3".
        /// </summary>
        public void AddXmlNamespace(Sql2017XmlIndexNamespace subobj)
        {
            if (string.IsNullOrEmpty(subobj.Name))
            {
                subobj.Name = (namespaces.Count + 1).ToString();
            }

            subobj.Formater = Formater;
            namespaces.Add(subobj);
        }

        /// <summary>
        /// Names and ids are both filled from the 1-based position when missing; with no paths yet,
        /// a path with empty name and Id 0 gets name "1" and Id 1. Setting Id also rebuilds the
        /// path's key.
        /// </summary>
        public void AddXmlPath(Sql2017XmlIndexPath subobj)
        {
            if (string.IsNullOrEmpty(subobj.Name))
            {
                subobj.Name = (paths.Count + 1).ToString();
            }

            if (subobj.Id == 0)
            {
                subobj.Id = paths.Count + 1;
            }

            subobj.Formater = Formater;
            paths.Add(subobj);
        }

        public override bool ScriptCreate(StreamWriter script)
        {
            // Only type 2 is scripted here as a selective XML index; every other type uses the
            // 2016 scripting.
            if (XmlIndexType != 2)
                return base.ScriptCreate(script);

            // These two early returns write nothing yet still report success, so callers see no
            // error for a skipped index.
            if ((Formater.Options.IgnoreIndexes) && (!Formater.Options.IgnoreOptions))
                return true;

            if ((Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005) && (IsScriptForSQLServer))
                return true;
            
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
            
            // Paired with the ANSI_PADDING OFF written near the end for tables whose padding is
            // off, so the CREATE runs with padding on.
            if (!Formater.Options.UseBlankDelimiter && !Formater.Options.IgnoreAnsiPadding)
                script.Write("SET ANSI_PADDING ON{0}", Formater.Go);

            ScriptCheckBeforeCreate(script);

            script.Write("CREATE SELECTIVE ");
            // The empty third argument leaves nothing between the line break and ON, so ON starts
            // the next line; the column name is square-quoted.
            script.Write("XML INDEX {0}{1}{2}" + "ON {3} ({4})",
                QualifiedName,
                Formater.Cr,
                "",
                Parent.QualifiedName,
                Formater.SquareQuoted(ColumnName));


            // Script Namespaces
            if (namespaces.Count > 0)
            {
                // Each entry is written on its own tabbed line, and every entry except the last is
                // followed by a comma; with two namespaces only i = 0 gets one.
                script.Write("{0}WITH XMLNAMESPACES ({0}", Formater.Cr);
                int i = 0;
                foreach (Sql2017XmlIndexNamespace tempNamespace in namespaces)
                {
                    script.Write("{0} ", Formater.Tab);
                    tempNamespace.ScriptCreate(script);

                    if (i < namespaces.Count - 1)
                    {
                        script.Write(",");
                    }

                    script.Write("{0} ", Formater.Cr);

                    i++;
                }
                script.Write(" ){0}", Formater.Cr);
            }

            //Script Paths
            if (paths.Count > 0)
            {
                // Same layout as the namespace list; each path writes its own "name='path' AS ..."
                // fragment.
                script.Write("{0}FOR ({0}", Formater.Cr);
                int i = 0;
                foreach (Sql2017XmlIndexPath tempPath in paths)
                {
                    script.Write("{0} ", Formater.Tab);
                    tempPath.ScriptCreate(script);

                    if (i < paths.Count - 1)
                    {
                        script.Write(",");
                    }

                    script.Write("{0} ", Formater.Cr);

                    i++;
                }
                script.Write(" ){0}", Formater.Cr);
            }

            // Each option group is written when its own ignore switch is off, or always when
            // IgnoreOptions is on; Azure V11 output drops PAD_INDEX, FILLFACTOR and the lock
            // options.
            StringBuilder options = new StringBuilder();
            if (
                (!Formater.Options.IgnoreSecondaryAttributes) ||
                (Formater.Options.IgnoreOptions))
            {
                if ((IsPadIndex) && !IsScriptForAzureV11)
                    options.Append(", PAD_INDEX = ON");
            }

            if (
                (!Formater.Options.IgnoreFillfactor) ||
                (Formater.Options.IgnoreOptions))
            {
                // A fill factor of 0 is treated as unset and is not written.
                if ((FillFactor != 0) && !IsScriptForAzureV11)
                    options.AppendFormat(", FILLFACTOR = {0}", FillFactor);
            }

            if (
                (!Formater.Options.IgnoreSecondaryAttributes) ||
                (Formater.Options.IgnoreOptions))
            {
                if (NoRecompute)
                    options.Append(", STATISTICS_NORECOMPUTE = ON");
            }

            if (
                (!Formater.Options.IgnoreIndexLock) ||
                (Formater.Options.IgnoreOptions))
            {
                if (!AllowRowLocks && !IsScriptForAzureV11)
                    options.Append(", ALLOW_ROW_LOCKS = OFF");

                if (!AllowPageLocks && !IsScriptForAzureV11)
                    options.Append(", ALLOW_PAGE_LOCKS = OFF");
            }

            if (options.Length > 0)
            {
                // Every piece starts with ", ", so dropping the first character turns ", PAD_INDEX
                // = ON, FILLFACTOR = 80" into " PAD_INDEX = ON, FILLFACTOR = 80" inside WITH ( ).
                options.Remove(0, 1);
                script.Write(
                    string.Format(CultureInfo.InvariantCulture, "{0}WITH ({1})", Formater.Cr, options));
            }

            script.Write(Formater.Delimiter);

            // A disabled index is still created first and then disabled by a separate statement.
            if (IsDisabled)
            {
                script.Write(
                    string.Format(CultureInfo.InvariantCulture,
                        "ALTER INDEX {0} ON {1} DISABLE",
                        QualifiedName,
                        Parent.QualifiedName));
                script.Write(Formater.Delimiter);

            }

            // Padding is switched back off only when the parent is an SqlTable with padding off;
            // any other parent type never gets this line.
            SqlTable parentTable = Parent as SqlTable;
            if ((!Formater.Options.UseBlankDelimiter) &&
                (parentTable != null && !parentTable.IsAnsiPaddingOn) &&
                (!Formater.Options.IgnoreAnsiPadding))
                script.Write("SET ANSI_PADDING OFF{0}", Formater.Go);

            if (ExProperties.Count > 0)
            {
                ExProperties.ScriptCreate(script);
            }

            // The stream is flushed before reporting success.
            script.Flush();
            return true;
        }
        
        private object Namespaces_OnAddToCollection2(object objectToAdd, XmlReader xmlReader)
        {
            // Reuses the object passed in when it is a namespace, otherwise makes a new one; the
            // formatter is attached before FromXml reads the element, and the handler itself adds
            // the object to the collection.
            Sql2017XmlIndexNamespace newObject = objectToAdd as Sql2017XmlIndexNamespace ?? new Sql2017XmlIndexNamespace();
            newObject.Formater = Formater;
            newObject.FromXml(xmlReader);

            namespaces.Add(newObject);
            return newObject;
        }

        private object Paths_OnAddToCollection2(object objectToAdd, XmlReader xmlReader)
        {
            // Same steps as the namespace handler, for path objects.
            Sql2017XmlIndexPath newObject = objectToAdd as Sql2017XmlIndexPath ?? new Sql2017XmlIndexPath();
            newObject.Formater = Formater;
            newObject.FromXml(xmlReader);

            paths.Add(newObject);
            return newObject;
        }
    }
}
