using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Search.Options
{
/// <summary>
/// This class handles all the SSMS settings for the search component
/// </summary>
[XmlRoot(ElementName = "SelsaRenSearch", IsNullable = false)]
public class ApplicationOptions
{
	/// <summary>
	/// Options file name
	/// </summary>
	/// <since>2011.4.16</since>
	public const string OPTIONS_FILE_NAME = "Options.xml";

	#region Private members
	/// <summary>
	/// Holds the one shared instance; Load replaces it, so callers that kept an older reference
	/// keep the old values.
	/// </summary>
	private static ApplicationOptions s_options;
	#endregion //Private members
	
	/// <summary>
	/// Internal search options store.
	/// </summary>
	/// <since>2016.4.65</since>
	private InternalOptions m_internal;

	/// <summary>
	/// Public search options store.
	/// </summary>
	/// <since>2016.4.65</since>
	private PublicOptions m_public;

	/// <summary>
	/// Set/Get Internal options.
	/// </summary>
	/// <since>2016.4.65</since>
	[XmlElement(ElementName = "InternalOptions", IsNullable = false)]
	public InternalOptions Internal
	{
		get { return m_internal; }
		set { m_internal = value; }
	}

	/// <summary>
	/// Set/Get Public options.
	/// </summary>
	/// <since>2016.4.65</since>
	[XmlElement(ElementName = "PublicOptions", IsNullable = false)]
	public PublicOptions Public
	{
		get { return m_public; }
		set { m_public = value; }
	}

	public SearchOptionsForm OptionsForm
	{
		get { return SearchOptionsForm.Instance; }
	}

	private ApplicationOptions()
	{
		m_internal = new InternalOptions();
		m_public = new PublicOptions();
	}

	private static object s_lockObj = new object();
	public static ApplicationOptions Instance
	{
		get
		{
			// The lock only wraps the creation, so two threads that both see null can each create
			// an instance and the later one wins.
			if (s_options == null)
			{
				lock (s_lockObj)
				{
					s_options = new ApplicationOptions();
				}
			}
			return s_options;
		}
	}

	/// <summary>
	/// Save application settings to Options.xml
	/// </summary>
	public void Save()
	{
		try
		{
			// Serializes the shared instance, not this object, so calling Save on any reference
			// writes the current singleton.
			string serialized = ProfileHelper.Serialize<ApplicationOptions>(s_options);
			XmlDocument doc = new XmlDocument();
			doc.LoadXml(serialized);
			// The folder is created before the write because saving into a missing directory
			// fails.
			if (!Directory.Exists(Helper.SettingsFolder))
			{
				Directory.CreateDirectory(Helper.SettingsFolder);
			}
			doc.Save(Helper.OptionsFilePath);
		}
		catch (Exception ex)
		{
			AddinMessage.Instance.Exception(ex);
			AddinLogger.Instance.Exception(ex);
		}
	}

	public void Load()
	{
		// With no file the in-memory defaults stay in place.
		if (!File.Exists(Helper.OptionsFilePath))
		{
			return;
		}

		// Parse or read errors are not caught here and reach the caller.
		s_options = ProfileHelper.Deserialize<ApplicationOptions>(File.ReadAllText(Helper.OptionsFilePath));
	}
}
}
