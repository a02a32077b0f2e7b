/*
 * Wraps a server's languages, which come from one of three sources: a saved snapshot read through
 * SnapReader, a live SMO LanguageCollection, or a DataTable of locale ids matched against the
 * server's languages. The lookups check them in that order: a reader makes InternalLoad return
 * true and the snapshot answers; otherwise OriginalCollection is queried through GetProperty;
 * otherwise the prebuilt m_LanguagesTable is used. FromXml only stores the reader, so the snapshot
 * is read once on first use. ToXml writes the collection's attributes and then every language that
 * the enumerator yields.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace SelsaRen.Common.ServerLoader
{
    public class LanguageCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.LanguageCollection, Microsoft.SqlServer.Management.Smo.Language, Language>, ISqlObjectCollection, ISqlObjectCollection<Language>
    {
        internal LanguageCollection(Microsoft.SqlServer.Management.Smo.LanguageCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }
        /// <summary>
        /// Non-null only after the DataTable constructor runs; being non-null is what chooses the
        /// table source in the enumerator.
        /// </summary>
        List<Language> m_LanguagesTable = null;
        Microsoft.SqlServer.Management.Smo.Server ParentServer = null;

        /// <summary>
        /// Each row's "Lcid" value is matched to a language on the server; a row holding 1033
        /// becomes a Language wrapping the server language whose LocaleID is 1033. Rows with no
        /// match add nothing, so the list can be shorter than the table, and a null table leaves it
        /// empty.
        /// </summary>
        internal LanguageCollection(DataTable DtLanguages, SqlObjectBase Parent)
        {
            this.Parent = Parent;
            // The server comes from the top-level parent's OriginalObject; if that object is not
            // an SMO Server the cast yields null.
            ParentServer = this.Parent.GetTopLevelParent().OriginalObject as Microsoft.SqlServer.Management.Smo.Server;
            m_LanguagesTable = new List<Language>();
            if (DtLanguages != null)
            {
                for (int i = 0; i < DtLanguages.Rows.Count; i++)
                {
                    int LCID = Convert.ToInt32(DtLanguages.Rows[i]["Lcid"]);
                    var Lang = GetLanguageByLCID(LCID);
                    if (Lang != null)
                    {
                        var SPInSql2005 = new Language(Lang, this.Parent);
                        m_LanguagesTable.Add(SPInSql2005);
                    }
                }
            }
        }


        public LanguageCollection()
        {
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// The snapshot is yielded first when a reader is set; after that, a null m_LanguagesTable
        /// selects the live collection and a non-null one selects the table.
        /// </summary>
        public new IEnumerator<Language> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Language item in m_snapCollection)
                {
                    yield return item;
                }
            }
            if (m_LanguagesTable == null)
            {
                if (OriginalCollection != null)
                {
                    // Count checks the snapshot before the live collection, so when a reader is
                    // set and the snapshot is empty, Count is 0 and the live items are skipped
                    // too.
                    if (Count == 0)
                        yield break;
                    foreach (var item in OriginalCollection)
                    {
                        Microsoft.SqlServer.Management.Smo.Language l = item as Microsoft.SqlServer.Management.Smo.Language;
                        yield return GetDestinationObject(l);
                    }
                }
            }
            else
            {
                foreach (var Item in m_LanguagesTable)
                    yield return Item;
            }
        }

        /// <summary>
        /// The sources are tried in order: snapshot, then the live collection, then the table. With
        /// none of them available the result is false. Names match by exact string equality.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any((X) => X.Name == Name);
            else if (OriginalCollection != null)
                return GetProperty((X) => X.Contains(Name));
            else if (m_LanguagesTable != null)
            {
                return m_LanguagesTable.Where((x) => x.Name == Name).Any();
            }
            return false;
        }

        /// <summary>
        /// Unlike Contains, this falls through to m_LanguagesTable with no null check when there is
        /// neither a reader nor OriginalCollection.
        /// </summary>
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else if (OriginalCollection != null)
                    return GetProperty((X) => X.Count);
                else
                    return m_LanguagesTable.Count;
            }
        }

        public string Name => "Languages";

        /// <summary>
        /// Only the live collection is refreshed; snapshot and table data are fixed once built, so
        /// the method reports true without doing anything.
        /// </summary>
        public bool Refresh()
        {
            if (OriginalCollection != null)
                return RefreshCollection();
            return true;
        }

        /// <summary>
        /// The live path wraps the SMO item in a new Language on each read, and returns null when
        /// the SMO item is null; the table path returns the stored object.
        /// </summary>
        public new Language this[int Index]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else if (OriginalCollection != null)
                {
                    var t = GetProperty((x) => x[Index]);
                    if (t != null)
                        return new Language(t, Parent);
                    else
                        return null;
                }
                else
                    return m_LanguagesTable[Index];
            }
        }

        /// <summary>
        /// In the snapshot and table paths, a missing name gives null and the first of any
        /// duplicate names wins.
        /// </summary>
        public Language this[string Name]
        {
            get
            {

                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault((x) => x.Name == Name);
                else if (OriginalCollection != null)
                {
                    var t = GetProperty((x) => x[Name]);
                    if (t != null)
                        return new Language(t, Parent);
                    else
                        return null;
                }
                else
                    return m_LanguagesTable.Where((x) => x.Name == Name).FirstOrDefault();
            }
        }

        /// <summary>
        /// The read is deferred unless options.ForceLoad asks for it now, with these options.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// The items come from the enumerator, so whichever source is active is the one written;
        /// each child is given UniqId as its parent id. An exception while writing goes to
        /// ExceptionHandler, and any partial output stays.
        /// </summary>
        public  override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                foreach (Language item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// Returns false only without a reader; m_loaded is set first, so the reads below run at
        /// most once per instance.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {

                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));
                XmlSerializationHelper.GetCollectionCached<Language>(reader, this, options, "Item", m_snapCollection, () => new Language(null, Parent));
            }
            return true;
        }

        /// <summary>
        /// Returns null when the top-level Loader reports no languages; otherwise it gives the
        /// first server language with a matching locale id, or null if none matches.
        /// </summary>
        Microsoft.SqlServer.Management.Smo.Language GetLanguageByLCID(int LCID)
        {
            if ((this.GetTopLevelParent() as Loader).Languages.Count == 0)
                return null;
            // Looks up the language whose locale id matches the LCID.
            return ParentServer.Languages.Cast<Microsoft.SqlServer.Management.Smo.Language>().FirstOrDefault((l) => l.LocaleID == LCID);
        }
    }
}
