/*
 * Lets a user choose which database schemas, object types and single objects are included, and
 * writes those choices into a DbTypeToFileNameMap held in m_map. Setting Map fills the type combo
 * from the map's supported types, SetSchemaSource fills the schema combo and m_filterBySchema, and
 * SetObjectsSource stores the full object list and seeds the per-object filter entries from the
 * map. The show-objects button fills the grid with objects that pass the type and schema filters,
 * and each selection change in the grid updates the entries' IsChecked and pushes them back into
 * the map. Combo changes are validated only through handlers attached when a drop-down opens;
 * validation recomputes the included state, raises ModifiedChanged and refills the grid if it is
 * visible. SetDatabaseName must be given a non-empty name before objects can be shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SC;
using SelsaRen.Common.SC.Properties;
using SelsaRen.Common.SourceControl.UI.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Model = SelsaRen.Common.SourceControl.UI.Forms.Model;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    public class GlobalObjectFilter: XtraUserControl
    {
        #region Constants

        /// <summary>
        /// Grid field names passed to GetRowCellValue and GetCellText; they match the FieldName of
        /// gcolSchema ("Owner") and gcolName ("Name") set in InitializeComponent.
        /// </summary>
        private const string OWNER = "Owner";
        private const string NAME = "Name";

        #endregion

        #region Members

        /// <summary>
        /// Set true by type and schema validation, by grid selection changes and by the
        /// show-objects button when it adds entries; set false by the Map setter and by
        /// ResetModifiedInternal.
        /// </summary>
        private bool m_modified; //indicate whether any of included/excluded objects were changed in UI
        /// <summary>
        /// Taken from the isWizard argument of SetObjectsSource; when true, showing objects selects
        /// every row and gives each row without a filter entry a checked one.
        /// </summary>
        private bool m_checkAllObjects;
        private bool m_schemasValidated;
        private bool m_typesValidated;
        private string m_database = string.Empty;
        /// <summary>
        /// Working map that this control edits: schema and object filters are pushed into it, and
        /// the Map getter hands out a new map built from it rather than this instance.
        /// </summary>
        private DbTypeToFileNameMap m_map = new DbTypeToFileNameMap();
        private DbTypeToFileNameMap m_originalMap;
        /// <summary>
        /// Rebuilt by ReloadObjectTypes with one entry per supported type of m_map.
        /// </summary>
        private List<DbObjectToFileMapEx> m_objectTypes = new List<DbObjectToFileMapEx>();
        /// <summary>
        /// Holds the sorted type list; each item's IsIncluded is the type filter that
        /// FillCurrentObjectsList reads and ValidatingTypes rewrites.
        /// </summary>
        private readonly BindingSource m_bindingSource = new BindingSource();
        /// <summary>
        /// Per-object filter entries matched by Owner and Name, where IsChecked means included;
        /// seeded from the map in SetObjectsSource and extended when objects are shown.
        /// </summary>
        private GenericObjectsCollection m_filteredByObjects = new GenericObjectsCollection();
        /// <summary>
        /// Full object list given to SetObjectsSource; while it is null the grid is filled with
        /// nothing.
        /// </summary>
        private GenericObjectsCollection m_objectsList;
        /// <summary>
        /// Rows currently bound to the grid; replaced with a new collection on each fill.
        /// </summary>
        private GenericObjectsCollection m_currentObjectsList = new GenericObjectsCollection();
        /// <summary>
        /// Per-schema filter entries whose Owner holds the schema name and whose IsChecked means
        /// included; GetSchemas returns this instance.
        /// </summary>
        private GenericObjectsCollection m_filterBySchema = new GenericObjectsCollection();
        /// <summary>
        /// Schema list bound to cbSchemas by SetSchemaSource.
        /// </summary>
        private GenericObjectsCollection m_schemaList;
        /// <summary>
        /// Filter entries whose included state flipped in the latest selection change; cleared at
        /// the start of each one.
        /// </summary>
        private readonly GenericObjectsCollection m_changedGlobalObjects = new GenericObjectsCollection();

        /// <summary>
        /// Schemas checked in the latest schema validation that were unchecked before it.
        /// </summary>
        private readonly GenericObjectsCollection m_includedGlobalSchemas =
            new GenericObjectsCollection();

        /// <summary>
        /// Types checked in the latest type validation that were not included before it.
        /// </summary>
        private readonly List<DbObjectToFileMapEx> m_includedGlobalTypes =
            new List<DbObjectToFileMapEx>();

        /// <summary>
        /// Name and Owner of the focused row, recorded when that row is selected.
        /// </summary>
        private KeyValuePair<string, string> m_lastIncludedObject;

        private IContainer components;
        private SimpleButton btnObjects;
        private PanelControl pnlMain;
        private LabelControl lblTypes;
        private LabelControl lblSchemas;
        private DevExpress.XtraGrid.GridControl gridCObjects;
        private GridView gridVObjects;
        private CheckedImageComboBoxEdit cbTypes;
        private CheckedImageComboBoxEdit cbSchemas;
        private GridColumn gcolName;
        private GridColumn gcolSchema;
        private GridColumn gcolType;
        private RepositoryItemImagedComboBoxEdit repoImagedComboBox;
        private DevExpress.XtraLayout.LayoutControl tlpSchemas;
        private DevExpress.XtraLayout.LayoutControlGroup RootSchema;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemCBSchemas;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemLBLSchemas;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemSchema;
        private DevExpress.XtraLayout.LayoutControl tlpTypes;
        private DevExpress.XtraLayout.LayoutControlGroup RootTypes;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemLBLTypes;
        private DevExpress.XtraLayout.LayoutControlItem LayoutControlItemCBTypes;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItemTypes;
        #endregion

        #region UI Handling

        /// <summary>
        ///     Get or set reference to Model
        /// </summary>
        internal Model Model { get; set; }

        /// <summary>
        /// Gets or sets the custom script files.
        /// </summary>
        /// <value>
        /// The custom script files.
        /// </value>
        public List<string> CustomScriptFiles { get; set; }

        /// <summary>
        /// Only stores the value as m_originalMap; it does not touch m_map or the combos.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbTypeToFileNameMap DefaultMap
        {
            set { m_originalMap = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DbTypeToFileNameMap Map
        {
            // A new map is built from m_map on every read, so changing the returned map does not
            // change this control.
            get { return new DbTypeToFileNameMap(m_map); }
            set
            {
                // The first map assigned also becomes m_originalMap when DefaultMap has not been
                // set before.
                if (m_originalMap == null)
                    m_originalMap = value;
                // The values are loaded into the existing m_map instance, so the type combo is
                // rebuilt from them next, and Modified is reset afterwards, which still raises
                // ModifiedChanged.
                m_map.InitFrom(value);
                ReloadObjectTypes();
                Modified = false;
            }
        }

        /// <summary>
        /// Raises the cell changed event.
        /// </summary>
        /// <param name="cell">The cell.</param>
        public void RaiseCellChangedEvent(GridCell cell)
        {
            // Recomputes the object filter from the whole grid by running the selection handler
            // directly, passing null event arguments.
            GridVObjectsSelectionChanged(gridVObjects, null);
        }

        public event EventHandler ModifiedChanged;

        /// <summary>
        /// Returns changed DB schemas
        /// </summary>
        /// <returns>A <see cref="GenericObjectsCollection"/> reference to changed DB schemes</returns>
        public GenericObjectsCollection GetSchemas()
        {
            // Returns the live collection; SetSchemaSource replaces it with a new instance, so a
            // reference taken earlier stops following later schema loads.
            return m_filterBySchema;
        }

        public void DisableTypes()
        {
            cbTypes.Enabled = false;
        }

        public KeyValuePair<string, string> LastIncludedObject
        {
            get { return m_lastIncludedObject; }
            set { m_lastIncludedObject = value; }
        }

        public GenericObjectsCollection ChangedGlobalObjects
        {
            get { return m_changedGlobalObjects; }
        }

        public GenericObjectsCollection IncludedGlobalSchemas
        {
            get { return m_includedGlobalSchemas; }
        }

        public List<DbObjectToFileMapEx> IncludedGlobalTypes
        {
            get { return m_includedGlobalTypes; }
        }

        #endregion

        /// <summary>
        /// A <see cref="GlobalObjectFilter"/>
        /// constructor
        /// </summary>
        public GlobalObjectFilter()
        {
            // InitializeComponent has to run first because SetIcons and Initialize use the
            // controls it creates.
            InitializeComponent(); //windows forms
            SetIcons(); //set icons 
            Initialize(); //initialize
        }

        /// <summary>
        /// Initialize the component
        /// </summary>
        private void Initialize()
        {
            // The name column's imaged combo uses this image collection, so the indexes that
            // SeTypeImage looks up refer to it.
            repoImagedComboBox.SmallImages = ObjectFilteringHelper.Instance.GetImageCollection();
            // The schema combo stays disabled until SetSchemaSource binds a schema list.
            cbSchemas.Enabled = false;
            // The popup handlers attach the validation handlers that turn combo changes into
            // filter updates.
            cbSchemas.Popup += CbSchemaPopup;
            cbTypes.Popup += CbTypesPopup;
        }

        /// <summary>
        /// Fill current objects
        /// </summary>
        private void FillCurrentObjectsList()
        {
            // Types whose IsIncluded is false are collected by SqlType so objects of those types
            // can be left out of the grid.
            var notIncludedTypes =
                m_bindingSource.Cast<DbObjectToFileMapEx>()
                    .Where(item => !item.IsIncluded)
                    .Select(item => item.SqlType)
                    .ToList();
            // Included schemas are taken by name from the checked entries of m_filterBySchema.
            var includedSchemas = m_filterBySchema.Where(item => item.IsChecked).Select(item => item.Owner).ToList();
            // With no object list the current list stays as it is, so a cleared grid is bound
            // empty.
            if (m_objectsList == null)
                return;
            List<ObjectItem<GenericClass>> filteredObjects = m_objectsList.ToList();
            // A row is added only if it is not already listed, is not one of the internal objects
            // named in Resource, is not a schema named dbo or guest, has an included type, and has
            // an empty Owner or an included schema; an object owned by "sales" is dropped once the
            // "sales" schema is unchecked, while an object with no Owner passes whatever schemas
            // are checked.
            foreach (
                var objectItem in
                    filteredObjects.Where(
                        objectItem => !m_currentObjectsList.Contains(objectItem) && // Item
                       
                            !objectItem.Name.Equals(Resource.DB_MONITOR_TRIGGER) &&
                            !objectItem.Name.Equals(Resource.DEDICATED_MONITOR_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_LOG_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_SCHEMA_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_OBJECTS_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_POLICIES_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_USERS_MAPPINGS_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_EXCLUDED_OBJECTS_TABLE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_UPDATE_OBJECTS_PROCEDURE_NAME) &&
                            !objectItem.Name.Equals(Resource.SHARED_UPDATE_EXCLUDED_OBJECTS_PROCEDURE_NAME)
                            && // Schema
                            (objectItem.Type != SqlObjClass.Schema ||
                             (objectItem.Name.Equals("dbo") == false && objectItem.Name.Equals("guest") == false)) &&
                            !notIncludedTypes.Contains(objectItem.Type) && // Type
                            (string.IsNullOrEmpty(objectItem.Owner) || includedSchemas.Contains(objectItem.Owner))))
                    m_currentObjectsList.Add(objectItem);
        }

        /// <summary>
        /// Refill current objects
        /// </summary>
        private void RefillObjectsGrid()
        {
            // The data source is cleared before a new collection is bound so the grid lets go of
            // the old rows.
            gridCObjects.DataSource = null; //clear grid
            m_currentObjectsList = new GenericObjectsCollection();
            FillCurrentObjectsList();
            gridCObjects.DataSource = m_currentObjectsList; //refill
            //Get list of filtered objects
            List<string> filteredList = m_filteredByObjects.Where(obj => obj.IsChecked).Select(
                obj => obj.Owner + "." + obj.Name).ToList();
            //Select from the filtered list
            if (gridVObjects.DataRowCount <= 0) 
                return;
            // Detached so that each SelectRow call below does not rerun the selection handler and
            // mark the control modified; it is attached again after the loop.
            gridVObjects.SelectionChanged -= GridVObjectsSelectionChanged;
            for (var i = 0; i < gridVObjects.DataRowCount; i++)
            {
                var o = gridVObjects.GetRowCellValue(i, OWNER);
                var n = gridVObjects.GetRowCellValue(i, NAME);
                // Rows are matched on an "Owner.Name" key, for example "sales.Orders", so an
                // object with the same name in another schema is not reselected.
                if (filteredList.Contains(o + "." + n))
                    gridVObjects.SelectRow(i);
            }
            gridVObjects.SelectionChanged += GridVObjectsSelectionChanged;
        }

        /// <summary>
        /// Modified
        /// </summary>
        public bool Modified
        {
            get { return m_modified; }
            set
            {
                // Every assignment raises ModifiedChanged, even when the value is unchanged.
                m_modified = value;
                OnModifiedChanged();
            }
        }

        /// <summary>
        /// On modified changed
        /// </summary>
        private void OnModifiedChanged()
        {
            ModifiedChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Re-load object types
        /// </summary>
        private void ReloadObjectTypes()
        {
            // The data source is cleared before the type list is rebuilt so the combo does not
            // show stale items.
            cbTypes.Properties.DataSource = null; //clear grid
            //Load object types
            m_objectTypes = new List<DbObjectToFileMapEx>();
            // Each supported type is paired with its map entry and the server value the helper
            // gives for that type.
            foreach (SqlObjClass type in m_map.SupportedTypes)
                m_objectTypes.Add(new DbObjectToFileMapEx(m_map[type], ObjectFilteringHelper.Instance.GetServerFromType(type)));
            // Types are sorted by their Type text, which is also what the combo displays and what
            // check items are matched on.
            List<DbObjectToFileMapEx> sortedTypes = m_objectTypes.OrderBy(o => o.Type).ToList();
            m_bindingSource.DataSource = sortedTypes; //refill
            cbTypes.Properties.DataSource = m_bindingSource.DataSource;
            // Everything is checked first, then the loop below unchecks each type the map marks as
            // not included, so the combo shows the map's state; no validation runs because its
            // handlers are attached only while a drop-down is open.
            cbTypes.CheckAll();

            if (!(cbTypes.Properties.DataSource is List<DbObjectToFileMapEx>))
                return;
            foreach (DbObjectToFileMapEx type in (List<DbObjectToFileMapEx>) cbTypes.Properties.DataSource)
            {
                if (type.IsIncluded)
                    continue;
                CheckedListBoxItem item =
                    cbTypes.Properties.GetItems().Where(o => o.Description == type.Type).FirstOrDefault();
                if (item != null)
                    item.CheckState = CheckState.Unchecked;
            }

        }

        /// <summary>
        /// Set objects source
        /// </summary>
        public void SetObjectsSource(GenericObjectsCollection objectsList, bool isWizard = false)
        {
            // The wizard flag is stored before the grid is reset, and it decides how rows are
            // selected when objects are next shown.
            m_checkAllObjects = isWizard;
            // Hides and empties the grid, so the new object list is only shown after the button is
            // pressed again.
            ManageObjectControls();
            m_objectsList = objectsList;
            // The object filter entries are rebuilt from the map's FilteredObjectsCollection for
            // the new object list.
            m_filteredByObjects.Clear();
            m_filteredByObjects = new GenericObjectsCollection();
            foreach (ObjectItem<GenericClass> filterObject in m_map.FilteredObjectsCollection)
                m_filteredByObjects.Add(filterObject);
        }

        public void ManageObjectControls()
        {
            // Resets the grid to hidden and empty and the button to its show text, so the next
            // click loads objects afresh.
            cbTypes.Enabled = true;
            gridCObjects.DataSource = null; //clear grid
            m_currentObjectsList.Clear();
            btnObjects.Text = GuiStrings.SHOW_OBJECTS;
            gridCObjects.Visible = false;
        }

        /// <summary>
        /// Clear schemas andTypes
        /// </summary>
        public void ClearSchemasAndTypes()
        {
            // Both combos are unbound and their item lists emptied; they stay empty until Map or
            // SetSchemaSource fill them again.
            cbTypes.Properties.DataSource = null;
            cbSchemas.Properties.DataSource = null;
            cbTypes.Properties.Items.Clear();
            cbSchemas.Properties.Items.Clear();
        }

        /// <summary>
        /// Set database name
        /// </summary>
        /// <param name="dbName">A <see cref="string"/> argument pointing to database name</param>
        public void SetDatabaseName(string dbName)
        {
            // An empty name makes the show-objects button show a message instead of the grid.
            m_database = dbName;
        }

        internal void ResetModifiedInternal()
        {
            // Clears the flag without raising ModifiedChanged, unlike the Modified setter.
            m_modified = false;
        }

        /// <summary>
        /// Clicks on show database objects button
        /// </summary>
        /// <param name="sender"><see cref="object"/>clicked button</param>
        /// <param name="e"><see cref="EventArgs"/> arguments</param>
        private void BtnObjectsClick(object sender, EventArgs e)
        {
            // Without a database name only an info message is shown, and the grid is not touched.
            if (m_database == "")
            {
                MetroMessageSC.Info(this, GuiStrings.SELECT_DATABASE_TO_SEE_OBJECTS);
                return;
            }
            // Detached before either branch; the hide branch leaves it detached while the grid is
            // hidden, and the show path attaches it again once its own selections are done.
            gridVObjects.SelectionChanged -= GridVObjectsSelectionChanged;
            // The button toggles: a visible grid is hidden and the button goes back to its show
            // text.
            if (gridCObjects.Visible)
            {
                gridCObjects.Visible = false;
                btnObjects.Text = GuiStrings.SHOW_OBJECTS;
                return;
            }
            // The reload and grid fill run inside a WaitingOperation scope that ends when the
            // block exits.
            using (new WaitingOperation(this))
            {
                // With a Model set, its scripter is reloaded and its object list rebuilt from the
                // scripter's objects before the grid is filled.
                if (Model != null)
                {
                    Model.Scripter.Reload();
                    Model.GetListOfObjects(Model.Scripter.Objects);
                }
                gridCObjects.DataSource = null; //clear grid
                m_currentObjectsList = new GenericObjectsCollection();
                FillCurrentObjectsList();
                gridCObjects.DataSource = m_currentObjectsList; //refill
                // Sets the first visible column of the grid to a width of 40.
                gridVObjects.VisibleColumns[0].Width = 40;
                //Get list of included objects
                List<string> filteredList =
                    m_filteredByObjects.Select(item => item.Owner + "." + item.Name).ToList();
                // In wizard mode every row is selected, and rows without a filter entry get one
                // as checked.
                if (m_checkAllObjects)
                {
                    //check all objects on multiple objects select
                    foreach (ObjectItem<GenericClass> row in m_currentObjectsList)
                        if (!filteredList.Contains(row.Owner + "." + row.Name))
                            m_filteredByObjects.Add(
                                new ObjectItem<GenericClass>(row.Name, row.Type, row.Owner, true, false));
                    gridVObjects.SelectAll();
                }
                else
                {
                    //Select from the included list
                    for(var i = 0; i < gridVObjects.RowCount; i++)
                    {
                        // Rows that are not ObjectItem instances are skipped.
                        ObjectItem<GenericClass> fileRow = gridVObjects.GetRow(i) as ObjectItem<GenericClass>;
                        if (fileRow == null) 
                            continue;

                        // In non-wizard mode a row with no entry gets a checked one and marks the
                        // control modified, so newly seen objects start as included; with entries
                        // "dbo.A" unchecked and none for "dbo.B", "dbo.B" gets a checked entry and
                        // only its row is selected.
                        if (!filteredList.Contains(fileRow.Owner + "." + fileRow.Name))
                        {
                            m_filteredByObjects.Add(
                                new ObjectItem<GenericClass>(fileRow.Name, fileRow.Type, fileRow.Owner, true, false));
                            Modified = true;
                        }
                        // A row is selected only if its entry, matched by Name and Owner, is
                        // checked.
                        if (m_filteredByObjects.Where(o => o.Name == fileRow.Name && o.Owner == fileRow.Owner && o.IsChecked)
                            .FirstOrDefault() != null)
                            gridVObjects.SelectRow(i);
                    }

                }
                // Attached again only after the code's own selections, so they are not treated as
                // user changes.
                gridVObjects.SelectionChanged += GridVObjectsSelectionChanged;
                gridCObjects.Visible = true;
                btnObjects.Text = GuiStrings.HIDE_OBJECTS;
                // The button is enabled if it is still disabled.
                if (!btnObjects.Enabled)
                    EnableLoadingObjects();
            }
        }

        /// <summary>
        /// Enables loads objects
        /// </summary>
        public void EnableLoadingObjects()
        {
            btnObjects.Enabled = true;
        }

        /// <summary>
        /// Get grid current row
        /// </summary>
        /// <returns>A <see cref="int"/> argument pointing to row index</returns>
        private int GetGridCurrentRow()
        {
            // The focused row object is mapped back to its row handle by looking up its value in
            // the data controller.
            ObjectItem<GenericClass> item = gridVObjects.GetFocusedRow() as ObjectItem<GenericClass>;
            return gridVObjects.DataController.FindRowByRowValue(item, -1);
        }

        /// <summary>
        /// Get cell text
        /// </summary>
        /// <param name="rowHandle">Row handle</param>
        /// <param name="column">A <see cref="string"/> argument pointing to column name</param>
        /// <returns>A <see cref="string"/> argument pointing to column cell text</returns>
        private string GetCellText(int rowHandle, string column)
        {
            // Returns the cell text as the grid displays it, which is what the Name and Owner
            // comparisons in the selection handler use.
            return gridVObjects.GetRowCellDisplayText(rowHandle, column);
        }

        /// <summary>
        /// Change and  include excluded objects when grid selection is changed
        /// </summary>
        /// <param name="sender"><see cref="object"/>filter object</param>
        /// <param name="selectionChangedEventArgs"><see cref="EventArgs"/> arguments</param>
        private void GridVObjectsSelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs selectionChangedEventArgs)
        {
            // Changed entries are recomputed from scratch on each selection change, so the
            // collection shows only the latest change.
            m_changedGlobalObjects.Clear();
            for (var i = 0; i < gridVObjects.RowCount; i++)
            {
                ObjectItem<GenericClass> fileRow = gridVObjects.GetRow(i) as ObjectItem<GenericClass>;
                if (fileRow == null)
                    return;
                // Rows that have no filter entry are skipped and never become part of the map.
                ObjectItem<GenericClass> obj =
                    m_filteredByObjects.Where(o => o.Name == fileRow.Name && o.Owner == fileRow.Owner).FirstOrDefault();
                if (obj == null)
                    continue;
                // An entry whose IsChecked differs from its row's selection is recorded as changed
                // before IsChecked is updated; a checked entry whose row is now deselected is
                // recorded and then set to false.
                if (gridVObjects.IsRowSelected(i) && !obj.IsChecked || !gridVObjects.IsRowSelected(i) && obj.IsChecked)
                    m_changedGlobalObjects.Add(obj);
                if (!gridVObjects.IsRowSelected(i))
                    obj.IsChecked = false;
                else if (fileRow != null)
                {
                    obj.IsChecked = true;
                    // The last included object is recorded only when this entry matches the Name
                    // and Owner shown in the focused row.
                    if (GetGridCurrentRow() > 0 && obj.Name == GetCellText(GetGridCurrentRow(), NAME) &&
                        obj.Owner == GetCellText(GetGridCurrentRow(), OWNER))
                        m_lastIncludedObject = new KeyValuePair<string, string>(GetCellText(GetGridCurrentRow(), NAME),
                            GetCellText(GetGridCurrentRow(), OWNER));
                }
            }

            // A new collection holding the same entries is passed to the map's FilteredObjects.
            var filteredList = new GenericObjectsCollection();
            foreach (ObjectItem<GenericClass> filterObject in m_filteredByObjects)
                filteredList.Add(filterObject);
            m_map.FilteredObjects(filteredList);
            // Every selection change marks the control modified, even if no entry changed.
            Modified = true;

        }

        private void GridVObjectsFormattingRow(object sender, RowCellCustomDrawEventArgs row)
        {
            if (row == null)
                return;
            // Only cells of the Type column are reformatted, and negative row handles such as the
            // auto-filter row are skipped.
            if (row.Column.Caption != "Type")
                return;
            if (row.RowHandle < 0) return;
            var objectItem = gridVObjects.GetRow(row.RowHandle) as ObjectItem<GenericClass>;
            // Camel-case words are split and lowered, so a display text of "StoredProcedure"
            // becomes "stored procedure" and then, through the default case, "Stored procedure";
            // the cases below give set texts for values this rule would not render well.
            string formattedCaption = Regex.Replace(row.DisplayText, "([a-z])([A-Z])", "$1 $2").ToLower();
            string formattedValue;
            switch (formattedCaption)
            {
                case "ddltrigger":
                    formattedValue = "DDL trigger";
                    break;
                case "xml schema collection":
                    formattedValue = "XML schema collection";
                    break;
                case "fulltext catalog":
                    formattedValue = "Fulltext catalog";
                    break;
                case "fulltext stop list":
                    formattedValue = "Fulltext stoplist";
                    break;
                // The "all" type is shown as "Custom script".
                case "all":
                    formattedValue = "Custom script";
                    break;
                default:
                    formattedValue = Regex.Replace(formattedCaption, "^[a-z]",
                        m => m.Value.ToUpper());
                    break;
            }
            row.DisplayText = formattedValue;
            // After the text is set, the object's name is given an image entry for the name
            // column.
            SeTypeImage(row, objectItem);
        }

        private void SeTypeImage(RowCellCustomDrawEventArgs row, ObjectItem<GenericClass> objectItem)
        {
            int imageIndex;
            // The image index for the object's type is looked up in the helper's indexer.
            ObjectFilteringHelper.Instance.ImageCollectionIndexer.TryGetValue(objectItem.Type, out imageIndex);
            // An item is added once per object name, so the repository item list does not grow
            // with each repaint.
            if (repoImagedComboBox.Items.GetItem(objectItem.Name) == null)
            {
                repoImagedComboBox.Items.Add(new ImageComboBoxItem(objectItem.Name, imageIndex));
                // The name cell is redrawn so the newly added image item is shown at once.
                gridVObjects.RefreshRowCell(row.RowHandle, gridVObjects.Columns[NAME]);
            }
        }

        /// <summary>
        /// Set schema source
        /// </summary>
        /// <param name="schemas">schemas</param>
        public void SetSchemaSource(GenericObjectsCollection schemas, bool isWizard = false)
        {
            // The schema list is bound and the combo enabled before the filter entries are
            // rebuilt.
            m_schemaList = schemas;
            //clear change events for types and schemas
            cbSchemas.Properties.DataSource = null;
            cbSchemas.Properties.DataSource = m_schemaList;
            cbSchemas.Enabled = true;
            m_filterBySchema.Clear();
            // In wizard mode every schema becomes a filter entry, all items are checked and the
            // result is pushed into the map at once.
            if (isWizard)
            {
                m_filterBySchema = new GenericObjectsCollection();
                foreach (ObjectItem<GenericClass> schema in schemas)
                    m_filterBySchema.Add(schema);
                cbSchemas.CheckAll();
                m_map.FilteredSchemas(m_filterBySchema);
            }
            else
            {
                // Otherwise the map's stored schema filters come first, and each listed schema
                // whose name is not among them is appended with its own IsChecked state.
                m_filterBySchema = new GenericObjectsCollection();
                foreach (ObjectItem<GenericClass> filterSchema in m_map.FilteredSchemaCollection)
                    m_filterBySchema.Add(filterSchema);
                var filterList = m_filterBySchema.Select(item => item.Owner).ToList(); //included
                foreach (ObjectItem<GenericClass> item in m_schemaList)
                {
                    if (filterList.Contains(item.Owner))
                        continue;
                    m_filterBySchema.Add(item);
                }
                // Only combo items for checked entries are set to checked here; items are matched
                // to entries by Description equal to Owner.
                foreach (ObjectItem<GenericClass> schema in m_filterBySchema.Where(item => item.IsChecked))
                {
                    CheckedListBoxItem item =
                    cbSchemas.Properties.GetItems().Where(i => i.Description == schema.Owner).FirstOrDefault();
                    if (item != null)
                        item.CheckState = CheckState.Checked;
                }
            }
            //Adjust drop down rows on data source load 
            if (m_schemaList.Count > 25)
                cbSchemas.Properties.DropDownRows = 25;
            else
                cbSchemas.Properties.DropDownRows = m_schemaList.Count + 1;
        }

        /// <summary>
        /// Validating types
        /// </summary>
        private void ValidatingTypes()
        {
            // Runs in two passes: first it notes the types that were excluded and resets every
            // IsIncluded, then it sets IsIncluded from the checked items; with Table excluded and
            // View included, checking Table puts only Table into IncludedGlobalTypes.
            m_includedGlobalTypes.Clear();
            var excludedObjectTypes = new List<string>();
            if (m_bindingSource == null)
                return;
            foreach (DbObjectToFileMapEx item in m_bindingSource)
            {
                if (!item.IsIncluded)
                    excludedObjectTypes.Add(item.Type);
                item.IsIncluded = false;
            }
            // With no checked items every type is left excluded.
            if (cbTypes.InternalListBox.CheckedItemsCount > 0)
            {
                foreach (CheckedListBoxItem item in cbTypes.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;
                    DbObjectToFileMapEx mapItem =
                        (cbTypes.Properties.DataSource as List<DbObjectToFileMapEx>).FirstOrDefault(o => o.Type == item.Description);
                    if (mapItem != null)
                    {
                        if (excludedObjectTypes.Contains(mapItem.Type))
                            m_includedGlobalTypes.Add(mapItem);
                        mapItem.IsIncluded = true;
                    }
                }
            }
            // Modified is set even when the checked types did not change.
            Modified = true;
            // The grid is refilled only while visible; a hidden grid is rebuilt the next time
            // objects are shown.
            if (gridCObjects != null && gridCObjects.Visible)
                RefillObjectsGrid(); //refil grid
        }

        /// <summary>
        /// Validating schemas
        /// </summary>
        private void ValidatingSchemas()
        {
            // Follows the same two passes as ValidatingTypes over m_schemaList, with newly checked
            // schemas collected in m_includedGlobalSchemas.
            m_includedGlobalSchemas.Clear();
            var excludedSchemas = new List<string>();
            if (m_schemaList == null)
                return;
            foreach (ObjectItem<GenericClass> item in m_schemaList)
            {
                if (!item.IsChecked)
                    excludedSchemas.Add(item.Owner);
                item.IsChecked = false;
            }
            if (cbSchemas.InternalListBox.CheckedItemsCount > 0)
            {
                var includedSchemas = new List<string>();
                foreach (CheckedListBoxItem item in cbSchemas.InternalListBox.Items)
                {
                    if (item.CheckState == CheckState.Unchecked)
                        continue;
                    ObjectItem<GenericClass> filterSchema =
                        (cbSchemas.Properties.DataSource as GenericObjectsCollection).FirstOrDefault(
                            o => o.Owner == item.Description);
                    if (filterSchema != null)
                    {
                        if (excludedSchemas.Contains(filterSchema.Owner))
                            m_includedGlobalSchemas.Add(filterSchema);
                        includedSchemas.Add(filterSchema.Owner);
                        filterSchema.IsChecked = true;
                    }
                }
                // m_filterBySchema is updated by schema name, so its entries follow the combo
                // whether or not they are the same objects as those in m_schemaList.
                foreach (ObjectItem<GenericClass> item in m_filterBySchema)
                {
                    item.IsChecked = includedSchemas.Contains(item.Owner);
                }
            }
            else
            {
                // With nothing checked every schema filter entry is excluded, which leaves only
                // objects with no Owner in the grid.
                foreach (ObjectItem<GenericClass> item in m_filterBySchema)
                {
                    item.IsChecked = false;
                }
            }
            var filteredList = new GenericObjectsCollection();
            foreach (var filterObject in m_filterBySchema)
                filteredList.Add(filterObject);
            // The updated schema entries are passed to the map as a new collection holding the
            // same entries.
            m_map.FilteredSchemas(filteredList);
            Modified = true;
            if (gridCObjects != null && gridCObjects.Visible)
                RefillObjectsGrid(); //refill grid
        }

        public void SetSchemaExclusionState(bool enabled)
        {
            cbSchemas.Enabled = enabled;
        }

        public void SetTypeExclusionState(bool enabled)
        {
            cbTypes.Enabled = enabled;
        }

        /// <summary>
        /// Fires on popup
        /// </summary>
        /// <param name="sender"><see cref="object"/>popup object</param>
        /// <param name="e"><see cref="EventArgs"/> arguments</param>
        private void CbTypesPopup(object sender, EventArgs e)
        {
            // The validation and close-up handlers are attached on each popup and detached in
            // CloseUp, so they do not stack up over repeated popups.
            m_typesValidated = false;
            cbTypes.Properties.CloseUp += CbTypesPropertiesCloseUp;
            cbTypes.InternalListBox.Validated += CbTypesInternalListBoxValidated;
        }

        /// <summary>
        /// Properties CloseUp event Handler
        /// </summary>
        /// <param name="sender"><see cref="object"/>popup object</param>
        /// <param name="e"><see cref="CloseUpEventArgs"/> Pop up arguments</param>
        private void CbTypesPropertiesCloseUp(object sender, CloseUpEventArgs e)
        {
            cbTypes.Properties.CloseUp -= CbTypesPropertiesCloseUp;
            cbTypes.InternalListBox.Validated -= CbTypesInternalListBoxValidated;
        }

        /// <summary>
        /// CB Types Internal List Box Validated event
        /// </summary>
        /// <param name="sender"><see cref="object"/>sender object</param>
        /// <param name="e"><see cref="EventArgs"/> arguments</param>
        private void CbTypesInternalListBoxValidated(object sender, EventArgs e)
        {
            // A validated type list box recomputes the type filter.
            ValidatingTypes();
        }

        /// <summary>
        /// CbSchemaPopup event handler
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/> Pop up arguments</param>
        private void CbSchemaPopup(object sender, EventArgs e)
        {
            m_schemasValidated = false;
            cbSchemas.Properties.CloseUp += CbSchemasPropertiesCloseUp;
            cbSchemas.InternalListBox.Validated += CbSchemasInternalListBoxValidated;
        }

        /// <summary>
        /// Properties CloseUp event handler
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e">/<see cref="CloseUpEventArgs"/> Pop up arguments</param>
        private void CbSchemasPropertiesCloseUp(object sender, CloseUpEventArgs e)
        {
            cbSchemas.Properties.CloseUp -= CbSchemasPropertiesCloseUp;
            cbSchemas.InternalListBox.Validated -= CbSchemasInternalListBoxValidated;
        }

        /// <summary>
        /// CbSchemasInternalListBoxValidated eveent handler
        /// </summary>
        /// <param name="sender"><see cref="object"/></param>
        /// <param name="e"><see cref="EventArgs"/> arguments</param>
        private void CbSchemasInternalListBoxValidated(object sender, EventArgs e)
        {
            // A validated schema list box recomputes the schema filter and pushes it into the map.
            ValidatingSchemas();
            m_schemasValidated = true;
        }

        /// <summary>
        /// Set Icons
        /// </summary>
        private void SetIcons()
        {
            // Gives the show-objects button its small exclamation-point icon.
            btnObjects.Image = Icons.ExclamationPoint.Small();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer component container is disposed only on an explicit dispose, before the
            // base class cleans up.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: schema and type combos in their own layout controls, a show-objects
        /// button, and a hidden, read-only grid with Name, Owner and Type columns in
        /// CheckBoxRowSelect mode, so selecting a row is how an object is included; the grid's
        /// CustomDrawCell event is wired to the Type formatting handler and the button's Click to
        /// BtnObjectsClick.
        /// </summary>
        private void InitializeComponent()
        {
            pnlMain = new PanelControl();
            tlpSchemas = new DevExpress.XtraLayout.LayoutControl();
            lblSchemas = new LabelControl();
            cbSchemas = new CheckedImageComboBoxEdit();
            RootSchema = new DevExpress.XtraLayout.LayoutControlGroup();
            LayoutControlItemCBSchemas = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItemLBLSchemas = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemSchema = new DevExpress.XtraLayout.EmptySpaceItem();
            tlpTypes = new DevExpress.XtraLayout.LayoutControl();
            cbTypes = new CheckedImageComboBoxEdit();
            lblTypes = new LabelControl();
            RootTypes = new DevExpress.XtraLayout.LayoutControlGroup();
            LayoutControlItemLBLTypes = new DevExpress.XtraLayout.LayoutControlItem();
            LayoutControlItemCBTypes = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItemTypes = new DevExpress.XtraLayout.EmptySpaceItem();
            gridCObjects = new DevExpress.XtraGrid.GridControl();
            gridVObjects = new GridView();
            gcolName = new GridColumn();
            repoImagedComboBox = new RepositoryItemImagedComboBoxEdit();
            gcolSchema = new GridColumn();
            gcolType = new GridColumn();
            btnObjects = new SimpleButton();
            ((ISupportInitialize)pnlMain).BeginInit();
            pnlMain.SuspendLayout();
            ((ISupportInitialize)tlpSchemas).BeginInit();
            tlpSchemas.SuspendLayout();
            ((ISupportInitialize)cbSchemas.Properties).BeginInit();
            ((ISupportInitialize)RootSchema).BeginInit();
            ((ISupportInitialize)LayoutControlItemCBSchemas).BeginInit();
            ((ISupportInitialize)LayoutControlItemLBLSchemas).BeginInit();
            ((ISupportInitialize)emptySpaceItemSchema).BeginInit();
            ((ISupportInitialize)tlpTypes).BeginInit();
            tlpTypes.SuspendLayout();
            ((ISupportInitialize)cbTypes.Properties).BeginInit();
            ((ISupportInitialize)RootTypes).BeginInit();
            ((ISupportInitialize)LayoutControlItemLBLTypes).BeginInit();
            ((ISupportInitialize)LayoutControlItemCBTypes).BeginInit();
            ((ISupportInitialize)emptySpaceItemTypes).BeginInit();
            ((ISupportInitialize)gridCObjects).BeginInit();
            ((ISupportInitialize)gridVObjects).BeginInit();
            ((ISupportInitialize)repoImagedComboBox).BeginInit();
            SuspendLayout();
            // 
            // pnlMain
            // 
            pnlMain.BorderStyle = BorderStyles.NoBorder;
            pnlMain.Controls.Add(tlpSchemas);
            pnlMain.Controls.Add(tlpTypes);
            pnlMain.Controls.Add(gridCObjects);
            pnlMain.Controls.Add(btnObjects);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Padding = new System.Windows.Forms.Padding(2, 0, 0, 0);
            pnlMain.Size = new Size(742, 484);
            pnlMain.TabIndex = 17;
            // 
            // tlpSchemas
            // 
            tlpSchemas.AllowCustomization = false;
            tlpSchemas.Controls.Add(lblSchemas);
            tlpSchemas.Controls.Add(cbSchemas);
            tlpSchemas.Location = new Point(5, 3);
            tlpSchemas.Name = "tlpSchemas";
            tlpSchemas.Root = RootSchema;
            tlpSchemas.Size = new Size(549, 26);
            tlpSchemas.TabIndex = 26;
            tlpSchemas.Text = "layoutControl1";
            // 
            // lblSchemas
            // 
            lblSchemas.Location = new Point(2, 2);
            lblSchemas.Name = "lblSchemas";
            lblSchemas.Size = new Size(41, 13);
            lblSchemas.StyleController = tlpSchemas;
            lblSchemas.TabIndex = 19;
            lblSchemas.Text = "Schema:";
            // 
            // cbSchemas
            // 
            cbSchemas.Location = new Point(73, 2);
            cbSchemas.Name = "cbSchemas";
            cbSchemas.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)(-1))
            });
            cbSchemas.Properties.DisplayMember = "Owner";
            cbSchemas.Properties.PopupSizeable = false;
            cbSchemas.Size = new Size(474, 20);
            cbSchemas.StyleController = tlpSchemas;
            cbSchemas.TabIndex = 20;
            // 
            // RootSchema
            // 
            RootSchema.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            RootSchema.GroupBordersVisible = false;
            RootSchema.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                LayoutControlItemCBSchemas,
                LayoutControlItemLBLSchemas,
                emptySpaceItemSchema
            });
            RootSchema.Location = new Point(0, 0);
            RootSchema.Name = "RootSchema";
            RootSchema.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            RootSchema.Size = new Size(549, 26);
            RootSchema.TextVisible = false;
            // 
            // LayoutControlItemCBSchemas
            // 
            LayoutControlItemCBSchemas.Control = cbSchemas;
            LayoutControlItemCBSchemas.Location = new Point(71, 0);
            LayoutControlItemCBSchemas.Name = "LayoutControlItemCBSchemas";
            LayoutControlItemCBSchemas.Size = new Size(478, 26);
            LayoutControlItemCBSchemas.TextSize = new Size(0, 0);
            LayoutControlItemCBSchemas.TextVisible = false;
            // 
            // LayoutControlItemLBLSchemas
            // 
            LayoutControlItemLBLSchemas.Control = lblSchemas;
            LayoutControlItemLBLSchemas.Location = new Point(0, 0);
            LayoutControlItemLBLSchemas.Name = "LayoutControlItemLBLSchemas";
            LayoutControlItemLBLSchemas.Size = new Size(45, 26);
            LayoutControlItemLBLSchemas.TextSize = new Size(0, 0);
            LayoutControlItemLBLSchemas.TextVisible = false;
            // 
            // emptySpaceItemSchema
            // 
            emptySpaceItemSchema.AllowHotTrack = false;
            emptySpaceItemSchema.Location = new Point(45, 0);
            emptySpaceItemSchema.MinSize = new Size(1, 24);
            emptySpaceItemSchema.Name = "emptySpaceItemSchema";
            emptySpaceItemSchema.Size = new Size(26, 26);
            emptySpaceItemSchema.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItemSchema.TextSize = new Size(0, 0);
            // 
            // tlpTypes
            // 
            tlpTypes.AllowCustomization = false;
            tlpTypes.Controls.Add(cbTypes);
            tlpTypes.Controls.Add(lblTypes);
            tlpTypes.Location = new Point(5, 35);
            tlpTypes.Name = "tlpTypes";
            tlpTypes.Root = RootTypes;
            tlpTypes.Size = new Size(549, 24);
            tlpTypes.TabIndex = 25;
            tlpTypes.Text = "layoutControl1";
            // 
            // cbTypes
            // 
            cbTypes.Anchor = AnchorStyles.None;
            cbTypes.Location = new Point(73, 2);
            cbTypes.Name = "cbTypes";
            cbTypes.Properties.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)(-1))
            });
            cbTypes.Properties.DisplayMember = "Type";
            cbTypes.Properties.DropDownRows = 23;
            cbTypes.Properties.ImageMember = "Image";
            cbTypes.Properties.PopupSizeable = false;
            cbTypes.Size = new Size(474, 20);
            cbTypes.StyleController = tlpTypes;
            cbTypes.TabIndex = 21;
            // 
            // lblTypes
            // 
            lblTypes.Anchor = AnchorStyles.None;
            lblTypes.Location = new Point(2, 2);
            lblTypes.Name = "lblTypes";
            lblTypes.Padding = new System.Windows.Forms.Padding(1, 0, 0, 0);
            lblTypes.Size = new Size(29, 13);
            lblTypes.StyleController = tlpTypes;
            lblTypes.TabIndex = 20;
            lblTypes.Text = "Type:";
            // 
            // RootTypes
            // 
            RootTypes.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            RootTypes.GroupBordersVisible = false;
            RootTypes.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]
            {
                LayoutControlItemLBLTypes,
                LayoutControlItemCBTypes,
                emptySpaceItemTypes
            });
            RootTypes.Location = new Point(0, 0);
            RootTypes.Name = "RootTypes";
            RootTypes.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            RootTypes.Size = new Size(549, 24);
            RootTypes.TextVisible = false;
            // 
            // LayoutControlItemLBLTypes
            // 
            LayoutControlItemLBLTypes.Control = lblTypes;
            LayoutControlItemLBLTypes.Location = new Point(0, 0);
            LayoutControlItemLBLTypes.Name = "LayoutControlItemLBLTypes";
            LayoutControlItemLBLTypes.Size = new Size(33, 24);
            LayoutControlItemLBLTypes.TextSize = new Size(0, 0);
            LayoutControlItemLBLTypes.TextVisible = false;
            // 
            // LayoutControlItemCBTypes
            // 
            LayoutControlItemCBTypes.Control = cbTypes;
            LayoutControlItemCBTypes.Location = new Point(71, 0);
            LayoutControlItemCBTypes.Name = "LayoutControlItemCBTypes";
            LayoutControlItemCBTypes.Size = new Size(478, 24);
            LayoutControlItemCBTypes.TextSize = new Size(0, 0);
            LayoutControlItemCBTypes.TextVisible = false;
            // 
            // emptySpaceItemTypes
            // 
            emptySpaceItemTypes.AllowHotTrack = false;
            emptySpaceItemTypes.Location = new Point(33, 0);
            emptySpaceItemTypes.Name = "emptySpaceItemTypes";
            emptySpaceItemTypes.Size = new Size(38, 24);
            emptySpaceItemTypes.TextSize = new Size(0, 0);
            // 
            // gridCObjects
            // 
            gridCObjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridCObjects.Location = new Point(7, 102);
            gridCObjects.MainView = gridVObjects;
            gridCObjects.Name = "gridCObjects";
            gridCObjects.RepositoryItems.AddRange(new RepositoryItem[]
            {
                repoImagedComboBox
            });
            gridCObjects.Size = new Size(732, 379);
            gridCObjects.TabIndex = 24;
            gridCObjects.ViewCollection.AddRange(new BaseView[]
            {
                gridVObjects
            });
            gridCObjects.Visible = false;
            // 
            // gridVObjects
            // 
            gridVObjects.BorderStyle = (BorderStyles)2;
            gridVObjects.Columns.AddRange(new GridColumn[]
            {
                gcolName,
                gcolSchema,
                gcolType
            });
            gridVObjects.FocusRectStyle = (DrawFocusRectStyle)1;
            gridVObjects.GridControl = gridCObjects;
            gridVObjects.Name = "gridVObjects";
            gridVObjects.OptionsBehavior.Editable = false;
            gridVObjects.OptionsSelection.EnableAppearanceFocusedCell = false;
            gridVObjects.OptionsSelection.MultiSelect = true;
            gridVObjects.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CheckBoxRowSelect;
            gridVObjects.OptionsView.ShowAutoFilterRow = true;
            gridVObjects.OptionsView.ShowGroupPanel = false;
            gridVObjects.OptionsView.ShowIndicator = false;
            gridVObjects.CustomDrawCell += GridVObjectsFormattingRow;
            // 
            // gcolName
            // 
            gcolName.Caption = "Object";
            gcolName.ColumnEdit = repoImagedComboBox;
            gcolName.FieldName = "Name";
            gcolName.Name = "gcolName";
            gcolName.Visible = true;
            gcolName.VisibleIndex = 1;
            // 
            // repoImagedComboBox
            // 
            repoImagedComboBox.Buttons.AddRange(new EditorButton[]
            {
                new EditorButton((ButtonPredefines)(-5))
            });
            repoImagedComboBox.Name = "repoImagedComboBox";
            // 
            // gcolSchema
            // 
            gcolSchema.Caption = "Schema";
            gcolSchema.FieldName = "Owner";
            gcolSchema.Name = "gcolSchema";
            gcolSchema.Visible = true;
            gcolSchema.VisibleIndex = 2;
            // 
            // gcolType
            // 
            gcolType.Caption = "Type";
            gcolType.FieldName = "Type";
            gcolType.Name = "gcolType";
            gcolType.Visible = true;
            gcolType.VisibleIndex = 3;
            // 
            // btnObjects
            // 
            btnObjects.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnObjects.Location = new Point(638, 74);
            btnObjects.Name = "btnObjects";
            btnObjects.Size = new Size(100, 22);
            btnObjects.TabIndex = 22;
            btnObjects.Text = "Show objects";
            btnObjects.Click += BtnObjectsClick;
            // 
            // GlobalObjectFilter
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlMain);
            Margin = new System.Windows.Forms.Padding(0);
            Name = "GlobalObjectFilter";
            Size = new Size(742, 484);
            ((ISupportInitialize)pnlMain).EndInit();
            pnlMain.ResumeLayout(false);
            ((ISupportInitialize)tlpSchemas).EndInit();
            tlpSchemas.ResumeLayout(false);
            ((ISupportInitialize)cbSchemas.Properties).EndInit();
            ((ISupportInitialize)RootSchema).EndInit();
            ((ISupportInitialize)LayoutControlItemCBSchemas).EndInit();
            ((ISupportInitialize)LayoutControlItemLBLSchemas).EndInit();
            ((ISupportInitialize)emptySpaceItemSchema).EndInit();
            ((ISupportInitialize)tlpTypes).EndInit();
            tlpTypes.ResumeLayout(false);
            ((ISupportInitialize)cbTypes.Properties).EndInit();
            ((ISupportInitialize)RootTypes).EndInit();
            ((ISupportInitialize)LayoutControlItemLBLTypes).EndInit();
            ((ISupportInitialize)LayoutControlItemCBTypes).EndInit();
            ((ISupportInitialize)emptySpaceItemTypes).EndInit();
            ((ISupportInitialize)gridCObjects).EndInit();
            ((ISupportInitialize)gridVObjects).EndInit();
            ((ISupportInitialize)repoImagedComboBox).EndInit();
            ResumeLayout(false);
        }
    }
}
