/*
 * Adds XML persistence to ProjectBase. The project lives in an XmlDocument whose element is named
 * after the product, with Application, Version, Name and Comments attributes and subclass-owned
 * child elements. Loading validates the text with a DTD-validating reader, loads it, and lets the
 * subclass pull its settings through ReadProjectDocument. Saving first lets the subclass push its
 * state through FillProjectDocument, then serializes the document. Backup and Unbackup snapshot
 * and restore both the inherited flags and the serialized XML.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace SelsaRen.Common.Misc
{
	public abstract class Project : ProjectBase
	{
		#region public constants
		public const string CantDecryptPassword = "Cannot decrypt password for {0}.{1} database";
		protected const string xsOptionsProfile = "Options";
		protected const string xsLogon = "Logon";
		protected const string xsLogon2 = "Logon2";
		#endregion public constants

		#region private fields
		/// <summary>
		/// Single snapshot slot; each Backup overwrites the previous one.
		/// </summary>
		private StoredState storedState;
		#endregion private fields

		#region protected methods
		/// <summary>
		/// Returns an empty string on success and a message otherwise, and LoadFromXml turns any
		/// non-empty result into an exception. The structure check runs before LoadXml, so rejected
		/// text leaves the current document untouched.
		/// </summary>
		protected virtual string SetProjectAsXml(string value)
		{
			if (!CheckProjectDTD(value))
            {
				return "Wrong project structure.";
            }

			// External resolution is switched off so loading does not fetch external entities or
			// DTDs.
			doc.XmlResolver = null;
			// Malformed XML throws here, outside the try, and LoadFromXml wraps that exception
			// with the file type name.
			doc.LoadXml(value);
			try
			{
				return ReadProjectDocument(true) ? string.Empty : "Error while reading configuration from the project.";
			}
			catch (Exception e)
			{
				// A failure while the subclass reads its settings clears the partly loaded
				// document.
				doc.RemoveAll();
				return e.Message;
			}
		}

		/// <summary>
		/// check the dtd signature of the project xml file
		/// and validate it. 
		/// </summary>
		/// <param name="projectAsXml">project xml as string to validate</param>
		/// <returns>true if it's valid, else false</returns>
		protected bool CheckProjectDTD(string projectAsXml)
		{
			// Reads the whole text once with DTD validation turned on. Any exception from the
			// reader, such as malformed XML, yields false. Validation messages are routed to
			// ValidationHandler rather than thrown.
			XmlTextReader tr = new XmlTextReader(new StringReader(projectAsXml));
			tr.XmlResolver = null;
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.DTD;
			settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationHandler);

			XmlReader reader = XmlReader.Create(tr, settings);
			try
			{
				// The empty loop only drives the reader to the end so every node is parsed.
				do { } 
				while (reader.Read());
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// handles a validation error from schema validation
		/// </summary>
		protected void ValidationHandler(object sender, System.Xml.Schema.ValidationEventArgs args)
		{
			//Do nothing
			Exception ex = new Exception("Invalid project format");
		}

		#endregion protected methods

		#region protected methods

		/// <summary>
		/// Stamps the current product version and name onto the project element, lets the subclass
		/// write its state, and returns that element's markup.
		/// </summary>
		protected virtual string GetProjectAsXml()
		{
			Version = ProductInfo.Instance.Version.ToString();
			AppName = ProductName;
			FillProjectDocument();
			return xe.OuterXml;
		}

		#endregion protected methods


		#region public methods
		/// <summary>
		/// Constructor - create an empty project document.
		/// </summary>
		public Project(): base()
		{
		}

		protected override bool DoLoad(string fileName)
		{
			return LoadFromXml(File.ReadAllText(fileName));
		}

		protected override void DoSave(string fileName)
		{
			// The returned string is discarded; the call is made so doc is refreshed before it is
			// written out as formatted Unicode text.
			GetProjectAsXml();
			StrUtils.WriteFileUnicodeString(fileName, StrUtils.GetFormattedXml(doc));
		}

		/// <summary>
		/// Reports failure by throwing, with the file type name in the message, rather than by
		/// returning false. On success the project is marked existing, not new and not dirty.
		/// </summary>
		public bool LoadFromXml(string projectXml)
		{
			//We will call explicitly the SetProjectAsXml method so all parsers will parse the content
			string err = string.Format("Can't load {0}. ", FileTypeName.ToLower());
			string result;

			try
			{
				result = SetProjectAsXml(projectXml);
			}
			catch (Exception e)
			{
				throw new Exception(err + e.Message);
			}

			if (!string.IsNullOrEmpty(result))
			{
				throw new Exception(err + result);
			}

			FileName = FileName;
			IsNew = false;
			IsDirty = false;
			IsExists = true;
			return true;
		}

		#endregion public methods

		#region public properties
		protected virtual string ProductName
		{
			get
			{
				return ProductInfo.Instance.ProductName;
			}
		}

		protected virtual string RootElementName
		{
			get
			{
				if (string.IsNullOrEmpty(xsCachedProject))
				{
					// Computed once and cached. Spaces are removed and XmlConvert.EncodeName
					// escapes characters not allowed in XML names; for example, product 'My Tool'
					// gives the element MyToolProject.
					xsCachedProject = XmlConvert.EncodeName((ProductName + "Project").Replace(" ", string.Empty));
				}
				return xsCachedProject;
			}
		}

		protected XmlElement xe
		{
			get
			{
				// Looks first for the project element at the top level. If another element is the
				// document element, the project element is created as its child; an empty document
				// gets it as its top element.
				XmlElement RootElement = doc[RootElementName];
				if (RootElement != null)
					return RootElement;

				if (doc.DocumentElement != null)
				{
					doc.DocumentElement.AppendChild(doc.CreateElement(RootElementName));// Project name
					return doc.DocumentElement[RootElementName];
				}
				else
				{
					doc.AppendChild(doc.CreateElement(RootElementName));// Project name
					return doc[RootElementName];
				}
			}
		}

		protected string AppName
		{
			get
			{
				// Expects the attribute to exist, as GetProjectAsXml sets it; a missing attribute
				// throws here, unlike Name and Comments.
				return xe.Attributes["Application"].Value;
			}
			set
			{
				xe.SetAttribute("Application", value);
			}
		}
		protected string Version
		{
			get
			{
				return xe.Attributes["Version"].Value;
			}
			set
			{
				xe.SetAttribute("Version", value);
			}
		}

		public string Name
		{
			get
			{
				XmlAttribute xNameAttribute = xe.Attributes["Name"];
				// A detached attribute is created only to read its empty value, so a missing Name
				// reads as empty and the document is not changed.
				if (xNameAttribute == null)
					xNameAttribute = doc.CreateAttribute("Name");
				return xNameAttribute.Value;
			}
			set
			{
				xe.SetAttribute("Name", value);
			}
		}
		public string Comments
		{
			get
			{
				XmlAttribute xCommentAttribute = xe.Attributes["Comments"];
				if (xCommentAttribute == null)
					xCommentAttribute = doc.CreateAttribute("Comments");
				return xCommentAttribute.Value;
			}
			set
			{
				xe.SetAttribute("Comments", value);
			}
		}

		#endregion public properties

		#region private fields
		/// <summary>
		/// Holds the whole project; every element accessor reads nodes from it or creates them in
		/// it.
		/// </summary>
		protected XmlDocument doc = new XmlDocument();
		private string xsCachedProject = string.Empty;
		#endregion private fields

		#region protected methods

		protected XmlElement GetXmlElement(string s)
		{
			return GetXmlElement(xe, s);
		}

		/// <summary>
		/// Returns the first child named s under RootElement, appending an empty one first if there
		/// is none, so callers always get an element.
		/// </summary>
		protected XmlElement GetXmlElement(XmlElement RootElement, string s)
		{
			XmlElement xmlElement;
			//scan project's file tree for the specified element
			//this is a sequential access to the tree, so if our element is at the end of the file, we have to wait for this long cycle
			//also this cycle will be executed each time we call it
			xmlElement = RootElement[s];
			if (xmlElement != null)
				return xmlElement;

			//create node element if there is none
			RootElement.AppendChild(doc.CreateElement(s));
			return RootElement[s];
		}
		#endregion protected methods

		#region public methods
		public void Backup()
		{
			// Flags are always saved. The XML is saved only for an existing project, after
			// FillProjectDocument brings doc up to date with the subclass state.
			storedState.IsExists = IsExists;
			storedState.IsNew = IsNew;
			storedState.IsDirty = IsDirty;
			storedState.FileName = FileName;

			StringWriter tw = new StringWriter(new StringBuilder());
			if (IsExists)
			{
				FillProjectDocument();
				doc.Save(tw);
				storedState.xmlContent = tw.ToString();
			}
			else
			{
				storedState.xmlContent = string.Empty;
			}
		}

		public void Unbackup()
		{
			// LoadFromXml overwrites the flags, so the saved flags are restored after it. If the
			// project did not exist at backup time, doc is left as it is.
			if (storedState.IsExists)
			{
				LoadFromXml(storedState.xmlContent);
			}
			IsExists = storedState.IsExists;
			IsNew = storedState.IsNew;
			IsDirty = storedState.IsDirty;
			FileName = storedState.FileName;
		}

		public abstract void FillProjectDocument();
		/// <summary>
		/// Returning false makes loading fail with a generic configuration error message.
		/// </summary>
		public abstract bool ReadProjectDocument(bool firstTime);
		#endregion public methods

		#region private structures
		struct StoredState
		{
			public bool IsExists;
			public bool IsNew;
			public bool IsDirty;
			public string FileName;
			public string xmlContent;
		}
		#endregion private structures
	}
}
