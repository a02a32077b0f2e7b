/*
 * Loads, caches and saves the XML-backed catalogue of plan properties and of tooltip groups that
 * decide which properties a node shows in its header, footer and favourite lists. The static
 * Instance is built once by EnsureLatestFileVersion, which makes sure a per-user copy exists at
 * DefaultPath and replaces it with the embedded resource when its stored version differs from the
 * expected one. Load deserializes the XML and then wires back-references that XML does not carry.
 * Each ToolTipPropertiesType keeps its lists as semicolon-separated id text, resolves them lazily
 * against the singleton, and merges in its group's Default entries unless told to ignore them.
 * Favourite changes on a group's Default reach inheriting tooltips through events, and every
 * change is also raised on the owning collection.
 */
using SelsaRen.Common.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Data;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Configuration;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Converters;
using SelsaRen.QueryExecutionPlan.Helpers;
using Deadlocks = SelsaRen.QueryExecutionPlan.Deadlocks;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props
{
    /// <summary>
    /// Root object that XmlSerializer reads and writes; Groups and Properties are its serialized
    /// lists.
    /// </summary>
    public class PropertiesCollection
    {
        public PropertiesCollection()
        {
            // Both lists start empty so Load and the lookups can enumerate them even if the XML
            // omits them.
            AllProperties = new List<PropertyType>();
            AllGroups = new List<GroupItem>();
        }

        /// <summary>
        /// These three events are raised with EventArgs, and the favourite ones also by
        /// ToolTipPropertiesType with NotifyCollectionChangedEventArgs, which derive from
        /// EventArgs.
        /// </summary>
        public event EventHandler ActualFavoritePropertiesChanged;
        public event EventHandler ColorScaleVisibilityChanged;
        public event EventHandler FavoritePropertiesChanged;

        /// <summary>
        /// Maps a display name to a value converter; filled once by the static constructor and read
        /// by PropertyType.Converter to turn a ConverterName string into an instance.
        /// </summary>
        [XmlIgnore]
        public static Dictionary<string, IValueConverter> AllConverters { get; private set; }
        private const string CONFIG_FILE_DIR = @"SelsaRen\SelsaRenPlan";
        public const string CONFIG_FILE_NAME = @"AllProperties.xml";
        private const string LOCAL_CONFIG_FILE_NAME = @"Resources\AllProperties.xml";
        /// <summary>
        /// Version the running code expects. It is not serialized; Save copies it into
        /// PropertiesVersion, and EnsureLatestFileVersion compares the two to spot an outdated
        /// file.
        /// </summary>
        [XmlIgnore] public Guid ActualPropertiesVestion = new Guid("3285756d-6548-4a7f-b18d-7ca2fc7e6659");

        /// <summary>
        /// Settable so a caller can point Instance and SaveAllProperties at another file; it must
        /// be set before Instance is first read to take effect there.
        /// </summary>
        public static string DefaultPath { get { return m_DefaultPath; } set { m_DefaultPath = value; } }
        private static string m_DefaultPath =
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\SelsaRen\SelsaRenPlan\AllProperties.xml";

        /// <summary>
        /// The first read builds and caches the collection via EnsureLatestFileVersion; later reads
        /// return the cached object without touching the file again.
        /// </summary>
        public static PropertiesCollection Instance { get { return m_instance ?? (m_instance = EnsureLatestFileVersion()); } }

        private static PropertiesCollection m_instance;
        /// <summary>
        /// Serialized as a Groups element holding Group items.
        /// </summary>
        [XmlArray("Groups"), XmlArrayItem("Group")]
        public List<GroupItem> AllGroups { get; set; }

        [XmlArray("Properties"), XmlArrayItem("Property")]
        public List<PropertyType> AllProperties { get; set; }

        /// <summary>
        /// Flattened list of every group's ToolTipProperties, not including the groups' Default
        /// items. It is built on first read and cached, so groups or tooltips added afterwards are
        /// not in it.
        /// </summary>
        [XmlIgnore]
        public List<ToolTipPropertiesType> AllToolTipProperties
        {
            get
            {
                if (m_AllToolTipProperties == null)
                {
                    m_AllToolTipProperties = AllGroups.SelectMany(g => g.ToolTipProperties).ToList();
                }
                return m_AllToolTipProperties;
            }
        }

        private List<ToolTipPropertiesType> m_AllToolTipProperties;

        /// <summary>
        /// Raises ColorScaleVisibilityChanged only when the value really changes, so setting the
        /// same value twice raises nothing.
        /// </summary>
        public bool ColorScaleVisibility
        {
            get { return m_colorScaleVisibility; }
            set
            {
                if (m_colorScaleVisibility != value)
                {
                    m_colorScaleVisibility = value;
                    OnColorScaleVisibilityChanged();
                }
            }
        }

        /// <summary>
        /// Starts as true, so the colour scale is shown until something sets it false.
        /// </summary>
        private bool m_colorScaleVisibility = true;
        /// <summary>
        /// Version stamp stored in the file. Null means the file predates stamping, and
        /// EnsureLatestFileVersion then treats it as outdated.
        /// </summary>
        [XmlElement]
        public Guid? PropertiesVersion { get; set; }

        /// <summary>
        /// Seeds AllConverters with a null "No Converter" entry first, then registers each known
        /// converter under its trimmed DisplayNameAttribute text.
        /// </summary>
        static PropertiesCollection()
        {
            AllConverters = new Dictionary<string, IValueConverter>();
            AllConverters.Add("No Converter", null);
            var converters = new List<IValueConverter>() { ByteRowSizeConverter.Instance, SplitWordsConverter.Instance, KBRowSizeConverter.Instance, NumericConverter.Instance,
                ExactDoubleConverter.Instance };
            foreach (var converter in converters)
            {
                var displayNameAttribute = (converter.GetType().GetCustomAttributes(typeof(DisplayNameAttribute), true)).FirstOrDefault() as DisplayNameAttribute;
                // If a converter has no DisplayNameAttribute, or its trimmed name is already a
                // key, it is stored under its type name instead, and the indexer overwrites any
                // entry already using that type name.
                if (displayNameAttribute != null && !AllConverters.ContainsKey(displayNameAttribute.DisplayName.Trim()))
                    AllConverters[displayNameAttribute.DisplayName.Trim()] = converter;
                else AllConverters[converter.GetType().Name] = converter;
            }
        }

        /// <summary>
        /// Returns the collection Instance will hold, making sure the per-user file exists and
        /// carries the expected version first.
        /// </summary>
        private static PropertiesCollection EnsureLatestFileVersion()
        {
            PropertiesCollection result;
            try
            {
                // First run for this user: the target folder may not exist yet, so it is created
                // before anything is written there.
                if (!File.Exists(DefaultPath))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(DefaultPath));

                    // LOCAL_CONFIG_FILE_NAME is a relative path, so File.Exists resolves it
                    // against the current working directory. When it is absent, the embedded
                    // resource is written instead.
                    if (!File.Exists(LOCAL_CONFIG_FILE_NAME))
                        SaveAllProperties();
                    else
                        File.Copy(LOCAL_CONFIG_FILE_NAME, DefaultPath);
                    
                    result = Load(DefaultPath);
                }
                else
                {
                    // The file exists, so it is loaded once to read its stored version before
                    // deciding whether to keep it.
                    var loadedConfiguration = Load(DefaultPath);
                    var loadedVersion = loadedConfiguration.PropertiesVersion;

                    // A missing stamp or one different from ActualPropertiesVestion causes the
                    // user's file to be overwritten with the embedded resource, so any
                    // customizations stored in it are lost, and the result is reloaded.
                    if (!loadedVersion.HasValue || loadedConfiguration.ActualPropertiesVestion != loadedVersion)
                    {
                        File.WriteAllText(DefaultPath, Properties.Resources.AllProperties);
                        result = Load(DefaultPath);
                        return result;
                    }
                    result = loadedConfiguration;
                }
            }
            catch (Exception e)
            {
                // Any failure above, such as an unwritable folder or malformed XML, is reported to
                // the user with the path and the exception message instead of being rethrown.
                DialogInvocationHelper.Instance.ShowWarningMessage(string.Format(Deadlocks.Properties.DeadlockColumnNames.PropertiesUpdateWarning, DefaultPath, e.Message), true);
                // Falls back to the local resource copy. If this Load throws as well, the
                // exception escapes to whoever first read Instance.
                result = Load(LOCAL_CONFIG_FILE_NAME);
            }

            return result;
        }

        /// <summary>
        /// Writes the embedded AllProperties resource text over DefaultPath. Exceptions are logged
        /// and swallowed, so the caller gets no signal. EnsureLatestFileVersion's next Load then
        /// fails and its catch handles it.
        /// </summary>
        public static void SaveAllProperties()
        {
            try
            {
                var data = Properties.Resources.AllProperties;
                using (TextWriter writer = new StreamWriter(DefaultPath)) 
                    writer.Write(data);
            }
            catch (Exception e)
            {
                Logger.Error("Exception while trying to create AllProperties.xml: \n ");
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Deserializes a file and then restores the links marked XmlIgnore, which every lazy list
        /// in ToolTipPropertiesType relies on.
        /// </summary>
        public static PropertiesCollection Load(string fullPath)
        {
            var xp = ConfigurationsFactory.LoadFromFile<PropertiesCollection>(fullPath);
            // Only the tooltips get ParentGroup set. A group's Default keeps a null ParentGroup,
            // so its lists come from its own text alone, and inheritance stops there.
            foreach (var group in xp.AllGroups)
            {
                group.Default.PropertiesCollection = xp;
                foreach (var toolTip in group.ToolTipProperties)
                {
                    toolTip.ParentGroup = group;
                    toolTip.PropertiesCollection = xp;
                }
            }
            return xp;
        }

        /// <summary>
        /// Writes the given collection through ConfigurationsFactory and returns that call's string
        /// result unchanged.
        /// </summary>
        public static string Save(string path, PropertiesCollection propertiesCollection)
        {
            return ConfigurationsFactory.Save(path, propertiesCollection);
        }

        /// <summary>
        /// Saves this collection to m_DefaultPath, the same field DefaultPath wraps.
        /// </summary>
        public string Save()
        {
            // Stamps the current version first, so the next EnsureLatestFileVersion accepts the
            // saved file instead of overwriting it.
            PropertiesVersion = ActualPropertiesVestion;
            return Save(m_DefaultPath, this);
        }

        private void OnColorScaleVisibilityChanged()
        {
            if (ColorScaleVisibilityChanged != null)
                ColorScaleVisibilityChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// A named group of tooltip definitions. Default acts as the template whose header, footer
        /// and favourite entries every tooltip in the group inherits unless that tooltip sets the
        /// matching IgnoreDefault flag.
        /// </summary>
        public class GroupItem
        {

            public GroupItem()
            {
                Default = new ToolTipPropertiesType();
                ToolTipProperties = new List<ToolTipPropertiesType>();
            }
            /// <summary>
            /// Created empty by the constructor. Load gives it the owning collection so its
            /// favourite-change events also reach that collection.
            /// </summary>
            public ToolTipPropertiesType Default { get; set; }
            [XmlAttribute]
            public string Name { get; set; }

            [XmlArray("ToolTipProperties")]
            [XmlArrayItem("ToolTip")]
            public List<ToolTipPropertiesType> ToolTipProperties { get; set; }

        }

        /// <summary>
        /// One displayable plan property, identified by its integer Id. Tooltip lists refer to
        /// properties only by this Id.
        /// </summary>
        public class PropertyType
        {
            /// <summary>
            /// Looks the converter up by trimmed ConverterName, ignoring case, on every read.
            /// </summary>
            [XmlIgnore]
            public IValueConverter Converter
            {
                get
                {
                    // A null or blank ConverterName matches no key, so converterKey stays null.
                    string converterKey = AllConverters.Keys.FirstOrDefault(k => !string.IsNullOrWhiteSpace(ConverterName) && k.Equals(ConverterName.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (converterKey != null)
                        return AllConverters[converterKey];
                    // Unknown or empty names fall back to the first entry enumerated from
                    // AllConverters, which the static constructor adds first as the null "No
                    // Converter" entry.
                    return AllConverters.First().Value;
                }
            }
            [XmlAttribute("Converter")]
            public string ConverterName { get; set; }

            /// <summary>
            /// Without an explicit value, a space is put at each lower-to-upper case boundary in
            /// Header, so "EstimateRows" reads as "Estimate Rows". Null is returned only when both
            /// the explicit value and Header are null.
            /// </summary>
            [XmlAttribute]
            public string DisplayName
            {
                get
                {
                    if (m_DisplayName == null && Header != null)
                        return Regex.Replace(Header, "([a-z])([A-Z])", "$1 $2");
                    return m_DisplayName;
                }
                set
                {
                    m_DisplayName = value;
                }
            }
            private string m_DisplayName;

            [XmlAttribute]
            public string Header { get; set; }
            [XmlAttribute]
            public int Id { get; set; }

            /// <summary>
            /// Falls back to DisplayName, and so in turn to the spaced Header, when no short name
            /// was set.
            /// </summary>
            [XmlAttribute]
            public string ShortName
            {
                get
                {
                    if (m_ShortName == null)
                        return DisplayName;
                    return m_ShortName;
                }
                set
                {
                    m_ShortName = value;
                }
            }
            private string m_ShortName;


            /// <summary>
            /// Two properties are equal when their Ids match, which is what Contains relies on in
            /// the tooltip add and remove methods.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is PropertyType && ((PropertyType)obj).Id == Id)
                    return true;
                return false;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Returns whether an explicit DisplayName was set, as opposed to one derived from
            /// Header.
            /// </summary>
            public bool ShoudSerializeDisplayName()
            {
                return m_DisplayName != null;
            }

            public bool ShoudSerializeShortName()
            {
                return m_ShortName != null;
            }
        }

        /// <summary>
        /// Defines which properties a tooltip shows. Each list is stored as id text ("3;7;12") and
        /// exposed as a lazily built list that prepends the parent group's Default entries unless
        /// the matching IgnoreDefault flag is set.
        /// </summary>
        public class ToolTipPropertiesType
        {
            /// <summary>
            /// Raised by the add and remove methods, and re-raised when the group Default's list
            /// changes. Inheriting siblings subscribe to a Default's events.
            /// </summary>
            public event NotifyCollectionChangedEventHandler ActualFavoritePropertiesChanged;
            public event NotifyCollectionChangedEventHandler FavoritePropertiesChanged;

            /// <summary>
            /// Builds a new collection on every read, holding the owning collection's ActualRows
            /// and ActualDataSize properties in that order. An entry is null when no property has
            /// that Header.
            /// </summary>
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> ActualDataTransferProperties
            {
                get
                {
                    return new ReadOnlyCollection<PropertyType>(new[] { "ActualRows", "ActualDataSize" }.Select(s => PropertiesCollection.AllProperties.Find(x => x.Header == s)).ToArray());
                }
            }

            /// <summary>
            /// Built on first read from the Default's actual favourites (unless
            /// IgnoreDefaultActualFavorite) followed by this item's own ids. Distinct drops a
            /// property listed by both, since both resolve to the same object from Instance.
            /// </summary>
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> ActualFavoriteProperties
            {
                get
                {
                    if (m_ActualFavoriteProperties == null)
                    {
                        List<PropertyType> propertyTypes = new List<PropertyType>();
                        if (!IgnoreDefaultActualFavorite && ParentGroup != null && ParentGroup.Default != null)
                        {
                            propertyTypes.AddRange(ParentGroup.Default.ActualFavoriteProperties);
                            // Subscribes to the Default's changes each time this list is built, so
                            // later edits to the Default's favourites are mirrored here by the
                            // handler below.
                            ParentGroup.Default.ActualFavoritePropertiesChanged += DefaultActualFavoriteProperties_CollectionChanged;
                        }
                        propertyTypes.AddRange(GetPropertiesFromString(ActualFavoritePropertiesText));
                        m_ActualFavoriteProperties = propertyTypes.Distinct().ToList();
                    }
                    // Wraps the cached list read-only. Callers must change it through
                    // Add/RemoveActualFavoriteProperty so the text and events stay in step.
                    return new ReadOnlyCollection<PropertyType>(m_ActualFavoriteProperties);
                }
            }

            /// <summary>
            /// Serialized as the ActualFavoriteProperties attribute.
            /// </summary>
            [XmlAttribute("ActualFavoriteProperties")]
            public string ActualFavoritePropertiesText
            {
                get
                {
                    return m_ActualFavoritePropertiesText;
                }
                set
                {
                    m_ActualFavoritePropertiesText = value;
                    // Clears the cache so the next read of ActualFavoriteProperties reparses the
                    // new text.
                    m_ActualFavoriteProperties = null;
                }
            }

            /// <summary>
            /// Built like ActualFavoriteProperties but controlled by IgnoreDefaultHeader, the same
            /// flag HeaderProperties uses. Returned as the mutable cached list itself.
            /// </summary>
            [XmlIgnore]
            public List<PropertyType> ActualHeaderProperties
            {
                get
                {
                    if (m_ActualHeaderProperties == null)
                    {
                        List<PropertyType> propertyTypes = new List<PropertyType>();
                        if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                        {
                            propertyTypes.AddRange(ParentGroup.Default.ActualHeaderProperties);
                        }
                        propertyTypes.AddRange(GetPropertiesFromString(ActualHeaderPropertiesText));
                        m_ActualHeaderProperties = propertyTypes.Distinct().ToList();
                    }
                    return m_ActualHeaderProperties;
                }
            }

            [XmlAttribute("ActualHeaderProperties")]
            public string ActualHeaderPropertiesText
            {
                get
                {
                    return m_ActualHeaderPropertiesText;
                }
                set
                {
                    m_ActualHeaderPropertiesText = value;
                    m_ActualHeaderProperties = null;
                }
            }

            /// <summary>
            /// Same as ActualDataTransferProperties but for EstimateRows and EstimateDataSize,
            /// again rebuilt on every read.
            /// </summary>
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> DataTransferProperties
            {
                get
                {
                    return new ReadOnlyCollection<PropertyType>(new[] { "EstimateRows", "EstimateDataSize" }.Select(s => PropertiesCollection.AllProperties.Find(x => x.Header == s)).ToArray());
                }
            }

            [XmlAttribute]
            public string Description { get; set; }

            /// <summary>
            /// Falls back to Name with a space at each lower-to-upper case boundary when no display
            /// name was set.
            /// </summary>
            [XmlAttribute]
            public string DisplayName
            {
                get
                {
                    if (m_DisplayName == null && Name != null)
                        return Regex.Replace(Name, "([a-z])([A-Z])", "$1 $2");
                    return m_DisplayName;
                }
                set
                {
                    m_DisplayName = value;
                }
            }


            /// <summary>
            /// Same merge as ActualFavoriteProperties, using IgnoreDefaultFavorite and
            /// FavoritePropertiesText, and also subscribing to the Default's change event each time
            /// it is built.
            /// </summary>
            [XmlIgnore]
            public ReadOnlyCollection<PropertyType> FavoriteProperties
            {
                get
                {
                    if (m_FavoriteProperties == null)
                    {
                        List<PropertyType> propertyTypes = new List<PropertyType>();
                        if (!IgnoreDefaultFavorite && ParentGroup != null && ParentGroup.Default != null)
                        {
                            propertyTypes.AddRange(ParentGroup.Default.FavoriteProperties);
                            ParentGroup.Default.FavoritePropertiesChanged += DefaultFavoriteProperties_CollectionChanged;
                        }
                        propertyTypes.AddRange(GetPropertiesFromString(FavoritePropertiesText));
                        m_FavoriteProperties = propertyTypes.Distinct().ToList();
                    }
                    return new ReadOnlyCollection<PropertyType>(m_FavoriteProperties);
                }
            }

            [XmlAttribute("FavoriteProperties")]
            public string FavoritePropertiesText
            {
                get
                {
                    return m_FavoritePropertiesText;
                }
                set
                {
                    m_FavoritePropertiesText = value;
                    m_FavoriteProperties = null;
                }
            }

            /// <summary>
            /// Default footer entries first, then this item's own ids, duplicates dropped. The
            /// cached list is returned directly.
            /// </summary>
            [XmlIgnore]
            public List<PropertyType> FooterProperties
            {
                get
                {
                    if (m_FooterProperties == null)
                    {
                        List<PropertyType> propertyTypes = new List<PropertyType>();
                        if (!IgnoreDefaultFooter && ParentGroup != null && ParentGroup.Default != null)
                        {
                            propertyTypes.AddRange(ParentGroup.Default.FooterProperties);
                        }
                        propertyTypes.AddRange(GetPropertiesFromString(FooterPropertiesText));
                        m_FooterProperties = propertyTypes.Distinct().ToList();
                    }
                    return m_FooterProperties;
                }
            }

            [XmlAttribute("FooterProperties")]
            public string FooterPropertiesText
            {
                get
                {
                    return m_FooterPropertiesText;
                }
                set
                {
                    m_FooterPropertiesText = value;
                    m_FooterProperties = null;
                }
            }

            /// <summary>
            /// Default header entries first, then this item's own ids. These also limit which
            /// properties AddFavoriteProperty accepts.
            /// </summary>
            [XmlIgnore]
            public List<PropertyType> HeaderProperties
            {
                get
                {
                    if (m_HeaderProperties == null)
                    {
                        List<PropertyType> propertyTypes = new List<PropertyType>();
                        if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                        {
                            propertyTypes.AddRange(ParentGroup.Default.HeaderProperties);
                        }
                        propertyTypes.AddRange(GetPropertiesFromString(HeaderPropertiesText));
                        m_HeaderProperties = propertyTypes.Distinct().ToList();
                    }
                    return m_HeaderProperties;
                }
            }

            [XmlAttribute("HeaderProperties")]
            public string HeaderPropertiesText
            {
                get
                {
                    return m_HeaderPropertiesText;
                }
                set
                {
                    m_HeaderPropertiesText = value;
                    m_HeaderProperties = null;
                }
            }

            [XmlElement("IconList")]
            public IconList IconList { get { return m_Icons; } set { m_Icons = value; } }

            /// <summary>
            /// Combined switch: it reads true only when the favourite, footer and header flags are
            /// all true, and setting it sets all three. IgnoreDefaultActualFavorite is not part of
            /// it.
            /// </summary>
            [XmlAttribute]
            public bool IgnoreDefault
            {
                get { return IgnoreDefaultFavorite && IgnoreDefaultFooter && IgnoreDefaultHeader; }
                set
                {
                    IgnoreDefaultFavorite = IgnoreDefaultFooter = IgnoreDefaultHeader = value;
                }
            }

            /// <summary>
            /// Decides whether the Default's actual favourites are merged in. The add and remove
            /// methods set it to true so the stored text then holds the whole list.
            /// </summary>
            [XmlAttribute]
            public bool IgnoreDefaultActualFavorite { get; set; }

            [XmlAttribute]
            public bool IgnoreDefaultFavorite { get; set; }

            [XmlAttribute]
            public bool IgnoreDefaultFooter { get; set; }

            [XmlAttribute]
            public bool IgnoreDefaultHeader { get; set; }

            [XmlAttribute]
            public string Name { get; set; }

            /// <summary>
            /// Set by Load and left null for a group's own Default. Every inherit branch checks for
            /// null.
            /// </summary>
            [XmlIgnore]
            public GroupItem ParentGroup { get { return m_ParentGroup; } set { m_ParentGroup = value; } }

            /// <summary>
            /// Owning collection, set by Load. It is used for the collection-level events and the
            /// data-transfer lookups, while id parsing always goes through
            /// PropertiesCollection.Instance.
            /// </summary>
            [XmlIgnore]
            public PropertiesCollection PropertiesCollection { get; set; }
            [XmlAttribute]
            public bool ShowLogicalOperation { get; set; }

            /// <summary>
            /// Only properties already in ActualHeaderProperties and not yet in the actual
            /// favourites are accepted; any other item is silently ignored.
            /// </summary>
            public void AddActualFavoriteProperty(PropertyType item)
            {
                if (ActualHeaderProperties.Contains(item) && !ActualFavoriteProperties.Contains(item))
                {
                    // The guard above read ActualFavoriteProperties, which guarantees the cache
                    // exists, so adding to the field is safe. The text is rewritten directly
                    // afterwards so the cache is kept rather than cleared.
                    m_ActualFavoriteProperties.Add(item);
                    // Once the user edits the list, the inherited Default entries are frozen into
                    // this item's own text and no longer merged on rebuild.
                    IgnoreDefaultActualFavorite = true;
                    m_ActualFavoritePropertiesText = GetPropertiesAsString(ActualFavoriteProperties);
                    if (ActualFavoritePropertiesChanged != null)
                        ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));

                    // The tooltip's own event goes first, then the owning collection's. The
                    // collection's event is skipped if Load never set PropertiesCollection.
                    if (this.PropertiesCollection?.ActualFavoritePropertiesChanged != null)
                        this.PropertiesCollection.ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
            }

            /// <summary>
            /// Same flow as AddActualFavoriteProperty, but the candidate must appear in
            /// HeaderProperties and the favourite list, text and flag are the non-actual ones.
            /// </summary>
            public void AddFavoriteProperty(PropertyType item)
            {
                if (HeaderProperties.Contains(item) && !FavoriteProperties.Contains(item))
                {
                    m_FavoriteProperties.Add(item);
                    IgnoreDefaultFavorite = true;
                    m_FavoritePropertiesText = GetPropertiesAsString(FavoriteProperties);
                    if (FavoritePropertiesChanged != null)
                        FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));

                    if (this.PropertiesCollection?.FavoritePropertiesChanged != null)
                        this.PropertiesCollection.FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, item));
                }
            }

            /// <summary>
            /// Removing a property that is not an actual favourite does nothing and raises no
            /// event. Otherwise the property is removed, the Default is ignored from then on, the
            /// text is rewritten and both events are raised.
            /// </summary>
            public void RemoveActualFavoriteProperty(PropertyType item)
            {
                if (ActualFavoriteProperties.Contains(item))
                {
                    m_ActualFavoriteProperties.Remove(item);
                    IgnoreDefaultActualFavorite = true;
                    m_ActualFavoritePropertiesText = GetPropertiesAsString(ActualFavoriteProperties);
                    if (ActualFavoritePropertiesChanged != null)
                        ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));

                    if (this.PropertiesCollection?.ActualFavoritePropertiesChanged != null)
                        this.PropertiesCollection.ActualFavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
            }

            /// <summary>
            /// Mirror of RemoveActualFavoriteProperty for the favourites list and its events.
            /// </summary>
            public void RemoveFavoriteProperty(PropertyType item)
            {
                if (FavoriteProperties.Contains(item))
                {
                    m_FavoriteProperties.Remove(item);
                    IgnoreDefaultFavorite = true;
                    m_FavoritePropertiesText = GetPropertiesAsString(FavoriteProperties);
                    if (FavoritePropertiesChanged != null)
                        FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));

                    if (this.PropertiesCollection?.FavoritePropertiesChanged != null)
                        this.PropertiesCollection.FavoritePropertiesChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, item));
                }
            }

            /// <summary>
            /// These ShouldSerialize methods let XmlSerializer omit null or whitespace-only texts
            /// and false flags, keeping the written file small.
            /// </summary>
            public bool ShouldSerializeActualFavoritePropertiesText()
            {
                return !string.IsNullOrWhiteSpace(ActualFavoritePropertiesText);
            }

            public bool ShouldSerializeActualHeaderPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(ActualHeaderPropertiesText);
            }

            public bool ShouldSerializeDescription()
            {
                return !string.IsNullOrWhiteSpace(Description);
            }

            public bool ShouldSerializeFavoritePropertiesText()
            {
                return !string.IsNullOrWhiteSpace(FavoritePropertiesText);
            }

            public bool ShouldSerializeFooterPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(FooterPropertiesText);
            }

            public bool ShouldSerializeHeaderPropertiesText()
            {
                return !string.IsNullOrWhiteSpace(HeaderPropertiesText);
            }

            /// <summary>
            /// IgnoreDefault is written only when all three flags are set. The three methods below
            /// then skip the individual flags so the same fact is not stored twice.
            /// </summary>
            public bool ShouldSerializeIgnoreDefault()
            {
                return IgnoreDefault;
            }

            public bool ShouldSerializeIgnoreDefaultFavorite()
            {
                return IgnoreDefaultFavorite && !IgnoreDefault;
            }

            public bool ShouldSerializeIgnoreDefaultFooter()
            {
                return IgnoreDefaultFooter && !IgnoreDefault;
            }

            public bool ShouldSerializeIgnoreDefaultHeader()
            {
                return IgnoreDefaultHeader && !IgnoreDefault;
            }

            public bool ShouldSerializeShowLogicalOperation()
            {
                return ShowLogicalOperation;
            }

            /// <summary>
            /// For example "Scan, Header Properties: 3;7, Footer Properties: 12". Reading the lists
            /// here builds their caches if needed.
            /// </summary>
            public override string ToString()
            {
                return Name + ", Header Properties: " + GetPropertiesAsString(HeaderProperties) + ", Footer Properties: " + GetPropertiesAsString(FooterProperties);
            }

            /// <summary>
            /// Rewrites the stored text from the current list. Unless the Default is ignored,
            /// entries the Default already supplies are removed first, so only this item's own
            /// additions are saved.
            /// </summary>
            public void UpdateActualFavoritePropertiesText()
            {
                var list = new List<PropertyType>(ActualFavoriteProperties);
                if (!IgnoreDefaultActualFavorite && ParentGroup != null && ParentGroup.Default != null)
                {
                    // Except removes every element that also appears in the Default's list and
                    // also drops repeats within this list.
                    list = list.Except(ParentGroup.Default.ActualFavoriteProperties).ToList();
                }
                // Assigning through the property clears the cache, so the next read rebuilds from
                // the Default plus the new text.
                ActualFavoritePropertiesText = GetPropertiesAsString(list);
            }

            public void UpdateActualHeaderPropertiesText()
            {
                var list = new List<PropertyType>(ActualHeaderProperties);
                if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                {
                    list = list.Except(ParentGroup.Default.ActualHeaderProperties).ToList();
                }
                ActualHeaderPropertiesText = GetPropertiesAsString(list);
            }

            /// <summary>
            /// Same as the update above, for favourites and IgnoreDefaultFavorite; the footer and
            /// header versions below follow the same pattern with their own flags.
            /// </summary>
            public void UpdateFavoritePropertiesText()
            {
                var list = new List<PropertyType>(FavoriteProperties);
                if (!IgnoreDefaultFavorite && ParentGroup != null && ParentGroup.Default != null)
                {
                    list = list.Except(ParentGroup.Default.FavoriteProperties).ToList();
                }
                FavoritePropertiesText = GetPropertiesAsString(list);
            }

            public void UpdateFooterPropertiesText()
            {
                var list = new List<PropertyType>(FooterProperties);
                if (!IgnoreDefaultFooter && ParentGroup != null && ParentGroup.Default != null)
                {
                    list = list.Except(ParentGroup.Default.FooterProperties).ToList();
                }
                FooterPropertiesText = GetPropertiesAsString(list);
            }

            public void UpdateHeaderPropertiesText()
            {
                var list = new List<PropertyType>(HeaderProperties);
                if (!IgnoreDefaultHeader && ParentGroup != null && ParentGroup.Default != null)
                {
                    list = list.Except(ParentGroup.Default.HeaderProperties).ToList();
                }
                HeaderPropertiesText = GetPropertiesAsString(list);
            }

            /// <summary>
            /// Joins the ids with ';' and no spaces: ids 3, 7 and 12 become "3;7;12", and an empty
            /// list gives an empty string.
            /// </summary>
            private static string GetPropertiesAsString(IEnumerable<PropertyType> properties)
            {
                return string.Join(";", properties.Select(p => p.Id).ToArray());
            }

            /// <summary>
            /// Turns id text back into properties, keeping the text's order. Null or
            /// whitespace-only text gives an empty list.
            /// </summary>
            private static IEnumerable<PropertyType> GetPropertiesFromString(string text)
            {
                var list = new List<PropertyType>();
                if (string.IsNullOrWhiteSpace(text))
                    return list;
                // All whitespace is stripped first, so " 3; 7 ;12" becomes "3;7;12".
                text = Regex.Replace(text, @"\s", "");
                // Each run of digits is one id, with an optional trailing ';'. Other characters
                // are skipped, so "3;x7" still yields 3 and 7.
                var matches = Regex.Matches(text, @"([0-9]+);?");
                foreach (Match item in matches)
                {
                    // A digit run too large for an int makes int.Parse throw, and the exception
                    // leaves this method.
                    int id = int.Parse(item.Groups[1].Value);
                    // Ids resolve against the singleton's AllProperties, not the owning
                    // collection. An id with no match is logged and left out.
                    PropertyType pt = PropertiesCollection.Instance.AllProperties.FirstOrDefault(p => p.Id == id);
                    if (pt != null)
                    {
                        list.Add(pt);
                    }
                    else
                    {
                        Logger.Warning("Cannot find the property with ID = {0} in AllProperties.xml", id);
                    }
                }
                return list;
            }

            /// <summary>
            /// Handles a change on the group Default's actual favourites by mirroring added or
            /// removed items into this list, then re-raising the same event args so listeners of
            /// this tooltip see the change as well.
            /// </summary>
            private void DefaultActualFavoriteProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    // Items already present are skipped, so a Default addition that this tooltip
                    // also lists is not duplicated. Change kinds other than Add and Remove only
                    // get re-raised.
                    foreach (var p in e.NewItems.OfType<PropertyType>())
                    {
                        if (!ActualFavoriteProperties.Contains(p))
                            m_ActualFavoriteProperties.Add(p);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var p in e.OldItems.OfType<PropertyType>())
                    {
                        if (ActualFavoriteProperties.Contains(p))
                            m_ActualFavoriteProperties.Remove(p);
                    }
                }
                // The change is re-raised even when nothing in this list actually changed.
                if (ActualFavoritePropertiesChanged != null)
                    ActualFavoritePropertiesChanged(this, e);
            }

            /// <summary>
            /// Same mirroring for the Default's favourites list and FavoritePropertiesChanged.
            /// </summary>
            private void DefaultFavoriteProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.Action == NotifyCollectionChangedAction.Add)
                {
                    foreach (var p in e.NewItems.OfType<PropertyType>())
                    {
                        if (!FavoriteProperties.Contains(p))
                            m_FavoriteProperties.Add(p);
                    }
                }
                else if (e.Action == NotifyCollectionChangedAction.Remove)
                {
                    foreach (var p in e.OldItems.OfType<PropertyType>())
                    {
                        if (FavoriteProperties.Contains(p))
                            m_FavoriteProperties.Remove(p);
                    }
                }
                if (FavoritePropertiesChanged != null)
                    FavoritePropertiesChanged(this, e);
            }

            /// <summary>
            /// Each list field is a cache that is null until first read and reset to null by the
            /// matching text setter.
            /// </summary>
            private List<PropertyType> m_ActualFavoriteProperties;
            private string m_ActualFavoritePropertiesText;
            private List<PropertyType> m_ActualHeaderProperties;
            private string m_ActualHeaderPropertiesText;
            private string m_DisplayName;
            private List<PropertyType> m_FavoriteProperties;
            private string m_FavoritePropertiesText;
            private List<PropertyType> m_FooterProperties;
            private string m_FooterPropertiesText;
            private List<PropertyType> m_HeaderProperties;
            private string m_HeaderPropertiesText;
            private IconList m_Icons;
            private GroupItem m_ParentGroup;

        }


    }

 

}
