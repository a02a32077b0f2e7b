/*
 * Exposes database rules either from a parsed XML snapshot or live from an SMO RuleCollection.
 * InternalLoad chooses the mode: with a reader from FromXml it fills m_snapCollection once and
 * every member answers from that list, and without one the members call GetProperty on
 * OriginalCollection. Rules can be found by name alone or by name and schema. ToXml writes the
 * collection element with State and UserData, then the Urn, Properties and each rule as following
 * elements keyed by UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Collection of Rule
    /// </summary>
    public class RuleCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.RuleCollection, Microsoft.SqlServer.Management.Smo.Rule, Rule>, ISqlObjectCollection, ISqlObjectCollection<Rule>
    {
        /// <summary>
        /// Live mode: keeps the SMO rule collection and the parent object that each Rule wrapper
        /// created on lookup receives.
        /// </summary>
        internal RuleCollection(Microsoft.SqlServer.Management.Smo.RuleCollection OriginalCollection, SqlObjectBase Parent)
            : base(OriginalCollection, Parent)
        {
        }

        /// <summary>
        /// Builds a wrapper with no SMO source, so its rules must come from a snapshot reader
        /// passed to FromXml.
        /// </summary>
        public RuleCollection()
        {

        }

        /// <summary>
        /// Returns null when nothing matches.
        /// </summary>
        public Rule this[string Name, string Schema] 
        {
            // Both Name and Schema must match. Example: with only dbo.R1 loaded, asking for R1 in
            // schema sales returns null.
            get 
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(X => X.Name == Name && X.Schema == Schema);

                // The live lookup uses the SMO two-key indexer and wraps a hit in a new Rule with
                // this collection's Parent.
                Microsoft.SqlServer.Management.Smo.Rule o = GetProperty(x => x[Name, Schema]);    
        
                if(null != o)
                    return new Rule(o, Parent);
        
                return null;
            }
        }


        #region IEnumerable<Rule> Members

        /// <summary>
        /// Makes the non-generic foreach use the same snapshot and live logic as the typed one.
        /// </summary>
        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Yields the snapshot rules when a reader is set, then walks OriginalCollection when it is
        /// present, converting each element with GetDestinationObject. Work starts only on the
        /// first MoveNext.
        /// </summary>
        public new IEnumerator<Rule> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (Rule i
                    in m_snapCollection)
                    yield return i;

            }
            if (null != OriginalCollection)
            {
                // Stops at once when Count is zero, without iterating the SMO collection.
                if (0 == this.Count)
                    yield break;

                foreach (object i 
                    in
                        (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection
                    )
                {
                    // A non-Rule element becomes null through the as-cast before it reaches
                    // GetDestinationObject.
                    yield return GetDestinationObject(i as Microsoft.SqlServer.Management.Smo.Rule);
                }
                    
            }
        }



        /// <summary>
        /// Matches on name alone, ignoring schema. Example: with dbo.R1 and sales.R1 loaded,
        /// Contains("R1") is true.
        /// </summary>
        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            return GetProperty(X => X.Contains(Name));
        }

        public int Count
        {
            get
            {
                // In snapshot mode this is the list size. For instance, four parsed rules give 4
                // without consulting OriginalCollection.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                return GetProperty(x => ((Microsoft.SqlServer.Management.Smo.ISmoCollection)x).Count);
            }
        }

        public string Name { get { return "Rules"; } }

        
        

        #endregion


        public bool Refresh()
        {
            return RefreshCollection();
        }

        public Rule this[string Name]
        {
            get
            {
                // Name-only lookup returns the first snapshot rule with that name, whatever its
                // schema, or null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // A non-null SMO result is wrapped in a new Rule on every call.
                Microsoft.SqlServer.Management.Smo.Rule o = GetProperty(x => x[Name]);
                if (null != o)
                    return new Rule(o, Parent);

                return null;
            }
        }

        public Rule this[int Index]
        {
            get
            {
                // Snapshot indexing uses m_snapCollection's own bounds. Live indexing returns null
                // when the SMO indexer returns null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                Microsoft.SqlServer.Management.Smo.Rule o = GetProperty(x => x[Index]);
                if (null != o)
                    return new Rule(o, Parent);

                return null;
            }
        }



        /// <summary>
        /// Saves the reader and parent id so that the first member access can parse lazily.
        /// ForceLoad parses right away with the caller's options.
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

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {

            WriteStartElement(w, parentId);

        
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));

            // The element is closed before the nested data is written, so the Urn, Properties and
            // rules follow as siblings tied back by UniqId.
            WriteEndElement(w);

            // object in this class
            if (null != this.Urn)
            {
                Urn.ToXml(w, UniqId, options);
            }

            // object in this class
            if (null != this.Properties)
            {
                Properties.ToXml(w, UniqId, options);
            }

            // collection in this class
            try
            {
                // Iterating can parse the snapshot or query SMO. On an exception the loop stops,
                // the error goes to ExceptionHandler.Handle, and rules already written remain.
                foreach (Rule o in this)
                {
                    if (null != o)
                    {
                        o.ToXml(w, UniqId, options);
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// The two-key form of Contains. Example: if only dbo.R1 exists, Contains("R1", "dbo") is
        /// true and Contains("R1", "sales") is false.
        /// </summary>
        public bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            return GetProperty(X => X.Contains(Name, Schema));
        }

        /// <summary>
        /// Returns false only for a null reader, which routes members to the live SMO path. With a
        /// reader it returns true on every call and parses just once.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (null == reader)
                return false;

            if (!m_loaded)
            {
                // Setting the flag before the reads prevents re-entrant parsing, and a read that
                // throws leaves the snapshot marked as loaded.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

        
                // State, UserData, Urn, Properties and the Item elements follow UniqId. Each item
                // is created as a Rule with no SMO object and this collection's Parent, and is
                // added to m_snapCollection.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

        
                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // object in this class
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

                // collection in this class
                XmlSerializationHelper.GetCollectionCached<Rule>(reader, this, options, "Item", m_snapCollection, () => new Rule((Microsoft.SqlServer.Management.Smo.Rule)null, Parent));
            }
            return true;
        }

    }
}
