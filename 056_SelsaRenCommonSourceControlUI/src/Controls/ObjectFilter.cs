using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Core;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Logging;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SC.Properties;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Filtering object control
    /// </summary>
    public partial class ObjectFilter : DevExpress.XtraEditors.XtraUserControl
    {
        #region Private members

        // Store data for the objects control
        private GenericObjectsCollection m_scObjectsList;

        // Store data for the SC object control
        private GenericObjectsCollection m_filteredByScObjects = new GenericObjectsCollection();

        // Store current objects (filtered by DB type and schema)
        private GenericObjectsCollection m_scCurrentObjectsList = new GenericObjectsCollection();

        // Object-filtering map that will be filled dynamically (on schema and object type filtering) and will be used for both scripting and scheduling process
        private DbTypeToFileNameMap m_map = new DbTypeToFileNameMap();

        // Names of the migration scripts found in the repository
        private readonly List<string> m_migrationScriptsOnSc = new List<string>();

        // List of all database objects (filtered only by object type - implicit filter)
        private List<DbObjectToFileMapEx> m_objectTypes = new List<DbObjectToFileMapEx>();

        // A data source for an object types checked combo box
        private readonly BindingSource m_bindingSource = new BindingSource();

        // Data list that filters objects only by selected object type
        private GenericObjectsCollection m_filteredByObjects = new GenericObjectsCollection();

        // Store current objects (filtered by DB type and schema)
        private GenericObjectsCollection m_currentObjectsList = new GenericObjectsCollection();

        // Store data for the schemas control
        private GenericObjectsCollection m_schemaList;

        // Store data for the object types control
        private GenericObjectsCollection m_objectsList;

        // Store data for the checked schemas control
        private GenericObjectsCollection m_filterBySchema = new GenericObjectsCollection();
        private bool m_modified;
        private bool m_checkAllObjects;

        // Flag that will be used for unselecting all unchecked items from checked schema selection (in wizard mode)
        private bool m_schemasValidated;
        private bool m_typesValidated;

        // Store control name for grid that contains DB objects.
        private string m_gridVObjectsName;

        private string m_server = "";
        private string m_database = "";
        const string OWNER = "Owner";
        const string OBJECT = "Name";

        /// <summary>
        /// The default map passed from SCO wizard to restore default values
        /// </summary>
        private DbTypeToFileNameMap m_originalMap = null;

        // Initial directory for XML files saving
        private static string s_initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\SelsaRen\SelsaRen Source Control";
        #endregion

        #region Public events

        /// <summary>
        /// Indicates if the grid click event will occur.
        /// </summary>
        /// <param name="objectItem">Object item.</param>
        /// <returns>True/False.</returns>
        public delegate bool GridObjectClickHandler(ObjectItem<GenericClass> objectItem);
        public event GridObjectClickHandler GridObjectClick;

        /// <summary>
        /// Indicates if the CB-Type event will occur.
        /// </summary>
        /// <param name="type">Object item.</param>
        /// <returns>True/False.</returns>
        public delegate bool CbTypeClickHandler(DbObjectToFileMapEx type);
        public event CbTypeClickHandler CbTypeClick;

        /// <summary>
        /// Indicates if the CB-Schemas event will occur.
        /// </summary>
        /// <param name="schema">Object item.</param>
        /// <returns>True/False.</returns>
        public delegate bool CbSchemaClickHandler(ObjectItem<GenericClass> schema);
        public event CbSchemaClickHandler CbSchemaClick;

        /// <summary>
        /// Custom scripts that will be added additionally
        /// </summary>
        public List<string> CustomScriptFiles { get; set; }

        /// <summary>
        /// Get/set model.
        /// </summary>
        internal Forms.Model Model { get; set; }

        /// <summary>
        /// An 'event' that invokes on the 'Modified' has been changed
        /// </summary>
        public event EventHandler ModifiedChanged;

        /// <summary>
        /// Indicates whether the control is on the wizard
        /// </summary>
        public bool IsWizard { get; set; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectFilter"/> class.
        /// </summary>
        public ObjectFilter()
        {
            InitializeComponent();
            SetIcons();
            Initialize();
            // Set after Initialize, so the control starts in wizard mode until a host sets
            // IsWizard to false.
            IsWizard = true;
        }

        #region Private properties

        /// <summary>
        /// Filter used by the import and export file dialogs
        /// </summary>
        private static string FileDialogFilter
        {
            get { return GuiStrings.XmlFilter; }
        }

        private void OnModifiedChanged()
        {
            ModifiedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Indicates if object-filtering map has been modified and needed for wizard for tracking modified changes
        /// </summary>
        public bool Modified
        {
            get { return m_modified; }
            set
            {
                // Raises ModifiedChanged on every assignment, even if the value is unchanged.
                m_modified = value;
                OnModifiedChanged();
            }
        }

        /// <summary>
        /// Get a list of selected schemas
        /// </summary>
        public GenericObjectsCollection GetSchemas()
        {
            return m_filterBySchema;
        }

        /// <summary>
        /// Get/set default Db object type to filename mapping
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbTypeToFileNameMap DefaultMap { set { m_originalMap = value; } }

        /// <summary>
        /// Get/set Db object type to filename mapping
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbTypeToFileNameMap Map
        {
            // Returns a copy, so a caller that edits the returned map does not change this
            // control's filter. Edits only take effect through the setter.
            get { return new DbTypeToFileNameMap(m_map); }
            set
            {
                // Save original map (before customization)
                if (m_originalMap == null)
                    m_originalMap = value;

                // Copies values into the existing m_map instead of replacing the reference.
                // ReloadObjectTypes then rebuilds the type list from those values.
                m_map.InitFrom(value);
                ReloadObjectTypes();

                // Assigning a map is a load, not a user edit, so the wizard sees the control as
                // unmodified afterwards.
                Modified = false;
            }
        }

        /// <summary>
        /// Supported types (dictates types offered to user by this control)
        /// </summary>
        public IEnumerable<SqlObjClass> SupportedTypes
        {
            set
            {
                // Builds a fresh map limited to the given types (an empty map for null). It then
                // copies the current settings into it, so the inclusion state of types that are
                // still supported survives a change of the supported set.
                var types = value == null ? new DbTypeToFileNameMap() : new DbTypeToFileNameMap(value);
                types.InitFrom(m_map);

                // m_map is replaced here, unlike the Map setter. Anything holding the previous
                // m_map reference no longer sees this control's changes.
                m_map = types;

                ReloadObjectTypes();
            }
        }

        #endregion

        #region Private methods

        private void Initialize()
        {
            // Set images for xtragrid repository imagedcombobox.
            repoImagedComboBox.SmallImages = ObjectFilteringHelper.Instance.GetImageCollection();

            //store grid name for objects.
            m_gridVObjectsName = gridVObjects.Name;

            // Schemas should not be selectable until Show objects button is clicked.
            cbSchemas.Enabled = false;

            cbSchemas.Popup += CbSchemaPopup;
            cbTypes.Popup += CbTypesPopup;
        }

        #region Object types management

        private void ReloadObjectTypes()
        {
            // Force detaching the data source to avoid values cher multiply invokes
            cbTypes.Properties.DataSource = null;

            m_objectTypes = new List<DbObjectToFileMapEx>();

            foreach (var value in m_map.SupportedTypes)
            {
                // One entry per supported type, paired with the server value for that type from
                // the helper.
                m_objectTypes.Add(new DbObjectToFileMapEx(m_map[value], ObjectFilteringHelper.Instance.GetServerFromType(value)));
            }

            // Sorted by display type so the drop-down order does not depend on the map's order.
            var source = m_objectTypes.OrderBy(o => o.Type).ToList();

            m_bindingSource.DataSource = source;
            cbTypes.Properties.DataSource = m_bindingSource.DataSource;
            // Everything is checked first, then types whose IsIncluded is false are unchecked. The
            // result is that only included types stay checked.
            cbTypes.CheckAll();

            // Check is data source is correctly attached
            if (cbTypes.Properties.DataSource is List<DbObjectToFileMapEx>)
            {
                // Check if some of the excluded type should be checked
                foreach (var type in (List<DbObjectToFileMapEx>)cbTypes.Properties.DataSource)
                {
                    if (!type.IsIncluded)
                    {
                        // Items are matched to types by their description text, so the Type string
                        // must be unique for this lookup to hit the right item.
                        var cbType = cbTypes.Properties.GetItems().Where(o => o.Description == type.Type).FirstOrDefault();

                        if (cbType != null)
                            cbType.CheckState = CheckState.Unchecked;
                    }
                }
            }
        }
        #endregion

        #region Schema management

        /// <summary>
        /// Reloads the schemas.
        /// </summary>
        private void ReloadSchemas()
        {
            var linq = (from row in m_filterBySchema where row.IsChecked select row).ToList();
            cbSchemas.Properties.DataSource = linq;
        }
        #endregion

        /// <summary>
        /// Fires when import button is clicked.
        /// </summary>
        private void BtnImportClick(object sender, EventArgs e)
        {
            // Outside the wizard, import is refused until SetImportExportButtonEnabledState(true)
            // has been called. In the wizard it is always allowed.
            if (!ImportExportEnabled && !IsWizard)
            {
                MetroMessageSC.Info(this, GuiStrings.CHOOSE_DATABASE);
                return;
            }

            using (
                var dialog = new OpenFileDialog
                {
                    InitialDirectory = s_initialDirectory,
                    Filter = FileDialogFilter,
                    RestoreDirectory = true
                })
            {
                if (DialogResult.OK == dialog.ShowDialog(this))
                {
                    ImportFile(dialog.FileName);
                }
            }
        }

        #region Objects management

        /// <summary>
        /// Fills the objects.
        /// </summary>
        private void FillCurrentObjectsList()
        {
            var schema = cbTypes.Properties.DataSource as List<DbObjectToFileMapEx>;

            // Despite the name, this is the list of excluded SQL types: types whose IsIncluded is
            // false. An object of any other type passes the type test.
            var schemaFilteredBySelectedTypes = (from item in schema where !item.IsIncluded select item.SqlType).ToList();
            var objectFilteredBySelectedSchemas = (from item in m_filterBySchema where item.IsChecked select item.Owner).ToList();

            if (m_objectsList != null)
            {
                var objList = m_objectsList.ToList();

                foreach (var item in objList)
                {
                    // Skips items already in the list, so a duplicate in the source does not
                    // produce a duplicate grid row.
                    if (m_currentObjectsList.Contains(item))
                        continue;

                    // These names come from Resource constants. Matching objects are never offered
                    // for filtering in the database grid; the repository grid skips only the
                    // trigger.
                    if (item.Name.Equals(Resource.DB_MONITOR_TRIGGER) || item.Name.Equals(Resource.DEDICATED_MONITOR_TABLE_NAME) ||
                        item.Name.Equals(Resource.SHARED_LOG_TABLE_NAME) || item.Name.Equals(Resource.SHARED_SCHEMA_NAME) ||
                        item.Name.Equals(Resource.SHARED_OBJECTS_TABLE_NAME) || item.Name.Equals(Resource.SHARED_POLICIES_TABLE_NAME) ||
                        item.Name.Equals(Resource.SHARED_USERS_MAPPINGS_TABLE_NAME) || item.Name.Equals(Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME) ||
                        item.Name.Equals(Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME) || item.Name.Equals(Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME))
                    {
                        continue;
                    }

                    // The dbo and guest schemas are never listed as selectable schema objects.
                    if (item.Type == SqlObjClass.Schema && (item.Name.Equals("dbo") || item.Name.Equals("guest")))
                        continue;

                    var typeCondition = !schemaFilteredBySelectedTypes.Contains(item.Type);
                    //Result set will be empty if that is SC or if Owner of dbobject is not found in selected schemas
                    var schemaCondition = !string.IsNullOrEmpty(item.Owner) == false || objectFilteredBySelectedSchemas.Contains(item.Owner);

                    if (typeCondition && schemaCondition)
                    {
                        m_currentObjectsList.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// Refills the objects grid.
        /// </summary>
        private void RefillObjectsGrid()
        {
            // Clearing the data source before building a new list makes the grid rebind to the new
            // collection rather than keep its old rows.
            gridCObjects.DataSource = null; //needed for reseting the grid view
            m_currentObjectsList = new GenericObjectsCollection();

            FillCurrentObjectsList();

            gridCObjects.DataSource = m_currentObjectsList;
            // Objects are keyed as Owner + "." + Name, e.g. "Sales.Orders", and only checked
            // entries count. Keys must be built the same way wherever selection is restored.
            var objectFilteredBySelectedObjects = (from obj in m_filteredByObjects where obj.IsChecked select (obj.Owner + "." + obj.Name)).ToList();
            
            if (gridVObjects.DataRowCount > 0)
            {
                // The handler is detached while rows are reselected. Otherwise each SelectRow
                // would run GridVObjectsSelectionChanged, which rewrites IsChecked, pushes the
                // filter into the map and sets Modified.
                gridVObjects.SelectionChanged -= GridVObjectsSelectionChanged;
                for (int i = 0; i < gridVObjects.DataRowCount; i++)
                {
                    var gridOwner = gridVObjects.GetRowCellValue(i, OWNER);
                    var gridName = gridVObjects.GetRowCellValue(i, OBJECT);
                    if (objectFilteredBySelectedObjects.Contains(gridOwner + "." + gridName))
                    {
                        gridVObjects.SelectRow(i);
                    }
                }
                // The handler is reattached only inside the branch. With zero rows it was never
                // detached, so it is not attached twice.
                gridVObjects.SelectionChanged += GridVObjectsSelectionChanged;
            }
        }

        /// <summary>
        /// Sets the server and database.
        /// </summary>
        /// <param name="server">The server.</param>
        /// <param name="database">The database.</param>
        public void SetServerAndDatabase(string server, string database)
        {
            m_server = server;
            m_database = database;
        }
        #endregion

        /// <summary>
        /// Fires when export button is clicked.
        /// </summary>
        private void BtnExportClick(object sender, EventArgs e)
        {
            try
            {
                if (!ImportExportEnabled && !IsWizard)
                {
                    MetroMessageSC.Info(this, GuiStrings.CHOOSE_DATABASE);
                    return;
                }

                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    // The folder is created so that the dialog can open in it on first use.
                    if (!Directory.Exists(s_initialDirectory))
                    {
                        Directory.CreateDirectory(s_initialDirectory);
                    }

                    dialog.InitialDirectory = s_initialDirectory;
                    dialog.Filter = FileDialogFilter;
                    dialog.RestoreDirectory = true;

                    if (IsWizard)
                    {
                        dialog.FileName = "Object filtering";
                    }
                    else
                    {
                        // A backslash in the server name, as in "HOST\INSTANCE", is not allowed in
                        // a file name. It is replaced, giving "HOST_INSTANCE" in the suggested
                        // name.
                        dialog.FileName = string.Format(GuiStrings.OBJECT_FILTERING_DEFAULT_EXPORT_NAME,
                            m_server.Replace("\\", "_"),
                            m_database);
                    }

                    if (DialogResult.OK == dialog.ShowDialog(this))
                    {
                        ExportFile(dialog.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including creating the folder, is only logged. The user gets
                // no message.
                Logger.Exception(ex);
            }
        }
        
        /// <summary>
        /// Disable only objects if user enable only schemas to be filtered
        /// </summary>
        public void DisableTypes()
        {
            cbTypes.Enabled = false;
        }

        #region Binding repository

        /// <summary>
        ///  Fill SC objects grid.
        /// </summary>
        private void RefillScObjectsGrid()
        {
            gridCSCObjects.DataSource = null; //needed for reseting the grid view
            m_scCurrentObjectsList = new GenericObjectsCollection();
            FillCurrentScObjectsList();
            gridCSCObjects.DataSource = m_scCurrentObjectsList;
            // Restores repository-grid selection from checked entries of m_filteredByScObjects,
            // keyed as Owner + "." + Name. The list is filled before binding, so the grid shows
            // the current repository objects.
            var objectFilteredBySelectedSCObjects = (from obj in m_filteredByScObjects where obj.IsChecked select (obj.Owner + "." + obj.Name)).ToList();
            if (gridVSCObjects.RowCount > 0)
            {
                for (int i = 0; i < gridVSCObjects.RowCount; i++)
                {
                    var objectItem = gridVSCObjects.GetRow(i) as ObjectItem<GenericClass>;
                    if (objectItem != null)
                    {
                        string name = objectItem.Name;
                        string owner = objectItem.Owner;
                        if (objectFilteredBySelectedSCObjects.Contains(owner + "." + name))
                        {
                            gridVSCObjects.SelectRow(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fill SC current objects list.
        /// </summary>
        private void FillCurrentScObjectsList()
        {
            var schema = m_bindingSource;

            // The type list is read from the binding source, which holds the same sorted list
            // bound to cbTypes. Entries whose IsIncluded is false exclude their SQL type.
            var schemaFilteredBySelectedTypes = (from DbObjectToFileMapEx item in schema where !item.IsIncluded select item.SqlType).ToList();
            var objectFilteredBySelectedSchemas = (from item in m_filterBySchema where item.IsChecked select item.Owner).ToList();

            if (m_scObjectsList != null)
            {
                var objList = m_scObjectsList.ToList();

                foreach (var item in objList)
                {
                    if (m_scCurrentObjectsList.Contains(item))
                        continue;

                    if (item.Name.Equals(Resource.DB_MONITOR_TRIGGER))
                        continue;

                    if (item.Type == SqlObjClass.Schema && (item.Name.Equals("dbo") || item.Name.Equals("guest")))
                        continue;

                    var typeCondition = !schemaFilteredBySelectedTypes.Contains(item.Type);
                    //Result set will be empty if that is SC or if Owner of dbobject is not found in selected schemas
                    var schemaCondition = !string.IsNullOrEmpty(item.Owner) == false || objectFilteredBySelectedSchemas.Contains(item.Owner);
                    // An object also present as a custom script file is kept out of the
                    // repository-only list. That file path is then dropped from CustomScriptFiles.
                    var omitScriptDuplication = true;

                    if (CustomScriptFiles != null)
                    {
                        string removeScriptPath = string.Empty;
                        foreach (string path in CustomScriptFiles)
                        {
                            // Check if current file contains the same database object as the one in the database - in a case that it's checked as on SC
                            string customScriptTypeFolderName, customScriptSchemaName, customScriptName;
                            GuiHelper.ReturnSchemaTypeAndNameFromPath(path, out customScriptTypeFolderName,
                                out customScriptSchemaName, out customScriptName);
                            if ((item.Name == customScriptName) && (item.Owner == customScriptSchemaName) &&
                                (item.Type == GuiHelper.GetSqlObjType(customScriptTypeFolderName)))
                            {
                                omitScriptDuplication = false;
                                removeScriptPath = path;
                                break;
                            }
                        }
                        if (!string.IsNullOrEmpty(removeScriptPath))
                        {
                            // Remove the file path already added, so the same custom scripts wouldn't be
                            // added multiple times (once in DB-only, and second time in both DB and SC)
                            CustomScriptFiles.Remove(removeScriptPath);
                        }
                    }
                    if (typeCondition && schemaCondition && omitScriptDuplication)
                        m_scCurrentObjectsList.Add(item);
                }
            }
        }
        #endregion

        /// <summary>
        /// Raises when the Objects button is clicked
        /// </summary>
        /// <returns>True is objects were loaded otherwise false</returns>
        private bool BtnObjectsClick()
        {
            // Outside the wizard an empty database name blocks loading. SetServerAndDatabase must
            // have been called with a name first.
            if (!IsWizard && m_database == "")
            {
                MetroMessageSC.Info(this, GuiStrings.SELECT_DATABASE_TO_SEE_OBJECTS);
                return false;
            }
            // Detach the selection event while rows are being selected.
            gridVObjects.SelectionChanged -= GridVObjectsSelectionChanged;

            btnObjects.Enabled = true;
            // The button toggles. If the grids are showing, it hides them and returns false, so
            // the caller does not refill the repository grid.
            if (tabObjects.Visible)
            {
                tabObjects.Visible = false;
                btnObjects.Text = GuiStrings.SHOW_OBJECTS;
                return false;
            }
            
            using (new WaitingOperation(this))
            {

            if (Model != null)
            {
                // refresh all objects related to scripter
                Model.Scripter.Reload();
                // With a model present, the scripter is reloaded before the list is read, so the
                // grid reflects current database objects.
                Model.GetListOfObjects(Model.Scripter.Objects);
            }

            gridCObjects.DataSource = null; //needed for reseting the grid view
            m_currentObjectsList = new GenericObjectsCollection();

            FillCurrentObjectsList();

            gridCObjects.DataSource = m_currentObjectsList;
                // The first visible column is the check-box selection column in CheckBoxRowSelect
                // mode; 40 pixels keeps it narrow.
                gridVObjects.VisibleColumns[0].Width = 40;
            var filteredByObject = (from item in m_filteredByObjects select item.Owner + "." + item.Name).ToList();

            // In wizard mode every row is selected. SelectionChanged is detached, so the filter
            // lists are not updated from this selection.
            if (m_checkAllObjects)
            {
                gridVObjects.SelectAll();
            }
            else
            {            
                for (int i = 0; i < gridVObjects.RowCount; i++)
                {           
                    var objec = gridVObjects.GetRow(i) as ObjectItem<GenericClass>;
                    if (objec != null)
                    {
                        // Rows not yet in the filter are added as checked and mark the control
                        // modified. New database objects are therefore included by default.
                        if (!filteredByObject.Contains(objec.Owner + "." + objec.Name))
                        {
                            m_filteredByObjects.Add(new ObjectItem<GenericClass>(objec.Name, objec.Type, objec.Owner, true, false));
                            Modified = true;
                        }
                                    
                        // A row is selected only if its matching filter entry is checked. Entries
                        // match by Name and Owner, not by Type.
                        if (m_filteredByObjects.Where(o => o.Name == objec.Name && o.Owner == objec.Owner && o.IsChecked).FirstOrDefault() != null)
                        {
                            gridVObjects.SelectRow(i);
                        }
                    }
                }
            }
            gridVObjects.SelectionChanged += GridVObjectsSelectionChanged;
            tabObjects.Visible = true;

            btnObjects.Text = GuiStrings.HIDE_OBJECTS;

                if (btnObjects.Enabled == false)
                    EnableLoadingObjects();
            }
            return true;
        }        

        /// <summary>
        /// Enables loading the objects.
        /// </summary>
        public void EnableLoadingObjects()
        {
            btnObjects.Enabled = true;
        }

        /// <summary>
        /// Fires when objects button is clicked.
        /// </summary>
        private void BtnObjectsClick(object sender, EventArgs e)
        {
            // The repository grid is refilled only when the database grid has just been shown.
            // Hiding or a refused load skips it.
            if (!BtnObjectsClick())
                return;

            using (new WaitingOperation(this))
            {

                // Detach the selection event while rows are being selected.
                gridVSCObjects.SelectionChanged -= GridVObjectsSelectionChanged;
                
                gridCSCObjects.DataSource = null; //needed for reseting the grid view
                m_scCurrentObjectsList = new GenericObjectsCollection();
                FillCurrentScObjectsList();
                gridCSCObjects.DataSource = m_scCurrentObjectsList;
                gridVSCObjects.VisibleColumns[0].Width = 40;
                var filteredByObject = (from item in m_filteredByScObjects select item.Owner + "." + item.Name).ToList();
                
                for (int i = 0; i < gridVSCObjects.RowCount; i++)
                {               
                    var objec = gridVSCObjects.GetRow(i) as ObjectItem<GenericClass>;

                    if (objec != null)
                    {
                        if (!filteredByObject.Contains(objec.Owner + "." + objec.Name))
                        {
                            // New repository-only entries keep their repository path, and are
                            // added checked, as with database objects.
                            m_filteredByScObjects.Add(new ObjectItem<GenericClass>(objec.Name, objec.Type, objec.Owner, objec.ParthOfThePath, true, false));
                            Modified = true;
                        }
                                
                        if (m_filteredByScObjects.Where(o => o.Name == objec.Name && o.Owner == objec.Owner && o.IsChecked).FirstOrDefault() != null)
                        {
                            gridVSCObjects.SelectRow(i);
                        }
                    }
                }
                // Both grids share GridVObjectsSelectionChanged, which tells them apart by the
                // view's Name.
                gridVSCObjects.SelectionChanged += GridVObjectsSelectionChanged;
                tabObjects.Visible = true;
                
                gridVObjects.BestFitColumns();
                btnObjects.Text = GuiStrings.HIDE_OBJECTS;

                if (btnObjects.Enabled == false)
                    EnableLoadingObjects();
            }
        }

        /// <summary>
        /// Raises when user click on any of a grid object
        /// </summary>
        /// <param name="sender">The object that triggers the event</param>
        /// <param name="selectionChangedEventArgs">Row selection event arguments</param>
        private void GridVObjectsSelectionChanged(object sender, SelectionChangedEventArgs selectionChangedEventArgs)
        {
            var gridView = sender as GridView;
            if (gridView == null) return;

            List<int> rowHandlesToCheck = new List<int>();
            List<int> rowHandelsToUncheck = new List<int>();

            bool eventClicked = false;

            for (int i = 0; i < gridView.RowCount; i++)
            {
                var item = gridView.GetRow(i) as ObjectItem<GenericClass>;
                // A row that is not an ObjectItem stops the whole handler. Nothing is written to
                // the filter or map for that change.
                if (item == null) return;

                // A subscriber returning true vetoes selecting that object. The row is unselected
                // again and counted for the message. The handler is detached around UnselectRow,
                // so unselecting does not re-enter it.
                if (gridView.IsRowSelected(i) && GridObjectClick != null && GridObjectClick(item))
                {
                    // Remove the event handler to avoid a loop.
                    gridView.SelectionChanged -= GridVObjectsSelectionChanged;
                    rowHandelsToUncheck.Add(i);

                    gridView.UnselectRow(i);
                    eventClicked = true;

                    // Attach again the event
                    gridView.SelectionChanged += GridVObjectsSelectionChanged;
                }
                else
                {
                    rowHandlesToCheck.Add(i);
                }
            }

            if (eventClicked)
            {
                // Uses the plural wording only when more than one row was vetoed. One row gives
                // "This", "object", "is".
                string message = String.Format(Properties.Resources.EXCLUDED_MESSAGE,
                                           rowHandelsToUncheck.Count > 1 ? "Some" : "This",
                                           rowHandelsToUncheck.Count > 1 ? "objects" : "object",
                                           rowHandelsToUncheck.Count > 1 ? "are" : "is");

                MetroMessageSC.Info(this, message);
            }
            
            // Unselected rows also land here, so their filter entries are set to unchecked.
            foreach (var i in rowHandlesToCheck)
            {
                var item = gridView.GetRow(i) as ObjectItem<GenericClass>;
                if (item == null) return;

                ObjectItem<GenericClass> obj;
                // The grid is identified by name, captured in Initialize. Renaming the view
                // changes which filter list and map method are used.
                if (gridView.Name == m_gridVObjectsName)
                    obj = m_filteredByObjects.Where(o => o.Name == item.Name && o.Owner == item.Owner).FirstOrDefault();
                else
                    obj = m_filteredByScObjects.Where(o => o.Name == item.Name && o.Owner == item.Owner).FirstOrDefault();

                if (obj != null)
                    obj.IsChecked = gridView.IsRowSelected(i);

            }


            // A new collection is handed to the map, built from the current filter list. Each
            // update replaces the map's object or repository filter with the full current list.
            var filtered = new GenericObjectsCollection();

            if (gridView.Name == m_gridVObjectsName)
            {
                foreach (var item in m_filteredByObjects)
                {
                    filtered.Add(item);
                }
                m_map.FilteredObjects(filtered);
            }
            else
            {
                foreach (var item in m_filteredByScObjects)
                {
                    filtered.Add(item);
                }
                m_map.FilteredSCObjects(filtered);
            }

            Modified = true;
        }

        /// <summary>
        /// Colors and parsees db object names and types
        /// </summary>
        private void GridVObjectsFormattingRow(object sender, RowCellCustomDrawEventArgs row)
        {
            var gridView = sender as GridView;
            if (gridView == null) return;

            if (row == null) return;

            if (row.RowHandle < 0) return;

            if (!row.Column.Caption.Equals("Type")) return;

            var objectItem = gridView.GetRow(row.RowHandle) as ObjectItem<GenericClass>;

            // Splits camel case and lowercases it, e.g. "StoredProcedure" becomes "stored
            // procedure", which the default case shows as "Stored procedure". The named cases
            // cover texts where that rule gives the wrong form.
            string tempObject = Regex.Replace(row.DisplayText, "([a-z])([A-Z])", "$1 $2").ToLower();
            string rowText;
            switch (tempObject)
            {
                case "ddltrigger":
                    {
                        rowText = "DDL trigger";
                        break;
                    }
                case "xml schema collection":
                    {
                        rowText = "XML schema collection";
                        break;
                    }
                case "fulltext catalog":
                    {
                        rowText = "Fulltext catalog";
                        break;
                    }
                case "fulltext stop list":
                    {
                        rowText = "Fulltext stoplist";
                        break;
                    }
                case "all":
                    {
                        rowText = "Custom script";
                        break;
                    }
                default:
                    rowText = Regex.Replace(tempObject, @"^[a-z]", m => m.Value.ToUpper());
                    break;
            }

            // Compared against the literal view name, not m_gridVObjectsName.
            if (gridView.Name == "gridVObjects")
            {
                row.DisplayText = rowText;
                SeTypeImage(row, objectItem, gridVObjects);
            }

            else
            {
                // Repository items of the migration-script type whose name was found under
                // MigrationScripts are labelled as migration scripts instead of by type.
                if (objectItem != null && (objectItem.Type == SqlObjClass.Unknown &&
                             m_migrationScriptsOnSc.Contains(objectItem.Name)))
                {
                    row.DisplayText = "Migration script";
                }
                else
                {
                    row.DisplayText = rowText;
                }

                SeTypeImage(row, objectItem, gridVSCObjects);
            }
        }

        /// <summary>
        /// Sets the image to an object depending on the object type.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="objectItem">The object item.</param>
        /// <param name="grid">The grid.</param>
        private void SeTypeImage(RowCellCustomDrawEventArgs row, ObjectItem<GenericClass> objectItem, GridView grid)
        {
            int imageIndex;
            // If the type has no image, TryGetValue leaves imageIndex at 0, so the first image is
            // used.
            ObjectFilteringHelper.Instance.ImageCollectionIndexer.TryGetValue(objectItem.Type, out imageIndex);

            // An image item keyed by object name is added once per name, so the Object
            // column's editor can show the type image next to the name.
            if (repoImagedComboBox.Items.GetItem(objectItem.Name) == null)
            {
                repoImagedComboBox.Items.Add(new ImageComboBoxItem(objectItem.Name, imageIndex));
                grid.RefreshRowCell(row.RowHandle, grid.Columns[OBJECT]);
            }
        }

        #region Custom events

        /// <summary>
        /// Called when objects are loaded
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">ItemEventArgs</param>
        public void OnObjectsLoaded(object sender, ItemEventArgs e)
        {
            // A null sender means the event carries schemas. Any other sender means it carries
            // objects. Both are loaded in wizard mode.
            if (sender == null)
                SetSchemaSource(e.Objects, true);
            else
                SetObjectsSource(e.Objects, true);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets the objects source.
        /// </summary>
        /// <param name="schemas">The source.</param>
        /// <param name="isWizard">if set to <c>true</c> [is wizard].</param>
        public void SetSchemaSource(GenericObjectsCollection schemas, bool isWizard = false)
        {
            m_schemaList = schemas;
            // Resetting to null first makes the combo rebind even when the same collection is
            // passed again.
            cbSchemas.Properties.DataSource = null;
            cbSchemas.Properties.DataSource = m_schemaList;
            cbSchemas.Enabled = true;

            // The old collection is cleared before being replaced, unless the map shares that
            // instance, so the map's saved schema filter can still be read below.
            if (!ReferenceEquals(m_filterBySchema, m_map.FilteredSchemaCollection))
                m_filterBySchema.Clear();

            if (isWizard)
            {
                // In wizard mode every schema is taken and checked, and the map's schema filter is
                // overwritten.
                m_filterBySchema = new GenericObjectsCollection();
                foreach (var s in schemas)
                {
                    m_filterBySchema.Add(s);
                }
                cbSchemas.CheckAll();

                m_map.FilteredSchemas(m_filterBySchema);
            }
            else
            {
                m_filterBySchema = new GenericObjectsCollection();
                // Outside the wizard the saved schema filter is the base. Schemas in the source
                // but not in the saved filter are appended with their own IsChecked state.
                foreach (var value in m_map.FilteredSchemaCollection)
                {
                    m_filterBySchema.Add(value);
                }

                // Add schemas
                var oldSchema = (from item in m_filterBySchema select item.Owner).ToList();
                foreach (var item in m_schemaList)
                {
                    if (!oldSchema.Contains(item.Owner))
                        m_filterBySchema.Add(item);
                }
                var cbSchema = from item in m_filterBySchema where item.IsChecked select item;
                foreach (var schema in cbSchema)
                {
                    var schemaItem = cbSchemas.Properties.GetItems().Where(i => i.Description == schema.Owner).FirstOrDefault();

                    if (schemaItem != null)
                        schemaItem.CheckState = CheckState.Checked;
                }
            }
            
            // If existing selection is 25 schemas and more, then show 25 per dropdown page.
            if (m_schemaList.Count > 25)
                cbSchemas.Properties.DropDownRows = 25;
            else
                cbSchemas.Properties.DropDownRows = m_schemaList.Count + 1;
        }

        /// <summary>
        /// Sets the quick filtering source.
        /// </summary>
        /// <param name="objectsList">The source.</param>
        /// <param name="isWizard">if set to <c>true</c> [is wizard].</param>
        public void SetObjectsSource(GenericObjectsCollection objectsList, bool isWizard = false)
        {

            // Remembered for BtnObjectsClick, which selects every row in wizard mode.
            m_checkAllObjects = isWizard;//check objects inside control
            // Hides and empties both grids first, so stale rows do not survive a new object
            // source.
            ManageObjectControls();
            m_objectsList = objectsList;
            if (!ReferenceEquals(m_filteredByObjects, m_map.FilteredObjectsCollection))
                m_filteredByObjects.Clear();

            if (isWizard)
            {
                // The repository-only tab is dropped in wizard mode. SetScObjectsSource adds it
                // back.
                if (tabObjects.TabPages.Contains(tabSCObjects))
                {
                    tabObjects.TabPages.Remove(tabSCObjects);
                }

                //convert to filtered object collection from the generic objects
                m_filteredByObjects = new GenericObjectsCollection();
                foreach (var o in objectsList)
                {
                    m_filteredByObjects.Add(o);
                }
                // Wizard mode includes every object and marks the control modified.
                m_map.FilteredObjects(m_filteredByObjects);
                Modified = true;
            }
            else
            {
                m_filteredByObjects = new GenericObjectsCollection();
                foreach (var value in m_map.FilteredObjectsCollection)
                {
                    m_filteredByObjects.Add(value);
                }
            }
        }
        /// <summary>
        /// Raises the cell changed event.
        /// </summary>
        public void RaiseCellChangedEvent(GridCell cell)
        {
            // The cell is not used; the database grid's selection is re-read as a whole.
            GridVObjectsSelectionChanged(gridVObjects, null);
        }

        /// <summary>
        /// Import and export are refused outside the wizard while this is false.
        /// </summary>
        protected bool ImportExportEnabled;

        public void SetImportExportButtonEnabledState(bool enabled)
        {
            ImportExportEnabled = enabled;
        }

        /// <summary>
        /// Sets the quick filtering source.
        /// </summary>
        /// <param name="scObjectsList">The source.</param>
        public void SetScObjectsSource(List<string> scObjectsList)
        {
            m_migrationScriptsOnSc.Clear();
            if (!tabObjects.Controls.Contains(tabSCObjects))
            {
                tabObjects.Controls.Add(tabSCObjects);
            }

            m_scObjectsList = new GenericObjectsCollection();

            foreach (string path in scObjectsList)
            {

                string typeFolderName, schemaName, name;
                GuiHelper.ReturnSchemaTypeAndNameFromPath(path, out typeFolderName, out schemaName, out name);
                // Names of files under MigrationScripts are recorded so the repository grid can
                // label them as migration scripts.
                if (path.StartsWith("MigrationScripts"))
                {
                    m_migrationScriptsOnSc.Add(name);
                }

                // Files named UpgradeTemplate are never listed as repository objects.
                if (name == "UpgradeTemplate")
                {
                    continue;
                }
                var dType = GuiHelper.GetSqlObjType(typeFolderName);
                var objectItem = new ObjectItem<GenericClass>(name, dType, schemaName, path, true, false);
                m_scObjectsList.Add(objectItem);
            }

            if (!ReferenceEquals(m_filteredByScObjects, m_map.FilteredSCObjectsCollection))
                m_filteredByScObjects.Clear();

            m_filteredByScObjects = new GenericObjectsCollection();
            foreach (var value in m_map.FilteredSCObjectsCollection)
            {

                // Saved repository filter entries are kept only if the object is still in the
                // repository, matched by Name and Owner.
                if (m_scObjectsList.Where(objectItem1 => objectItem1.Name == value.Name && objectItem1.Owner == value.Owner).FirstOrDefault() != null)
                {
                    m_filteredByScObjects.Add(value);
                }
            }
        }

        /// <summary>
        /// Manage the visual appearance of the object controls
        /// </summary>
        public void ManageObjectControls()
        {
            tabObjects.Visible = false;
            cbTypes.Enabled = true;
            gridCObjects.DataSource = null;
            m_currentObjectsList.Clear();
            btnObjects.Text = GuiStrings.SHOW_OBJECTS;
            gridCSCObjects.DataSource = null;
            m_scCurrentObjectsList.Clear();
        }

        /// <summary>
        /// Clear schemas and types.
        /// </summary>
        public void ClearSchemasAndTypes()
        {
            cbTypes.Properties.DataSource = null;
            cbSchemas.Properties.DataSource = null;
            cbTypes.Properties.Items.Clear();
            cbSchemas.Properties.Items.Clear();
        }

        public void UpdateSchemasControl()
        {
            ReloadSchemas();
        }

        internal void ResetModifiedInternal()
        {
            // Clears the flag without raising ModifiedChanged, unlike the Modified setter.
            m_modified = false;
        }
        #endregion
        #endregion
        /// <summary>
        /// Sets the schema exclusion enabled state.
        /// </summary>
        /// <param name="enabled">The state - true/false.</param>
        public void SetSchemaExclusionState(bool enabled)
        {
            cbSchemas.Enabled = enabled;
        }

        /// <summary>
        /// Sets the type exclusion enabled state.
        /// </summary>
        /// <param name="enabled">The state - true/false.</param>
        public void SetTypeExclusionState(bool enabled)
        {
            cbTypes.Enabled = enabled;
        }

        #region Popup Events

        /// <summary>
        /// Raises when the pop-up control is in use (for checking the selected items in "checked schemas" list
        /// </summary>
        private void CbTypesPopup(object sender, EventArgs e)
        {
            m_typesValidated = false;

            // Attach the events
            cbTypes.Properties.CloseUp += CbTypesPropertiesCloseUp;
            // Handlers are attached on each popup and detached on close-up, so they do not pile up
            // across openings.
            cbTypes.InternalListBox.Validated += CbTypesInternalListBoxValidated;
        }

        private void CbTypesPropertiesCloseUp(object sender, CloseUpEventArgs e)
        {
            // Remove the attached events
            cbTypes.Properties.CloseUp -= CbTypesPropertiesCloseUp;
            cbTypes.InternalListBox.Validated -= CbTypesInternalListBoxValidated;
        }

        private void CbTypesInternalListBoxValidated(object sender, EventArgs e)
        {
            ValidatingTypes();
        }

        private void ValidatingTypes()
        {
            // Check if selected types event should be fired
            if (cbTypes.InternalListBox.CheckedItemsCount > 0)
            {
                // Each checked type is offered to CbTypeClick. A true result vetoes it, and it
                // stays unchecked after the recheck below.
                CheckedListBoxItemCollection checkedTypes = new CheckedListBoxItemCollection(),
                    uncheckedTypes = new CheckedListBoxItemCollection();
                bool invokeSelectedTypesEvent = false;

                // Determine which types are checked
                foreach (CheckedListBoxItem item in cbTypes.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;

                    var type = (cbTypes.Properties.DataSource as List<DbObjectToFileMapEx>).Where(o => o.Type == item.Description).FirstOrDefault();

                    if (type == null)
                        continue;

                    if (CbTypeClick != null && CbTypeClick(type))
                    {
                        invokeSelectedTypesEvent = true;
                        uncheckedTypes.Add(item);
                    }
                    else
                    {
                        checkedTypes.Add(item);
                    }
                }
                // Everything is unchecked, then only non-vetoed types are rechecked. Vetoed types
                // end up unchecked.
                cbTypes.InternalListBox.UnCheckAll();

                // Recheck only checked types (this removes events from the unchecked types)
                foreach (CheckedListBoxItem item in checkedTypes)
                {
                    item.CheckState = CheckState.Checked;
                }


                // The plural wording is used if more than one type was vetoed, or if one was
                // vetoed while others stayed checked. One veto alone gives "This", "type", "is".
                if (invokeSelectedTypesEvent)
                    MetroMessageSC.Info(this,
                        String.Format(Properties.Resources.EXCLUDED_MESSAGE,
                            uncheckedTypes.Count > 1 || uncheckedTypes.Count > 0 && checkedTypes.Count > 0 ? "Some" : "This",
                            uncheckedTypes.Count > 1 || uncheckedTypes.Count > 0 && checkedTypes.Count > 0 ? "types" : "type",
                            uncheckedTypes.Count > 1 || uncheckedTypes.Count > 0 && checkedTypes.Count > 0 ? "are" : "is"));
            }

            // Determine if previously checked types are unchecked.
            if (m_bindingSource == null) return;

            // Every type is reset to excluded and then re-included from the checked items. With
            // nothing checked, all types become excluded.
            foreach (DbObjectToFileMapEx type in m_bindingSource)
            {
                type.IsIncluded = false;
            }

            // Precess selected types
            if (cbTypes.InternalListBox.CheckedItemsCount > 0)
            {
                foreach (CheckedListBoxItem item in cbTypes.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;

                    var type = (cbTypes.Properties.DataSource as List<DbObjectToFileMapEx>).Where(o => o.Type == item.Description).FirstOrDefault();

                    if (type != null)
                        type.IsIncluded = true;
                }
            }

            Modified = true;

            // Fill grid data with filtered items
            if (tabObjects != null && tabObjects.Visible)
            {
                RefillObjectsGrid();
                return;
            }
            if (gridVObjects != null && gridVObjects.IsVisible)
            {
                RefillObjectsGrid();
                return;
            }
        }

        private void CbSchemaPopup(object sender, EventArgs e)
        {
            m_schemasValidated = false;

            // Attach the event
            cbSchemas.Properties.CloseUp += CbSchemasPropertiesCloseUp;
            cbSchemas.InternalListBox.Validated += CbSchemasInternalListBoxValidated;
        }

        private void CbSchemasPropertiesCloseUp(object sender, CloseUpEventArgs e)
        {
            // Remove the attached event
            cbSchemas.Properties.CloseUp -= CbSchemasPropertiesCloseUp;
            cbSchemas.InternalListBox.Validated -= CbSchemasInternalListBoxValidated;
        }

        private void CbSchemasInternalListBoxValidated(object sender, EventArgs e)
        {
            ValidatingSchemas();

            // Set after validation. CbSchemaPopup resets it on each opening.
            m_schemasValidated = true;
        }

        private void ValidatingSchemas()
        {
            // Check if selected schemas event should be fired
            if (cbSchemas.InternalListBox.CheckedItemsCount > 0)
            {
                CheckedListBoxItemCollection checkedSchemas = new CheckedListBoxItemCollection(),
                    uncheckedSchemas = new CheckedListBoxItemCollection();
                bool invokeSelectedSchemasEvent = false;

                // Determine which schemas are checked
                foreach (CheckedListBoxItem item in cbSchemas.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;

                    // Only schemas in the current data source can be matched. The source is
                    // m_schemaList, or the checked subset after ReloadSchemas.
                    var schema = (cbSchemas.Properties.DataSource as IEnumerable<ObjectItem<GenericClass>>).Where(o => o.Owner == item.Description).FirstOrDefault();

                    if (schema == null)
                        continue;

                    if (CbSchemaClick != null && CbSchemaClick(schema))
                    {
                        invokeSelectedSchemasEvent = true;
                        uncheckedSchemas.Add(item);
                    }
                    else
                    {
                        checkedSchemas.Add(item);
                    }
                }
                // As with types, vetoed schemas are left unchecked after this uncheck-and-recheck.
                cbSchemas.InternalListBox.UnCheckAll();

                // Recheck only checked schemas (this removes events from the unchecked schemas)
                foreach (CheckedListBoxItem item in checkedSchemas)
                {
                    item.CheckState = CheckState.Checked;
                }


                if (invokeSelectedSchemasEvent)
                    MetroMessageSC.Info(this,
                        String.Format(Properties.Resources.EXCLUDED_MESSAGE,
                            uncheckedSchemas.Count > 1 || uncheckedSchemas.Count > 0 && checkedSchemas.Count > 0 ? "Some" : "This",
                            uncheckedSchemas.Count > 1 || uncheckedSchemas.Count > 0 && checkedSchemas.Count > 0 ? "schemas" : "schema",
                            uncheckedSchemas.Count > 1 || uncheckedSchemas.Count > 0 && checkedSchemas.Count > 0 ? "are" : "is"));
            }

            if (m_schemaList == null) return;

            // Determine if previously checked schemas are unchecked
            foreach (var schema in m_schemaList)
            {
                // All schemas are reset to unchecked, then only those still checked in the list
                // are set again.
                schema.IsChecked = false;
            }

            // Precess selected schemas
            if (cbSchemas.InternalListBox.CheckedItemsCount > 0)
            {
                List<string> checkedSchemas = new List<string>();

                foreach (CheckedListBoxItem item in cbSchemas.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;

                    var schema = (cbSchemas.Properties.DataSource as IEnumerable<ObjectItem<GenericClass>>).Where(o => o.Owner == item.Description).FirstOrDefault();

                    if (schema != null)
                    {
                        checkedSchemas.Add(schema.Owner);
                        schema.IsChecked = true;
                    }
                        
                }

                // Mark types per schema as selected
                foreach (var item in m_filterBySchema)
                {
                    // The saved filter follows the combo by owner name. Entries whose schema is
                    // not in the combo become unchecked.
                    item.IsChecked = checkedSchemas.Contains(item.Owner);
                }
            }
            else // no checked schemas
            {
                foreach (var item in m_filterBySchema)
                {
                    item.IsChecked = false;
                }
            }

            var filtered = new GenericObjectsCollection();
            foreach (var item in m_filterBySchema)
            {
                filtered.Add(item);
            }
            // The map receives the full schema filter, checked and unchecked, as a new collection.
            m_map.FilteredSchemas(filtered);

            // Fill grid data with filtered items (shown grid is only one)
            Modified = true;

            if (tabObjects != null && tabObjects.Visible)
            {
                RefillObjectsGrid();
                RefillScObjectsGrid();
                return;
            }
            if (gridVObjects != null && gridVObjects.IsVisible)
            {
                RefillObjectsGrid();
                RefillScObjectsGrid();
                return;
            }
        }
        #endregion

        #region Export/Import methods

        /// <summary>
        /// Exports the selected database schemas.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ExportFile(string fileName)
        {
            // The chosen folder becomes the starting folder for later dialogs, even if the export
            // then fails.
            s_initialDirectory = Path.GetDirectoryName(fileName);

            try
            {
                m_map.ExportToFile(fileName);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                MetroMessageSC.Exception(ex);
            }
        }

        /// <summary>
        /// Loads the selected database schemas from XML file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public void ImportFile(string fileName)
        {
            s_initialDirectory = Path.GetDirectoryName(fileName);

            try
            {
                // If import fails, the user is told and the control's lists are left as they were.
                m_map.ImportFromFile(fileName);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                fileName = Path.GetFileName(fileName);
                MetroMessageSC.Info(this, String.Format(GuiStrings.PROBLEM_IMPORTING_XML, fileName));
                return;
            }

            // The control adopts the map's collections directly, so later edits here change the
            // map's lists too.
            m_filterBySchema = m_map.FilteredSchemaCollection;
            m_filteredByObjects = m_map.FilteredObjectsCollection;
            m_filteredByScObjects = m_map.FilteredSCObjectsCollection;

            ReloadSchemas();
            // Types are reloaded after schemas. Both grids are refilled from the imported filters,
            // so the selection matches the file.
            ReloadObjectTypes();
            RefillObjectsGrid();
            RefillScObjectsGrid();

            Modified = true;
        }
        #endregion

        public void ShowObjects()
        {
            if (!tabObjects.Visible)
            {
                BtnObjectsClick(null, EventArgs.Empty);
            }
            // Uses the page's TabIndex as the page index, so this relies on the two values
            // matching.
            tabObjects.SelectedTabPageIndex = tabDBObjects.TabIndex;
        }

        public void ShowRepoObjects()
        {
            if (!tabObjects.Visible)
            {
                BtnObjectsClick(null, EventArgs.Empty);
            }
            tabObjects.SelectedTabPageIndex = tabSCObjects.TabIndex;
        }

        /// <summary>
        /// Sets the icons.
        /// </summary>
        private void SetIcons()
        {
            btnExport.Image = Icons.Export.Small();
            btnImport.Image = Icons.Import.Small();
            btnObjects.Image = Icons.AddObjectFilter.Small();
        }
    }
}
