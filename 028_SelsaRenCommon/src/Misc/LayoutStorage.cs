using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.ButtonBar;
using Janus.Windows.ExplorerBar;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;
using System.Collections.Generic;

namespace SelsaRen.Common.Misc
{
	/// <summary>
	/// Stores layouts to file.
	/// </summary>
	public class LayoutStorage
	{
        /// <summary>
        /// Hash attribute name.
        /// </summary>
	    private const string HASH_ATTRIBUTE_NAME = "hash";

        /// <summary>
        /// Attibute name for bar width.
        /// </summary>
        private const string BAR_WIDTH = "Width";

        /// <summary>
        /// Attribute name for window height.
        /// </summary>
        private const string FORM_HEIGHT = "Height";

        /// <summary>
        /// Attribute name for left position.
        /// </summary>
        private const string FORM_LEFT = "Left";

        /// <summary>
        /// Attribute name for top position.
        /// </summary>
        private const string FORM_TOP = "Top";

        /// <summary>
        /// Attribute name for window width.
        /// </summary>
        private const string FORM_WIDTH = "Width";

        /// <summary>
        /// Attribute name for window state.
        /// </summary>
        private const string FORM_WINDOW_STATE = "WindowState";

        /// <summary>
        /// LayoutStorage instance.
        /// </summary>
	    private static LayoutStorage instance = null;

        /// <summary>
        /// The name of the layout storage.
        /// </summary>
        private const string LAYOUT_STORAGE = "LayoutStorage";

        /// <summary>
        /// "Screens" string name.
        /// </summary>
        private const string SCREENS = "Screens";

        /// <summary>
        /// "UserSettings" string name.
        /// </summary>
        private const string USER_SETTINGS = "UserSettings";

        /// <summary>
        /// XML document part of the storage.
        /// </summary>
        private readonly XmlDocument m_doc;

        /// <summary>
        /// The name of the file where the layouts are stored.
        /// </summary>
        private readonly string m_fileName;

        /// <summary>
        /// The layout hashes.
        /// </summary>
        private readonly SortedList<string, string> m_hashes = new SortedList<string, string>(StringComparer.Ordinal);

		/// <summary>
		/// Initializes a new instance of the LayoutStorage class.
		/// </summary>
		/// <param name="info">
		/// Info about a product.
		/// </param>
		private LayoutStorage(IProductInfo info)
		{
			// One storage object serves one file. Several products give separate instances, which
			// GetInstance keeps apart by key.
			m_fileName = info.LayoutsPath;

            m_doc = new XmlDocument();
            // Clearing the resolver stops loading from resolving external DTDs or entities named
            // in the file.
            m_doc.XmlResolver = null;
            if (File.Exists(m_fileName))
            {
                try
                {
                    m_doc.Load(m_fileName);

                    // A file written under a different FormatVersion is thrown away completely. A
                    // file with no Version element is kept, and is then stamped with the current
                    // version below.
                    var version = GetXmlElement("Version");
                    if (version != null)
                    {
                        if (version.InnerText != info.FormatVersion)
                        {
                            m_doc = new XmlDocument(); // recreate layout
                        }
                    }
                }
                catch
                {
                    m_doc = new XmlDocument();
                }
            }

		    // GetXmlElement creates the root and the Version element when needed, so a new or
		    // reset document always carries the current version.
		    GetXmlElement("Version").InnerText = info.FormatVersion;
		}

        /// <summary>
        /// The product info dictionary.
        /// </summary>
        private static Dictionary<IProductInfo, LayoutStorage> s_layoutMap = new Dictionary<IProductInfo, LayoutStorage>();

        /// <summary>
        /// Gets the layout storage related to the product info.
        /// </summary>
        /// <param name="info">
        /// Product info.
        /// </param>
        /// <returns>
        /// The layout storage related to the product info.
        /// </returns>
        public static LayoutStorage GetInstance(IProductInfo info)
        {
            // The map is not locked, so concurrent first calls from several threads are not
            // guarded. Keys compare by the equality of IProductInfo.
            if (!s_layoutMap.ContainsKey(info))
            {
                s_layoutMap.Add(info, new LayoutStorage(info));
            }

            return s_layoutMap[info];
        }

        /// <summary>
        /// Gets the <see cref="XmlElement"/> representation of the layout storage XML content.
        /// </summary>
        private XmlElement xe
        {
            get
            {
                var res = m_doc[LAYOUT_STORAGE];

                if (res != null)
                {
                    return res;
                }

                m_doc.AppendChild(m_doc.CreateElement(LAYOUT_STORAGE));
                
                return m_doc[LAYOUT_STORAGE];
            }
        }

	    /// <summary>
		/// Gets <see cref="LayoutStorage"/> instance.
		/// </summary>
		public static LayoutStorage Instance
		{
			get
			{
				// Lazy creation without a lock. This instance is kept separately from those in
				// s_layoutMap, so using both for the same product gives two copies of the file in
				// memory.
				if (instance == null)
				{
					instance = new LayoutStorage(new CurrentProductInfo());
				}
				
				return instance;
			}
		}

        /// <summary>
        /// Gets the name of the file where the layouts are stored.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_fileName;
            }
        }

	    /// <summary>
		/// Retrieves stored layout.
		/// </summary>
		/// <param name="name">
		/// Object name.
		/// </param>
		/// <returns>
		/// Retrieved layout.
		/// </returns>
		public Stream Get(string name)
		{
			try
			{
				// GetXmlElement adds an empty element when the name is absent. Even a read can add
				// nodes that a later Save writes out.
				string value = GetXmlElement(name).InnerText;

				// An empty or missing entry returns Stream.Null rather than null. Callers test
				// with reference equality against Stream.Null.
				if (false == string.IsNullOrEmpty(value))
				{
					MemoryStream stream = new MemoryStream();
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					// InnerText holds the layout as escaped text, which is the form Set writes.
					// Entries written by SetXml store child XML instead, and their text content
					// parses differently or fails, giving Stream.Null.
					doc.LoadXml(value);
					doc.Save(stream);
					stream.Position = 0;

					return stream;
				}

				return Stream.Null;
			}
			catch (Exception)
			{
				return Stream.Null;
			}
		}

        /// <summary>
        /// Initializes ButtonBar layout hash
        /// </summary>
        /// <param name="bar">ButtonBar object</param>
        /// <param name="objectName">Object name</param>
        public void InitializeLayoutHash(ButtonBar bar, string objectName)
        {
            string hash = LayoutHash.GetHash(bar);
            InitializeLayoutHash(bar, objectName, hash);
        }

        /// <summary>
        /// Initializes ExplorerBar layout hash
        /// </summary>
        /// <param name="bar">ExplorerBar object</param>
        /// <param name="objectName">Object name</param>
        public void InitializeLayoutHash(ExplorerBar bar, string objectName)
        {
            string hash = LayoutHash.GetHash(bar);
            InitializeLayoutHash(bar, objectName, hash);
        }

        /// <summary>
        /// Initializes GridEX layout hash
        /// </summary>
        /// <param name="grid">GridEX object</param>
        /// <param name="objectName">Object name</param>
        public void InitializeLayoutHash(GridEX grid, string objectName)
        {
            string hash = LayoutHash.GetHash(grid);
            InitializeLayoutHash(grid, objectName, hash);
        }

        /// <summary>
        /// Initializes UICommandManager layout hash
        /// </summary>
        /// <param name="obj">UICommandManager object</param>
        /// <param name="objectName">Object name</param>
        public void InitializeLayoutHash(UICommandManager obj, string objectName)
        {
            string hash = LayoutHash.GetHash(obj);
            InitializeLayoutHash(obj, objectName, hash);
        }

        /// <summary>
        /// Initializes UIPanelManager layout hash
        /// </summary>
        /// <param name="obj">UIPanelManager object</param>
        /// <param name="objectName">Object name</param>
        public void InitializeLayoutHash(UIPanelManager obj, string objectName)
        {
            string hash = LayoutHash.GetHash(obj);
            InitializeLayoutHash(obj, objectName, hash);
        }

        /// <summary>
		/// Determines whether a layout under particular name resides in storage.
		/// </summary>
		/// <param name="name">
		/// The name to be tested.
		/// </param>
		/// <returns>
		/// True if there is a layout under the name; otherwise, false.
		/// </returns>
		public bool IsLayoutPresent(string name)
		{
			Stream stream = Get(name);
			// Get returns either a new MemoryStream or the shared Stream.Null, so the reference
			// comparison is what tells them apart.
			if (stream == Stream.Null)
			{
				return false;
			}
			stream.Close();
			return true;
		}

		/// <summary>
		/// Loads <see cref="ButtonBar"/> layout.
		/// </summary>
		/// <param name="bar">
		/// The bar instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <returns>true, if successfully loaded; false, otherwise.</returns>
		public bool LoadButtonBar(ButtonBar bar, string name)
		{
			XmlElement elem = GetXmlElement(name);

            // The bar width is restored before, and independently of, the hash check, so it
            // survives even when the rest of the layout is discarded.
            bar.Width = GetInt(elem.Attributes[BAR_WIDTH], bar.Width);

			// A mismatched hash removes the entry, which also removes the Width attribute that was
			// just read.
			string value = GetXml(name, GetHash(bar, name));

			if (String.IsNullOrEmpty(value))
			{
				return false;
			}

			ButtonBarLayout layout = ButtonBarLayout.FromXMLString(value);
			bar.LoadLayout(layout);
			return true;
		}

		/// <summary>
		/// Loads <see cref="UICommandManager"/> layout.
		/// </summary>
		/// <param name="cmdManager">
		/// The command manager instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <returns>true, if successfully loaded; false, otherwise.</returns>
		public bool LoadCommandManager(UICommandManager cmdManager, string name)
		{
			string value = GetXml(name, GetHash(cmdManager, name));

			if (String.IsNullOrEmpty(value))
			{
				return false;
			}

			UICommandBarsLayout layout = UICommandBarsLayout.FromXMLString(value);
			cmdManager.LoadLayout(layout);
			return true;
		}

		/// <summary>
		/// Loads <see cref="ExplorerBar"/> layout.
		/// </summary>
		/// <param name="bar">
		/// The bar instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <returns>true, if successfully loaded; false, otherwise.</returns>
		public bool LoadExplorerBar(ExplorerBar bar, string name)
		{
			XmlElement elem = GetXmlElement(name);

			bar.Width = GetInt(elem.Attributes[BAR_WIDTH], bar.Width);

			string value = GetXml(name, GetHash(bar, name));

			if (String.IsNullOrEmpty(value))
			{
				return false;
			}

			ExplorerBarLayout layout = ExplorerBarLayout.FromXMLString(value);
			bar.LoadLayout(layout);
			return true;
		}


        /// <summary>
        /// Loads the specified form layout.
        /// </summary>
        /// <param name="f">
        /// The form instance.
        /// </param>
        /// <returns>
        /// True id the form size and position has changed compared with saved one, otherwise false.
        /// </returns>
        public bool LoadForm(Form f)
        {
            try
            {
                XmlElement elem = GetXmlElement(f.Name);
                XmlElement screensElement = GetXmlElement(elem, SCREENS);

                // When the monitor setup differs from the one saved with this form, the saved
                // geometry is not applied. The new setup is recorded, and the form keeps its
                // default position.
                ScreenConfigurationStatus screenStatus = ScreenConfiguration.HasConfigurationChanged(screensElement);

                if (screenStatus == ScreenConfigurationStatus.Changed)
                {
                    ScreenConfiguration.SaveConfiguration(screensElement);
                    return false;
                }
                else if (screenStatus == ScreenConfigurationStatus.Unknown)
                {
                    ScreenConfiguration.SaveConfiguration(screensElement);
                }

                XmlAttribute windowState = elem.Attributes[FORM_WINDOW_STATE];
                bool windowStateFlag = windowState != null;
                FormWindowState state = f.WindowState;
                if (windowState != null)
                {
                    // Enum.Parse throws on an unknown name. The catch below then returns false,
                    // leaving the form as it was.
                    state = (FormWindowState)Enum.Parse(typeof(FormWindowState), windowState.Value);
                }

                if (state == FormWindowState.Normal)
                {
                    // Size is restored only for resizable borders and for no border. Fixed borders
                    // get back only their position, so their designed size stays.
                    switch (f.FormBorderStyle)
                    {
                        case FormBorderStyle.None:
                        case FormBorderStyle.Sizable:
                        case FormBorderStyle.SizableToolWindow:
                            f.Left = GetInt(elem.Attributes[FORM_LEFT], f.Left);
                            f.Top = GetInt(elem.Attributes[FORM_TOP], f.Top);
                            f.Width = GetInt(elem.Attributes[FORM_WIDTH], f.Width);
                            f.Height = GetInt(elem.Attributes[FORM_HEIGHT], f.Height);
                            break;
                        default:
                            f.Left = GetInt(elem.Attributes[FORM_LEFT], f.Left);
                            f.Top = GetInt(elem.Attributes[FORM_TOP], f.Top);
                            break;
                    }
                }

                // Setting WindowState only on change avoids a needless state transition. A
                // maximized form keeps the Normal bounds it already had, because the saved bounds
                // apply only in Normal state.
                if (state != f.WindowState)
                {
                    f.WindowState = state;
                }

                // Returns true whenever a window state was stored, even if nothing changed. That
                // differs from the summary above.
                return windowStateFlag;
            }
            catch (Exception)
            {
                return false;
            }
        }

		/// <summary>
		/// Loads <see cref="GridEX"/> layout.
		/// </summary>
		/// <param name="grid">
		/// The grid instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <returns>true, if successfully loaded; false, otherwise.</returns>
		public bool LoadGridEX(GridEX grid, string name)
		{
			string value = GetXml(name, GetHash(grid, name));

			if (String.IsNullOrEmpty(value))
			{
				return false;
			}

			GridEXLayout layout = GridEXLayout.FromXMLString(value);
			grid.LoadLayout(layout);
			return true;
		}

		/// <summary>
		/// Loads GridEX layout but guarantees none of its visual properties get stored into layout.
		/// </summary>
		/// <param name="grid">
		/// The grid.
		/// </param>
		/// <param name="name">
		/// The name of the layout.
		/// </param>
		/// <returns>
		/// True, if loaded; otherwise false.
		/// </returns>
		public bool LoadGridEXThemed(GridEX grid, string name)
		{
			// The loaded layout can replace the grid's visual style. The style in effect before
			// the call is restored even if loading throws.
			VisualStyle oldVs = grid.VisualStyle;

			try
			{
				return LoadGridEX(grid, name);
			}
			finally
			{
				grid.VisualStyle = oldVs;
			}
		}

		/// <summary>
		/// Loads <see cref="UIPanelManager"/> layout.
		/// </summary>
		/// <param name="manager">
		/// The panel manager instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <returns>true, if successfully loaded; false, otherwise.</returns>
		public bool LoadPanelManager(UIPanelManager manager, string name)
		{
			// Panel layouts are stored as escaped text by Set, so they are read through the stream
			// path and not through GetXml.
			Stream stream = Get(name, GetHash(manager, name));

			if (Stream.Null == stream)
			{
				return false;
			}

			try
			{
				manager.LoadLayoutFile(stream);
				return true;
			}
			finally
			{
				// Closes the MemoryStream made by Get. The Stream.Null case returned earlier.
				stream.Close();
			}
		}

        /// <summary>
        /// Loads specified string value from the storage.
        /// </summary>
        /// <param name="name">
        /// Variable name.
        /// </param>
        /// <returns>
        /// Value of specific name from the storage.
        /// </returns>
        public string LoadUserVariable(string name)
        {
            // Returns an empty string when the attribute is absent, because
            // XmlElement.GetAttribute does so.
            return GetXmlElement(USER_SETTINGS).GetAttribute(name);
        }

		/// <summary>
		/// Save layout storage to file.
		/// </summary>
		public void Save()
		{
			// Writes everything held in memory, including empty elements added by earlier reads.
			// The file is never written automatically.
			m_doc.Save(m_fileName);
		}

        /// <summary>
        /// Saves the storage to the specified path.
        /// </summary>
        /// <param name="fileName">
        /// The full path of the destination file.
        /// </param>
        public void SaveAs(string fileName)
	    {
            m_doc.Save(fileName);
	    }

        /// <summary>
		/// Saves ButtonBar layout under the particular name.
		/// </summary>
		/// <param name="bar">
		/// The bar instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		public void SaveButtonBar(ButtonBar bar, string name)
		{
			GetXmlElement(name).SetAttribute(BAR_WIDTH, bar.Width.ToString());

			ButtonBarLayout layout = bar.GetLayout();
			// References are cleared so only the bar's own layout is stored. The same is done
			// before every Janus layout save below.
			layout.LayoutReferences.Clear();

			// With no hash registered for this bar and name, any previous hash attribute is
			// removed. The layout is then loaded later without a check.
			SetXml(name, layout.GetXmlString(), GetHash(bar, name));
		}

		/// <summary>
		/// Saves command manager layout under the particular name.
		/// </summary>
		/// <param name="cmdManager">
		/// The command manager instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		public void SaveCommandManager(UICommandManager cmdManager, string name)
		{
			UICommandBarsLayout layout = cmdManager.GetLayout();
			layout.LayoutReferences.Clear();

			SetXml(name, layout.GetXmlString(), GetHash(cmdManager, name));
		}

		/// <summary>
		/// Saves ExplorerBar layout under the particular name.
		/// </summary>
		/// <param name="bar">
		/// The bar instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		public void SaveExplorerBar(ExplorerBar bar, string name)
		{
			GetXmlElement(name).SetAttribute(BAR_WIDTH, bar.Width.ToString());

			ExplorerBarLayout layout = bar.GetLayout();
			layout.LayoutReferences.Clear();

			SetXml(name, layout.GetXmlString(), GetHash(bar, name));
		}


        /// <summary>
        /// Saves the specified form layout.
        /// </summary>
        /// <param name="f">
        /// The form instance.
        /// </param>
        public void SaveForm(Form f)
        {
            XmlElement elem = GetXmlElement(f.Name);
            elem.SetAttribute(FORM_LEFT, f.Left.ToString());
            elem.SetAttribute(FORM_TOP, f.Top.ToString());
            elem.SetAttribute(FORM_WIDTH, f.Width.ToString());
            elem.SetAttribute(FORM_HEIGHT, f.Height.ToString());
            elem.SetAttribute(FORM_WINDOW_STATE, f.WindowState.ToString());

            // Records the monitor setup with the geometry so LoadForm can tell whether it still
            // applies.
            ScreenConfiguration.SaveConfiguration(GetXmlElement(elem, SCREENS));
        }

		/// <summary>
		/// Saves given <see cref="GridEX"/> layout under the particular name.
		/// </summary>
		/// <param name="grid">
		/// The grid instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		public void SaveGridEX(GridEX grid, string name)
		{
			GridEXLayout layout = grid.GetLayout();
			layout.LayoutReferences.Clear();

			SetXml(name, layout.GetXmlString(), GetHash(grid, name));
		}

		/// <summary>
		/// Saves <see cref="UIPanelManager"/> layout under the particular name.
		/// </summary>
		/// <param name="manager">
		/// The panel manager instance.
		/// </param>
		/// <param name="name">
		/// Layout name.
		/// </param>
		public void SavePanelManager(UIPanelManager manager, string name)
		{
			using (Stream stream = new MemoryStream())
			{
				// The stream is rewound inside Set before it is parsed.
				manager.SaveLayoutFile(stream);
				Set(name, stream, GetHash(manager, name));
			}
		}

        /// <summary>
        /// Saves specified value into storage under the particular name.
        /// </summary>
        /// <param name="name">
        /// Variable name.
        /// </param>
        /// <param name="value">
        /// Variable value.
        /// </param>
        public void SaveUserVariable(string name, string value)
        {
            GetXmlElement(USER_SETTINGS).SetAttribute(name, value);
        }

		/// <summary>
		/// Saves a layout under the particular name.
		/// </summary>
		/// <param name="name">
		/// Layout name.
		/// </param>
		/// <param name="stream">
		/// Stream containing layout data.
		/// </param>
		public void Set(string name, Stream stream)
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			stream.Position = 0;
			doc.Load(stream);

			// Stored as text, so the XML is escaped inside the element, which is the form
			// Get(string) parses.
			GetXmlElement(name).InnerText = doc.OuterXml;
		}

        /// <summary>
        /// Gets int value from Xml attribute.
        /// </summary>
        /// <param name="xa">XmlAttribute object.</param>
        /// <param name="defaultValue">Default value in case that xa is null.</param>
        /// <returns>Returns int value of attribute.</returns>
        private static int GetInt(XmlAttribute xa, int defaultValue)
        {
            if (xa == null)
            {
                return defaultValue;
            }

            try
            {
                // int.Parse uses the current culture. Values written with ToString under another
                // culture may fail, and then the default is kept.
                return int.Parse(xa.Value);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// Gets object key based on object type and name.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="objectName">Object name</param>
        /// <returns>Returns unique object key.</returns>
        private static string GetObjectKey(object obj, string objectName)
        {
            // Type and name together form the key. For example a GridEX named "Orders" gives
            // "Janus.Windows.GridEX.GridEX+Orders", so different control types can share a name.
            return string.Format("{0}+{1}", obj.GetType().FullName, objectName);
        }

        /// <summary>
        /// Retrieves stored layout.
        /// </summary>
        /// <param name="name">
        /// Object name.
        /// </param>
        /// <param name="hash">
        /// Hash of the object.
        /// </param>
        /// <returns>
        /// Retrieved layout.
        /// </returns>
        private Stream Get(string name, string hash)
        {
            try
            {
                XmlElement xe = GetXmlElement(name);

                // Never true: GetXmlElement always returns an element, creating an empty one when
                // needed.
                if (null == xe)
                {
                    return Stream.Null;
                }

                // A null hash means none was registered or none could be computed, and the stored
                // layout is accepted unchecked.
                if (hash != null)
                {
                    string currentHash = xe.GetAttribute(HASH_ATTRIBUTE_NAME);
                    if (hash != currentHash)
                    {
                        // Removing the stale entry means the next Save writes a fresh one. The
                        // removed node belongs to the root, which the property this.xe returns,
                        // not to the local xe.
                        this.xe.RemoveChild(xe);
                        return Stream.Null;
                    }
                }

                string value = xe.InnerText;

                if (false == string.IsNullOrEmpty(value))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    try
                    {
                        doc.LoadXml(value);
                    }
                    catch (XmlException)
                    {
                        return Stream.Null;
                    }

                    MemoryStream stream = new MemoryStream();
                    doc.Save(stream);
                    stream.Position = 0;

                    return stream;
                }

                return Stream.Null;
            }
            catch (Exception)
            {
                return Stream.Null;
            }
        }

        /// <summary>
        /// Gets object hash value.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="objectName">Object name</param>
        /// <returns>Returns hash value of object.</returns>
        private string GetHash(object obj, string objectName)
        {
            string key = GetObjectKey(obj, objectName);

            string hash;
            if (m_hashes.TryGetValue(key, out hash))
            {
                return hash;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves stored layout.
        /// </summary>
        /// <param name="name">
        /// Object name.
        /// </param>
        /// <param name="hash">
        /// Hash of the object.
        /// </param>
        /// <returns>
        /// Retrieved layout.
        /// </returns>
        private string GetXml(string name, string hash)
        {
            try
            {
                XmlElement xe = GetXmlElement(name);

                if (null == xe)
                {
                    return null;
                }

                if (hash != null)
                {
                    string currentHash = xe.GetAttribute(HASH_ATTRIBUTE_NAME);
                    if (hash != currentHash)
                    {
                        this.xe.RemoveChild(xe);
                        return null;
                    }
                }

                // Returns the child XML written by SetXml. An entry that holds only a hash
                // attribute gives an empty string, which callers treat as no layout.
                return xe.InnerXml;
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Gets <see cref="XmlElement"/> identified by <paramref name="s"/>.
        /// If the element doesn't exist, adds it, then returns it.
        /// </summary>
        /// <param name="s">
        /// An identifier of the element.
        /// </param>
        /// <returns>
        /// The desired <see cref="XmlElement"/>.
        /// </returns>
        private XmlElement GetXmlElement(string s)
        {
            var res = xe[s];

            if (res != null)
            {
                return res;
            }

            xe.AppendChild(m_doc.CreateElement(s));
            
            // The indexer returns the first child with that name, which is the one just appended
            // because none existed.
            return xe[s];
        }

        /// <summary>
        /// Gets <see cref="XmlElement"/> identified by <paramref name="s"/>.
        /// If the element doesn't exist, adds it, then returns it.
        /// </summary>
        /// <param name="parent">
        /// Parent element.
        /// </param>
        /// <param name="s">
        /// An identifier of the element.
        /// </param>
        /// <returns>
        /// The desired <see cref="XmlElement"/>.
        /// </returns>
        private XmlElement GetXmlElement(XmlElement parent, string s)
        {
            var res = parent[s];

            if (res != null)
            {
                return res;
            }

            parent.AppendChild(m_doc.CreateElement(s));

            return parent[s];
        }

        /// <summary>
        /// Initializes layout hash value.
        /// </summary>
        /// <param name="obj">Object</param>
        /// <param name="objectName">Object name</param>
        /// <param name="hashValue">The layout hash value of object</param>
        private void InitializeLayoutHash(object obj, string objectName, string hashValue)
        {
            string key = GetObjectKey(obj, objectName);
            // A second registration under the same key replaces the earlier hash.
            if (m_hashes.ContainsKey(key))
            {
                m_hashes[key] = hashValue;
            }
            else
            {
                m_hashes.Add(key, hashValue);
            }
        }

        /// <summary>
        /// Saves a layout under the particular name.
        /// </summary>
        /// <param name="name">
        /// Layout name.
        /// </param>
        /// <param name="stream">
        /// Stream containing layout data.
        /// </param>
        /// <param name="hash">
        /// Hash of the layout.
        /// </param>
        private void Set(string name, Stream stream, string hash)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            stream.Position = 0;
            doc.Load(stream);

            XmlElement xe = GetXmlElement(name);
            if (hash == null)
            {
                xe.RemoveAttribute(HASH_ATTRIBUTE_NAME);
            }
            else
            {
                xe.SetAttribute(HASH_ATTRIBUTE_NAME, hash);
            }
            // Escaped text form, the counterpart of Get(string, string). Mixing it with SetXml
            // under one name gives layouts the other reader cannot parse.
            xe.InnerText = doc.OuterXml;
        }

        /// <summary>
        /// Saves a layout under the particular name.
        /// </summary>
        /// <param name="name">
        /// Layout name.
        /// </param>
        /// <param name="xml">
        /// XML data.
        /// </param>
        /// <param name="hash">
        /// Hash of the layout.
        /// </param>
        private void SetXml(string name, string xml, string hash)
        {
            XmlElement xe = GetXmlElement(name);
            if (hash == null)
            {
                xe.RemoveAttribute(HASH_ATTRIBUTE_NAME);
            }
            else
            {
                xe.SetAttribute(HASH_ATTRIBUTE_NAME, hash);
            }
            // Setting InnerXml parses the string and throws on malformed XML, before anything is
            // written. The hash attribute has already been updated by then.
            xe.InnerXml = xml;
        }
	}
}
