/*
 * Wraps a SQL Server Management Objects database options object and exposes a fixed set of its
 * settings as read-only properties. Each value comes either from the live wrapped object or from a
 * saved XML snapshot. Every getter first asks InternalLoad whether a SnapReader is attached. If
 * one is, the value is read by attribute name through XmlSerializationHelper; otherwise it is
 * taken from the wrapped object through GetProperty. FromXml attaches the reader and can load at
 * once, ToXml writes each property back as an attribute, and GetValueSafe turns a throwing getter
 * into a default so one setting cannot stop the write.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Each property name also serves as the XML attribute name in the getters, in ToXml and in
    /// InternalLoad, so renaming one means changing all three places to keep saved snapshots
    /// readable.
    /// </summary>
    public class DatabaseOptions : PropertyGrabber<Microsoft.SqlServer.Management.Smo.DatabaseOptions>
    {
        #region Constructors

        /// <summary>
        /// Wraps a live SMO options object under its parent node; while no reader is attached,
        /// every getter reads from this object.
        /// </summary>
        internal DatabaseOptions(Microsoft.SqlServer.Management.Smo.DatabaseOptions OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {

        }

        /// <summary>
        /// Builds an empty instance with neither a wrapped object nor a parent, meant to be filled
        /// from a snapshot. Until FromXml attaches a reader, InternalLoad returns false and getters
        /// fall through to GetProperty with nothing wrapped.
        /// </summary>
        public DatabaseOptions() : base(null, null)
        {
        }

        #endregion

        #region Properties

        public bool AnsiNullDefault
        {
            // Every property below follows this pattern. InternalLoad returns true only when a
            // reader exists, so a snapshot-backed instance reads the named attribute and a live
            // instance asks the wrapped object. Both the InternalLoad check and the snapshot read
            // pass SnapOptions.OptionsTemplateLazyLoad, not the options given to FromXml.
            get
            {
                // On the first access this call also runs the one-time bulk read in InternalLoad;
                // later accesses skip that block because m_loaded is already set.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullDefault", true);
                else
                    return this.GetProperty(x => x.AnsiNullDefault);
            }
        }

        public bool AnsiNullsEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsEnabled", true);
                else
                    return this.GetProperty(x => x.AnsiNullsEnabled);
            }
        }

        public bool AnsiPaddingEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiPaddingEnabled", true);
                else
                    return this.GetProperty(x => x.AnsiPaddingEnabled);
            }
        }

        public bool AnsiWarningsEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiWarningsEnabled", true);
                else
                    return this.GetProperty(x => x.AnsiWarningsEnabled);
            }
        }

        public bool ArithmeticAbortEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ArithmeticAbortEnabled", true);
                else
                    return this.GetProperty(x => x.ArithmeticAbortEnabled);
            }
        }

        public bool AutoClose
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoClose", true);
                else
                    return this.GetProperty(x => x.AutoClose);
            }
        }

        public bool AutoCreateStatistics
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoCreateStatistics", true);
                else
                    return this.GetProperty(x => x.AutoCreateStatistics);
            }
        }

        public bool AutoCreateStatisticsIncremental
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoCreateStatisticsIncremental", true);
                else
                    return this.GetProperty(x => x.AutoCreateStatisticsIncremental);
            }
        }

        public bool AutoShrink
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoShrink", true);
                else
                    return this.GetProperty(x => x.AutoShrink);
            }
        }

        public bool AutoUpdateStatistics
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoUpdateStatistics", true);
                else
                    return this.GetProperty(x => x.AutoUpdateStatistics);
            }
        }

        public bool AutoUpdateStatisticsAsync
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AutoUpdateStatisticsAsync", true);
                else
                    return this.GetProperty(x => x.AutoUpdateStatisticsAsync);
            }
        }

        public bool BrokerEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BrokerEnabled", true);
                else
                    return this.GetProperty(x => x.BrokerEnabled);
            }
        }

        public bool CloseCursorsOnCommitEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CloseCursorsOnCommitEnabled", true);
                else
                    return this.GetProperty(x => x.CloseCursorsOnCommitEnabled);
            }
        }

        public bool ConcatenateNullYieldsNull
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConcatenateNullYieldsNull", true);
                else
                    return this.GetProperty(x => x.ConcatenateNullYieldsNull);
            }
        }

        public bool DatabaseOwnershipChaining
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseOwnershipChaining", true);
                else
                    return this.GetProperty(x => x.DatabaseOwnershipChaining);
            }
        }

        public bool DateCorrelationOptimization
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCorrelationOptimization", true);
                else
                    return this.GetProperty(x => x.DateCorrelationOptimization);
            }
        }

        public bool IsParameterizationForced
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsParameterizationForced", true);
                else
                    return this.GetProperty(x => x.IsParameterizationForced);
            }
        }

        public bool LocalCursorsDefault
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LocalCursorsDefault", true);
                else
                    return this.GetProperty(x => x.LocalCursorsDefault);
            }
        }

        /// <summary>
        /// Integer properties pass int as the type argument, the same type InternalLoad uses for
        /// this name; keep the two in step if the type ever changes.
        /// </summary>
        public int MirroringRedoQueueMaxSize
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringRedoQueueMaxSize", true);
                else
                    return this.GetProperty(x => x.MirroringRedoQueueMaxSize);
            }
        }

        /// <summary>
        /// Read the same way as MirroringRedoQueueMaxSize; if this getter throws during ToXml,
        /// GetValueSafe writes the encoded 0 instead.
        /// </summary>
        public int MirroringTimeout
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MirroringTimeout", true);
                else
                    return this.GetProperty(x => x.MirroringTimeout);
            }
        }

        public bool NumericRoundAbortEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericRoundAbortEnabled", true);
                else
                    return this.GetProperty(x => x.NumericRoundAbortEnabled);
            }
        }

        /// <summary>
        /// Enum-typed property read as PageVerify from the snapshot. In ToXml, if this getter
        /// throws, GetValueSafe falls back to the enum's zero value, because enums are value types
        /// whose default is never null.
        /// </summary>
        public PageVerify PageVerify
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<PageVerify>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PageVerify", true);
                else
                    return this.GetProperty(x => x.PageVerify);
            }
        }

        public bool QuotedIdentifiersEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifiersEnabled", true);
                else
                    return this.GetProperty(x => x.QuotedIdentifiersEnabled);
            }
        }

        public bool ReadOnly
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReadOnly", true);
                else
                    return this.GetProperty(x => x.ReadOnly);
            }
        }

        /// <summary>
        /// Read as the SMO RecoveryModel enum; the same type appears for this name in InternalLoad.
        /// </summary>
        public RecoveryModel RecoveryModel
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<RecoveryModel>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecoveryModel", true);
                else
                    return this.GetProperty(x => x.RecoveryModel);
            }
        }

        public bool RecursiveTriggersEnabled
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RecursiveTriggersEnabled", true);
                else
                    return this.GetProperty(x => x.RecursiveTriggersEnabled);
            }
        }

        /// <summary>
        /// Read as the SMO SnapshotIsolationState enum, matching the type used for this name in
        /// InternalLoad.
        /// </summary>
        public SnapshotIsolationState SnapshotIsolationState
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SnapshotIsolationState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SnapshotIsolationState", true);
                else
                    return this.GetProperty(x => x.SnapshotIsolationState);
            }
        }

        public bool Trustworthy
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Trustworthy", true);
                else
                    return this.GetProperty(x => x.Trustworthy);
            }
        }

        /// <summary>
        /// Read as the SMO DatabaseUserAccess enum. It is the last attribute both written in ToXml
        /// and read in InternalLoad.
        /// </summary>
        public DatabaseUserAccess UserAccess
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DatabaseUserAccess>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserAccess", true);
                else
                    return this.GetProperty(x => x.UserAccess);
            }
        }

        /// <summary>
        /// Uses the runtime type's name with spaces and dots removed. For this class that gives
        /// "DatabaseOptions"; a derived class would get its own name instead.
        /// </summary>
        public override string XmlElementName
        {
            get
            {
                return GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Only stores the reader and the parent id; no attribute is read unless options.ForceLoad
        /// is set. Without it, reading waits for the first property access, which runs InternalLoad
        /// with SnapOptions.OptionsTemplateLazyLoad rather than these options.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // Eager path: InternalLoad runs now with the caller's options and sets m_loaded, so
            // the later calls from getters skip the bulk read.
            if (options.ForceLoad)
                this.InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Runs a getter and returns its value encoded for an XML attribute, or null. A null result
        /// gives null. If the getter throws, the exception is swallowed and the type's default is
        /// used instead. For example, a failing AutoClose getter yields encoded false, a failing
        /// MirroringTimeout yields encoded 0, and a failing enum getter yields its zero value.
        /// </summary>
        public string GetValueSafe<PropertyType>(Func<PropertyType> func)
        {
            try
            {
                var result = func();
                // A value-type result arrives boxed and is never null, so this early return
                // applies only to reference or nullable types.
                if (result == null)
                    return null;
                return XmlSerializationHelper.GetEncodedValue(result);
            }
            catch (Exception)
            {
                // default(PropertyType) is null only for reference types and Nullable<T>. Value
                // types such as bool, int and the SMO enums go on to the encoded default below.
                if (default(PropertyType) == null)
                    return null;
                return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
            }
        }

        /// <summary>
        /// Writes one element holding every property as an attribute; WriteStartElement and
        /// WriteEndElement must stay paired around the attributes. Each value goes through its
        /// property getter, so a snapshot-backed instance writes its stored values back out and a
        /// live one reads the wrapped object. GetValueSafe keeps a failing getter from aborting the
        /// element.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            // Attributes are written in the same order InternalLoad reads them, starting with
            // DatabaseOwnershipChaining. Each name must equal the key its getter reads back.
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseOwnershipChaining", this.GetValueSafe(() => this.DatabaseOwnershipChaining));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullDefault", this.GetValueSafe(() => this.AnsiNullDefault));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsEnabled", this.GetValueSafe(() => this.AnsiNullsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiPaddingEnabled", this.GetValueSafe(() => this.AnsiPaddingEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AnsiWarningsEnabled", this.GetValueSafe(() => this.AnsiWarningsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ArithmeticAbortEnabled", this.GetValueSafe(() => this.ArithmeticAbortEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "AutoClose", this.GetValueSafe(() => this.AutoClose));
            XmlSerializationHelper.WriteAttributeString(w, "AutoCreateStatistics", this.GetValueSafe(() => this.AutoCreateStatistics));
            XmlSerializationHelper.WriteAttributeString(w, "AutoCreateStatisticsIncremental", this.GetValueSafe(() => this.AutoCreateStatisticsIncremental));
            XmlSerializationHelper.WriteAttributeString(w, "AutoShrink", this.GetValueSafe(() => this.AutoShrink));
            XmlSerializationHelper.WriteAttributeString(w, "AutoUpdateStatistics", this.GetValueSafe(() => this.AutoUpdateStatistics));
            XmlSerializationHelper.WriteAttributeString(w, "AutoUpdateStatisticsAsync", this.GetValueSafe(() => this.AutoUpdateStatisticsAsync));
            XmlSerializationHelper.WriteAttributeString(w, "BrokerEnabled", this.GetValueSafe(() => this.BrokerEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "CloseCursorsOnCommitEnabled", this.GetValueSafe(() => this.CloseCursorsOnCommitEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ConcatenateNullYieldsNull", this.GetValueSafe(() => this.ConcatenateNullYieldsNull));
            XmlSerializationHelper.WriteAttributeString(w, "DateCorrelationOptimization", this.GetValueSafe(() => this.DateCorrelationOptimization));
            XmlSerializationHelper.WriteAttributeString(w, "IsParameterizationForced", this.GetValueSafe(() => this.IsParameterizationForced));
            XmlSerializationHelper.WriteAttributeString(w, "LocalCursorsDefault", this.GetValueSafe(() => this.LocalCursorsDefault));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringRedoQueueMaxSize", this.GetValueSafe(() => this.MirroringRedoQueueMaxSize));
            XmlSerializationHelper.WriteAttributeString(w, "MirroringTimeout", this.GetValueSafe(() => this.MirroringTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "NumericRoundAbortEnabled", this.GetValueSafe(() => this.NumericRoundAbortEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "PageVerify", this.GetValueSafe(() => this.PageVerify));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifiersEnabled", this.GetValueSafe(() => this.QuotedIdentifiersEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "ReadOnly", this.GetValueSafe(() => this.ReadOnly));
            XmlSerializationHelper.WriteAttributeString(w, "RecoveryModel", this.GetValueSafe(() => this.RecoveryModel));
            XmlSerializationHelper.WriteAttributeString(w, "RecursiveTriggersEnabled", this.GetValueSafe(() => this.RecursiveTriggersEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "SnapshotIsolationState", this.GetValueSafe(() => this.SnapshotIsolationState));
            XmlSerializationHelper.WriteAttributeString(w, "Trustworthy", this.GetValueSafe(() => this.Trustworthy));
            XmlSerializationHelper.WriteAttributeString(w, "UserAccess", this.GetValueSafe(() => this.UserAccess));
            this.WriteEndElement(w);
        }

        /// <summary>
        /// Returns false when no reader is attached, which sends the getters to the wrapped object.
        /// Otherwise it returns true, reading the snapshot's attributes the first time only.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before any read, so if a read below throws, later calls still
                // see m_loaded as true and do not run this block again.
                m_loaded = true;
                // UniqId is the only result kept here, assigned to the inherited property, and the
                // only one read with false as the last argument. The other results are discarded,
                // and each getter fetches its own value again through the same helper.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Each call names an attribute and the type it is read as. Keep this list in step
                // with the properties and with ToXml whenever one is added or removed.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DatabaseOwnershipChaining", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullDefault", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiPaddingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiWarningsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ArithmeticAbortEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoClose", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoCreateStatistics", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoCreateStatisticsIncremental", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoShrink", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoUpdateStatistics", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AutoUpdateStatisticsAsync", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "BrokerEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "CloseCursorsOnCommitEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ConcatenateNullYieldsNull", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DateCorrelationOptimization", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsParameterizationForced", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "LocalCursorsDefault", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringRedoQueueMaxSize", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MirroringTimeout", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NumericRoundAbortEnabled", true);
                XmlSerializationHelper.GetPropertyCached<PageVerify>(reader, this, options, "PageVerify", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifiersEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ReadOnly", true);
                XmlSerializationHelper.GetPropertyCached<RecoveryModel>(reader, this, options, "RecoveryModel", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "RecursiveTriggersEnabled", true);
                XmlSerializationHelper.GetPropertyCached<SnapshotIsolationState>(reader, this, options, "SnapshotIsolationState", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Trustworthy", true);
                XmlSerializationHelper.GetPropertyCached<DatabaseUserAccess>(reader, this, options, "UserAccess", true);
            }
            // Returns true even when the block was skipped, because a reader is attached. The
            // getters' branch depends only on whether a reader exists, not on whether this call
            // did the reading.
            return true;
        }
    }
}
