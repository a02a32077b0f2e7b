/*
 * Exposes SQL Agent alert categories as a collection whose items come from either a snapshot read
 * back through a SnapReader or a live SMO AlertCategoryCollection. Every accessor calls
 * InternalLoad first. Once FromXml has stored a reader, that call fills m_snapCollection on first
 * use and the accessor answers from the snapshot. Without a reader, the accessor falls through to
 * the live collection via GetProperty. ToXml writes the collection's own attributes, then its Urn,
 * its property bag and each item as separate elements tied back to it by UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Mail;
using Microsoft.SqlServer.Management.Smo.Agent;
using Microsoft.SqlServer.Management.Smo.Broker;
using Microsoft.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    public class AlertCategoryCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.AlertCategoryCollection, Microsoft.SqlServer.Management.Smo.Agent.AlertCategory, AlertCategory>, ISqlObjectCollection, ISqlObjectCollection<AlertCategory>
    {
        #region Constructor
        internal AlertCategoryCollection(Microsoft.SqlServer.Management.Smo.Agent.AlertCategoryCollection OriginalCollection, SqlObjectBase Parent)
            :base(OriginalCollection, Parent)
        {
        }
        public AlertCategoryCollection() 
        {
        }
        #endregion
        #region Override

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion
        #region API

        public IEnumerator<AlertCategory> GetEnumerator()
        {
            // The snapshot and the live collection are checked one after the other, not as
            // alternatives. An instance that holds both a reader and an SMO collection therefore
            // yields the snapshot items first and then freshly wrapped live ones.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var x in m_snapCollection)
                {
                    yield return x;
                }
            }
            if (OriginalCollection != null)
            {
                foreach (object Obj in OriginalCollection)
                {
                    // An element that is not an SMO AlertCategory becomes null here and is still
                    // wrapped, which gives a wrapper with no original object.
                    var S = Obj as Microsoft.SqlServer.Management.Smo.Agent.AlertCategory;
                    yield return GetDestinationObject(S);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot lookups compare names with string ==, an exact ordinal match, while the
                // live path leaves the matching to the SMO collection's own Contains.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            return GetProperty(x => x.Contains(Name));
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                // GetProperty gives 0 when there is no live collection or when reading Count
                // throws.
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get
            {
                // The label is the same whichever source the items come from.
                return "AlertCategories";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public AlertCategory this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }
                var ORet = GetProperty(x => x[Name]);
                if (ORet != null)
                {
                    // Each live lookup builds a new wrapper, so two reads of the same name return
                    // distinct AlertCategory instances over the same SMO object.
                    return new AlertCategory(ORet, Parent);
                }
                return null;
            }
        }

        public AlertCategory this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A bad index throws ArgumentOutOfRangeException from the list here. The live
                    // path below instead has the error handled inside GetProperty and returns
                    // null.
                    return m_snapCollection[Index];
                }
                var ORet = GetProperty(x => x[Index]);

                if (ORet != null)
                {
                    return new AlertCategory(ORet, Parent);
                }
                return null;
            }
        }
        #endregion

        #region Xml Serialization Methods
        /// <summary>
        /// Only the reader and parent id are recorded here. Reading is deferred to the first
        /// accessor call unless options.ForceLoad requests it now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before the Urn, properties and items are written. Those are
            // therefore sibling elements linked by the UniqId that WriteStartElement just
            // assigned, not nested children.
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // A failure while enumerating or writing any item goes to ExceptionHandler, and the
            // items already written stay in the output.
            try{
            foreach (var Obj in this)
            {
                if(Obj != null)
                    Obj.ToXml(w, UniqId, options);
            }
            } 
            catch (System.Exception e) { ExceptionHandler.Handle(e, this); }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Returning false without a reader sends every accessor to the live collection.
            if (reader == null)
                return false;
            if (m_loaded == false)
            {
                // The flag is raised before any read, so every later call returns true at once
                // without touching the reader again.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null));
                // Snapshot items are created with the collection's Parent rather than the
                // collection itself, the same parent GetDestinationObject gives to wrapped live
                // items.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                    () => new AlertCategory(null, Parent));
            }
            return true;
        }
        #endregion
    }

}
