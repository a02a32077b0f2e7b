/*
 * Wraps one SMO statistics object so its values can be read either from a live server or from a
 * saved XML snapshot. Each property getter first calls InternalLoad with the lazy-load template;
 * when FromXml has supplied a reader, the value comes from the snapshot cache, otherwise it is
 * fetched through GetProperty on the wrapped SMO object. Five counters (AverageKeyLength, Density,
 * Rows, RowsSampled, Steps) are not read from SMO but parsed from a DBCC SHOW_STATISTICS result,
 * run once for every read. ToXml writes attributes and child objects under the same names that
 * InternalLoad reads back, so the two lists must be changed together.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class Statistic : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Statistic>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Template for the DBCC query: {0} takes the parent table text and {1} the statistic name.
        /// Both land inside N'...' literals, so callers pass them through EscapeLiteral first.
        /// </summary>
        private string m_statisticsQuery = "DBCC SHOW_STATISTICS (N'{0}', N'{1}')";

        /// <summary>
        /// Wraps a live SMO statistic. The snapshot loader in StatisticCollection also calls this
        /// with a null original object and then relies on FromXml to attach a reader.
        /// </summary>
        internal Statistic(Microsoft.SqlServer.Management.Smo.Statistic OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public Statistic()
        {
        }

        /// <summary>
        /// Doubles every single quote so a name stays inside its N'...' literal, for example
        /// O'Brien becomes O''Brien. A null input gives null back.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// ToXml calls this overload when IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
           return GenerateScript();
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Only stores the reader and the parent id. Nothing is read until a property is first
        /// accessed, unless ForceLoad asks for an immediate load.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Writes the object's own attributes first, then its child objects in a fixed order:
        /// script, Urn, columns and properties. Each child gets UniqId as its parent id.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "FileGroup", GetValueSafe<string>(() => FileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "FilterDefinition", GetValueSafe<string>(() => FilterDefinition));
            XmlSerializationHelper.WriteAttributeString(w, "HasFilter", GetValueSafe<bool>(() => HasFilter));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsAutoCreated", GetValueSafe<bool>(() => IsAutoCreated));
            XmlSerializationHelper.WriteAttributeString(w, "IsFromIndexCreation", GetValueSafe<bool>(() => IsFromIndexCreation));
            XmlSerializationHelper.WriteAttributeString(w, "IsTemporary", GetValueSafe<bool>(() => IsTemporary));
            XmlSerializationHelper.WriteAttributeString(w, "LastUpdated", GetValueSafe<DateTime>(() => LastUpdated));
            XmlSerializationHelper.WriteAttributeString(w, "NoAutomaticRecomputation", GetValueSafe<bool>(() => NoAutomaticRecomputation));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
            // In live mode, each of these five attributes runs its own DBCC query, so writing one
            // statistic sends the query five times.
            XmlSerializationHelper.WriteAttributeString(w, "AverageKeyLength", GetValueSafe<double>(()=>AverageKeyLength));
            XmlSerializationHelper.WriteAttributeString(w, "Density", GetValueSafe<double>(()=>Density));
            XmlSerializationHelper.WriteAttributeString(w, "Rows", GetValueSafe<int>(()=>Rows));
            XmlSerializationHelper.WriteAttributeString(w, "RowsSampled", GetValueSafe<int>(()=>RowsSampled));
            XmlSerializationHelper.WriteAttributeString(w, "Steps", GetValueSafe<byte>(()=>Steps));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => UserData));
            WriteEndElement(w);

            // Stores the generated script lines under the AxScript element name, keyed to this
            // object's UniqId.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            if (Urn != null)
                Urn.ToXml(w, UniqId, options);

            // The column list can be left out by type through IgnoreObjectType, while the other
            // children are still written.
            if (!options.IgnoreObjectType[SnapObjectType.STATISTICCOLUMN])
            {
                if (StatisticColumns != null)
                    StatisticColumns.ToXml(w, UniqId, options);
            }

            if (Properties != null)
                Properties.ToXml(w, UniqId, options);

        }

        /// <summary>
        /// Returns false only when there is no reader, which is how every getter decides between
        /// live and snapshot mode. With a reader it returns true on every call, but it reads the
        /// values only on the first call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before the reads, so a later call returns true without reading
                // again, even if one of the reads below throws.
                m_loaded = true;
                // UniqId is kept on the object because it links this entry to its child elements
                // in the snapshot.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FilterDefinition", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasFilter", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsAutoCreated", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFromIndexCreation", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsTemporary", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "LastUpdated", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NoAutomaticRecomputation", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "AverageKeyLength", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "Density", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Rows", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "RowsSampled", true);
                XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "Steps", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);


                // Child objects are read through factories, so each collection is built with this
                // statistic as its owner.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<StatisticColumnCollection>(reader, this, options, "StatisticColumns", () => new StatisticColumnCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// ToString and the DBCC queries both go through this getter, so in live mode they use the
        /// SMO name.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<string>(x => x.Name);
            }
        }

        public double AverageKeyLength
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AverageKeyLength", true);
               
                // The table argument is the text form of the wrapped object's parent, taken from
                // the live object.
                string table = GetProperty(x => x.Parent.ToString());

                // Runs on the wrapped object's own connection. The first result table holds a
                // single header row.
                DataSet ds = GetProperty(x => x.ExecutionManager.ConnectionContext.ExecuteWithResults(string.Format(m_statisticsQuery, EscapeLiteral(table), EscapeLiteral(Name))));
                // Reads column index 6 of that first row and parses it with double.Parse, which
                // uses the current culture's number format.
                return double.Parse(ds.Tables[0].Rows[0].ItemArray[6].ToString());
            }
        }

        public double Density
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Density", true);

                string table = GetProperty(x => x.Parent.ToString());

                DataSet ds = GetProperty(x => x.ExecutionManager.ConnectionContext.ExecuteWithResults(string.Format(m_statisticsQuery, EscapeLiteral(table), EscapeLiteral(Name))));
                // Same query as AverageKeyLength, but it reads column index 5.
                return double.Parse(ds.Tables[0].Rows[0].ItemArray[5].ToString());
            }
        }

        public string FileGroup
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroup", true);
                else
                    return GetProperty<string>(x => x.FileGroup);
            }
        }

        public string FilterDefinition
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FilterDefinition", true);
                else
                    return GetProperty<string>(x => x.FilterDefinition);
            }
        }

        public bool HasFilter
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasFilter", true);
                else
                    return GetProperty<bool>(x => x.HasFilter);
            }
        }

        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty<int>(x => x.ID);
            }
        }

        public bool IsAutoCreated
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsAutoCreated", true);
                else
                    return GetProperty<bool>(x => x.IsAutoCreated);
            }
        }

        public bool IsFromIndexCreation
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFromIndexCreation", true);
                else
                    return GetProperty<bool>(x => x.IsFromIndexCreation);
            }
        }

        public bool IsTemporary
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsTemporary", true);
                else
                    return GetProperty<bool>(x => x.IsTemporary);
            }
        }

        public DateTime LastUpdated
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastUpdated", true);
                else
                    return GetProperty<DateTime>(x => x.LastUpdated);
            }
        }

        public bool NoAutomaticRecomputation
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NoAutomaticRecomputation", true);
                else
                    return GetProperty<bool>(x => x.NoAutomaticRecomputation);
            }
        }

        public int Rows
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Rows", true);
                string table = GetProperty(x => x.Parent.ToString());

                DataSet ds = GetProperty(x => x.ExecutionManager.ConnectionContext.ExecuteWithResults(string.Format(m_statisticsQuery, EscapeLiteral(table), EscapeLiteral(Name))));
                // Reads column index 2 and parses it as int. int.Parse throws if the text is not a
                // whole number within the Int32 range.
                return int.Parse(ds.Tables[0].Rows[0].ItemArray[2].ToString());
            }
        }

        public int RowsSampled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowsSampled", true);
                string table = GetProperty(x => x.Parent.ToString());

                DataSet ds = GetProperty(x => x.ExecutionManager.ConnectionContext.ExecuteWithResults(string.Format(m_statisticsQuery, EscapeLiteral(table), EscapeLiteral(Name))));
                // Reads column index 3 of the same header row.
                return int.Parse(ds.Tables[0].Rows[0].ItemArray[3].ToString());
            }
        }

        public StatisticColumnCollection StatisticColumns
        {
            get
            {
                // In live mode, every read builds a new wrapper around the SMO column collection,
                // so two reads do not return the same instance.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<StatisticColumnCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StatisticColumns");
                else
                    return new StatisticColumnCollection(GetProperty<Microsoft.SqlServer.Management.Smo.StatisticColumnCollection>(x => x.StatisticColumns), this);
            }
        }

        public byte Steps
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<byte>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Steps", true);
                string table = GetProperty(x => x.Parent.ToString());

                DataSet ds = GetProperty(x => x.ExecutionManager.ConnectionContext.ExecuteWithResults(string.Format(m_statisticsQuery, EscapeLiteral(table), EscapeLiteral(Name))));
                // Reads column index 4. byte.Parse throws an OverflowException for any value
                // outside 0 to 255.
                return byte.Parse(ds.Tables[0].Rows[0].ItemArray[4].ToString());
            }
        }
    }
}
