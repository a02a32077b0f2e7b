/*
 * Keeps a per-user XML catalog of plan properties and tooltip layouts, copying a bundled default
 * into the local application data folder the first time the shared instance is requested. The
 * static constructor builds a name-to-converter table, and each property resolves its converter
 * against that table by name. Each tooltip stores its header, footer and favorite lists as
 * semicolon-separated id text, resolves that text lazily into property objects, and merges in its
 * group's Default entry unless the matching ignore flag is set. Load must set the ParentGroup and
 * PropertiesCollection back-references after deserializing, because neither is serialized and both
 * merging and event raising depend on them. Id text is always resolved through the shared
 * Instance, so that instance must be loadable whenever a tooltip list is first read.
 */
namespace SelsaRen.ExecutionPlanModel.Props
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Data;
    using System.Xml.Serialization;
    using SelsaRen.Common.Logging;
    using SelsaRen.ExecutionPlanModel.Configuration;
    using System.Collections.Specialized;
    using System.Text.RegularExpressions;
    using SelsaRen.ExecutionPlanModel.Converters;
    using System.Collections.ObjectModel;
    using System.Reflection;
    using System.ComponentModel;
    using System.IO;



    /// <summary>
    /// Root of the XML document: the flat list of properties, the tooltip groups, and a color-scale
    /// flag that is serialized along with them.
    /// </summary>
    public class PropertiesCollection
    {
        private const string CONFIG_FILE_DIR = @"SelsaRen\SelsaRenPlan";
        private const string CONFIG_FILE_NAME = "AllProperties.xml";
        private const string LOCAL_CONFIG_FILE_NAME = @"Resources\AllProperties.xml";
        /// <summary>
        /// Built once in the static constructor as LocalApplicationData +
        /// "\SelsaRen\SelsaRenPlan\AllProperties.xml"; Instance reads from this path and the
        /// parameterless Save writes to it.
        /// </summary>
        private static readonly string m_DefaultPath;
        static PropertiesCollection()
        {
            m_DefaultPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + CONFIG_FILE_DIR + "\\" + CONFIG_FILE_NAME;
            AllConverters = new Dictionary<string, IValueConverter>();
            // Inserted before any real converter with a null value. With only additions this entry
            // enumerates first, and PropertyType.Converter falls back to AllConverters.First()
            // when a name does not match.
            AllConverters.Add("No Converter", null);
            List<IValueConverter> converters = new List<IValueConverter>()
            {
                ByteRowSizeConverter.Instance,SplitWordsConverter.Instance,KBRowSizeConverter.Instance,NumericConverter.Instance,ExactDoubleConverter.Instance
            };
            foreach (IValueConverter converter in converters)
            {
                // The key is the trimmed DisplayName attribute when the converter type has one and
                // that name is not already taken. Otherwise the key is the type name, and the
                // indexer silently overwrites any earlier entry that has the same type name.
                if (converter.GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true).FirstOrDefault() is DisplayNameAttribute displayName && !AllConverters.ContainsKey(displayName.DisplayName.Trim()))
                {
                    AllConverters[displayName.DisplayName.Trim()] = converter;
                }
                else
                {
                    AllConverters[converter.GetType().Name] = converter;
                }
            }
        }
        public static string DefaultPath { get { return m_DefaultPath; } }
        /// <summary>
        /// XmlSerializer needs a parameterless constructor. Both lists start empty rather than
        /// null, so a file without Properties or Groups elements still iterates cleanly in Load.
        /// </summary>
        public PropertiesCollection()
        {
            AllProperties = new List<PropertyType>();
            AllGroups = new List<GroupItem>();
        }
        /// <summary>
        /// Creates and loads the shared collection on first access and then returns the same
        /// object. Every tooltip's id lookup goes through here, so the first list read can trigger
        /// file creation and loading.
        /// </summary>
        public static PropertiesCollection Instance
        {
            get
            {
                if (instance == null)
                {
                    if (!File.Exists(DefaultPath))
                    {
                        // CreateDirectory does nothing when the folder already exists. It is still
                        // needed before File.Copy, which fails if the target folder is missing.
                        Directory.CreateDirectory(Path.GetDirectoryName(DefaultPath));
                        // The bundled default is a relative path, resolved against the application
                        // base directory. The copy runs only when no per-user file exists, so user
                        // edits are never overwritten.
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LOCAL_CONFIG_FILE_NAME), DefaultPath);
                    }
                    // Load, not plain deserialization, is used so that group and tooltip
                    // back-references are in place before any caller reads merged lists.
                    instance = Load(DefaultPath);
                }
                return instance;
            }
        }
        private static PropertiesCollection instance;

        /// <summary>
        /// Raised by ToolTipPropertiesType.AddFavoriteProperty and RemoveFavoriteProperty with the
        /// tooltip as sender and a NotifyCollectionChangedEventArgs as the event args. This gives
        /// listeners one place to hear favorite changes from any tooltip.
        /// </summary>
        public event EventHandler FavoritePropertiesChanged;
        /// <summary>
        /// Collection-level counterpart for actual favorites, raised from AddActualFavoriteProperty
        /// and RemoveActualFavoriteProperty.
        /// </summary>
        public event EventHandler ActualFavoritePropertiesChanged;

        /// <summary>
        /// Serialized as &lt;Properties&gt;&lt;Property .../&gt;&lt;/Properties&gt;; all id text in
        /// tooltips refers to the Id attributes found here.
        /// </summary>
        [XmlArray("Properties")]
        [XmlArrayItem("Property")]
        public List<PropertyType> AllProperties { get; set; }

        [XmlArray("Groups")]
        [XmlArrayItem("Group")]
        public List<GroupItem> AllGroups { get; set; }

        /// <summary>
        /// Static, so it is shared by every collection and never written to XML; it is filled only
        /// in the static constructor.
        /// </summary>
        [XmlIgnore]
        public static Dictionary<string, IValueConverter> AllConverters { get; private set; }

        List<ToolTipPropertiesType> m_AllToolTipProperties;
        [XmlIgnore]
        public List<ToolTipPropertiesType> AllToolTipProperties
        {
            get
            {
                if (m_AllToolTipProperties == null)
                {
                    // Flattens every group's ToolTipProperties once, on first read, and leaves out
                    // each group's Default entry. Groups or tooltips added afterwards do not
                    // appear until a new collection is loaded.
                    m_AllToolTipProperties = (from g in AllGroups from t in g.ToolTipProperties select t).ToList();
                }
                return m_AllToolTipProperties;
            }
        }

        #region ColorScale
        /// <summary>
        /// Starts true. Because the property has no XmlIgnore, XmlSerializer also writes it to the
        /// file and restores it on load.
        /// </summary>
        bool _colorScaleVisibility = true;

        public event EventHandler ColorScaleVisibilityChanged;

        void OnColorScaleVisibilityChanged()
        {
            if (ColorScaleVisibilityChanged != null)
                ColorScaleVisibilityChanged(this, EventArgs.Empty);
        }

        public bool ColorScaleVisibility
        {
            get
            { return _colorScaleVisibility; }
            set
            {
                // The event fires only on a real change, so setting the same value again notifies
                // no one.
                if (_colorScaleVisibility != value)
                {
                    _colorScaleVisibility = value;
                    OnColorScaleVisibilityChanged();
                }
            }
        }
        #endregion


        /// <summary>
        /// One property of an execution plan node. Its identity is Id, which tooltip id lists refer
        /// to.
        /// </summary>
        public class PropertyType
        {
            [XmlAttribute]
            public int Id { get; set; }

            [XmlAttribute]
            public string Header { get; set; }

            string m_DisplayName;
            [XmlAttribute]
            public string DisplayName
            {
                get
                {
                    if (m_DisplayName == null && Header != null)
                    {
                        // Inserts a space at each lowercase-to-uppercase boundary, so
                        // "EstimateRows" becomes "Estimate Rows" and "AvgRowSize" becomes "Avg Row
                        // Size". A header such as "CPUTime" has no such boundary and is returned
                        // unchanged.
                        return System.Text.RegularExpressions.Regex.Replace(Header, "([a-z])([A-Z])", "$1 $2");
                    }
                    return m_DisplayName;
                }
                set { m_DisplayName = value; }
            }

            public bool ShoudSerializeDisplayName() { return m_DisplayName != null; }

            string m_ShortName;
            [XmlAttribute]
            public string ShortName
            {
                get
                {
                    if (m_ShortName == null)
                    {
                        // Falls back to DisplayName, which in turn falls back to the split Header,
                        // so a property with only a Header still has all three names.
                        return DisplayName;
                    }
                    return m_ShortName;
                }
                set { m_ShortName = value; }
            }

            public bool ShoudSerializeShortName() { return m_ShortName != null; }

            [XmlAttribute("Converter")]
            public string ConverterName { get; set; }

            [XmlIgnore]
            public IValueConverter Converter
            {
                get
                {
                    // Matches ignoring case and surrounding spaces, so a stored name in a
                    // different case from a table key still finds it. A null or blank
                    // ConverterName matches no key.
                    string converterName = AllConverters.Keys.FirstOrDefault(k => !string.IsNullOrWhiteSpace(ConverterName) && k.Equals(ConverterName.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (converterName != null)
                        return AllConverters[converterName];

                    // Unknown or empty names end up here rather than throwing.
                    return AllConverters.First().Value;
                }
            }

            /// <summary>
            /// Equality is by Id alone, so List.Contains, Remove and Except treat two PropertyType
            /// objects with the same Id as the same property.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is PropertyType && ((PropertyType)obj).Id == this.Id)
                    return true;
                return false;
            }

            /// <summary>
            /// The hash comes from object identity while Equals compares Id. Distinct and Except
            /// check the hash before Equals, so they merge entries only when they are the same
            /// object. Ids resolved through GetPropertiesFromString all come from
            /// Instance.AllProperties and are therefore shared objects.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Deserializes through ConfigurationsFactory and then wires the references that XmlIgnore
        /// leaves unset, before returning the collection.
        /// </summary>
        public static PropertiesCollection Load(string fullPath)
        {
            PropertiesCollection propertiesCollection = ConfigurationsFactory.LoadFromFile<PropertiesCollection>(fullPath);
            foreach (var group in propertiesCollection.AllGroups)
            {
                // Each group's Default gets the owner but no ParentGroup. A Default's merged lists
                // are therefore just its own text, and there is no deeper inheritance.
                group.Default.PropertiesCollection = propertiesCollection;
                foreach (var toolTip in group.ToolTipProperties)
                {
                    // ParentGroup enables merging the group Default into this tooltip's lists.
                    // PropertiesCollection enables collection-level events and the data-transfer
                    // lookups.
                    toolTip.ParentGroup = group;
                    toolTip.PropertiesCollection = propertiesCollection;
                }
            }
            return propertiesCollection;
        }

        public static string Save(string path, PropertiesCollection propertiesCollection)
        {
            return ConfigurationsFactory.Save(path, propertiesCollection);
        }

        public string Save()
        {
            // Always writes to the per-user path, never to the bundled Resources copy.
            return Save(m_DefaultPath, this);
        }

        /// <summary>
        /// A tooltip layout. Each list has a text form that is saved as an attribute and a resolved
        /// form that is cached. Setting the text clears the cache, and each Update...Text method
        /// writes back only the ids this tooltip adds on top of its group Default.
        /// </summary>
        public class ToolTipPropertiesType
        {
            [XmlAttribute]
            public string Name { get; set; }

            string m_DisplayName;
            [XmlAttribute]
            public string DisplayName
            {
                get
                {
                    if (m_DisplayName == null && Name != null)
                    {
                        return System.Text.RegularExpressions.Regex.Replace(Name, "([a-z])([A-Z])", "$1 $2");
                    }
                    return m_DisplayName;
                }
                set { m_DisplayName = value; }
            }

            [XmlAttribute]
            public bool ShowLogicalOperation { get; set; }

            public bool ShouldSerializeShowLogicalOperation()
            {
                // The attribute is written only when true; a missing attribute reads back as
                // false.
                return ShowLogicalOperation;
            }

            IconList m_Icons;
            [XmlElement("IconList")]
            public IconList IconList
            {
                get { return m_Icons; }
                set { m_Icons = value; }
            }

            string m_ActualHeaderPropertiesText;

            [XmlAttribute("ActualHeaderProperties")]
            public string ActualHeaderPropertiesText
            {
                get { return m_ActualHeaderPropertiesText; }
                set
                {
                    m_ActualHeaderPropertiesText = value;
                    // Clearing the cache makes the next read of ActualHeaderProperties parse the
                    // new text again.
                    m_ActualHeaderProperties = null;
                }
            }

            public bool ShouldSerializeActualHeaderPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(ActualHeaderPropertiesText);
            }

            List<PropertyType> m_ActualHeaderProperties;
            [XmlIgnore]
            public List<PropertyType> ActualHeaderProperties
            {
                get
                {
                    if (m_ActualHeaderProperties == null)
                    {
                        List<PropertyType> tempActualHeaderProperties = new List<PropertyType>();
                        // Actual header lists share the IgnoreDefaultHeader flag with
                        // HeaderProperties; there is no separate flag for them. The Default's list
                        // is copied when the cache is built, so later changes to the Default are
                        // not seen until this text is set again.
                        if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                        {
                            tempActualHeaderProperties.AddRange(ParentGroup.Default.ActualHeaderProperties);
                        }
                        tempActualHeaderProperties.AddRange(GetPropertiesFromString(ActualHeaderPropertiesText));
                        // Default entries come first, then this tooltip's own entries. For
                        // example, Default "1;2" and own "2;5" give [1,2,2,5], and Distinct
                        // reduces that to [1,2,5] because both 2s are the same object.
                        m_ActualHeaderProperties = tempActualHeaderProperties.Distinct().ToList();
                    }
                    return m_ActualHeaderProperties;
                }
            }

            public void UpdateActualHeaderPropertiesText()
            {
                // Inverse of the merge. With merged [1,2,5] and Default [1,2], the text becomes
                // "5". When IgnoreDefaultHeader is true, the whole list is written.
                List<PropertyType> excludedActualHeaderProperties = new List<PropertyType>(ActualHeaderProperties);
                if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                {
                    excludedActualHeaderProperties = excludedActualHeaderProperties.Except(ParentGroup.Default.ActualHeaderProperties).ToList();
                }
                ActualHeaderPropertiesText = GetPropertiesAsString(excludedActualHeaderProperties);
            }

            string m_HeaderPropertiesText;

            [XmlAttribute("HeaderProperties")]
            public string HeaderPropertiesText
            {
                get { return m_HeaderPropertiesText; }
                set
                {
                    m_HeaderPropertiesText = value;
                    m_HeaderProperties = null;
                }
            }

            public bool ShouldSerializeHeaderPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(HeaderPropertiesText);
            }

            List<PropertyType> m_HeaderProperties;
            [XmlIgnore]
            public List<PropertyType> HeaderProperties
            {
                get
                {
                    if (m_HeaderProperties == null)
                    {
                        List<PropertyType> tempHeaderProperties = new List<PropertyType>();
                        if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                        {
                            tempHeaderProperties.AddRange(ParentGroup.Default.HeaderProperties);
                        }
                        tempHeaderProperties.AddRange(GetPropertiesFromString(HeaderPropertiesText));
                        // Same merge as the actual header list: Default's HeaderProperties first,
                        // then the ids in HeaderPropertiesText, with duplicates removed.
                        m_HeaderProperties = tempHeaderProperties.Distinct().ToList();
                    }
                    return m_HeaderProperties;
                }
            }

            public void UpdateHeaderPropertiesText()
            {
                List<PropertyType> excludedHeaderProperties = new List<PropertyType>(HeaderProperties);
                if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                {
                    // Only ids not inherited from the Default stay in the text, so reloading and
                    // merging again gives the same list.
                    excludedHeaderProperties = excludedHeaderProperties.Except(ParentGroup.Default.HeaderProperties).ToList();
                }
                HeaderPropertiesText = GetPropertiesAsString(excludedHeaderProperties);
            }

            string m_FooterPropertiesText;

            [XmlAttribute("FooterProperties")]
            public string FooterPropertiesText
            {
                get { return m_FooterPropertiesText; }
                set
                {
                    m_FooterPropertiesText = value;
                    m_FooterProperties = null;
                }
            }

            public bool ShouldSerializeFooterPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(FooterPropertiesText);
            }

            List<PropertyType> m_FooterProperties;
            [XmlIgnore]
            public List<PropertyType> FooterProperties
            {
                get
                {
                    if (m_FooterProperties == null)
                    {
                        List<PropertyType> tempFooterProperties = new List<PropertyType>();
                        // Footer lists follow their own flag, IgnoreDefaultFooter, independently
                        // of the header lists.
                        if (!IgnoreDefaultFooter && ParentGroup != null && ParentGroup.Default != null)
                        {
                            tempFooterProperties.AddRange(ParentGroup.Default.FooterProperties);
                        }
                        tempFooterProperties.AddRange(GetPropertiesFromString(FooterPropertiesText));
                        m_FooterProperties = tempFooterProperties.Distinct().ToList();
                    }
                    return m_FooterProperties;
                }
            }

            public void UpdateFooterPropertiesText()
            {
                List<PropertyType> excludedFooterProperties = new List<PropertyType>(FooterProperties);
                if (!IgnoreDefaultFooter && ParentGroup != null && ParentGroup.Default != null)
                {
                    // Removes the Default's footer ids before writing, matching how
                    // FooterProperties merges them back on read.
                    excludedFooterProperties = excludedFooterProperties.Except(ParentGroup.Default.FooterProperties).ToList();
                }
                FooterPropertiesText = GetPropertiesAsString(excludedFooterProperties);
            }

            string m_FavoritePropertiesText;
            [XmlAttribute("FavoriteProperties")]
            public string FavoritePropertiesText
            {
                get { return m_FavoritePropertiesText; }
                set
                {
                    m_FavoritePropertiesText = value;
                    m_FavoriteProperties = null;
                }
            }

            public bool ShouldSerializeFavoritePropertiesText()
            {
                return !string.IsNullOrWhiteSpace(FavoritePropertiesText);
            }

            /// <summary>
            /// Raised both when this tooltip changes its own favorites and when a change to the
            /// group Default is mirrored into this list.
            /// </summary>
            public event NotifyCollectionChangedEventHandler FavoritePropertiesChanged;

            List<PropertyType> m_FavoriteProperties;
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> FavoriteProperties
            {
                get
                {
                    if (m_FavoriteProperties == null)
                    {
                        List<PropertyType> tempFavoriteProperties = new List<PropertyType>();
                        if (!IgnoreDefaultFavorite && ParentGroup != null && ParentGroup.Default != null)
                        {
                            tempFavoriteProperties.AddRange(ParentGroup.Default.FavoriteProperties);
                            // Links this list to later Default changes through
                            // DefaultFavoriteProperties_CollectionChanged. A new subscription is
                            // added each time the cache is rebuilt after FavoritePropertiesText
                            // has been set.
                            ParentGroup.Default.FavoritePropertiesChanged += DefaultFavoriteProperties_CollectionChanged;
                        }
                        tempFavoriteProperties.AddRange(GetPropertiesFromString(FavoritePropertiesText));
                        m_FavoriteProperties = tempFavoriteProperties.Distinct().ToList();
                    }
                    // Each read returns a new read-only wrapper around the same list, so callers
                    // cannot change it directly but do see later additions and removals.
                    return new ReadOnlyCollection<PropertyType>(m_FavoriteProperties);
                }
            }

            /// <summary>
            /// Mirrors the Default's additions and removals into this list. The subscription stays
            /// in place after IgnoreDefaultFavorite becomes true, so Default changes still arrive.
            /// Other actions, such as Reset, change nothing here but are still passed on.
            /// </summary>
            private void DefaultFavoriteProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems.OfType<PropertyType>())
                    {
                        // Reading FavoriteProperties first rebuilds the cache if a text change
                        // cleared it, so m_FavoriteProperties is not null when Add runs.
                        if (!FavoriteProperties.Contains(item))
                        {
                            m_FavoriteProperties.Add(item);
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems.OfType<PropertyType>())
                    {
                        if (FavoriteProperties.Contains(item))
                        {
                            m_FavoriteProperties.Remove(item);
                        }
                    }
                }

                if (FavoritePropertiesChanged != null)
                {
                    // The Default's event args are passed on unchanged, so a listener sees the
                    // same items and action.
                    FavoritePropertiesChanged(this, e);
                }
            }

            public void AddFavoriteProperty(PropertyType item)
            {
                // A favorite must already be one of this tooltip's HeaderProperties. Non-header
                // items and duplicates are ignored without any event.
                if (!HeaderProperties.Contains(item) || FavoriteProperties.Contains(item))
                {
                    return;
                }
                m_FavoriteProperties.Add(item);
                // From here on the whole list belongs to this tooltip, so the text must hold every
                // favorite, including ones first inherited from the Default.
                IgnoreDefaultFavorite = true;

                // Writes the field, not the property, because the setter would clear the cache
                // that was just updated.
                m_FavoritePropertiesText = GetPropertiesAsString(FavoriteProperties);
                if (FavoritePropertiesChanged != null)
                {
                    FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
                // The collection-level event carries this tooltip as sender and works only when
                // Load has set PropertiesCollection.
                if (this.PropertiesCollection != null && this.PropertiesCollection.FavoritePropertiesChanged != null)
                {
                    this.PropertiesCollection.FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
            }

            public void RemoveFavoriteProperty(PropertyType item)
            {
                // Unlike adding, removal does not check HeaderProperties, so any current favorite
                // can be removed.
                if (!FavoriteProperties.Contains(item))
                {
                    return;
                }
                m_FavoriteProperties.Remove(item);
                // Setting the flag keeps a removed Default favorite from returning when the text
                // is later parsed.
                IgnoreDefaultFavorite = true;

                m_FavoritePropertiesText = GetPropertiesAsString(FavoriteProperties);

                if (FavoritePropertiesChanged != null)
                {
                    FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
                if (this.PropertiesCollection != null && this.PropertiesCollection.FavoritePropertiesChanged != null)
                {
                    this.PropertiesCollection.FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
            }

            public void UpdateFavoritePropertiesText()
            {
                // Once AddFavoriteProperty or RemoveFavoriteProperty has set
                // IgnoreDefaultFavorite, nothing is excluded and the full list is written.
                List<PropertyType> excludedFavoriteProperties = new List<PropertyType>(FavoriteProperties);
                if (!IgnoreDefaultFavorite && ParentGroup != null && ParentGroup.Default != null)
                {
                    excludedFavoriteProperties = excludedFavoriteProperties.Except(ParentGroup.Default.FavoriteProperties).ToList();
                }
                FavoritePropertiesText = GetPropertiesAsString(excludedFavoriteProperties);
            }

            string m_ActualFavoritePropertiesText;
            [XmlAttribute("ActualFavoriteProperties")]
            public string ActualFavoritePropertiesText
            {
                get { return m_ActualFavoritePropertiesText; }
                set
                {
                    m_ActualFavoritePropertiesText = value;
                    m_ActualFavoriteProperties = null;
                }
            }

            public bool ShouldSerializeActualFavoritePropertiesText()
            {
                return !string.IsNullOrWhiteSpace(ActualFavoritePropertiesText);
            }

            /// <summary>
            /// Same role as FavoritePropertiesChanged, for the actual favorites list.
            /// </summary>
            public event NotifyCollectionChangedEventHandler ActualFavoritePropertiesChanged;

            List<PropertyType> m_ActualFavoriteProperties;
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> ActualFavoriteProperties
            {
                get
                {
                    if (m_ActualFavoriteProperties == null)
                    {
                        List<PropertyType> tempFavoriteProperties = new List<PropertyType>();
                        if (!IgnoreDefaultActualFavorite && ParentGroup != null && ParentGroup.Default != null)
                        {
                            tempFavoriteProperties.AddRange(ParentGroup.Default.ActualFavoriteProperties);
                            // Subscribes to the Default's actual-favorite changes, which arrive
                            // through DefaultActualFavoriteProperties_CollectionChanged.
                            ParentGroup.Default.ActualFavoritePropertiesChanged += DefaultActualFavoriteProperties_CollectionChanged;
                        }
                        tempFavoriteProperties.AddRange(GetPropertiesFromString(ActualFavoritePropertiesText));
                        m_ActualFavoriteProperties = tempFavoriteProperties.Distinct().ToList();
                    }
                    return new ReadOnlyCollection<PropertyType>(m_ActualFavoriteProperties);
                }
            }

            /// <summary>
            /// Mirrors the Default's actual-favorite additions and removals into this list and then
            /// passes the same event args on.
            /// </summary>
            private void DefaultActualFavoriteProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var item in e.NewItems.OfType<PropertyType>())
                    {
                        if (!ActualFavoriteProperties.Contains(item))
                        {
                            m_ActualFavoriteProperties.Add(item);
                        }
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var item in e.OldItems.OfType<PropertyType>())
                    {
                        if (ActualFavoriteProperties.Contains(item))
                        {
                            m_ActualFavoriteProperties.Remove(item);
                        }
                    }
                }

                if (ActualFavoritePropertiesChanged != null)
                {
                    ActualFavoritePropertiesChanged(this, e);
                }
            }

            public void AddActualFavoriteProperty(PropertyType item)
            {
                // Actual favorites must come from ActualHeaderProperties, not HeaderProperties.
                if (!ActualHeaderProperties.Contains(item) || ActualFavoriteProperties.Contains(item))
                {
                    return;
                }
                m_ActualFavoriteProperties.Add(item);
                // Uses its own flag, IgnoreDefaultActualFavorite, so editing actual favorites
                // leaves the plain favorites' inheritance unchanged.
                IgnoreDefaultActualFavorite = true;

                // Written to the field, so the cached list is kept and the text holds the complete
                // list.
                m_ActualFavoritePropertiesText = GetPropertiesAsString(ActualFavoriteProperties);
                if (ActualFavoritePropertiesChanged != null)
                {
                    ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
                if (this.PropertiesCollection != null && this.PropertiesCollection.ActualFavoritePropertiesChanged != null)
                {
                    this.PropertiesCollection.ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
            }

            public void RemoveActualFavoriteProperty(PropertyType item)
            {
                // Items not in ActualFavoriteProperties are ignored, and no event is raised for
                // them.
                if (!ActualFavoriteProperties.Contains(item))
                {
                    return;
                }
                m_ActualFavoriteProperties.Remove(item);
                IgnoreDefaultActualFavorite = true;

                m_ActualFavoritePropertiesText = GetPropertiesAsString(ActualFavoriteProperties);

                if (ActualFavoritePropertiesChanged != null)
                {
                    ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
                if (this.PropertiesCollection != null && this.PropertiesCollection.ActualFavoritePropertiesChanged != null)
                {
                    this.PropertiesCollection.ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
            }

            public void UpdateActualFavoritePropertiesText()
            {
                List<PropertyType> excludedActualFavoriteProperties = new List<PropertyType>(ActualFavoriteProperties);
                if (!IgnoreDefaultActualFavorite && ParentGroup != null && ParentGroup.Default != null)
                {
                    // Excludes the Default's actual favorites only while this tooltip still
                    // inherits them.
                    excludedActualFavoriteProperties = excludedActualFavoriteProperties.Except(ParentGroup.Default.ActualFavoriteProperties).ToList();
                }
                ActualFavoritePropertiesText = GetPropertiesAsString(excludedActualFavoriteProperties);
            }

            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> DataTransferProperties
            {
                get
                {
                    // Looked up by Header in the owning collection, not in Instance, so Load must
                    // have set PropertiesCollection first. A header with no matching property
                    // leaves a null element, because List.Find returns null.
                    return new ReadOnlyCollection<PropertyType>(new string[] { "EstimateRows", "EstimateDataSize" }
                                                                 .Select(s => PropertiesCollection.AllProperties.Find(x => x.Header == s)).ToArray());
                }

            }

            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> ActualDataTransferProperties
            {
                get
                {
                    // Same lookup as DataTransferProperties, for the actual row and size headers.
                    return new ReadOnlyCollection<PropertyType>(new string[] { "ActualRows", "ActualDataSize" }
                                                                    .Select(s => PropertiesCollection.AllProperties.Find(x => x.Header == s)).ToArray());
                }

            }

            [XmlAttribute]
            public string Description { get; set; }

            public bool ShouldSerializeDescription()
            {
                // Blank descriptions are not written to XML.
                return !string.IsNullOrWhiteSpace(Description);
            }

            [XmlAttribute]
            public bool IgnoreDefault
            {
                // True only when the header, footer and favorite flags are all true.
                // IgnoreDefaultActualFavorite is neither read nor set here.
                get { return IgnoreDefaultFavorite && IgnoreDefaultFooter && IgnoreDefaultHeader; }
                // On load, an IgnoreDefault="true" attribute sets all three flags in a single
                // assignment.
                set { IgnoreDefaultFooter = IgnoreDefaultHeader = IgnoreDefaultFavorite = value; }
            }

            public bool ShouldSerializeIgnoreDefault()
            {
                return IgnoreDefault;
            }

            [XmlAttribute]
            public bool IgnoreDefaultHeader
            {
                get;
                set;
            }

            public bool ShouldSerializeIgnoreDefaultHeader()
            {
                // An individual flag is written only when the combined flag cannot express it. For
                // example, header true and footer false saves IgnoreDefaultHeader="true" and no
                // IgnoreDefault attribute.
                return IgnoreDefaultHeader == true && IgnoreDefault == false;
            }

            [XmlAttribute]
            public bool IgnoreDefaultFooter
            {
                get;
                set;
            }

            public bool ShouldSerializeIgnoreDefaultFooter()
            {
                return IgnoreDefaultFooter == true && IgnoreDefault == false;
            }

            [XmlAttribute]
            public bool IgnoreDefaultFavorite
            {
                get;
                set;
            }

            /// <summary>
            /// Has no ShouldSerialize method, so XmlSerializer writes it on every save, true or
            /// false.
            /// </summary>
            [XmlAttribute]
            public bool IgnoreDefaultActualFavorite
            {
                get;
                set;
            }

            public bool ShouldSerializeIgnoreDefaultFavorite()
            {
                return IgnoreDefaultFavorite == true && IgnoreDefault == false;
            }

            /// <summary>
            /// Set by Load. It stays null for group Default objects and for tooltips created
            /// outside Load, and a null value turns off all Default merging.
            /// </summary>
            GroupItem m_ParentGroup;
            [XmlIgnore]
            public GroupItem ParentGroup
            {
                get
                {
                    return m_ParentGroup;
                }
                set
                {
                    m_ParentGroup = value;
                }
            }

            [XmlIgnore]
            public PropertiesCollection PropertiesCollection { get; set; }

            public override string ToString()
            {
                // Uses the merged lists, so inherited Default ids appear in the output too.
                return Name + ", Header Properties: " + GetPropertiesAsString(HeaderProperties) + ", Footer Properties: " + GetPropertiesAsString(FooterProperties);
            }
            private static string GetPropertiesAsString(IEnumerable<PropertyType> properties)
            {
                // Joins ids in list order, for example [1,2,5] gives "1;2;5". An empty list gives
                // an empty string, which the ShouldSerialize methods treat as absent.
                return string.Join(";", properties.Select(p => p.Id).ToArray());
            }
            /// <summary>
            /// Parses id text into properties taken from Instance.AllProperties, whatever
            /// collection owns the tooltip. Null or blank text yields an empty list.
            /// </summary>
            private static IEnumerable<PropertyType> GetPropertiesFromString(string text)
            {
                List<PropertyType> properties = new List<PropertyType>();
                if (string.IsNullOrWhiteSpace(text))
                {
                    return properties;
                }
                // Whitespace is removed first, so "1; 2 ;5" is read as "1;2;5".
                text = Regex.Replace(text, @"\s", "");
                // Every run of digits counts as an id and the semicolon is optional, so "1;2;5"
                // and "1,2,5" both give 1, 2 and 5.
                MatchCollection matchsCollection = Regex.Matches(text, @"([0-9]+);?");
                foreach (Match match in matchsCollection)
                {
                    // A digit run too large for an int makes int.Parse throw an OverflowException
                    // instead of being skipped.
                    int id = int.Parse(match.Groups[1].Value);
                    PropertyType property = PropertiesCollection.Instance.AllProperties.FirstOrDefault(p => p.Id == id);
                    if (property != null)
                    {
                        properties.Add(property);
                    }
                    else
                    {
                        // Unknown ids are logged and dropped, so the resolved list can be shorter
                        // than the text.
                        Logger.Warning("Cannot find the property with ID = {0} in AllProperties.xml", id);
                    }
                }
                return properties;
            }
        }

        /// <summary>
        /// A named set of tooltips that share one Default entry, which supplies the header, footer
        /// and favorite ids they inherit.
        /// </summary>
        public class GroupItem
        {
            public GroupItem()
            {
                // A group with no Default element in the file still gets an empty Default, so
                // tooltips can merge from it without a null check failing.
                Default = new PropertiesCollection.ToolTipPropertiesType();
                ToolTipProperties = new List<ToolTipPropertiesType>();
            }

            /// <summary>
            /// No XML attribute is declared, so it is serialized as a child element named Default.
            /// </summary>
            public ToolTipPropertiesType Default { get; set; }

            [XmlAttribute]
            public string Name { get; set; }

            [XmlArray("ToolTipProperties")]
            [XmlArrayItem("ToolTip")]
            public List<ToolTipPropertiesType> ToolTipProperties { get; set; }
        }
    }

}
