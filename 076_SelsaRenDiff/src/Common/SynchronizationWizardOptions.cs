/*
 * Holds the synchronization wizard settings and moves them to and from XML with XmlSerializer.
 * GetAsXml serializes this instance and hands the text to XmlHelper.GetHeadlessXml; SetXml goes
 * the other way, renaming SyncWizardInfo elements to SynchronizationWizardOptions before
 * deserializing into a fresh object whose values Clone copies onto this one. The serializer is
 * built on first use and kept per instance.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.Diff.Engine.Helper;
using System.Text;
using SelsaRen.Common.Misc;

namespace SelsaRen.Diff.Common
{
    [Serializable]
    public class SynchronizationWizardOptions
    {
        public enum OutputAction
        {
            Display,
            Write,
            Execute,
            CSharp,
            NetExecutable,
        }

        private bool autoRecompare = true;
        private OutputAction currentOutputAction;
        private string sourceControlComments = "SelsaRen Diff synchronization";

        private XmlSerializer syncWizardInfoSerializer;

        /// <summary>
        /// Created on first use and reused for later calls; being private, neither it nor its field
        /// appears in the XML.
        /// </summary>
        private XmlSerializer SyncWizardInfoSerializer
        {
            get
            {
                if (syncWizardInfoSerializer == null)
                    syncWizardInfoSerializer = new XmlSerializer(typeof(SynchronizationWizardOptions));
                return syncWizardInfoSerializer;
            }
        }

        /// <summary>
        /// With DefaultValue, XmlSerializer omits the element when the value equals the default,
        /// and on reading a missing element leaves the field initializer's value, here true.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoRecompare
        {
            get { return autoRecompare; }
            set { autoRecompare = value; }
        }

        /// <summary>
        /// Display is the enum's zero value, so the attribute matches the field's default and the
        /// element is omitted from XML until changed.
        /// </summary>
        [DefaultValue(OutputAction.Display)]
        public OutputAction CurrentOutputAction
        {
            get { return currentOutputAction; }
            set { currentOutputAction = value; }
        }

        private string scriptPath;
        private bool saveScript;
        private string sourceControlLabelName;
        private bool openScriptFolderAfterSynchronization;

        private bool backupScriptsBeforeSynchronization;

        private string backupScriptsSnapshotFilePath;

        public string ScriptPath
        {
            get { return scriptPath; }
            set { scriptPath = value; }
        }

        public bool SaveScript
        {
            get { return saveScript; }
            set { saveScript = value; }
        }

        public string SourceControlComments
        {
            get { return sourceControlComments; }
            set { sourceControlComments = value; }
        }

        public string SourceControlLabelName
        {
            get { return sourceControlLabelName; }
            set { sourceControlLabelName = value; }
        }

        public bool OpenScriptFolderAfterSynchronization
        {
            get { return openScriptFolderAfterSynchronization; }
            set { openScriptFolderAfterSynchronization = value; }
        }

        public bool BackupScriptsBeforeSynchronization
        {
            get { return backupScriptsBeforeSynchronization; }
            set { backupScriptsBeforeSynchronization = value; }
        }

        public string BackupScriptsSnapshotFilePath
        {
            get { return backupScriptsSnapshotFilePath; }
            set { backupScriptsSnapshotFilePath = value; }
        }

        /// <summary>
        /// Copies every serialized setting from swo.
        /// </summary>
        public void Clone(SynchronizationWizardOptions swo)
        {
            // Only these nine properties are copied; a new serialized property must be added here
            // too or SetXml will not carry it over.
            AutoRecompare = swo.AutoRecompare;
            CurrentOutputAction = swo.CurrentOutputAction;
            ScriptPath = swo.ScriptPath;
            SaveScript = swo.SaveScript;
            SourceControlComments = swo.SourceControlComments;
            SourceControlLabelName = swo.SourceControlLabelName;
            OpenScriptFolderAfterSynchronization = swo.OpenScriptFolderAfterSynchronization;
            BackupScriptsBeforeSynchronization = swo.BackupScriptsBeforeSynchronization;
            BackupScriptsSnapshotFilePath = swo.BackupScriptsSnapshotFilePath;
        }

        public string GetAsXml()
        {
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
            SyncWizardInfoSerializer.Serialize(sw, this);
            sw.Flush();
            sw.Close();
            return SelsaRen.Diff.Engine.Helper.XmlHelper.GetHeadlessXml(sb.ToString());
        }

        public void SetXml(string originalXml)
        {
            // Null or empty input leaves every current setting as it is.
            if (string.IsNullOrEmpty(originalXml))
                return;

            string newXml = originalXml;

            // The pair maps SyncWizardInfo to this type's name, which XmlSerializer expects as the
            // root element.
            newXml = XmlHelper.RenameElements(newXml, 
                new string[][] {new string[] {"SyncWizardInfo", "SynchronizationWizardOptions"}});

            StringReader sr = new StringReader(newXml);
            // XmlSerializer always creates a new object, so its values are copied onto this
            // instance to keep existing references valid; properties absent from the XML arrive
            // with the new object's field defaults, not this object's current values.
            Clone((SynchronizationWizardOptions)SyncWizardInfoSerializer.Deserialize(sr));
            sr.Close();
        }
    }
}
