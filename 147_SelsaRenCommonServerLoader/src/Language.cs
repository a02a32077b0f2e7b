/*
 * Wraps one SQL Server language definition and gives its alias, date format, day and month names,
 * first weekday and ids. The values come either from a live SMO Language or from an XML snapshot.
 * Each property calls InternalLoad first: with a snapshot reader, the first call loads every
 * stored attribute and the property then reads the cached value; without a reader, the value comes
 * from the SMO object through GetProperty. FromXml records the reader and leaves loading for later
 * unless ForceLoad is set. ToXml writes the same attribute names that InternalLoad reads back,
 * then the Urn and property collection as records keyed by UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Whether m_reader is null decides which path every property takes.
    /// </summary>
    public class Language : SqlNamedObject<Microsoft.SqlServer.Management.Smo.Language>, ISqlObject
    {
        /// <summary>
        /// Wraps a live SMO language together with its parent wrapper.
        /// </summary>
        internal Language(Microsoft.SqlServer.Management.Smo.Language OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance with no SMO object; FromXml gives it a snapshot reader afterwards.
        /// </summary>
        public Language()
        {
        }
        
        /// <summary>
        /// The attribute name used here must match the one in ToXml and InternalLoad, or snapshot
        /// reads will not find the value.
        /// </summary>
        public string Alias => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Alias", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.Alias);

        public string DateFormat => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateFormat", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.DateFormat);

        public string Days => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Days", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.Days);

        /// <summary>
        /// FirstDayOfWeek is read as a byte, and LangID and MsgLangID as shorts. Each attribute
        /// uses the same type argument here and in InternalLoad.
        /// </summary>
        public byte FirstDayOfWeek => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<byte>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FirstDayOfWeek", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.FirstDayOfWeek);

        public short LangID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<short>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LangID", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.LangID);

        public int LocaleID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocaleID", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.LocaleID);

        public string Months => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Months", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.Months);

        public short MsgLangID => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<short>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MsgLangID", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.MsgLangID);

        public string ShortMonths => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ShortMonths", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.ShortMonths);

        public int Upgrade => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Upgrade", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.Upgrade);
        /// <summary>
        /// Overrides the base Name, so a snapshot instance takes its name from the cache instead of
        /// from the SMO object.
        /// </summary>
        public override string Name => InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ? XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) : GetProperty((Microsoft.SqlServer.Management.Smo.Language x) => x.Name);

        /// <summary>
        /// create object from snapshot
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The options given here are used only for a forced load. Later lazy loads from the
            // getters use SnapOptions.OptionsTemplateLazyLoad.
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(this.m_reader, options);
        }

        public override string ToString()
        {
            // Reading Name can start the whole snapshot load the first time this runs.
            return Name;
        }

        /// <summary>
        /// serialize object
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);

            // In snapshot mode each getter here reads from the cache, so writing a loaded snapshot
            // out again reproduces its stored values.
            XmlSerializationHelper.WriteAttributeString(w, "Alias", GetValueSafe(() => Alias));
            XmlSerializationHelper.WriteAttributeString(w, "DateFormat", GetValueSafe(() => DateFormat));
            XmlSerializationHelper.WriteAttributeString(w, "Days", GetValueSafe(() => Days));
            XmlSerializationHelper.WriteAttributeString(w, "FirstDayOfWeek", GetValueSafe(() => FirstDayOfWeek));
            XmlSerializationHelper.WriteAttributeString(w, "LangID", GetValueSafe(() => LangID));
            XmlSerializationHelper.WriteAttributeString(w, "LocaleID", GetValueSafe(() => LocaleID));
            XmlSerializationHelper.WriteAttributeString(w, "Months", GetValueSafe(() => Months));
            XmlSerializationHelper.WriteAttributeString(w, "MsgLangID", GetValueSafe(() => MsgLangID));
            XmlSerializationHelper.WriteAttributeString(w, "ShortMonths", GetValueSafe(() => ShortMonths));
            XmlSerializationHelper.WriteAttributeString(w, "Upgrade", GetValueSafe(() => Upgrade));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            this.WriteEndElement(w);

            // The Urn and properties are written after the element is ended. They are tied to this
            // language only by this.UniqId, which is passed as their parent id.
            this.Urn?.ToXml(w, this.UniqId, options);
            if (this.Properties != null)
                this.Properties.ToXml(w, this.UniqId, options);
        }

        /// <summary>
        /// Returns false when there is no reader, which sends every getter to the SMO path. With a
        /// reader it loads at most once and returns true on every call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before anything is read. A read that throws is not retried, and
                // any nested InternalLoad call during this block returns true at once.
                m_loaded = true;
                // UniqId is read first, so it is set before the Urn and property records are
                // looked up.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // The return values are discarded. The getters call GetPropertyCached again with
                // these same names and types when they are read.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Alias", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DateFormat", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Days", true);
                XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "FirstDayOfWeek", true);
                XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "LangID", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LocaleID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Months", true);
                XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "MsgLangID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ShortMonths", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Upgrade", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                // The factory builds an SqlPropertyCollection with this object as owner and null
                // as its second argument.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }
    }
}
