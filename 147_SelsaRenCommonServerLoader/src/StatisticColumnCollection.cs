/*
 * Serves SQL Server statistic columns either from a live SMO collection or from a snapshot read
 * through a SnapReader. FromXml stores the reader, and the first member that reaches InternalLoad
 * with a non-null reader loads the snapshot once into m_snapCollection. Every later query then
 * answers from that list. With no reader, queries go through GetProperty to the live collection.
 * ToXml writes the collection's attributes, Urn and Properties, then each enumerated column.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using MsStatisticColumnCollection = Microsoft.SqlServer.Management.Smo.StatisticColumnCollection;
using MsStatisticColumn = Microsoft.SqlServer.Management.Smo.StatisticColumn;
namespace SelsaRen.Common.ServerLoader
{
    public class StatisticColumnCollection: SqlObjectsCollection<MsStatisticColumnCollection, MsStatisticColumn, StatisticColumn>, ISqlObjectCollection, ISqlObjectCollection<StatisticColumn>
    {
        #region Constructors

        internal StatisticColumnCollection(MsStatisticColumnCollection OriginalCollection, SqlObjectBase Parent) :
        base (OriginalCollection, Parent)
        {

        }

        public StatisticColumnCollection()
        {

        }

        #endregion

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Nothing here runs until the first MoveNext, so load or server errors surface during
        /// enumeration. Snapshot items come first when a reader is set. Then, if OriginalCollection
        /// is not null, one GetDestinationObject wrapper is yielded per live item, so with both
        /// present a caller sees both sequences.
        /// </summary>
        public new IEnumerator<StatisticColumn> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (StatisticColumn ThisStatisticColumn in m_snapCollection)
                {
                    yield return ThisStatisticColumn;
                }
            }

            if (OriginalCollection != null)
            {
                foreach (object StatisticColumn in OriginalCollection)
                {
                    MsStatisticColumn ThisStatisticColumn = StatisticColumn as MsStatisticColumn;
                    yield return GetDestinationObject(ThisStatisticColumn);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot matching uses C# string ==, which is ordinal and case-sensitive: "Col1"
                // does not match "col1".
                return m_snapCollection.Any(X => X.Name == Name);
            }

            return GetProperty(X => X.Contains(Name));
        }

        public new int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                return GetProperty(x => x.Count);
            }
        }

        public new string Name => "StatisticColumns";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// A missing name gives null on both paths. A live hit builds a new StatisticColumn on
        /// every call, while the snapshot path returns the stored instance each time.
        /// </summary>
        public new StatisticColumn this [string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                MsStatisticColumn OriginalStatisticColumn = GetProperty(x => x[Name]);

                if (OriginalStatisticColumn != null)
                {
                    return new StatisticColumn(OriginalStatisticColumn, Parent);
                }

                return null;
            }
        }

        public new StatisticColumn this [int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection[Index];
                }

                MsStatisticColumn OriginalStatisticColumn = GetProperty(x => x[Index]);

                if (OriginalStatisticColumn != null)
                {
                    return new StatisticColumn(OriginalStatisticColumn, Parent);
                }

                return null;
            }
        }

        #region XML serialization / deserialization

        /// <summary>
        /// Unless ForceLoad is set, loading waits for the first call that reaches InternalLoad, and
        /// that call passes OptionsTemplateLazyLoad, not the options given here.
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
            // The Urn, Properties and each child are written after WriteEndElement and get this
            // collection's UniqId as their parentId, not the parentId received here.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // write properties
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Enumerating here may trigger a snapshot load or a server query.
                foreach (var obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                // An exception from enumeration or from a child's ToXml goes to
                // ExceptionHandler.Handle, so columns already written stay and the rest are
                // skipped.
                ExceptionHandler.Handle(e, this);
            }
        }

        /// <summary>
        /// Returns false only for a null reader; any other reader gives true, which callers take as
        /// "answer from m_snapCollection".
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any read, so a re-entering call returns true at once and
                // a read that throws is not retried. Snapshot children are built with a null
                // original object and this collection's Parent.
                m_loaded = true;
                // load properties
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options,
                    "Properties", () => new SqlPropertyCollection(this, null));

                // load child objects
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new StatisticColumn(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
