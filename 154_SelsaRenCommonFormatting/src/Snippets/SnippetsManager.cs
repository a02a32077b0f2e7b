using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Exceptions;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Misc;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Formatting.Snippets
{
    /// <summary>
    /// Manager class which manage all snippets saving and loading
    /// </summary>
    public class SnippetsManager
    {
        private const string BASE_OPTIONS = "SnippetsOptions";
        private const string FILE_NAME = "Options.xml";
        private const string IDENTIFICATION = "Id";
        private const string SNIPPETS = "Snippets";
        private const string SNIPPETS_FOLDER = "Snippets";
        private const string VALUE = "Value";
        /// <summary>
        /// Names are compared case-insensitively, so "Sel" and "SEL" collide, and the first one
        /// added is kept.
        /// </summary>
        private readonly Dictionary<string, Snippet> m_snippets = new Dictionary<string, Snippet>(StringComparer.OrdinalIgnoreCase);
        private string m_filePath;
        private XmlDocument m_doc = new XmlDocument();
        /// <summary>
        /// Because this field starts non-empty, the product-name fallback in RootElementName
        /// applies only after the field is set to null or empty.
        /// </summary>
        private string m_projectName = "SelsaRenComplete";
        private string m_storeFolderPath;

        internal CustomHintDataSource SnippetsHintDatasource { get; } =
            new CustomHintDataSource();

        /// <summary>
        /// Gets the options file path.
        /// </summary>
        /// <value>
        /// The options file path.
        /// </value>
        private string OptionsFilePath
        {
            get
            {
                if (m_filePath == null)
                {
                    // The path is cached on first use. Later changes to m_storeFolderPath do not
                    // update it until the cache is reset, as LoadSnippetsFromOptionFile does.
                    string folder = !string.IsNullOrEmpty(m_storeFolderPath) ? m_storeFolderPath : string.Empty;
                    m_filePath = Path.Combine(folder, FILE_NAME);
                }

                return m_filePath;
            }
        }

        /// <summary>
        /// Gets the root element.
        /// </summary>
        /// <value>
        /// The root element.
        /// </value>
        private XmlElement RootElement
        {
            get
            {
                // Lookup order: the document root itself, then a child under an existing document
                // element, then a new root. The result is never null unless creating the element
                // fails.
                XmlElement item = m_doc[RootElementName];
                if (item != null)
                {
                    return item;
                }

                m_doc.DocumentElement?.AppendChild(m_doc.CreateElement(RootElementName));
                if (m_doc.DocumentElement != null)
                {
                    return m_doc.DocumentElement[RootElementName];
                }

                m_doc.AppendChild(m_doc.CreateElement(RootElementName));

                return m_doc[RootElementName];
            }
        }

        /// <summary>
        /// Gets the name of the root element.
        /// </summary>
        /// <value>
        /// The name of the root element.
        /// </value>
        private string RootElementName
        {
            get
            {
                // XmlConvert.EncodeName makes the product name a valid XML element name, for
                // example by escaping spaces.
                if (string.IsNullOrEmpty(m_projectName))
                {
                    m_projectName = XmlConvert.EncodeName(ProductInfo.Instance.ProductName);
                }

                return m_projectName;
            }
        }

        /// <summary>
        /// Gets the snippets.
        /// </summary>
        /// <value>
        /// The snippets.
        /// </value>
        public ICollection<Snippet> Snippets { get { return m_snippets.Values; } }

        /// <summary>
        /// Gets the XML path.
        /// </summary>
        /// <value>
        /// The XML path.
        /// </value>
        public string XmlPath { get { return m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\"; } }

        /// <summary>
        /// Adds the snippet.
        /// </summary>
        /// <param name="snippet">The snippet.</param>
        /// <exception cref="ArgumentNullException">snippet</exception>
        public void AddSnippet(Snippet snippet)
        {
            if (snippet == null)
            {
                throw new ArgumentNullException("snippet");
            }

            // Duplicate names are ignored silently, so no second hint is raised for a name that
            // already exists.
            if (!m_snippets.ContainsKey(snippet.Name))
            {
                m_snippets.Add(snippet.Name, snippet);
                IHint hint = new SnippetHint(snippet, SnippetsHintDatasource);
                SnippetsHintDatasource.Hints.Add(hint);
                SnippetsHintDatasource.Update(new HintCollectionUpdateEventArgs(
                    HintCollectionUpdateType.Added,
                    new List<IHint> { hint }));
            }
        }

        /// <summary>
        /// Adds the snippet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="text">The text.</param>
        public void AddSnippet(string name, string description, string text)
        {
            AddSnippet(new Snippet(name, description, text));
        }

        /// <summary>
        /// Clears the snippets.
        /// </summary>
        public void ClearSnippets()
        {
            m_snippets.Clear();
            // The copy is taken before clearing, so the Deleted event carries the hints that were
            // removed.
            List<IHint> allExistingHints = new List<IHint>(SnippetsHintDatasource.Hints);
            SnippetsHintDatasource.Hints.Clear();
            SnippetsHintDatasource.Update(new HintCollectionUpdateEventArgs(
                HintCollectionUpdateType.Deleted, allExistingHints));
        }

        /// <summary>
        /// Determines whether [equals snippets names] [the specified name1].
        /// </summary>
        /// <param name="name1">The name1.</param>
        /// <param name="name2">The name2.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">
        /// name1
        /// or
        /// name2
        /// </exception>
        public static bool EqualsSnippetsNames(string name1, string name2)
        {
            if (name1 == null)
            {
                throw new ArgumentNullException("name1");
            }

            if (name2 == null)
            {
                throw new ArgumentNullException("name2");
            }
            
            return string.Equals(name1, name2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets the snippet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public Snippet GetSnippet(string name)
        {
            // This throws ArgumentNullException for a null name, because Dictionary rejects null
            // keys.
            if (!m_snippets.ContainsKey(name))
            {
                return null;
            }

            return m_snippets[name];
        }

        /// <summary>
        /// Loads the snippets.
        /// </summary>
        public void LoadSnippets()
        {
            ClearSnippets();
            // Snippets are loaded from a "Snippets" folder next to the running assembly. A null
            // directory becomes empty, which gives a path starting with "\".
            m_storeFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
            DoLoadFromXML(m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\");
        }

        /// <summary>
        /// Loads the snippets from option file.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        public void LoadSnippetsFromOptionFile(string folderPath)
        {
            ClearSnippets();
            m_storeFolderPath = folderPath;
            m_filePath = null;
            // This reads Options.xml, not the per-snippet XML files.
            DoLoad(OptionsFilePath);
        }

        /// <summary>
        /// Loads the snippets from XML folder.
        /// </summary>
        public void LoadSnippetsFromXmlFolder()
        {
            ClearSnippets();
            DoLoadFromXML(m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\");
        }

        /// <summary>
        /// Saves the snippets.
        /// </summary>
        public void SaveSnippets()
        {
            // Files are written to the folder last set by a load call.
            DoSave(m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\");
        }

        /// <summary>
        /// Adds the loaded snippets.
        /// </summary>
        /// <param name="loadedSnippets">The loaded snippets.</param>
        private void AddLoadedSnippets(IEnumerable<Snippet> loadedSnippets)
        {
            List<IHint> addedHints = new List<IHint>();
            foreach (Snippet keyword in loadedSnippets)
            {
                // A duplicate name is dropped from the dictionary, but it still gets a hint. This
                // differs from AddSnippet, which skips both.
                InternalAddSnippet(keyword);
                var hint = new SnippetHint(keyword, SnippetsHintDatasource);
                addedHints.Add(hint);
            }

            SnippetsHintDatasource.Hints.AddRange(addedHints);
            SnippetsHintDatasource.Update(new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, addedHints));
        }

        /// <summary>
        /// Performs the load.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private void DoLoad(string filePath)
        {
            // Only InternalException is caught. LoadSettingsFromFile wraps its failures in one, so
            // a bad file is logged instead of thrown.
            try
            {
                LoadSettingsFromFile(filePath);
            }
            catch (InternalException e)
            {
                FormattingLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Performs the load from XML.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private void DoLoadFromXML(string folderPath)
        {
            try
            {
                LoadSnippetsFromXml(this, folderPath);
            }
            catch (InternalException e)
            {
                FormattingLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Performs the save.
        /// </summary>
        /// <param name="folderPath">The folder path.</param>
        private void DoSave(string folderPath)
        {
            try
            {
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }

                SaveSnippetsToXml(this,folderPath);
            }
            catch (Exception e)
            {
                FormattingLogger.Instance.Exception(e);
            }
        }

        /// <summary>
        /// Fills the XML document.
        /// </summary>
        private void FillXmlDocument()
        {
            // The document is new and empty, so this lookup always returns null and the removal
            // below never runs.
            m_doc = new XmlDocument();

            var keywordsFilteringElement = m_doc.SelectSingleNode(Format(".//{0}", BASE_OPTIONS));
            if (keywordsFilteringElement != null)
            {
                RootElement.RemoveChild(keywordsFilteringElement);
            }

            RootElement.SetAttribute("Version", ProductInfo.Instance.Version.ToString());
            RootElement.SetAttribute("Application", ProductInfo.Instance.ProductName);
            
            SaveOptionsToXml(m_doc, RootElement);
        }

        /// <summary>
        /// Formats the specified format value.
        /// </summary>
        /// <param name="formatValue">The format value.</param>
        /// <param name="args">The arguments.</param>
        /// <returns></returns>
        private static string Format(string formatValue, params object[] args)
        {
            // The invariant culture keeps formatting the same on every machine locale.
            return string.Format(CultureInfo.InvariantCulture, formatValue, args);
        }

        /// <summary>
        /// Imports the options from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        /// <exception cref="InternalException"></exception>
        private bool ImportOptionsFromXml(XmlDocument xml)
        {
            bool expectedLoad = true;
            if (xml != null)
            {
                try
                {
                    // A document without a SnippetsOptions node gives false. Any exception is
                    // wrapped so DoLoad can log it.
                    if (!LoadSnippets(xml))
                    {
                        expectedLoad = false;
                    }
                }
                catch (Exception e)
                {
                    throw new InternalException(e);
                }
            }

            return expectedLoad;
        }

        /// <summary>
        /// Adds the snippet.
        /// </summary>
        /// <param name="snippet">The snippet.</param>
        private void InternalAddSnippet(Snippet snippet)
        {
            if (!m_snippets.ContainsKey(snippet.Name))
            {
                m_snippets.Add(snippet.Name, snippet);
            }
        }

        /// <summary>
        /// Loads the settings from file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        private bool LoadSettingsFromFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                FormattingLogger.Instance.Warning("File not found");

                return false;
            }

            try
            {
                m_doc = new XmlDocument();
                string text = File.ReadAllText(filePath);
                // LoadXml parses from a string, so the file is not kept locked while it is parsed.
                m_doc.LoadXml(text);

                if (ImportOptionsFromXml(m_doc))
                {
                    // Only a successful import is saved back. The options node has been removed
                    // from the document by then, so the file loses it.
                    m_doc.Save(filePath);
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                throw new InternalException(e);
            }
        }

        /// <summary>
        /// Loads the snippets from XML folder.
        /// </summary>
        /// <param name="xml">The XML.</param>
        private bool LoadSnippets(XmlDocument xml)
        {
            List<Snippet> keywords = new List<Snippet>();
            bool expectedLoad = true;
            XmlNode keywordsopt = xml.SelectSingleNode(Format(".//{0}", BASE_OPTIONS));
            if (keywordsopt == null)
            {
                expectedLoad = false;
            }
            else
            {
                var nodes = keywordsopt.SelectNodes(SNIPPETS);
                if (nodes != null)
                {
                    var nodesEnumerator = nodes.Cast<XmlNode>().ToList().GetEnumerator();
                    while (nodesEnumerator.MoveNext())
                    {
                        var keyword = new Snippet();
                        XmlNode node = nodesEnumerator.Current;
                        if (node != null)
                        {
                            for (int i = 0; i < node.ChildNodes.Count; ++i)
                            {
                                XmlNode childNode = node.ChildNodes[i];

                                if (childNode != null && childNode.Attributes != null)
                                {
                                    // Each child element must have both Id and Value attributes; a
                                    // missing one throws a NullReferenceException when the value
                                    // is read.
                                    XmlAttribute identificationAttr = childNode.Attributes[IDENTIFICATION];
                                    XmlAttribute valueAttr = childNode.Attributes[VALUE];
                                    // Id names a property on Snippet. An unknown name or a
                                    // non-string type leaves the snippet unchanged.
                                    SetPropertyValue(keyword, identificationAttr.Value, valueAttr.Value);
                                }
                            }
                        }

                        // A node without attributes still adds an empty snippet with a null Name,
                        // which then fails as a dictionary key.
                        keywords.Add(keyword);
                        // Removing the current node during the loop is allowed, because
                        // the loop walks a copy of the SelectNodes results.
                        node.ParentNode.RemoveChild(node);
                    }
                }

                // The consumed options node is removed, so the document that gets saved no longer
                // contains it.
                keywordsopt.ParentNode.RemoveChild(keywordsopt);
            }

            AddLoadedSnippets(keywords);
            
            return expectedLoad;
        }

        /// <summary>
        /// Loads the snippets from XML.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="folderPath">The folder path.</param>
        private static void LoadSnippetsFromXml(SnippetsManager options, string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                return;
            }

            foreach (string file in Directory.GetFiles(folderPath))
            {
                // The extension match is case-sensitive, so "a.XML" is skipped.
                if (Path.GetExtension(file) == ".xml")
                {
                    Snippet snippet = ProfileHelper.DeserializeFile<Snippet>(file);

                    if (snippet != null)
                    {
                        // AddSnippet is used, so each file raises its own Added event, and later
                        // files with the same name are ignored.
                        options.AddSnippet(snippet);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the options to XML.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="parent">The parent.</param>
        private void SaveOptionsToXml(XmlDocument document, XmlElement parent)
        {
            XmlElement baseXml = document.CreateElement(BASE_OPTIONS);
            parent.AppendChild(baseXml);
        }

        /// <summary>
        /// Saves the snippets to XML.
        /// </summary>
        /// <param name="options">The options.</param>
        /// <param name="folderPath">The folder path.</param>
        private static void SaveSnippetsToXml(SnippetsManager options, string folderPath)
        {
            foreach (Snippet keyword in options.Snippets)
            {
                // The snippet name becomes the file name without any escaping. Invalid path
                // characters make the save fail, and that failure is logged in DoSave.
                ProfileHelper.SerializeFile(keyword, folderPath + keyword.Name + ".xml");
            }
        }

        /// <summary>
        /// Sets the value of property by name for object
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="newValue">The new value.</param>
        private static void SetPropertyValue(object obj, string propertyName, string newValue)
        {
            PropertyInfo propertyInfo = obj.GetType().GetProperty(propertyName);
            if (propertyInfo != null)
            {
                // Values that fail to parse are skipped, and the property keeps its previous
                // value.
                if (propertyInfo.PropertyType == typeof(int))
                {
                    int value;
                    if (int.TryParse(newValue, out value))
                    {
                        propertyInfo.SetValue(obj, value, null);
                    }
                }
                else if (propertyInfo.PropertyType == typeof(bool))
                {
                    bool value;
                    if (bool.TryParse(newValue, out value))
                    {
                        propertyInfo.SetValue(obj, value, null);
                    }
                }
                else if (propertyInfo.PropertyType == typeof(string))
                {
                    propertyInfo.SetValue(obj, newValue, null);
                }
            }
        }
    }
}
