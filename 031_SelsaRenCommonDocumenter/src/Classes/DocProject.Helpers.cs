/*
 * Private helpers of DocProject: they read and write project XML sections, bring older project
 * formats forward, rebuild header and footer text options from stored HTML, and pass option,
 * progress and property-change notifications on to the project's own events. The nested accessor
 * reads a project file only far enough to summarise its data sources as counted databases and
 * checked packages. RestoreLogOnInfo picks the newer or the older data-source loader from the
 * project's version numbers, and StoreLogOnInfo hands saving to the same DataSourceManager.
 * ParseTopContent and ParseBottomContent share the font, image and style helpers, and the footer
 * pass reads the image position that the header pass left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.Console;
using SelsaRen.Common.Documenter.Classes.DataSources;
using SelsaRen.Common.Documenter.Classes.Objects;
using SelsaRen.Common.Documenter.Classes.Shared;
using SelsaRen.Common.Documenter.Controls;
using SelsaRen.Common.Documenter.Shared;
using SelsaRen.Common.Logging;
using SelsaRen.Common.ServerLoader.Engine.ServerObjects;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using System.Xml;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
	public partial class DocProject : Project, SelsaRen.Common.Documenter.Classes.Shared.IProjectFactory2, SelsaRen.Common.Documenter.Classes.Shared.IProjectFactory, INotifyPropertyChanged, IDisposable
	{
		/// <summary>
		/// Hands out a new DefaultProjectAccessor for each path; nothing is cached, so every call
		/// reads the file again.
		/// </summary>
		internal class DefaultProjectAccessorFactory : SelsaRen.Common.Documenter.Classes.Shared.AxProjectActions.IProjectAccessorFactory
		{
			public SelsaRen.Common.Documenter.Classes.Shared.AxProjectActions.ProjectAccessor GetProjectAccessor(string filePath)
			{
				return new SelsaRen.Common.Documenter.Classes.DocProject.DefaultProjectAccessor(filePath);
			}
		}

		/// <summary>
		/// Reads one project file and exposes short summaries of its data sources; the counts are
		/// computed once in the constructor and are not refreshed afterwards.
		/// </summary>
		private class DefaultProjectAccessor : SelsaRen.Common.Documenter.Classes.Shared.AxProjectActions.ProjectAccessor
		{
			public override string Database
			{
				get;
			}

			public override string Database2
			{
				get;
			}

			public override int DatasourceImageIndex1
			{
				get
				{
					return 13;
				}
			}

			public override int DatasourceImageIndex2
			{
				get
				{
					return 12;
				}
			}

			public override int DatasourceLargeImageIndex1
			{
				get
				{
					return 0;
				}
			}

			public override int DatasourceLargeImageIndex2
			{
				get
				{
					return 3;
				}
			}

			public override string DatasourceType1
			{
				get
				{
					return "Database Engine";
				}
			}

			public override string DatasourceType2
			{
				get
				{
					return "Integration Services";
				}
			}

			public override int DirectionImageIndex
			{
				get
				{
					return -1;
				}
			}

			/// <summary>
			/// Depends on m_doc having been loaded by the constructor's LoadFromFile call.
			/// </summary>
			protected override string RootElementName
			{
				get
				{
					return this.m_doc.DocumentElement.Name;
				}
			}

			/// <summary>
			/// Any failure while loading or counting is swallowed, so a bad file gives an accessor
			/// instead of an exception; whichever of Database and Database2 was not yet assigned
			/// stays null.
			/// </summary>
			public DefaultProjectAccessor(string filePath)
			{
				try
				{
					base.LoadFromFile(filePath);
					this.Database = this.GetDataSourceName("DataSources");
					this.Database2 = this.GetIntegrationPackageName("DataSources");
				}
				catch (Exception)
				{
				}
			}

			/// <summary>
			/// Counts database elements under every DataSource element of the named section,
			/// searching all descendants. For example, two DataSource elements holding three and
			/// two databases give "5 Databases". A missing root or section returns an empty string,
			/// and so does any exception during counting.
			/// </summary>
			private string GetDataSourceName(string sectionName)
			{
				if (this.xe == null)
				{
					return string.Empty;
				}
				XmlElement xmlElement = this.xe[sectionName];
				if (xmlElement == null)
				{
					return string.Empty;
				}
				try
				{
					int databaseCount = 0;
					XmlNodeList elementsByTagName = xmlElement.GetElementsByTagName("DataSource");
					for (int i = 0; i < elementsByTagName.Count; i++)
					{
						XmlNode xmlNode = elementsByTagName[i];
						if (xmlNode is XmlElement)
						{
							XmlNodeList databases = (xmlNode as XmlElement).GetElementsByTagName(XS_DATABASE);
							databaseCount += databases.Count;
						}
					}
					return databaseCount.ToString(CultureInfo.CurrentCulture) + " Databases";
				}
				catch (Exception)
				{
				}
				return string.Empty;
			}

			/// <summary>
			/// Counts File and Package elements under every DataSource whose Checked attribute
			/// parses as true; elements without Checked are skipped. For example, files checked
			/// True, False and True plus one package checked true give "3 Packages " with a
			/// trailing space. A Checked value that Convert.ToBoolean cannot read throws, and the
			/// catch then returns an empty string for the whole section.
			/// </summary>
			private string GetIntegrationPackageName(string sectionName)
			{
				if (this.xe == null)
				{
					return string.Empty;
				}
				XmlElement xmlElement = this.xe[sectionName];
				if (xmlElement == null)
				{
					return string.Empty;
				}
				try
				{
					int packageCount = 0;
					XmlNodeList elementsByTagName = xmlElement.GetElementsByTagName("DataSource");
					for (int i = 0; i < elementsByTagName.Count; i++)
					{
						XmlNode xmlNode = elementsByTagName[i];
						if (xmlNode is XmlElement)
						{
							XmlNodeList files = (xmlNode as XmlElement).GetElementsByTagName("File");
							XmlNodeList packages = (xmlNode as XmlElement).GetElementsByTagName("Package");
							packageCount += (from XmlNode node in files
							where node.Attributes["Checked"] != null
							select node).Count(delegate(XmlNode node)
							{
								return Convert.ToBoolean(node.Attributes["Checked"].Value, CultureInfo.InvariantCulture);
							});
							packageCount += (from XmlNode node in packages
							where node.Attributes["Checked"] != null
							select node).Count(delegate(XmlNode node)
							{
								return Convert.ToBoolean(node.Attributes["Checked"].Value, CultureInfo.InvariantCulture);
							});
						}
					}
					return packageCount.ToString(CultureInfo.CurrentCulture) + " Packages ";
				}
				catch (Exception)
				{
				}
				return string.Empty;
			}
		}

		public enum LoadingPartSelectionObject
		{
			All,
			ObjectTypes,
			Object
		}

		/// <summary>
		/// Fills m_recentList with recent files whose names are non-empty and still exist on disk.
		/// It then copies each entry's Pinned flag from the matching option entry, comparing paths
		/// ordinally and case-sensitively. InitializeRecentList must run first, because
		/// m_recentList is created there. When two option entries share a path, the later one's
		/// Pinned value wins.
		/// </summary>
		private void CopyRecentListToProjectManagementDialogList()
		{
			foreach (RecentFileDoc current in DocAppOptions.Instance.RecentFiles.Where(proj => !string.IsNullOrEmpty(proj.FileName) && File.Exists(proj.FileName)))
			{
				this.m_recentList.Add(current.FileName);
			}
			foreach (RecentFile file in this.m_recentList)
			{
				foreach (RecentFileDoc recentFileDoc in DocAppOptions.Instance.RecentFiles.Where(fileDoc => string.Compare(file.FilePath, fileDoc.FileName, StringComparison.Ordinal) == 0))
				{
					file.Pinned = recentFileDoc.Pinned;
				}
			}
		}

		/// <summary>
		/// The non-short-circuit | evaluates both operands. A repeat call, or a call with disposing
		/// false, returns at once; otherwise only the flag is set.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (this.m_disposed | !disposing)
			{
				return;
			}
			this.m_disposed = true;
		}

		/// <summary>
		/// Export and import both delegate to the static DbObjectOptionCollection, so the options
		/// written and read are not held by this instance.
		/// </summary>
		private void ExportToXmlDbObjectOptions(StringBuilder xml)
		{
			DbObjectOptionCollection.ToXml(xml);
		}

		/// <summary>
		/// Takes the text between "&lt;FONT size=" and the first '&gt;': for "&lt;FONT
		/// size=3&gt;Text&lt;/FONT&gt;" it returns "3". The replacement is case-sensitive, and any
		/// quotes around the value are kept, which makes the callers' int.Parse throw.
		/// </summary>
		private string GetFontSize(string fontTag)
		{
			string text = fontTag.Replace("<FONT size=", string.Empty);
			return text.Remove(text.IndexOf(">"));
		}

		/// <summary>
		/// Returns the first src value of an img tag, in single or double quotes, matched
		/// case-insensitively. When nothing matches, Groups[1].Value is empty, which the callers
		/// read as no image.
		/// </summary>
		private string GetImagePath(HtmlElement imgTag)
		{
			string pattern = "<img.+?src=[\"'](.+?)[\"'].+?>";
			return System.Text.RegularExpressions.Regex.Match(imgTag.OuterHtml, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase).Groups[1].Value;
		}

		/// <summary>
		/// Takes the major number before the first dot of the Version attribute: "2010.3" gives
		/// 2010. A missing attribute, or one without a dot, keeps the default 2008. A non-numeric
		/// prefix such as "x.1" makes TryParse set the result to 0.
		/// </summary>
		private int GetParsingVersion(XmlElement xmlElement)
		{
			string attribute = xmlElement.GetAttribute("Version");
			int result = 2008;
			if (!string.IsNullOrEmpty(attribute) && attribute.IndexOf(".") != -1)
			{
				attribute = attribute.Substring(0, attribute.IndexOf("."));
				int.TryParse(attribute, out result);
			}
			return result;
		}

		/// <summary>
		/// Picks the first of Project1, Project2 and so on that is not already used by a file in
		/// the directory ending in "axdp". With Project1.axdp and Project2.axdp present, it returns
		/// "Project3". The suffix test is case-sensitive, and the file list is read once, when the
		/// query is built.
		/// </summary>
		private string GetProjectName(string directory)
		{
			IEnumerable<string> source = from @file in Directory.GetFiles(directory)
			where @file.EndsWith("axdp")
			select Path.GetFileNameWithoutExtension(@file);
			int number = 1;
			string name;
			do
			{
				name = "Project" + number++;
			}
			while (source.Contains(name));
			return name;
		}

		private void ImportFromXmlDbObjectOptions(XmlNode node)
		{
			DbObjectOptionCollection.FromXml(node);
		}

		/// <summary>
		/// Reads the Option elements of the old format, each with id and val attributes. val is
		/// parsed as a short and any non-zero value means analyzable, so "1" gives true and "0"
		/// gives false. Each of the five known server types is also marked select-all whatever val
		/// says, and unknown ids are ignored.
		/// </summary>
		private void ImportOldProjectServerSelectionsFromXml(XmlNode node)
		{
			IEnumerator enumerator = node.SelectNodes("Option").GetEnumerator();
			while (enumerator.MoveNext())
			{
				XmlNode xmlNode = enumerator.Current as XmlNode;
				XmlAttribute idAttribute = xmlNode.Attributes["id"];
				XmlAttribute valAttribute = xmlNode.Attributes["val"];
				bool isAnalyzable = false;
				switch (idAttribute.Value)
				{
				case "ServerLogins":
					isAnalyzable = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					this.Options.SrvObjectTypeSelection.IsAnalyzableType[ObjectType.Login] = isAnalyzable;
					this.Options.SrvObjectTypeSelection.IsSelectAllType[ObjectType.Login] = true;
					break;
				case "ServerCredentials":
					isAnalyzable = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					this.Options.SrvObjectTypeSelection.IsAnalyzableType[ObjectType.Credential] = isAnalyzable;
					this.Options.SrvObjectTypeSelection.IsSelectAllType[ObjectType.Credential] = true;
					break;
				case "ServerJobs":
					isAnalyzable = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					this.Options.SrvObjectTypeSelection.IsAnalyzableType[ObjectType.Job] = isAnalyzable;
					this.Options.SrvObjectTypeSelection.IsSelectAllType[ObjectType.Job] = true;
					break;
				case "ServerAlerts":
					isAnalyzable = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					this.Options.SrvObjectTypeSelection.IsAnalyzableType[ObjectType.Alert] = isAnalyzable;
					this.Options.SrvObjectTypeSelection.IsSelectAllType[ObjectType.Alert] = true;
					break;
				case "ServerOperators":
					isAnalyzable = Convert.ToBoolean(short.Parse(valAttribute.Value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
					this.Options.SrvObjectTypeSelection.IsAnalyzableType[ObjectType.Operator] = isAnalyzable;
					this.Options.SrvObjectTypeSelection.IsSelectAllType[ObjectType.Operator] = true;
					break;
				}
			}
		}

		/// <summary>
		/// Replaces any existing list, so entries added earlier are dropped.
		/// </summary>
		private void InitializeRecentList()
		{
			this.m_recentList = new RecentFileList();
		}

		private void InitProperties()
		{
			this.IsTempProject = false;
			this.IsValidProject = false;
		}

		/// <summary>
		/// Raises an option change again as this project's own event, with the project as sender
		/// and a prefixed name: "CustomFooterText" becomes "DocOptions.CustomFooterText".
		/// </summary>
		private void options_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(string.Format(CultureInfo.CurrentCulture, "DocOptions.{0}", e.PropertyName)));
			}
		}

		/// <summary>
		/// Rebuilds the footer options from stored HTML by loading it into a WebBrowser document.
		/// The body's first child holds the image, and in its second child the FONT element with
		/// the text; the third body child holds the style sheet. Any difference from this layout
		/// throws and is only logged, so options assigned before the failing step keep their new
		/// values.
		/// </summary>
		private void ParseBottomContent(string html)
		{
			Logger.Info("Parsing bottom content");
			try
			{
				WebBrowser webBrowser = new WebBrowser();
				webBrowser.Navigate(string.Empty);
				HtmlDocument document = webBrowser.Document;
				document.Write(html);
				HtmlElementCollection children = document.Body.Children;
				HtmlElement contentElement = children[0];
				HtmlElement styleElement = children[2];
				HtmlElementCollection contentChildren = contentElement.Children;
				HtmlElement imgTag = contentChildren[0];
				HtmlElement textElement = contentChildren[1].Children[0];
				string innerText = textElement.InnerText;
				string fontSize = this.GetFontSize(textElement.OuterHtml);
				Dictionary<string, string> dictionary;
				// A style property that is absent leaves its variable null, and string.Equals then
				// returns false. The defaults below then apply: not bold, not underlined, not
				// italic, centred, Segoe UI.
				this.ParseParagraphStyle(out dictionary, styleElement.InnerHtml, "footer");
				string fontWeight;
				dictionary.TryGetValue("font-weight", out fontWeight);
				string textDecoration;
				dictionary.TryGetValue("text-decoration", out textDecoration);
				string fontStyle;
				dictionary.TryGetValue("font-style", out fontStyle);
				string fontFamily;
				dictionary.TryGetValue("font-family", out fontFamily);
				string textAlign;
				dictionary.TryGetValue("text-align", out textAlign);
				string textColor;
				dictionary.TryGetValue("color", out textColor);
				string imagePath = this.GetImagePath(imgTag);
				this.Options.CustomFooterText = innerText;
				this.Options.CustomTextSizeFooter = int.Parse(fontSize, CultureInfo.InvariantCulture);
				if (string.Equals(fontWeight, "bold", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextBoldFooter = true;
				}
				else
				{
					this.Options.CustomTextBoldFooter = false;
				}
				if (string.Equals(textDecoration, "underline", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextUnderlineFooter = true;
				}
				else
				{
					this.Options.CustomTextUnderlineFooter = false;
				}
				if (string.Equals(fontStyle, "italic", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextItalicFooter = true;
				}
				else
				{
					this.Options.CustomTextItalicFooter = false;
				}
				if (string.Equals(textAlign, "left", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextAlignFooter = HorizontalAlignment.Left;
				}
				else if (string.Equals(textAlign, "right", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextAlignFooter = HorizontalAlignment.Right;
				}
				else
				{
					this.Options.CustomTextAlignFooter = HorizontalAlignment.Center;
				}
				if (string.Equals(fontFamily, "Arial", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.Arial;
				}
				else if (string.Equals(fontFamily, "Arial Black", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.ArialBlack;
				}
				else if (string.Equals(fontFamily, "Arial Narrow", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.ArialNarrow;
				}
				else if (string.Equals(fontFamily, "Courier", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.Courier;
				}
				else if (string.Equals(fontFamily, "Tahoma", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.Tahoma;
				}
				else if (string.Equals(fontFamily, "Times New Roman", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.TimesNewRoman;
				}
				else
				{
					this.Options.CustomTextFontFamilyFooter = CustomTextFont.SegoeUI;
				}
				this.Options.FooterTextColor = DocCommon.ColorFromHex(textColor);
				if (string.IsNullOrEmpty(imagePath))
				{
					return;
				}
				// An image the header already placed becomes header-and-footer; otherwise the image
				// is placed in the footer only.
				bool headerImage = this.Options.ImagePosition == CustomTextPosition.Header && !string.IsNullOrEmpty(this.Options.CustomTextImagePath);
				// The footer path replaces any path the header pass stored, so in the
				// header-and-footer case both places show the footer's image.
				this.Options.CustomTextImagePath = imagePath;
				if (headerImage)
				{
					this.Options.ImagePosition = CustomTextPosition.HeaderAndFooter;
					return;
				}
				this.Options.ImagePosition = CustomTextPosition.Footer;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Extracts the declarations of the "div.text-output-&lt;section&gt; p {" rule into
		/// name/value pairs. The fixed offset 26 is the length of that selector for both "header"
		/// and "footer" (16 + 6 + 4), so Remove drops everything up to and including the opening
		/// brace. The block is cut at the first '}' and its last character is dropped, so
		/// "a:1;b:2;" becomes "a:1;b:2" before splitting on ';' and then ':'.
		/// </summary>
		private void ParseParagraphStyle(out Dictionary<string, string> dict, string styleTag, string section)
		{
			string selector = "div.text-output-" + section.ToLower() + " p {";
			string rest = styleTag.Remove(0, styleTag.IndexOf(selector) + 26);
			string block = rest.Remove(rest.IndexOf("}"));
			string[] declarations = block.Remove(block.Length - 1).Split(new char[]
			{
				';'
			});
			dict = new Dictionary<string, string>();
			for (int i = 0; i < declarations.Length; i++)
			{
				string declaration = declarations[i];
				// Names and values are not trimmed, so a lookup such as "font-weight" matches only
				// when the style has no spaces around them. A repeated name makes Add throw, and a
				// value that contains ':' keeps only the part before that colon.
				string[] nameAndValue = declaration.Split(new char[]
				{
					':'
				});
				dict.Add(nameAndValue[0], nameAndValue[1]);
			}
		}

		/// <summary>
		/// Header counterpart of ParseBottomContent, with the same HTML layout and defaults. A
		/// found image is always placed in the header only, so this must run before
		/// ParseBottomContent for a shared image to end up in both places.
		/// </summary>
		private void ParseTopContent(string html)
		{
			Logger.Info("Parsing top content");
			try
			{
				WebBrowser webBrowser = new WebBrowser();
				webBrowser.Navigate(string.Empty);
				HtmlDocument document = webBrowser.Document;
				document.Write(html);
				HtmlElementCollection children = document.Body.Children;
				HtmlElement contentElement = children[0];
				HtmlElement styleElement = children[2];
				HtmlElementCollection contentChildren = contentElement.Children;
				HtmlElement imgTag = contentChildren[0];
				HtmlElement textElement = contentChildren[1].Children[0];
				string innerText = textElement.InnerText;
				string fontSize = this.GetFontSize(textElement.OuterHtml);
				Dictionary<string, string> dictionary;
				this.ParseParagraphStyle(out dictionary, styleElement.InnerHtml, "header");
				string fontWeight;
				dictionary.TryGetValue("font-weight", out fontWeight);
				string textDecoration;
				dictionary.TryGetValue("text-decoration", out textDecoration);
				string fontStyle;
				dictionary.TryGetValue("font-style", out fontStyle);
				string fontFamily;
				dictionary.TryGetValue("font-family", out fontFamily);
				string textAlign;
				dictionary.TryGetValue("text-align", out textAlign);
				string textColor;
				dictionary.TryGetValue("color", out textColor);
				string imagePath = this.GetImagePath(imgTag);
				this.Options.CustomHeaderText = innerText;
				this.Options.CustomTextSizeHeader = int.Parse(fontSize, CultureInfo.InvariantCulture);
				if (string.Equals(fontWeight, "bold", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextBoldHeader = true;
				}
				else
				{
					this.Options.CustomTextBoldHeader = false;
				}
				if (string.Equals(textDecoration, "underline", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextUnderlineHeader = true;
				}
				else
				{
					this.Options.CustomTextUnderlineHeader = false;
				}
				if (string.Equals(fontStyle, "italic", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextItalicHeader = true;
				}
				else
				{
					this.Options.CustomTextItalicHeader = false;
				}
				if (string.Equals(textAlign, "left", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextAlignHeader = HorizontalAlignment.Left;
				}
				else if (string.Equals(textAlign, "right", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextAlignHeader = HorizontalAlignment.Right;
				}
				else
				{
					this.Options.CustomTextAlignHeader = HorizontalAlignment.Center;
				}
				if (string.Equals(fontFamily, "Arial", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.Arial;
				}
				else if (string.Equals(fontFamily, "Arial Black", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.ArialBlack;
				}
				else if (string.Equals(fontFamily, "Arial Narrow", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.ArialNarrow;
				}
				else if (string.Equals(fontFamily, "Courier", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.Courier;
				}
				else if (string.Equals(fontFamily, "Tahoma", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.Tahoma;
				}
				else if (string.Equals(fontFamily, "Times New Roman", StringComparison.OrdinalIgnoreCase))
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.TimesNewRoman;
				}
				else
				{
					this.Options.CustomTextFontFamilyHeader = CustomTextFont.SegoeUI;
				}
				this.Options.HeaderTextColor = DocCommon.ColorFromHex(textColor);
				if (string.IsNullOrEmpty(imagePath))
				{
					return;
				}
				this.Options.CustomTextImagePath = imagePath;
				this.Options.ImagePosition = CustomTextPosition.Header;
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
		}

		/// <summary>
		/// Loads data sources only when m_notUsedByProjectDefault is set. Any major version above
		/// 2008, any 2008 minor other than 1, and 2008.1.213 onward use the current loader. So
		/// 2008.1.200 and 2007 take the old path, while 2008.2.0 takes the new one. The new path
		/// marks output as old-format only below 2010, so 2009.x gives true, and it stores the
		/// version as "major.minor".
		/// </summary>
		private void RestoreLogOnInfo(XmlElement parent)
		{
			if (!this.m_notUsedByProjectDefault)
			{
				return;
			}
			if (this.MajorVersion >= 2008 && (this.MajorVersion != 2008 || this.MinorVersion != 1 || this.MicroVersion >= 213))
			{
				this.m_oldOutputFormat = (this.MajorVersion < 2010);
				this.m_oldProjectFormat = false;
				this.SavedVersionString = string.Format("{0}.{1}", this.MajorVersion, this.MinorVersion);
				DataSourceManager.Instance.LoadDataSources(this, parent);
				return;
			}
			// Old projects also keep each Logon element as a connection; the list is cleared first
			// so that reloading does not add duplicates.
			this.m_oldProjectFormat = true;
			DataSourceManager.Instance.OldLoadDataSources(this, parent);
			IEnumerator enumerator = parent.SelectNodes("Logon").GetEnumerator();
			this.m_sources.Clear();
			while (enumerator.MoveNext())
			{
				XmlElement xmlElement = enumerator.Current as XmlElement;
				DocConnectionInfo docConnectionInfo = new DocConnectionInfo();
				this.RestoreLogOnInfo(xmlElement, docConnectionInfo);
				this.m_sources.Add(docConnectionInfo);
			}
		}

		private void SetCopyrightsInfo()
		{
			this.Options.CopyrightAuthor = DocAppOptions.Instance.CopyrightAuthor;
			this.Options.CopyrightComments = DocAppOptions.Instance.CopyrightComments;
			this.Options.CopyrightLink = DocAppOptions.Instance.CopyrightLink;
			this.Options.CopyrightText = DocAppOptions.Instance.CopyrightText;
		}

		/// <summary>
		/// Sets the flags on the given project, not on this one: four for tables and three for
		/// views, which have no relationships flag.
		/// </summary>
		private void SetMissingDefaults(DocProject defaults)
		{
			defaults.Options.DbOptions.TableOptions.ExplicitIndexes = true;
			defaults.Options.DbOptions.TableOptions.ExplicitRelationships = true;
			defaults.Options.DbOptions.TableOptions.ExplicitStatistics = true;
			defaults.Options.DbOptions.TableOptions.ExplicitTriggers = true;
			defaults.Options.DbOptions.ViewOptions.ExplicitIndexes = true;
			defaults.Options.DbOptions.ViewOptions.ExplicitStatistics = true;
			defaults.Options.DbOptions.ViewOptions.ExplicitTriggers = true;
		}

		/// <summary>
		/// Sets each object of the given type in objectsInfoStruct from the stored selection. An
		/// object found there takes its stored value. One not found is selected only when the type
		/// is both analyzable and select-all; otherwise it is cleared. When selectedObjects has no
		/// entry for the type, nothing changes.
		/// </summary>
		private void SetObjInfoStruct(ObjectType type, ObjectSelection objectsInfoStruct, ObjectSelection selectedObjects)
		{
			for (int i = 0; i < objectsInfoStruct.ObjectsByType[type].Objects.Count; i++)
			{
				if (selectedObjects.ObjectsByType[type] != null)
				{
					ObjectIdent key = objectsInfoStruct.ObjectsByType[type].Objects.Keys[i];
					if (selectedObjects.ObjectsByType[type].Objects.ContainsKey(key))
					{
						objectsInfoStruct.ObjectsByType[type][objectsInfoStruct.ObjectsByType[type].Objects.Keys[i]] = selectedObjects.ObjectsByType[type].Objects[key];
					}
					else if (this.Options.DbObjectTypeSelection.IsAnalyzableType[type] && this.Options.DbObjectTypeSelection.IsSelectAllType[type])
					{
						objectsInfoStruct.ObjectsByType[type][objectsInfoStruct.ObjectsByType[type].Objects.Keys[i]] = true;
					}
					else
					{
						objectsInfoStruct.ObjectsByType[type][objectsInfoStruct.ObjectsByType[type].Objects.Keys[i]] = false;
					}
				}
			}
		}

		/// <summary>
		/// Both progress handlers pass engine callbacks on to this project's events and do nothing
		/// when no handler is attached; the increment is raised again with the project as sender.
		/// </summary>
		private void SrvIncrementProgress(object sender, EventArgs e)
		{
			if (this.IncrementProgress != null)
			{
				this.IncrementProgress(this, EventArgs.Empty);
			}
		}

		private void SrvInitProgress(string text, int step, int max, bool useLoop)
		{
			if (this.InitProgress != null)
			{
				this.InitProgress(text, step, max, useLoop);
			}
		}

		/// <summary>
		/// Saving goes through DataSourceManager with this project's m_doc; it is the writing
		/// counterpart of the loaders in RestoreLogOnInfo.
		/// </summary>
		private void StoreLogOnInfo(XmlElement parent)
		{
			DataSourceManager.Instance.SaveDataSources(this, this.m_doc, parent);
		}
	}
}
