/*
 * Wraps one SMO user-defined type so that its metadata can be read either from a live SMO object
 * or from a saved XML snapshot, and written back out to XML. Every property getter first calls
 * InternalLoad. When a snapshot reader has been stored by FromXml, that call returns true and the
 * value comes from the snapshot. Otherwise it returns false and the value comes from the wrapped
 * SMO object. ToXml reads those same getters, so an instance loaded from a snapshot can be written
 * out again without a server.
 */
using System.Collections.Specialized;
using System.Xml;

using Microsoft.SqlServer.Management;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Exposes the SMO type's properties read-only, with script generation and XML round-tripping
    /// on top of the shared scriptable-object base.
    /// </summary>
    public class UserDefinedType : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserDefinedType>, ISqlObject, ISqlScriptableObject
    {
        #region Internal properties

        /// <summary>
        /// Wraps a live SMO object under its parent wrapper; with no reader stored, every getter
        /// falls through to GetProperty on this object.
        /// </summary>
        internal UserDefinedType(Microsoft.SqlServer.Management.Smo.UserDefinedType OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent) { }

        /// <summary>
        /// Takes no SMO object; its properties can answer from a snapshot once FromXml has stored a
        /// reader in m_reader.
        /// </summary>
        public UserDefinedType() { }

        #endregion

        #region Public properties

        public string AssemblyName
        {
            get
            {
                // Shared getter pattern: InternalLoad returns false while m_reader is null,
                // selecting the live SMO value. Once a reader is set, the first getter to run
                // loads every snapshot value, and this call then returns the named one. The
                // getters pass the lazy-load options template, not the options given to FromXml.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName");
                else
                    return this.GetProperty<string>(x => x.AssemblyName);
            }
        }

        public byte[] BinaryTypeIdentifier
        {
            get
            {
                // Same two-way choice as AssemblyName, here returning the raw byte array stored
                // under "BinaryTypeIdentifier".
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<byte[]>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BinaryTypeIdentifier");
                else
                    return this.GetProperty<byte[]>(x => x.BinaryTypeIdentifier);
            }

        }

        public string ClassName
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName");
                else
                    return this.GetProperty<string>(x => x.ClassName);
            }

        }

        public string Collation
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Collation");
                else
                    return this.GetProperty<string>(x => x.Collation);
            }

        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                // From a snapshot the collection object is read by name; against a live object,
                // each call builds a new wrapper around the SMO collection with this instance as
                // its owner.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties");
                else
                    return new ExtendedPropertyCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }

        public int ID
        {
            get
            {
                // Same pattern as the other getters; ToXml writes this value as the "ID"
                // attribute, which InternalLoad reads back under the same name.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                else
                    return this.GetProperty<int>(x => x.ID);
            }

        }

        public bool IsBinaryOrdered
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsBinaryOrdered");
                else
                    return this.GetProperty<bool>(x => x.IsBinaryOrdered);
            }

        }

        public bool IsComVisible
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsComVisible");
                else
                    return this.GetProperty<bool>(x => x.IsComVisible);
            }

        }

        public bool IsFixedLength
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFixedLength");
                else
                    return this.GetProperty<bool>(x => x.IsFixedLength);
            }

        }

        public bool IsNullable
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNullable");
                else
                    return this.GetProperty<bool>(x => x.IsNullable);
            }

        }

        public bool IsSchemaOwned
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned");
                else
                    return this.GetProperty<bool>(x => x.IsSchemaOwned);
            }

        }

        public int MaxLength
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxLength");
                else
                    return this.GetProperty<int>(x => x.MaxLength);
            }

        }

        public int NumericPrecision
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericPrecision");
                else
                    return this.GetProperty<int>(x => x.NumericPrecision);
            }

        }

        public int NumericScale
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NumericScale");
                else
                    return this.GetProperty<int>(x => x.NumericScale);
            }

        }

        public string Owner
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner");
                else
                    return this.GetProperty<string>(x => x.Owner);
            }

        }

        public string Schema
        {
            get
            {
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema");
                else
                    return this.GetProperty<string>(x => x.Schema);
            }

        }

        public UserDefinedTypeFormat UserDefinedTypeFormat
        {
            get
            {
                // The snapshot path and the live path name the format type differently; the live
                // path uses the SMO enum fully qualified.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<UserDefinedTypeFormat>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserDefinedTypeFormat");
                else
                    return this.GetProperty<Microsoft.SqlServer.Management.Smo.UserDefinedTypeFormat>(x => x.UserDefinedTypeFormat);
            }

        }

        public override string Name
        {
            get
            {
                // Overrides the base Name, so ToString and the "Name" attribute both follow the
                // same snapshot-or-live choice as the other properties.
                if (this.InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                else
                    return this.GetProperty<string>(x => x.Name);
            }

        }

        #endregion

        #region Methods

        public StringCollection Script()
        {
            // Delegates to the base script generator with no options; ToXml calls this overload
            // when options.IncludeScript is set.
            StringCollection retVal = this.GenerateScript();
            {
                return retVal;
            }
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Same as Script() but passes the caller's generator options through.
            StringCollection retVal = this.GenerateScript(Options);
            {
                return retVal;
            }
        }
        #endregion

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Keeping the reader is what switches every later getter to the snapshot path, because
            // InternalLoad now sees a non-null reader.
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad the values are read only when the first getter runs. For example,
            // the first access to Owner triggers the full load, and later accesses skip it because
            // m_loaded is already true.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            // Reading Name can start the snapshot load or query the live object, so this is not a
            // plain field read.
            return Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attributes must be written between the start and end calls; child data goes after
            // the element is closed.
            WriteStartElement(w, parentId);

            // Each value goes through GetValueSafe with a lambda over the getter. The attribute
            // names and order match the reads in InternalLoad, so the snapshot written here is
            // what FromXml later reads back.
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", this.GetValueSafe<string>(() => { return AssemblyName; }));
            XmlSerializationHelper.WriteAttributeString(w, "BinaryTypeIdentifier", this.GetValueSafe<byte[]>(() => { return BinaryTypeIdentifier; }));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", this.GetValueSafe<string>(() => { return ClassName; }));
            XmlSerializationHelper.WriteAttributeString(w, "Collation", this.GetValueSafe<string>(() => { return Collation; }));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<int>(() => { return ID; }));
            XmlSerializationHelper.WriteAttributeString(w, "IsBinaryOrdered", this.GetValueSafe<bool>(() => { return IsBinaryOrdered; }));
            XmlSerializationHelper.WriteAttributeString(w, "IsComVisible", this.GetValueSafe<bool>(() => { return IsComVisible; }));
            XmlSerializationHelper.WriteAttributeString(w, "IsFixedLength", this.GetValueSafe<bool>(() => { return IsFixedLength; }));
            XmlSerializationHelper.WriteAttributeString(w, "IsNullable", this.GetValueSafe<bool>(() => { return IsNullable; }));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", this.GetValueSafe<bool>(() => { return IsSchemaOwned; }));
            XmlSerializationHelper.WriteAttributeString(w, "MaxLength", this.GetValueSafe<int>(() => { return MaxLength; }));
            XmlSerializationHelper.WriteAttributeString(w, "NumericPrecision", this.GetValueSafe<int>(() => { return NumericPrecision; }));
            XmlSerializationHelper.WriteAttributeString(w, "NumericScale", this.GetValueSafe<int>(() => { return NumericScale; }));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe<string>(() => { return Owner; }));
            XmlSerializationHelper.WriteAttributeString(w, "UserDefinedTypeFormat", this.GetValueSafe<UserDefinedTypeFormat>(() => { return UserDefinedTypeFormat; }));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe<string>(() => { return Schema; }));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => { return Name; }));

            // State and UserData come from the base object, not from the SMO type, and are saved
            // alongside the type's own properties.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => { return State; }));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => { return UserData; }));

            WriteEndElement(w);

            // The script is stored as a separate string collection named "AxScript", tied to this
            // object by UniqId.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // Urn, extended properties and the property bag are written as separate entries
            // carrying UniqId as their parent id; the null-conditional calls skip any that are
            // null.
            this.Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means this instance wraps a live SMO object; returning false tells
            // each getter to use GetProperty instead.
            if (reader == null)
                return false;

            // m_loaded makes the bulk read happen only once per instance. Later calls with a
            // reader go straight to returning true.
            if (!m_loaded)
            {
                // Set before any reads, so a getter reached while they run finds it already true
                // and does not start a nested load.
                m_loaded = true;
                // UniqId is the parent id ToXml gives to this object's child entries, so it is
                // restored before the other values.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // The returned values are discarded here; each call passes this instance and the
                // options to the helper, which fills its cache so that later getters can return
                // the values.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName");
                XmlSerializationHelper.GetPropertyCached<byte[]>(reader, this, options, "BinaryTypeIdentifier");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Collation");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsBinaryOrdered");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsComVisible");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFixedLength");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNullable");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "MaxLength");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericPrecision");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NumericScale");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner");
                XmlSerializationHelper.GetPropertyCached<UserDefinedTypeFormat>(reader, this, options, "UserDefinedTypeFormat");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");

                // The base object's State and UserData, matching the two attributes that ToXml
                // writes after the type's own properties.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

                // The object-valued entries follow. The last two supply factories that build empty
                // wrappers with no SMO collection behind them, used when the helper creates the
                // cached object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => { return new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this); });
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null); });
            }

            // Reached after the first load or on any later call with a reader, telling the getter
            // to read from the snapshot.
            return true;
        }


    }
}
