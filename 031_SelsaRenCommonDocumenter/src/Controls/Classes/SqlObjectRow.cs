using System.ComponentModel;
using System.Drawing;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Wizard;

namespace SelsaRen.Common.Documenter.Controls.Classes
{
    /// <summary>
    /// Represents grid row.
    /// </summary>
    public class SqlObjectRow : INotifyPropertyChanged
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SqlObjectRow"/> class.
        /// </summary>
        /// <param name="project">Doc project.</param>
        /// <param name="wizardStep">Wizard step.</param>
        /// <param name="image">Image.</param>
        /// <param name="name">Name.</param>
        /// <param name="version">Version.</param>
        public SqlObjectRow(DocProject project, WizardStep wizardStep, 
            Image image, string name, SqlVersion version)
        {
            // The project must not be null. Checked and UseFilter read its options on every access
            // and cache nothing.
            m_project = project;
            Step = wizardStep;
            Name = name;
            Image = image;
            Version = version;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SqlObjectRow"/> is checked.
        /// </summary>
        public bool Checked
        {
            get
            {
                // The wizard step decides the object type. Server-level types are kept in one of
                // two server selections, and all other types in the database selection.
                var objectType = Controls.Wizard.Mappings.GetObjectType(Step);
                if (SqlObjectUtil.IsServerObjectType(objectType))
                {
                    var objTypeSelection = GetServerObjectTypeSelection(objectType);
                    return objTypeSelection.IsAnalyzableType[objectType];
                }

                return m_project.Options.DbObjectTypeSelection.
                    IsAnalyzableType[objectType];
            }
            set
            {
                var objectType = Controls.Wizard.Mappings.GetObjectType(Step);
                if (SqlObjectUtil.IsServerObjectType(objectType))
                {
                    var objTypeSelection = GetServerObjectTypeSelection(objectType);
                    // The flag is written and PropertyChanged raised only on an actual change, so
                    // a same-value set does not refresh bound grids.
                    if (objTypeSelection.IsAnalyzableType[objectType] != value)
                    {
                        objTypeSelection.IsAnalyzableType[objectType] = value;
                        OnPropertyChanged(nameof(Checked));
                    }

                    return;
                }

                if (m_project.Options.DbObjectTypeSelection.
                    IsAnalyzableType[objectType] != value)
                {
                    m_project.Options.DbObjectTypeSelection.
                        IsAnalyzableType[objectType] = value;
                    OnPropertyChanged(nameof(Checked));
                }
            }
        }

        /// <summary>
        /// Gets or sets an image.
        /// </summary>
        public Image Image { get; set; }

        /// <summary>
        /// Gets or sets a name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets wizard step.
        /// </summary>
        public WizardStep Step { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to use filter or not.
        /// </summary>
        [Description("Apply server name and/or mask filter on this row.")]
        public bool UseFilter
        {
            get
            {
                // UseFilter is the inverse of the select-all flag. When every object of the type
                // is selected, no filter applies.
                var objectType = Controls.Wizard.Mappings.GetObjectType(Step);
                if (SqlObjectUtil.IsServerObjectType(objectType))
                {
                    return GetServerObjectTypeSelection(objectType).
                        IsSelectAllType[objectType] == false;
                }

                return m_project.Options.DbObjectTypeSelection.
                    IsSelectAllType[objectType] == false;
            }
            set
            {
                var objectType = Controls.Wizard.Mappings.GetObjectType(Step);
                if (SqlObjectUtil.IsServerObjectType(objectType))
                {
                    var objTypeSelection = GetServerObjectTypeSelection(objectType);
                    // The stored flag equals value exactly when it differs from the new !value, so
                    // this is the change test. For example, setting UseFilter to true while
                    // IsSelectAllType is true stores false.
                    if (objTypeSelection.IsSelectAllType[objectType] == value)
                    {
                        objTypeSelection.IsSelectAllType[objectType] = !value;
                        OnPropertyChanged(nameof(Checked));
                    }

                    return;
                }

                if (m_project.Options.DbObjectTypeSelection.
                    IsSelectAllType[objectType] == value)
                {
                    m_project.Options.DbObjectTypeSelection.
                        IsSelectAllType[objectType] = !value;
                    OnPropertyChanged(nameof(Checked));
                }
            }
        }
        
        /// <summary>
        /// Gets or sets a version.
        /// </summary>
        public SqlVersion Version { get; set; }

        /// <summary>
        /// Gets or sets a filter object description
        /// </summary>
        public string FilterObjectDescription { get; set; } = string.Empty;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets doc project.
        /// </summary>
        private readonly DocProject m_project;

        /// <summary>
        /// Gets server object type selection container.
        /// </summary>
        /// <param name="type">Object type.</param>
        private ObjectTypeSelection GetServerObjectTypeSelection(ObjectType type)
        {
            // Engine-level types use SrvEngineObjectTypeSelection, and every other type passed
            // here uses SrvObjectTypeSelection. Callers check IsServerObjectType before calling.
            if (SqlObjectUtil.IsServerEngineObjectType(type))
            {
                return m_project.Options.SrvEngineObjectTypeSelection;
            }

            return m_project.Options.SrvObjectTypeSelection;
        }

        /// <summary>
        /// Invokes the PropertyChanged event with the specific propertie's name.
        /// </summary>
        /// <param name="propertyName">Property name.</param>
        private void OnPropertyChanged(string propertyName)
        {
            // With no subscribers nothing is raised.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
