using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using DevExpress.Skins;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Audit.UI.Shared.Controls.Configure
{
    ///<summary>
    ///Check list that enables adding and removing elements
    ///</summary>
    public partial class CheckList: XtraUserControl
    {
        private CheckListWrapper m_dataSource;
        private Image m_itemsImage;

        #region Events

        ///<summary>
        ///Occurs when there is an exception
        ///</summary> 
        public event Action<Exception, string> Exception;

        ///<summary>
        ///Occurs if a list element is clicked on
        ///</summary>
        public event Action<CheckListItem> ItemClick;

        /// <summary>
        /// Occurs on check, delete or add to check list element
        /// </summary>
        public event Action SettingsChanged;

        #endregion

        #region Properties

        ///<summary>
        ///Determines whether the custom element text box has focus
        ///</summary>  
        public bool IsCustomInFocus
        {
            get { return txtCustom.ContainsFocus; }
        }

        ///<summary>
        ///Determines whether the custom element text box is empty
        ///</summary>  
        public bool IsCustomEmpty
        {
            get { return txtCustom.Text.Length == 0; }
        }

        ///<summary>
        ///Determines whether the list contains only databases, or any types of elements
        ///</summary>  
        public bool IsDatabasesInList { get; set; }

        ///<summary>
        ///Determines the displayed image of list items
        ///</summary>  
        public Image ItemsImage
        {
            get { return m_itemsImage; }
            set
            {
                m_itemsImage = value;
                colImage.Visible = ItemsImage != null;
                RefreshColumns();
            }
        }

        ///<summary>
        ///Determines whether adding custom elements to check list is shown
        ///</summary>  
        public LayoutVisibility ShowAdd
        {
            get { return lcgAdd.Visibility; }
            set { lcgAdd.Visibility = value; }
        }

        ///<summary>
        ///Determines whether search is shown
        ///</summary>  
        public LayoutVisibility ShowSearch
        {
            get { return lciSearch.Visibility; }
            set { lciSearch.Visibility = value; }
        }

        ///<summary>
        ///Determines whether selection columns is shown
        ///</summary>  
        public bool ShowSelectionColumn
        {
            get { return colIsSelected.Visible; }
            set
            {
                grdvMain.OptionsSelection.EnableAppearanceFocusedRow = !value;
                colIsSelected.Visible = value;
                RefreshColumns();
            }
        }

        ///<summary>
        ///Determines whether selection options is shown
        ///</summary>  
        public LayoutVisibility ShowSelectionRadioButtons
        {
            get { return lciRgSelection.Visibility; }
            set { lciRgSelection.Visibility = value; }
        }

        ///<summary>
        ///Determines whether title is shown
        ///</summary>  
        public LayoutVisibility ShowTitle
        {
            get { return lciTitle.Visibility; }
            set { lciTitle.Visibility = value; }
        } 

        ///<summary>
        ///Title of list
        ///</summary>  
        public String Title
        {
            get { return gtTitle.Title; }
            set { gtTitle.Title = value; }
        }

        ///<summary>
        ///Title image of list
        ///</summary>  
        public Image TitleImage
        {
            get { return gtTitle.Image; }
            set { gtTitle.Image = value; }
        }
        #endregion

        ///<summary>
        ///Constructor
        ///</summary>
        public CheckList()
        {
            InitializeComponent();
            SkinChanged(this, EventArgs.Empty);
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += SkinChanged;
        }

        ///<summary>
        ///Adds the custom element to the list
        ///</summary>
        public void Add()
        {
            try
            {
                if (string.IsNullOrWhiteSpace(txtCustom.Text))
                {
                    grdMain.Focus();
                    return;
                }

                m_dataSource.CheckList.Add(new CheckListItem(true, txtCustom.Text));
                txtCustom.Text = string.Empty;
                grdMain.RefreshDataSource();
                grdMain.Focus();
                SettingsChanged?.Invoke();
            }
            catch (Exception exception)
            {
                Exception?.Invoke(exception, GuiStrings.ErrorChangingConfiguration);
            }
        }

        ///<summary>
        ///Set the data source for the checklist
        ///</summary>
        ///<param name="wrapper">Data source</param>
        public void SetDataSource(CheckListWrapper wrapper)
        {
            m_dataSource = wrapper;
            if (m_dataSource == null)
                return;

            grdMain.DataSource = m_dataSource.CheckList;
            rgSelection.SelectedIndex = (int)m_dataSource.Selection;
            grdMain.RefreshDataSource();
        }

        #region ++ CheckList UI Events

        private void btnAdd_Click(object sender, EventArgs e)
        {
            Add();
        }

        private void btnFind_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (btnFind.Down)
                grdvMain.ShowFindPanel();
            else
                grdvMain.HideFindPanel();
        }

        private void chkIsSelected_CheckedChanged(object sender, EventArgs e)
        {
            grdvMain.PostEditor();
            grdvMain.FocusedRowHandle = -1;

            SettingsChanged?.Invoke();
        }

        private void grdvMain_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (ItemsImage != null && e.Column == colImage)
            {
                if (IsDatabasesInList)
                {
                    var item = e.Row as CheckListItem;
                    if (item == null)
                        return;

                    if (DatabaseConditionWrapper.IsSystemDatabase(item.Text))
                        e.Value = ImageResources.DatabaseDisabled;
                    else
                        e.Value = Resources.Database_16;
                }
                else
                    e.Value = ItemsImage;
            }
        }

        private void grdvMain_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            ItemClick?.Invoke(grdvMain.GetRow(e.FocusedRowHandle) as CheckListItem);
        }

        private void grdvMain_KeyDown(object sender, KeyEventArgs e)
        {
            if ((rgSelection.SelectedIndex == (int)SelectionType.Include ||
                rgSelection.SelectedIndex == (int)SelectionType.Exclude) &&
                e.Control && e.KeyCode == Keys.F)
                grdvMain.ShowFindPanel();
        }

        private void grdvMain_Layout(object sender, EventArgs e)
        {
            btnFind.Down = grdvMain.IsFindPanelVisible;
        }

        private void RefreshColumns()
        {
            if (colIsSelected.Visible)
            {
                colIsSelected.VisibleIndex = 0;
                if (ItemsImage == null)
                {
                    colText.VisibleIndex = 1;
                    return;
                }
                colImage.VisibleIndex = 1;
                colText.VisibleIndex = 2;
                return;
            }
            if (ItemsImage == null)
            {
                colText.VisibleIndex = 0;
                return;
            }
            colImage.VisibleIndex = 0;
            colText.VisibleIndex = 1;
        }

        private void rgSelection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (rgSelection.SelectedIndex == (int) SelectionType.All)
            {
                btnFind.Down = barSearch.Visible = grdvMain.OptionsFind.AlwaysVisible = false;
                grdvMain.ApplyFindFilter(string.Empty);
                lciCustom.Visibility = lciAdd.Visibility = lciMain.Visibility = LayoutVisibility.Never;
                m_dataSource.Selection = SelectionType.All;
            }
            else if (rgSelection.SelectedIndex == (int) SelectionType.Include)
            {
                barSearch.Visible = true;
                lciCustom.Visibility = lciAdd.Visibility = lciMain.Visibility = LayoutVisibility.Always;
                m_dataSource.Selection = SelectionType.Include;
            }
            else if (rgSelection.SelectedIndex == (int) SelectionType.Exclude)
            {
                barSearch.Visible = true;
                lciCustom.Visibility = lciAdd.Visibility = lciMain.Visibility = LayoutVisibility.Always;
                m_dataSource.Selection = SelectionType.Exclude;
            }

            SettingsChanged?.Invoke();
        }

        private void SkinChanged(object sender, EventArgs e)
        {
            if(CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel).Name == "Visual Studio 2013 Dark")
            {
                grdvMain.FormatRules[0].Enabled = false;
                grdvMain.FormatRules[1].Enabled = true;
            }
            else
            {
                grdvMain.FormatRules[0].Enabled = true;
                grdvMain.FormatRules[1].Enabled = false;
            }
        }

        #endregion

        #region ++ Helper Classes

        ///<summary>
        ///Elements that are available for configuration
        ///</summary>
        public class CheckListItem
        {
            ///<summary>
            ///Constructor
            ///</summary>
            ///<param name="isSelected">Is element selected</param>
            ///<param name="text">Text of the element</param>
            public CheckListItem(bool isSelected, String text)
            {
                IsSelected = isSelected;
                Text = text;
            }

            ///<summary>
            ///Is element selected
            ///</summary>
            public bool IsSelected { get; set; }

            ///<summary>
            ///Text of the element
            ///</summary>
            public String Text { get; set; }
        }

        /// <summary>
        /// Type of selection
        /// </summary>
        public enum SelectionType
        {
            All,
            Include,
            Exclude
        }

        ///<summary>
        ///List of elements that are available for selection
        ///</summary>
        public class CheckListWrapper
        {
            /// <summary>
            /// Default constructor
            /// </summary>
            public CheckListWrapper(){}

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="selection">Type of selection</param>
            /// <param name="allElements">All elements</param>
            /// <param name="selectedElements">Selected elements</param>
            /// <param name="sortByName">Sort elements by name</param>
            public CheckListWrapper(SelectionType selection, List<String> allElements, List<String> selectedElements, Boolean sortByName = true)
            {
                Selection = selection;
                allElements = allElements.Union(selectedElements).ToList();
                
                CheckList = allElements.Select(element =>
                {
                    return new CheckListItem(selectedElements.Where(selectedElement => selectedElement == element).Count() > 0, element);
                }).ToList();

                if(sortByName)
                    CheckList = CheckList.OrderBy(p => p.Text).ToList();
            }

            /// <summary>
            /// Type of selection
            /// </summary>
            public SelectionType Selection { get; set; }

            /// <summary>
            /// List of all elements that are available for selection
            /// </summary>
            public List<CheckListItem> CheckList { get; set; } = new List<CheckListItem>();

            /// <summary>
            /// List of selected items
            /// </summary>
            public List<string> SelectedItems
            {
                get { return CheckList.Where(c => c.IsSelected).Select(s => s.Text).ToList(); }
            }
        }
        #endregion
    }
}
