/*
 * A serializable settings object for the source control tool. Each value is exposed as a property
 * whose attributes drive both a property grid (category, display name, description, value-list
 * editor) and XML serialization (element name). The field initializers are the defaults, and they
 * stay in effect when an instance is built with the parameterless constructor or read from XML
 * that lacks an element. The internal copy constructor duplicates every setting through the public
 * setters. Within this class, only the RepoWorkingCopy setter raises PropertyChanged, and only
 * when the path actually changes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;
using SelsaRen.SourceControlTool.Annotations;
using SelsaRen.SourceControlTool.Options.Design;

namespace SelsaRen.SourceControlTool.Options.Public
{
	/// <summary>
	/// SourceControl options public class
	/// </summary>
	[Serializable]
	[Description("SourceControl options"), DefaultProperty("")]
	public class SourceControlOptionsPublic : INotifyPropertyChanged
	{
		#region Behavior

		private bool m_diffRows;
		private bool m_warnAboutPendChnages;
		private bool m_useAlternativeEngine;
		/// <summary>
		/// The default check interval is 3 seconds. The setter stores any integer without range
		/// checks, so 0 and negative values pass through unchanged.
		/// </summary>
		private int m_sourceControlToSchemaExplorerUpdateInterval = 3;
		/// <summary>
		/// Both list sizes start at 100. Their properties carry no DefaultValue attribute, so
		/// XmlSerializer writes them on every save, even when they still equal 100.
		/// </summary>
		private int m_historyChangesetsNumber = 100;
		private int m_labelsNumber = 100;	

		#endregion

		#region Action center

		/// <summary>
		/// These initializers must stay equal to the DefaultValue attributes on their properties.
		/// XmlSerializer skips writing a value equal to DefaultValue, and on load a missing element
		/// leaves the initializer. A mismatch would therefore turn a saved value back into
		/// something else on the next load.
		/// </summary>
		private bool m_requireComment = true;
		private bool m_showComment = true;
		/// <summary>
		/// Both defaults appear in the comma-separated SettingsValueList of their properties
		/// ("Built-in" and "Blocks"), so the list editor can show them as a selectable entry.
		/// </summary>
		private string m_defaultMergingTool = "Built-in";
		private string m_showDifferencesAs = "Blocks";

		#endregion

		#region Admin

		private bool m_adminTabShow = true;
		private bool m_offlineCommitShow = true;

		#endregion

		#region Shortcuts

		/// <summary>
		/// The starting path comes from Helper.RepositoryWorkingCopy. The RepoWorkingCopy setter
		/// compares against this value, so the first assignment of a different path raises
		/// PropertyChanged.
		/// </summary>
		private string m_repoWorkingCopy = Helper.RepositoryWorkingCopy;
		private bool m_enabledActionCenterShort = true;
		private bool m_enabledHistoryShort = true;
		private bool m_enabledObjectStatusShort = true;
		private bool m_enabledStaticDataShort = true;
		/// <summary>
		/// Shortcuts are kept as plain text such as "Ctrl+Alt+A". Nothing in this class parses or
		/// validates them.
		/// </summary>
		private string m_actionCenterShort = "Ctrl+Alt+A";
		private string m_historyShort = "Ctrl+Alt+M";
		private string m_objectStatusShort = "Ctrl+Alt+N";
		private string m_staticDataShort = "Ctrl+Alt+S";
		#endregion

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor. It leaves all field initializers
		/// in place before applying the elements it reads.
		/// </summary>
		public SourceControlOptionsPublic() { }
		/// <summary>
		/// Copies each of the 22 settings through its property setter. The PropertyChanged
		/// subscribers are not copied, so the new instance starts with none.
		/// </summary>
		internal SourceControlOptionsPublic(SourceControlOptionsPublic instance)
		{
			SourceControlToSchemaExplorerUpdateInterval = instance.SourceControlToSchemaExplorerUpdateInterval;
			HistoryChangesetsNumber = instance.HistoryChangesetsNumber;
			LabelsNumber = instance.LabelsNumber;
			WarnAboutPendChanges = instance.WarnAboutPendChanges;
			// DontShowRenewal is an auto-property without attributes. It is still serialized,
			// under an element named after the property, and defaults to false.
			DontShowRenewal = instance.DontShowRenewal;
			RequireComment = instance.RequireComment;
			ShowCommentBlock = instance.ShowCommentBlock;
			ShowDifferentRows = instance.ShowDifferentRows;
			DefaultMergingTool = instance.DefaultMergingTool;
			ShowDifferencesAs = instance.ShowDifferencesAs;
			AdminTabMessageShow = instance.AdminTabMessageShow;
			OfflineCommitMessageShow = instance.OfflineCommitMessageShow;
			// This goes through the setter, which compares against the Helper default. It may
			// raise PropertyChanged, but nobody can be subscribed to the new instance yet, so no
			// handler runs.
			RepoWorkingCopy = instance.RepoWorkingCopy;
			UseAlternativeEngine = instance.UseAlternativeEngine;
			EnabledActionCenterShort = instance.EnabledActionCenterShort;
			EnabledHistroyShort= instance.EnabledHistroyShort;
			EnabledObjectStatusShort = instance.EnabledObjectStatusShort;
			EnabledStaticDataShort = instance.EnabledStaticDataShort;
			ActionCenterShortcut = instance.ActionCenterShortcut;
			HistoryShortcut = instance.HistoryShortcut;
			ObjectStatusShortcut = instance.ObjectStatusShortcut;
			StaticDataShortcut = instance.StaticDataShortcut;
		}


		#region Behavior

		/// <summary>
		/// Gets/Sets object source control status check-up interval
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Object source control status check-up interval")]
		[Description("The amount of time, in seconds, between two successive checks of object source control status (checked in/out or locked). If the status is changed, the object status in Object explorer will be updated. Value 0 disables Object explorer status checking")]
		[XmlElement(ElementName = "SourceControlToSchemaExplorerUpdateInterval", IsNullable = false)]
		public int SourceControlToSchemaExplorerUpdateInterval
		{
			// The raw stored value is returned. The description treats 0 as "disabled", but
			// enforcing that is left to the callers that read it.
			get { return m_sourceControlToSchemaExplorerUpdateInterval; }
			set { m_sourceControlToSchemaExplorerUpdateInterval = value; }
		}

		/// <summary>
		/// Number of history changesets to be shown
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Number of history changesets to be shown")]
		[Description("Show the most recent changesets based on the specified value. E.g. if 20 is specified, the last 20 changesets will be shown")]
		[XmlElement(ElementName = "HistoryChangesetsNumber", IsNullable = false)]
		public int HistoryChangesetsNumber
		{
			// The value is returned as set. Nothing here bounds it against the number of
			// changesets available.
			get{return m_historyChangesetsNumber;}
			set{m_historyChangesetsNumber = value;}
		}

		/// <summary>
		/// Number of labels to be shown
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Number of labels to be shown")]
		[Description("Show the most recent labels based on the specified value. E.g. if 20 is specified, the last 20 labels will be shown")]
		[XmlElement(ElementName = "LabelsNumber", IsNullable = false)]
		public int LabelsNumber
		{
			get { return m_labelsNumber; }
			set{m_labelsNumber = value;}
		}
		
		/// <summary>
		/// Warn about pending changes on exit
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Warn about pending changes on exit")]
		[Description("Whether to warn about pending changes on hosp application exit")]
		[DefaultValue(false)]
		[XmlElement(ElementName = "WarnAboutPendChanges", IsNullable = false)]
		public bool WarnAboutPendChanges
		{
			get{ return m_warnAboutPendChnages;}
			set{ m_warnAboutPendChnages = value;}
		}

		/// <summary>
		/// Path of repository working copy
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Repository working copy path")]
		[Description("Path of repository working copy")]
		[XmlElement(ElementName = "RepoWorkingCopy", IsNullable = false)]
		public string RepoWorkingCopy
		{
			// The getter returns the field directly. Only the setter adds the change notification.
			get 
			{
				return m_repoWorkingCopy; 
			}
			set
			{
				// The old path is kept so it can be compared after the new value is stored.
				string tmpWorkingCopy = m_repoWorkingCopy;

				m_repoWorkingCopy = value;

				// string.Equals(string) is ordinal and case-sensitive, so "Repo" to "repo" counts
				// as a change and raises the event. A null value compares unequal to a non-null
				// current path, so it is stored and reported.
				if(!tmpWorkingCopy.Equals(value))
				{
					// The event fires after the field is updated, so handlers that read
					// RepoWorkingCopy see the new path.
					OnPropertyChanged("RepoWorkingCopy");
				}
			}
		}

		/// <summary>
        /// Whether to use SelsaRen Diff engine when applying changes to the database
		/// </summary>
		[Category("Behavior")]
		[DisplayName("Use alternative engine")]
		[Description("Use SelsaRen Diff engine when applying changes to the database")]
		[XmlElement(ElementName = "UseAlternativeEngine", IsNullable = false)]
        public bool UseAlternativeEngine
		{
			// There is no DefaultValue attribute here, so this flag is written to XML even when
			// false.
			get { return m_useAlternativeEngine; }
			set{m_useAlternativeEngine = value;}
		}
		#endregion

		#region Action center

		/// <summary>
		/// Whether to require comment with each commit
		/// </summary>
		[Category("Action center")]
		[DisplayName("Require comment")]
		[Description("Require comment with each commit on source control.")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "RequireComment", IsNullable = false)]
		public bool RequireComment
		{
			// The getter and setter pass the value straight through. Any prompting for a comment
			// is done by whatever reads this flag.
			get { return m_requireComment; }
			set{m_requireComment = value;}
		}

		/// <summary>
		///  Whether to display the comment block before apply changes to source control
		/// </summary>
		[Category("Action center")]
		[DisplayName("Show comment block")]
		[Description("Whether to display the comment block before apply changes to source control.")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "ShowCommentBlock", IsNullable = false)]
		public bool ShowCommentBlock
		{
			get { return m_showComment; }
			set{m_showComment = value;}
		}

		/// <summary>
		/// Whether to show only different rows
		/// </summary>
		[Category("Action center")]
		[DisplayName("Show different rows only")]
		[Description("Whether to show only different rows.")]
		[DefaultValue(false)]
		[XmlElement(ElementName = "ShowDifferentRows", IsNullable = false)]
		public bool ShowDifferentRows
		{
			// This is backed by m_diffRows. Its DefaultValue(false) matches that field's implicit
			// default.
			get { return m_diffRows; }
			set{m_diffRows = value;}
		}

		/// <summary>
		/// Merging tool 
		/// </summary>
		[Category("Action center")]
		[DisplayName("Default merging tool")]
		[Description("Choose the default merging tool.")]
		[DefaultValue("Built-in"), 
		Editor(typeof(SettingsValueListEditor), typeof(UITypeEditor)), SettingsValueList("Built-in,KDiff3,BeyondCompare,ExamDiffPro")]
		[XmlElement(ElementName = "DefaultMergingTool", IsNullable = false)]
		public string DefaultMergingTool
		{
			// The getter returns whatever string was stored.
			get
			{
				return m_defaultMergingTool;
			}
			set
			{
				// The setter accepts any string, not just the names in SettingsValueList. The list
				// only limits what the property grid editor offers.
				m_defaultMergingTool = value;
			}
		}

		/// <summary>
		/// Whether to show the differences as block or as lines
		/// </summary>
		[Category("Action center")]
		[DisplayName("Show differences as")]
		[Description("Whether to group differences in blocks or to be as single lines.")]
		[DefaultValue("Blocks"),
		Editor(typeof(SettingsValueListEditor), typeof(UITypeEditor)), SettingsValueList("Blocks,Single lines")]
		[XmlElement(ElementName = "ShowDifferencesAs", IsNullable = false)]
		public string ShowDifferencesAs
		{
			get
			{
				return m_showDifferencesAs;
			}
			set
			{
				// As with the merging tool, values loaded from XML or set in code are not checked
				// against "Blocks,Single lines".
				m_showDifferencesAs = value;
			}
		}

		#endregion

		#region Shortcuts
		
		/// <summary>
		/// Gets/Sets the state of the action center shortcuts (enabled/disabled)
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Action center shortcuts enabled")]
		[Description("Whether the shortcut is enabled")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "EnabledActionCenterShort", IsNullable = false)]
		public bool EnabledActionCenterShort
		{
			get { return m_enabledActionCenterShort; }
			// Enabling and disabling each shortcut is kept separate from its key text, so a
			// shortcut can be turned off without losing the key.
			set { m_enabledActionCenterShort = value; }
		}

		/// <summary>
		/// Gets/Sets the state of the history shortcuts (enabled/disabled)
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("History shortcuts enabled")]
		[Description("Whether the shortcut is enabled")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "EnabledHistroyShort", IsNullable = false)]
		public bool EnabledHistroyShort
		{
			// The XML element name matches the property spelling "EnabledHistroyShort". Renaming
			// the element would stop existing saved files from loading into this property.
			get { return m_enabledHistoryShort; }
			set { m_enabledHistoryShort = value; }
		}

		/// <summary>
		/// Gets/Sets the state of the object status shortcuts (enabled/disabled)
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Object status shortcuts enabled")]
		[Description("Whether the shortcut is enabled")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "EnabledObjectStatusShort", IsNullable = false)]
		public bool EnabledObjectStatusShort
		{
			get { return m_enabledObjectStatusShort; }
			set { m_enabledObjectStatusShort = value; }
		}

		/// <summary>
        /// Gets/Sets the state of the static data shortcuts (enabled/disabled)
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Static data shortcuts enabled")]
		[Description("Whether the shortcut is enabled")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "EnabledStaticDataShort", IsNullable = false)]
		public bool EnabledStaticDataShort
		{
			get { return m_enabledStaticDataShort; }
			set { m_enabledStaticDataShort = value; }
		}

		/// <summary>
		/// Gets/Sets the short cut key action center
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Action center shortcut")]
		[Description("Action center shortcut")]
		[XmlElement(ElementName = "ActionCenterShortcut", IsNullable = false)]
		public string ActionCenterShortcut
		{
			// None of the four shortcut properties has a DefaultValue attribute, so their key
			// strings are always written to XML.
			get { return m_actionCenterShort; }
			set { m_actionCenterShort = value; }
		}

		/// <summary>
		/// Gets/Sets the short cut key for the history
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("History shortcut")]
		[Description("History shortcut")]
		[XmlElement(ElementName = "HistoryShortcut", IsNullable = false)]
		public string HistoryShortcut
		{
			get { return m_historyShort; }
			set { m_historyShort = value; }
		}

		/// <summary>
		/// Gets/Sets the short cut key for the object status
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Object status shortcut")]
		[Description("Object status shortcut")]
		[XmlElement(ElementName = "ObjectStatusShortcut", IsNullable = false)]
		public string ObjectStatusShortcut
		{
			get { return m_objectStatusShort; }
			set { m_objectStatusShort = value; }
		}

		/// <summary>
		/// Gets/Sets the short cut key static data
		/// </summary>
		[Category("Shortcuts")]
		[DisplayName("Static data shortcut")]
		[Description("Static data shortcut")]
		[XmlElement(ElementName = "StaticDataShortcut", IsNullable = false)]
		public string StaticDataShortcut
		{
			get { return m_staticDataShort; }
			set { m_staticDataShort = value; }
		}

		#endregion

		#region Admin
		
		/// <summary>
		/// Gets/Sets inform about the consequences of changing policies on Admin tab
		/// </summary>
		[Category("Administrator")]
		[DisplayName("Inform about the consequences of changing policies")]
		[Description("Whether to inform about the consequences of changing policies")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "AdminTabMessageShow", IsNullable = false)]
		public bool AdminTabMessageShow
		{
			// This is backed by m_adminTabShow, which defaults to true in line with its
			// DefaultValue attribute.
			get { return m_adminTabShow; }
			set { m_adminTabShow = value; }
		}

		/// <summary>
        /// Gets/Sets inform about commiting while working offline
        /// </summary>
		[DisplayName("Inform about commiting while working offline")]
		[Description("Whether to inform about commiting while working offline")]
		[DefaultValue(true)]
		[XmlElement(ElementName = "OfflineCommitMessageShow", IsNullable = false)]
		public bool OfflineCommitMessageShow
		{
			// This property has no Category attribute, so the property grid lists it under its
			// default category rather than beside AdminTabMessageShow under "Administrator".
			get { return m_offlineCommitShow; }
			set { m_offlineCommitShow = value; }
		}

		/// <summary>
		/// With no Description or DisplayName, the property grid shows the bare property name for
		/// this flag.
		/// </summary>
		public bool DontShowRenewal { get; set; }
        #endregion

		/// <summary>
        /// PropertyChanged event reports the change of the property.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raise PropertyChanged event for specific property
		/// </summary>
		/// <param name="propertyName">The name of the property being changed</param>
		[NotifyPropertyChangedInvocator]
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The null-conditional call reads the delegate once and skips the call when there are
			// no subscribers, so raising with no handlers does nothing.
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
