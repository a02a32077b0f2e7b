/*
 * Older public options, shaped both for display in a property grid through Category, DisplayName
 * and Description, and for XML storage through XmlElement names. Property initializers set the
 * values a new instance starts with; where a DefaultValue attribute matches that value,
 * XmlSerializer leaves the element out while it is unchanged, and a missing element keeps the
 * initializer's value. RepoWorkingCopy is the only member with a side effect, passing its value on
 * to FileUtility.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SelsaRen.SourceControl.Domain.Properties;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    [Serializable]
    [DefaultProperty("")]
    [Description("SourceControl options")]
    public class SourceControlOptionsPublic
    {
        /// <summary>
        /// Starts from Helper.RepositoryWorkingCopy without going through the RepoWorkingCopy
        /// setter, so constructing an instance leaves FileUtility.ApplicationAppDataFolder
        /// unchanged.
        /// </summary>
        private string m_repoWorkingCopy = Helper.RepositoryWorkingCopy;

        /// <summary>
        /// With no DefaultValue attribute, the shortcut text is always written; the other three
        /// shortcut strings behave the same.
        /// </summary>
        [Category("Shortcuts")]
        [DisplayName("Action center shortcut")]
        [Description("Action center shortcut")]
        [XmlElement(ElementName = "ActionCenterShortcut", IsNullable = false)]
        public string ActionCenterShortcut { get; set; } = "Ctrl+Alt+A";

        [Category("Administrator")]
        [DefaultValue(true)]
        [Description("Whether to inform about the consequences of changing policies")]
        [DisplayName("Inform about the consequences of changing policies")]
        [XmlElement(ElementName = "AdminTabMessageShow", IsNullable = false)]
        public bool AdminTabMessageShow { get; set; } = true;

        /// <summary>
        /// The element is left out only when the value equals "Integrated"; the initializer takes
        /// GUIStrings.BUILT_IN_TOOL, and any other value is written out.
        /// </summary>
        [Category("Action center")]
        [DefaultValue("Integrated")]
        [Description("Choose the default merging tool.")]
        [DisplayName("Default merging tool")]
        [XmlElement(ElementName = "DefaultMergingTool", IsNullable = false)]
        public string DefaultMergingTool { get; set; } = GUIStrings.BUILT_IN_TOOL;

        /// <summary>
        /// Each of the four shortcut-enabled flags starts true and, with DefaultValue(true), is
        /// written only when switched off.
        /// </summary>
        [Category("Shortcuts")]
        [DefaultValue(true)]
        [Description("Whether the shortcut is enabled")]
        [DisplayName("Action center shortcuts enabled")]
        [XmlElement(ElementName = "EnabledActionCenterShort", IsNullable = false)]
        public bool EnabledActionCenterShort { get; set; } = true;

        /// <summary>
        /// The stored element name keeps the spelling EnabledHistroyShort, and existing files are
        /// read back only under that exact name.
        /// </summary>
        [Category("Shortcuts")]
        [DefaultValue(true)]
        [Description("Whether the shortcut is enabled")]
        [DisplayName("History shortcuts enabled")]
        [XmlElement(ElementName = "EnabledHistroyShort", IsNullable = false)]
        public bool EnabledHistroyShort { get; set; } = true;

        [Category("Shortcuts")]
        [DefaultValue(true)]
        [Description("Whether the shortcut is enabled")]
        [DisplayName("Object status shortcuts enabled")]
        [XmlElement(ElementName = "EnabledObjectStatusShort", IsNullable = false)]
        public bool EnabledObjectStatusShort { get; set; } = true;

        [Category("Shortcuts")]
        [DefaultValue(true)]
        [Description("Whether the shortcut is enabled")]
        [DisplayName("Static data shortcuts enabled")]
        [XmlElement(ElementName = "EnabledStaticDataShort", IsNullable = false)]
        public bool EnabledStaticDataShort { get; set; } = true;

        /// <summary>
        /// Starts at 100 and has no DefaultValue, so the number is always written; LabelsNumber
        /// behaves the same.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Number of history changesets to be shown")]
        [XmlElement(ElementName = "HistoryChangesetsNumber", IsNullable = false)]
        [Description("Show the most recent changesets based on the specified value. E.g. if 20 is specified, the last 20 changesets will be shown")]
        public int HistoryChangesetsNumber { get; set; } = 100;

        [Category("Shortcuts")]
        [DisplayName("History shortcut")]
        [Description("History shortcut")]
        [XmlElement(ElementName = "HistoryShortcut", IsNullable = false)]
        public string HistoryShortcut { get; set; } = "Ctrl+Alt+M";

        [Category("Behavior")]
        [DisplayName("Number of labels to be shown")]
        [XmlElement(ElementName = "LabelsNumber", IsNullable = false)]
        [Description("Show the most recent labels based on the specified value. E.g. if 20 is specified, the last 20 labels will be shown")]
        public int LabelsNumber { get; set; } = 100;

        [Category("Shortcuts")]
        [DisplayName("Object status shortcut")]
        [Description("Object status shortcut")]
        [XmlElement(ElementName = "ObjectStatusShortcut", IsNullable = false)]
        public string ObjectStatusShortcut { get; set; } = "Ctrl+Alt+N";

        /// <summary>
        /// Without a Category attribute this option appears in the property grid's default Misc
        /// group.
        /// </summary>
        [DefaultValue(true)]
        [Description("Whether to inform about committing while working offline")]
        [DisplayName("Inform about committing while working offline")]
        [XmlElement(ElementName = "OfflineCommitMessageShow", IsNullable = false)]
        public bool OfflineCommitMessageShow { get; set; } = true;

        /// <summary>
        /// Both comment options start true and are written only when set to false.
        /// </summary>
        [Category("Action center")]
        [DisplayName("Require comment")]
        [Description("Require comment with each commit on source control.")]
        [DefaultValue(true)]
        [XmlElement(ElementName = "RequireComment", IsNullable = false)]
        public bool RequireComment { get; set; } = true;

        [Category("Action center")]
        [DisplayName("Show comment block")]
        [Description("Whether to display the comment block before apply changes to source control.")]
        [DefaultValue(true)]
        [XmlElement(ElementName = "ShowCommentBlock", IsNullable = false)]
        public bool ShowCommentBlock { get; set; } = true;

        /// <summary>
        /// Starts as Blocks and, since that matches its DefaultValue, is stored only when set to
        /// other text.
        /// </summary>
        [Category("Action center")]
        [DefaultValue("Blocks")]
        [Description("Whether to group differences in blocks or to be as single lines.")]
        [DisplayName("Show differences as")]
        [XmlElement(ElementName = "ShowDifferencesAs", IsNullable = false)]
        public string ShowDifferencesAs { get; set; } = "Blocks";

        /// <summary>
        /// Has no DefaultValue, so the interval is always written, even at its starting value of 3.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Object source control status check-up interval")]
        [XmlElement(ElementName = "SourceControlToSchemaExplorerUpdateInterval", IsNullable = false)]
        [Description("The amount of time, in seconds, between two successive checks of object source control status (checked in/out or locked). If the status is changed, the object status in Object explorer will be updated. Value 0 disables Object explorer status checking")]
        public int SourceControlToSchemaExplorerUpdateInterval { get; set; } = 3;

        [Category("Shortcuts")]
        [DisplayName("Static data shortcut")]
        [Description("Static data shortcut")]
        [XmlElement(ElementName = "StaticDataShortcut", IsNullable = false)]
        public string StaticDataShortcut { get; set; } = "Ctrl+Alt+S";

        /// <summary>
        /// Initializes a new instance of the <see cref="SourceControlOptionsPublic"/> class.
        /// </summary>
        public SourceControlOptionsPublic() { }

        /// <summary>
        /// Without an initializer or DefaultValue, a new instance starts with false and the flag is
        /// always written; ShowPatches behaves the same.
        /// </summary>
        [Category("Behavior")]
        [DisplayName("Check for updates at startup")]
        [Description("Check for updates at startup")]
        [XmlElement(ElementName = "CheckForUpdatesAtStartup", IsNullable = false)]
        public bool CheckForUpdatesAtStartup { get; set; }

        [Category("Behavior")]
        [DisplayName("Repository working copy path")]
        [Description("Path of repository working copy")]
        [XmlElement(ElementName = "RepoWorkingCopy", IsNullable = false)]
        public string RepoWorkingCopy
        {
            get
            {
                return m_repoWorkingCopy;
            }

            // Every assignment, including the one XmlSerializer makes while loading, also sets
            // FileUtility.ApplicationAppDataFolder, so reading stored options changes that shared
            // folder. The shared folder is set first, so if that assignment throws, the field
            // keeps its old value.
            set
            {
               FileUtility.ApplicationAppDataFolder = value;
               m_repoWorkingCopy = value;
            }
        }

        /// <summary>
        /// DefaultValue(false) matches the implicit starting value, so the element is written only
        /// when true; WarnAboutPendChanges works the same.
        /// </summary>
        [Category("Action center")]
        [DisplayName("Show different rows only")]
        [Description("Whether to show only different rows.")]
        [DefaultValue(false)]
        [XmlElement(ElementName = "ShowDifferentRows", IsNullable = false)]
        public bool ShowDifferentRows { get; set; }

        [Category("Behavior")]
        [DisplayName("Show patches")]
        [Description("Show patches")]
        [XmlElement(ElementName = "ShowPatches", IsNullable = false)]
        public bool ShowPatches { get; set; }

        [Category("Behavior")]
        [DisplayName("Warn about pending changes on exit")]
        [Description("Whether to warn about pending changes on hosp application exit")]
        [DefaultValue(false)]
        [XmlElement(ElementName = "WarnAboutPendChanges", IsNullable = false)]
        public bool WarnAboutPendChanges { get; set; }

        /// <summary>
        /// Has no attributes, so it is stored under its own name, DontShowRenewal, and appears in
        /// the property grid's Misc group.
        /// </summary>
        public bool DontShowRenewal { get; set; }
    }
}
