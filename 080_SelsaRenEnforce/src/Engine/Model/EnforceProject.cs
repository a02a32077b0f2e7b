/*
 * Keeps a rulebase as a typed dataset inside the project XML document. ReadProjectDocument
 * replaces the dataset with the contents of the "rulebase" node, then reloads the rules and
 * version from it. Saving runs in this order: DoSave writes the version into the dataset, and the
 * base save calls FillProjectDocument to serialize the dataset back into that node before the file
 * is written. Categories, severities and object types are built from the dataset on first access,
 * and they are dropped whenever a new dataset is read.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using SelsaRen.Common.Misc;

namespace SelsaRen.Enforce.Engine.Model
{
    public class EnforceProject : Project
    {
        public const string DEFAULT_PROJECT_NAME = "New rulebase";

        public const string LOG_ROOT_FOLDER = "Trace logs";

        public const string RULEBASES_FOLDER = "Rulebases";

        /// <summary>
        /// Categories object cache. Don't access directly, use corresponding property
        /// </summary>
        private Categories categories;

        /// <summary>
        /// SqlObjectTypes object cache. Don't access directly, use corresponding property
        /// </summary>
        private SqlObjectTypes objectTypes;

        /// <summary>
        /// Storage of the project content to be saved in the project file
        /// </summary>
        private DsRulebase rulebase;

        /// <summary>
        /// Severities object cache. Don't access directly, use corresponding property
        /// </summary>
        private Severities severities;

        private Controller dc = Controller.Instance;

        public EnforceProject()
        {
            // The hidden IsExists setter also sets IsNew to true. The base constructor has already
            // run, so FileTypeName is overwritten afterwards.
            IsExists = false;
            IsDirty = false;
            IsNew = true;
            rulebase = new DsRulebase();
            categories = null;
            severities = null;
            objectTypes = null;
            Name = "New rulebase";
            FileTypeName = "Rulebase";
        }

        /// <summary>
        /// The parameter value is ignored. Name is not set, and FileTypeName keeps the base value
        /// "Project". IsNew ends up true because the IsExists setter assigns it.
        /// </summary>
        public EnforceProject(bool addin)
        {
            IsExists = false;
            IsDirty = false;
            rulebase = new DsRulebase();
            categories = null;
            severities = null;
            objectTypes = null;
            IsAddin = true;
        }

        public EnforceRulePrincipals Rules { get; } = new EnforceRulePrincipals();


        public RulebaseVersion Version { get; } = new RulebaseVersion();

        public Categories Categories
        {
            get
            {
                if (categories == null)
                {
                    categories = new Categories();
                    // The collection is loaded once from the current dataset. ReadProjectDocument
                    // nulls the cache, so the next access rebuilds it from the new data.
                    categories.Load(Rulebase);
                }
                return categories;
            }
        }

        public override string CurrentExt => "axrb";

        /// <summary>
        /// The result has the file-dialog form "description|pattern", for example "SelsaRen Enforce
        /// Rulebase (*.axrb)|*.axrb".
        /// </summary>
        public override string Filter => "SelsaRen Enforce Rulebase (*." + CurrentExt + ")|*." + CurrentExt;

        public bool IsAddin { get; }

        public new bool IsDirty
        {
            get
            {
                // Dataset changes count only when the rulebase has at least one rule, one severity
                // and one category. For example, an edited rulebase with rules but zero categories
                // reports false unless the base flag is set.
                return base.IsDirty || (((Rulebase.IsDirty && Rulebase.Rule.Count > 0) && Rulebase.Severity.Count > 0) && Rulebase.Category.Count > 0);
            }
            set
            {
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// This hides the base property, so code inside Project still reads and writes
        /// base.IsExists. Here the getter derives its value from IsNew, and the setter keeps IsNew
        /// as the inverse.
        /// </summary>
        private new bool IsExists
        {
            get
            {
                return !IsNew;
            }
            set
            {
                base.IsExists = value;
                IsNew = !value;
            }
        }

        public SqlObjectTypes ObjectTypes
        {
            get
            {
                if (objectTypes == null)
                {
                    objectTypes = new SqlObjectTypes();
                    // The object types are written into the rulebase, and AcceptChanges then keeps
                    // that seeding from making a clean rulebase look dirty.
                    bool hadChanges = Rulebase.IsDirty;
                    objectTypes.Save(Rulebase);
                    if (!hadChanges)
                    {
                        Rulebase.AcceptChanges();
                    }
                }
                return objectTypes;
            }
        }

        public DsRulebase Rulebase => rulebase;


        private XmlNode RulebaseNode
        {
            get
            {
                // The lookup runs under the document element. A missing node is created under the
                // project root element xe.
                XmlNode xmlNode = m_doc.DocumentElement.SelectSingleNode("rulebase");
                if (xmlNode == null)
                {
                    xmlNode = m_doc.CreateElement("rulebase");
                    xe.AppendChild(xmlNode);
                }
                return xmlNode;
            }
        }

        public Severities Severities
        {
            get
            {
                if (severities == null)
                {
                    severities = new Severities();
                    severities.Load(Rulebase);
                }
                return severities;
            }
        }

        public override void FillProjectDocument()
        {
            // Committing pending changes first clears the dataset's dirty state once its XML is
            // copied into the document.
            Rulebase.AcceptChanges();
            RulebaseNode.InnerXml = Rulebase.GetXml();
        }

        /// <summary>
        /// This does not override the virtual Project.New. Base LoadFromFile therefore calls the
        /// base version, not this factory.
        /// </summary>
        public EnforceProject New()
        {
            return new EnforceProject
            {
                Name = "New rulebase",
                Comments = "",
                IsDirty = true
            };
        }

        public override bool ReadProjectDocument(bool firstTime)
        {
            // A fresh dataset replaces the old one. The categories, severities and object types
            // caches are cleared so they are rebuilt from the new dataset.
            rulebase = new DsRulebase();
            categories = null;
            severities = null;
            objectTypes = null;
            using (StringReader stringReader = new StringReader(RulebaseNode.InnerXml))
            {
                Rulebase.ReadXml(stringReader);
                // Freshly read rows are accepted so that a just-loaded rulebase does not report
                // itself as dirty.
                Rulebase.AcceptChanges();
                Rules.Clear();
                Rules.LoadFromProject(Rulebase, this);
                Version.Load(Rulebase);
                return true;
            }
        }

        public void Save()
        {
            Save(FileName);
        }

        protected override void DoSave(string fileName)
        {
            // Only a rulebase that has been saved before gets a bump. A first save writes 1.0.0
            // unchanged, and the next save writes 1.0.1.
            if (Version.AutoIncrement && !IsNew)
            {
                Version.Increment();
            }
            // This must come before base.DoSave, because that call serializes the dataset into the
            // file.
            Version.Save(Rulebase);
            base.DoSave(fileName);
        }

        public class RulebaseVersion
        {
            /// <summary>
            /// This shared instance is separate from each project's Version property.
            /// </summary>
            public static RulebaseVersion Instance { get; } = new RulebaseVersion();

            public bool AutoIncrement { get; set; } = true;


            public ushort Major { get; set; } = 1;


            internal RulebaseVersion()
            {
            }

            public ushort Minor { get; set; }

            public ushort Revision { get; set; }

            /// <summary>
            /// Revision carries into Minor when it reaches 65535, so a stored Revision stays in
            /// 0..65534. For example, 1.2.65534 becomes 1.3.0. Minor carries into Major the same
            /// way.
            /// </summary>
            public void Increment()
            {
                Revision = (ushort)(Revision + 1);
                if (Revision == ushort.MaxValue)
                {
                    Minor = (ushort)(Minor + 1);
                    Revision = 0;
                }
                if (Minor == ushort.MaxValue)
                {
                    Major = (ushort)(Major + 1);
                    Minor = 0;
                }
            }

            public override string ToString()
            {
                // The version is formatted as Major.Minor.Revision, for example "1.3.0".
                return $"{Major}.{Minor}.{Revision}";
            }

            /// <summary>
            /// Load reads the version fields from the dataset, and Save writes them back, so the
            /// version travels inside the rulebase XML.
            /// </summary>
            internal void Load(DsRulebase rulebase)
            {
                Major = rulebase.VersionMajor;
                Minor = rulebase.VersionMinor;
                Revision = rulebase.VersionRevision;
                AutoIncrement = rulebase.VersionAutoInc;
            }

            internal void Save(DsRulebase rulebase)
            {
                rulebase.VersionMajor = Major;
                rulebase.VersionMinor = Minor;
                rulebase.VersionRevision = Revision;
                rulebase.VersionAutoInc = AutoIncrement;
            }
        }
    }
}
