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

namespace SelsaRen.Common.Formatting.Snippets
{
	/// <summary>
	/// Manages the snippets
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
		/// Snippet names are unique without regard to case; a second snippet whose name differs
		/// only in case is ignored.
		/// </summary>
		private readonly Dictionary<string, Snippet> m_snippets = new Dictionary<string, Snippet>(StringComparer.OrdinalIgnoreCase);

		private string m_filePath;
		private XmlDocument m_doc = new XmlDocument();
		/// <summary>
		/// Because this starts non-empty, RootElementName never falls back to the encoded product
		/// name.
		/// </summary>
		private string m_projectName = "SelsaRenComplete";

		// Path to settings directory of currently used SSMS version
		private string m_storeFolderPath;
		internal CustomHintDataSource SnippetsHintDatasource { get; } = new CustomHintDataSource();

		/// <summary>
		/// Gets the options file path.
		/// </summary>
		/// <value>The options file path.</value>
		private string OptionsFilePath
		{
			get
			{
				// The path is computed once and cached; later changes to m_storeFolderPath do not
				// affect it until the cache is reset, as LoadSnippetsFromOptionFile does.
				if (m_filePath == null)
				{
					// With no store folder, the path is just the bare file name and resolves
					// against the current directory.
					var path = (!string.IsNullOrEmpty(m_storeFolderPath)) ? m_storeFolderPath : String.Empty;
					return m_filePath = Path.Combine(path, SnippetsManager.FILE_NAME);
				}
				return m_filePath;
			}
		}

		/// <summary>
		/// Gets the root element of the XML document.
		/// </summary>
		/// <remarks>If the root element does not exist the element will be created.</remarks>
		/// <value>The root element.</value>
		private XmlElement RootElement
		{
			get
			{
				if (m_doc[RootElementName] != null)
				{
					return m_doc[RootElementName];
				}
				else
				{
					// If the document already has a different root, the element is nested under it
					// instead of becoming a second root, which XML forbids.
					if (m_doc.DocumentElement != null)
					{
						m_doc.DocumentElement.AppendChild(m_doc.CreateElement(RootElementName));
						if (m_doc.DocumentElement != null)
						{
							return m_doc.DocumentElement[RootElementName];
						}
					}
				}

				m_doc.AppendChild(m_doc.CreateElement(RootElementName));
				return m_doc[RootElementName];
			}
		}

		/// <summary>
		/// Gets the name of the root element.
		/// </summary>
		/// <value>The name of the root element.</value>
		private string RootElementName
		{
			get
			{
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
		/// <value>The snippets.</value>
		public ICollection<Snippet> Snippets
		{
			get
			{
				return m_snippets.Values;
			}
		}

		public string XmlPath
		{
			get
			{
				// Always ends in a separator because SaveSnippetsToXml appends the file name
				// directly.
				return m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\";
			}
		}

		/// <summary>
		/// Adds the snippet.
		/// </summary>
		/// <param name="snippet">The snippet.</param>
		/// <exception cref="ArgumentNullException">This exception is raised when snippet is null</exception>
		public void AddSnippet(Snippet snippet)
		{
			if (snippet == null)
			{
				throw new ArgumentNullException("snippet");
			}

			// Duplicate names are silently dropped, so the hint list never holds two hints for one
			// key.
			if (!m_snippets.ContainsKey(snippet.Name))
			{
				m_snippets.Add(snippet.Name, snippet);

				// Add custom hint
				var customHint = new SnippetHint(snippet, SnippetsHintDatasource);
				SnippetsHintDatasource.Hints.Add(customHint);

				// Notify event
				var lstUpdatedHints = new List<IHint> { customHint };
				var args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, lstUpdatedHints);
				SnippetsHintDatasource.Update(args);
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
			this.AddSnippet(new Snippet(name, description, text));
		}

		public void ClearSnippets()
		{
			m_snippets.Clear();

			// Remove all snippets from the custom hints datasource
			var deletedHints = new List<IHint>(SnippetsHintDatasource.Hints);
			SnippetsHintDatasource.Hints.Clear();

			// Notify event
			var args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Deleted, deletedHints);
			SnippetsHintDatasource.Update(args);
		}

		/// <summary>
		/// Compares the specified names ignoring the case.
		/// </summary>
		/// <param name="name1">The name1.</param>
		/// <param name="name2">The name2.</param>
		/// <exception cref="ArgumentNullException">Exception is raised in case any of the names is null</exception>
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
		/// <param name="name">The snippet name.</param>
		/// <returns>Snippet</returns>
		public Snippet GetSnippet(string name)
		{
			// Throws ArgumentNullException for a null name, since dictionary lookups reject null
			// keys.
			if (!m_snippets.ContainsKey(name))
				return null;

			return m_snippets[name];
		}
		
		/// <summary>
		/// Loads the snippets.
		/// </summary>
		public void LoadSnippets()
		{
			ClearSnippets();
			// The default store is the folder holding this assembly; it becomes the store for
			// later saves too.
			string destFolderPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty;
			m_storeFolderPath = destFolderPath;
			DoLoadFromXML(destFolderPath + "\\" + SNIPPETS_FOLDER + "\\");
		}

		public void LoadSnippetsFromOptionFile(string folderPath)
		{
			ClearSnippets();
			m_storeFolderPath = folderPath;
			m_filePath = null;
			DoLoad(OptionsFilePath);
		}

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
			DoSave(m_storeFolderPath + "\\" + SNIPPETS_FOLDER + "\\");
		}

		/// <summary>
		/// Hints are added in one batch so listeners get a single Added notification for the whole
		/// load.
		/// </summary>
		private void AddLoadedSnippets(IEnumerable<Snippet> loadedSnippets)
		{
			var lstAddedHints = new List<IHint>();

			// Add snippets to internal list of snippets
			foreach (Snippet snippet in loadedSnippets)
			{
				// Duplicate names are skipped here but a hint is still built for them, so the hint
				// list can contain more entries than m_snippets.
				InternalAddSnippet(snippet);

				// Add custom hint
				var customHint = new SnippetHint(snippet, SnippetsHintDatasource);
				lstAddedHints.Add(customHint);
			}

			// Update custom hints datasource
			SnippetsHintDatasource.Hints.AddRange(lstAddedHints);

			// Notify event
			var args = new HintCollectionUpdateEventArgs(HintCollectionUpdateType.Added, lstAddedHints);
			SnippetsHintDatasource.Update(args);
		}

		private void DoLoad(string filePath)
		{
			try
			{
				LoadSettingsFromFile(filePath);
			}
			catch (InternalException ex)
			{
				FormattingLogger.Instance.Exception(ex);
			}
		}

		private void DoLoadFromXML(string folderPath)
		{
			try
			{
				LoadSnippetsFromXml(this, folderPath);
			}
			catch (InternalException ex)
			{
				FormattingLogger.Instance.Exception(ex);
			}
		}

		private void DoSave(string folderPath)
		{
			try
			{
				if (!Directory.Exists(folderPath))
				{
					Directory.CreateDirectory(folderPath);
				}
				SaveSnippetsToXml(this, folderPath);
			}
			catch (Exception ex)
			{
				FormattingLogger.Instance.Exception(ex);
			}
		}

		private void FillXmlDocument()
		{
			// The document is replaced first, so the SelectSingleNode below runs on an empty
			// document and finds nothing.
			m_doc = new XmlDocument();
			XmlNode node = m_doc.SelectSingleNode(Format(".//{0}", BASE_OPTIONS));
			if (node != null)
			{
				RootElement.RemoveChild(node);
			}

			RootElement.SetAttribute("Version", ProductInfo.Instance.Version.ToString());
			RootElement.SetAttribute("Application", ProductInfo.Instance.ProductName);

			this.SaveOptionsToXml(m_doc, RootElement);
		}

		private static string Format(string formatValue, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, formatValue, args);
		}

		private bool ImportOptionsFromXml(XmlDocument xml)
		{
			bool primeOptionsSuccess = true;

			if (xml != null)
			{
				try
				{
					// Load snippets from the xml
					if (!LoadSnippets(xml))
					{
						primeOptionsSuccess = false;
					}				
				}
				catch (Exception exc)
				{
					// Every failure is wrapped so DoLoad's InternalException handler logs it.
					throw new InternalException(exc);
				}
			}

			return primeOptionsSuccess;
		}

		private void InternalAddSnippet(Snippet snippet)
		{
			if (!m_snippets.ContainsKey(snippet.Name))
			{
				m_snippets.Add(snippet.Name, snippet);
			}
		}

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

				string content = File.ReadAllText(filePath);
				m_doc.LoadXml(content);

				// On a successful import the file is written back; LoadSnippets has removed the
				// snippet section by then, so the file no longer holds snippets.
				if (ImportOptionsFromXml(m_doc))
				{
					m_doc.Save(filePath);
					return true;
				}

				return false;
			}
			catch (Exception exc)
			{
				throw new InternalException(exc);
			}
		}

		private bool LoadSnippets(XmlDocument xml)
		{
			List<Snippet> loadedSnippets = new List<Snippet>();

			bool success = true;
			// Without the options section the load reports failure, but AddLoadedSnippets still
			// runs with an empty list.
			XmlNode node = xml.SelectSingleNode(Format(".//{0}", BASE_OPTIONS));
			if (node == null)
			{
				success = false;
			}
			else
			{
				// Get nodes that hold snippet settings 
				XmlNodeList settingsNodes = node.SelectNodes(SNIPPETS);
				if (settingsNodes != null)
				{
					System.Collections.IEnumerator enumerator = settingsNodes.Cast<XmlNode>().ToList().GetEnumerator();

					if (enumerator != null)
					{
						// Iterate through snippet nodes and load snippets
						while (enumerator.MoveNext())
						{
							Snippet loadedSnippet = new Snippet();

							XmlNode currentNode = enumerator.Current as XmlNode;
							if (currentNode != null)
							{
								for (int i = 0; i < currentNode.ChildNodes.Count; i++)
								{
									XmlNode snippetNode = currentNode.ChildNodes[i];
									if (snippetNode != null && snippetNode.Attributes != null)
									{
										XmlAttribute propertyName = snippetNode.Attributes[IDENTIFICATION];
										XmlAttribute propertyValue = snippetNode.Attributes[VALUE];

										// Each child must carry both Id and Value attributes; a
										// missing one makes .Value throw, and the load is wrapped
										// as InternalException.
										SetPropertyValue(loadedSnippet, propertyName.Value, propertyValue.Value);
									}
								}
							}

							loadedSnippets.Add(loadedSnippet);
							
							// Remove node for a setting in order to solve issues with saving same dictionary more than once
							currentNode.ParentNode.RemoveChild(currentNode);
						}
					}
				}

				// Remove snippets settings from xml because we save the option file elsewhere
				node.ParentNode.RemoveChild(node);
			}

			// Add snippet hints into autocomplete
			this.AddLoadedSnippets(loadedSnippets);

			return success;
		}

		private static void LoadSnippetsFromXml(SnippetsManager options, string folderPath)
		{
			if (!Directory.Exists(folderPath))
			{
				return;
			}

			string[] filePaths = Directory.GetFiles(folderPath);

			foreach (string curPath in filePaths)
			{
				// The extension compare is case-sensitive, so ".XML" files are skipped.
				if (Path.GetExtension(curPath) == ".xml")
				{
					var snippet = ProfileHelper.DeserializeFile<Snippet>(curPath);
					if (snippet != null)
					{
						options.AddSnippet(snippet);
					}
				}
			}

		}

		private void SaveOptionsToXml(XmlDocument document, XmlElement parent)
		{
			XmlElement baseOptions = document.CreateElement(SnippetsManager.BASE_OPTIONS);
			parent.AppendChild(baseOptions);
		}

		private static void SaveSnippetsToXml(SnippetsManager options, string folderPath)
		{
			foreach (var snippet in options.Snippets)
			{
				// The snippet name becomes the file name, so same-named snippets overwrite one
				// file and names with path characters change the target.
				ProfileHelper.SerializeFile(snippet, folderPath + snippet.Name + ".xml");
			}
		}

		/// <summary>
		/// Only int, bool and string properties are set; unknown names, other types and unparsable
		/// numbers or booleans are skipped without error.
		/// </summary>
		private static void SetPropertyValue(object obj, string propertyName, string newValue)
		{
			PropertyInfo pi = obj.GetType().GetProperty(propertyName);
			if (pi != null)
			{
				if (pi.PropertyType == typeof(int))
				{
					// newValue is saved as string but we convert it to its original data type
					int convert;
					if (int.TryParse(newValue, out convert))
					{
						pi.SetValue(obj, convert, null);
					}
				}
				else if (pi.PropertyType == typeof(bool))
				{
					// newValue is saved as string but we convert it to its original data type
					bool convert;
					if (bool.TryParse(newValue, out convert))
					{
						pi.SetValue(obj, convert, null);
					}
				}
				else if (pi.PropertyType == typeof(string))
				{
					pi.SetValue(obj, newValue, null);
				}
			}
		}
	}
}
