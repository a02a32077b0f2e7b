using System;
using System.Text;
using System.Globalization;
using System.IO;
using System.ComponentModel;
using System.Reflection;
using System.Xml.Serialization;
using SelsaRen.DataDiff.Engine;

namespace SelsaRen.DataDiff.Common
{
    /// <summary>
    /// Stores information about synchronization wizard related options.
    /// </summary>
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SynchronizationWizardOptions
    {
        #region Fields

        /// <summary>
        /// A new instance proposes a recompare and displays the output by default.
        /// </summary>
        private bool autoRecompare = true;
        private OutputAction currentOutputAction = OutputAction.Display;
        private string sourceControlComments = "SelsaRen Data Diff synchronization";
        private bool saveScript;
        private string scriptPath;
        private string sourceControlLabelName;
        /// <summary>
        /// Not marked NonSerialized, unlike the ReportOptions serializer field.
        /// </summary>
        private XmlSerializer syncWizardInfoSerializer;
        #endregion Fields

        #region Enumerations

        /// <summary>
        /// Specifies Output action for synchronization wizard.
        /// </summary>
        [Obfuscation(Exclude = true, ApplyToMembers = true)]
        public enum OutputAction
        {
            /// <summary>
            /// Option will be shown in the list of available outputs.
            /// </summary>
            Display,
            /// <summary>
            /// Produces a script and writes to a file similar to “Save” button on the Compare Result page.
            /// </summary>
            Write,
            /// <summary>
            /// Produces a script and writes directly using the SQL Server Command object.
            /// </summary>
            Execute,
            /// <summary>
            /// Produces C-Sharp script.
            /// </summary>
            CSharp,
            /// <summary>
            /// Produces executables (EXE or DLL), which can be used to synchronize 
            /// databases without having to install SelsaRen Data Diff.
            /// </summary>
            NetExecutable,
        }

        #endregion Enumerations

        #region Properties

        /// <summary>
        /// Gets or sets a value indicating whether auto recompare should be proposed.
        /// </summary>
        /// <value>
        ///     <c>true</c> if auto recompare should be proposed; otherwise, <c>false</c>.
        /// </value>
        [DefaultValue(true)]
        public bool AutoRecompare
        {
            get { return autoRecompare; }
            set { autoRecompare = value; }
        }

        /// <summary>
        /// Gets or sets the output action.
        /// </summary>
        /// <value>Current output action.</value>
        [DefaultValue(OutputAction.Display)]
        public OutputAction CurrentOutputAction
        {
            get { return currentOutputAction; }
            set { currentOutputAction = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to save script.
        /// </summary>
        /// <value>
        ///     <c>true</c> if save script; otherwise, <c>false</c>.
        /// </value>
        public bool SaveScript
        {
            get { return saveScript; }
            set { saveScript = value; }
        }

        /// <summary>
        /// Gets or sets the script path.
        /// </summary>
        /// <value>The script path.</value>
        public string ScriptPath
        {
            get { return scriptPath; }
            set { scriptPath = value; }
        }
        /// <summary>
        /// Gets or sets the source control comments.
        /// </summary>
        /// <value>The source control comments.</value>
        public string SourceControlComments
        {
            get { return sourceControlComments; }
            set { sourceControlComments = value; }
        }

        /// <summary>
        /// Gets or sets the label name.
        /// </summary>
        /// <value>Name of the label.</value>
        public string SourceControlLabelName
        {
            get { return sourceControlLabelName; }
            set { sourceControlLabelName = value; }
        }

        /// <summary>
        /// Created lazily and reused for every GetAsXml and SetXml call on this instance.
        /// </summary>
        private XmlSerializer SyncWizardInfoSerializer
        {
            get { return syncWizardInfoSerializer ??= new XmlSerializer(typeof(SynchronizationWizardOptions)); }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Clones specified SWInfo to current SWInfo.
        /// </summary>
        /// <param name="swo">Target SWInfo instance.</param>
        public void Clone(SynchronizationWizardOptions swo)
        {
            if (swo == null)
                throw new ArgumentNullException("swo");

            // All settings, including SaveScript and the source control fields, are copied.
            AutoRecompare = swo.AutoRecompare;
            CurrentOutputAction = swo.CurrentOutputAction;
            ScriptPath = swo.ScriptPath;
            SaveScript = swo.SaveScript;
            SourceControlComments = swo.SourceControlComments;
            SourceControlLabelName = swo.SourceControlLabelName;
        }

        /// <summary>
        /// Gets the Xml representation of the <see cref="SynchronizationWizardOptions"/> instance.
        /// </summary>
        /// <returns>
        /// Xml representation.
        /// </returns>
        public string GetAsXml()
        {
            StringBuilder sb = new StringBuilder();
            // Invariant culture keeps the serialized values independent of the machine locale.
            StringWriter sw = new StringWriter(sb, CultureInfo.InvariantCulture);
            SyncWizardInfoSerializer.Serialize(sw, this);
            sw.Flush();
            sw.Close();
            return XmlHelper.GetHeadlessXml(sb.ToString());
        }

        /// <summary>
        /// Sets the <see cref="SynchronizationWizardOptions"/> instance to represent the given xml data.
        /// </summary>
        /// <param name="xml"><see cref="SynchronizationWizardOptions"/> instance xml data.</param>
        public void SetXml(string xml)
        {
            // Null or empty XML leaves the current settings unchanged.
            if (!StrUtilsEx.HasLength(xml))
                return;

            // The old root element name is renamed so that XML saved under it still deserializes.
            xml = XmlHelper.RenameElements(xml, new[] { new[] { "SyncWizardInfo", "SynchronizationWizardOptions" } });
            StringReader sr = new StringReader(xml);
            Clone((SynchronizationWizardOptions)SyncWizardInfoSerializer.Deserialize(sr));
            sr.Close();
        }

        #endregion Methods
    }
}
