/*
 * Presents SQL Agent alerts as a collection backed either by a snapshot reader or by a live SMO
 * AlertCollection. FromXml stores the reader, and InternalLoad then reads the snapshot once into
 * m_snapCollection. After that, Count, Contains, the indexers and enumeration answer from that
 * list. When no reader was given, InternalLoad returns false and the same members go through
 * GetProperty to the SMO collection, wrapping each SMO Alert in a new Alert. ToXml serialises the
 * collection header, its Urn and properties, and then every item, each stamped with this
 * collection's fresh UniqId as parent.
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
    public class AlertCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Agent.AlertCollection, Microsoft.SqlServer.Management.Smo.Agent.Alert, Alert>, ISqlObjectCollection, ISqlObjectCollection<Alert>
    {
        #region Constructor
        internal AlertCollection(Microsoft.SqlServer.Management.Smo.Agent.AlertCollection OriginalCollection, SqlObjectBase Parent)
            :base(OriginalCollection, Parent)
        {
        }
        public AlertCollection() 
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

        public IEnumerator<Alert> GetEnumerator()
        {
            // Both sources are tried in turn. An instance holding a reader and an SMO collection
            // yields the snapshot alerts and then the live ones.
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
                    // Elements that are not SMO Alert objects are wrapped as Alert instances with
                    // a null original object.
                    var S = Obj as Microsoft.SqlServer.Management.Smo.Agent.Alert;
                    yield return GetDestinationObject(S);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot matching is case-sensitive string equality. The live branch relies on
                // the SMO collection's Contains.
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
                // Reports 0 when there is no live collection or when Count throws inside
                // GetProperty.
                return GetProperty(x => x.Count);
            }
        }

        public string Name
        {
            get
            {
                return "Alerts";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public Alert this[string Name]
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
                    // A fresh wrapper is built on every live lookup, so reference equality between
                    // two lookups does not hold.
                    return new Alert(ORet, Parent);
                }
                return null;
            }
        }

        public Alert this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // An out-of-range index throws here. In live mode the same index is handled by
                    // GetProperty and yields null.
                    return m_snapCollection[Index];
                }
                var ORet = GetProperty(x => x[Index]);

                if (ORet != null)
                {
                    return new Alert(ORet, Parent);
                }
                return null;
            }
        }
        #endregion

        #region Xml Serialization Methods
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Deferred loading: nothing is read from the reader until an accessor needs it, unless
            // options.ForceLoad is set.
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
            // Closing the header element first means the Urn, properties and alerts are emitted as
            // following siblings. They reference this collection only through the UniqId passed to
            // them.
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            // An exception thrown while iterating or serialising an alert is handed to
            // ExceptionHandler, so the output can hold only some of the alerts.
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
            // A null reader is the signal for live mode, and every accessor then uses
            // OriginalCollection.
            if (reader == null)
                return false;
            if (m_loaded == false)
            {
                // Setting m_loaded ahead of the reads makes every later call return true without
                // reading again.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null));
                // Each snapshot alert is constructed with a null original object and the
                // collection's Parent, then filled from the reader's Item entries into
                // m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                    () => new Alert(null, Parent));
            }
            return true;
        }
        #endregion
    }

}
