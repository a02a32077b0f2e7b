/*
 * Shows a searchable list of database objects in a window, with a status bar giving the database
 * name and the object count. The constructor feeds the list to the embedded combo and subscribes
 * to its callbacks, and GetForm keeps one instance per open window. ChangeDataSource refills that
 * instance in place. The count label follows the combo's reported count and the type filter
 * drop-down; a chosen object is passed on through ObjectChoosen, and Escape closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SelsaRen.Common.Metro;
using SelsaRen.Complete.Controls;
using SelsaRen.Complete.Helpers;

namespace SelsaRen.Complete.GoToObject
{
    [System.CLSCompliant(false)]
    public partial class GoToObjectForm : MetroForm
    {
        /// <summary>
        /// Total count of the current data source; UpdateObjectCountLabel compares the combo's
        /// reported count with it to tell a filtered view from the full list.
        /// </summary>
        private int m_numOfObject;
        public delegate void ObjectChoosenHandler(Helpers.SqlObjectWrapper obj);
        public event ObjectChoosenHandler ObjectChoosen;
        private readonly string m_databaseName = string.Empty;
        private static GoToObjectForm s_form;

        public GoToObjectForm(string dbName, List<SqlObjectWrapper> datasource)
        {
            InitializeComponent();
            goToObjectCombo.BindUpdateObject(UpdateObjectCountLabel);
            m_numOfObject = datasource.Count;
            m_databaseName = dbName;
            goToObjectCombo.AddDataSource(datasource);
            goToObjectCombo.ObjectChoosen += goToObjectComboOnObjectChoosen;
            goToObjectCombo.EscapePressed += GoToObjectComboOnEscapePressed;
        }

        /// <summary>
        /// The one go-to-object window (AddinIntegrator.GoToObject): made anew once closed.
        /// </summary>
        public static GoToObjectForm GetForm(string dbName, List<SqlObjectWrapper> datasource)
        {
            // A closed form is disposed and cannot be shown again, so a new one is built; an open
            // form is returned as is and its arguments are ignored.
            if (s_form == null || s_form.IsDisposed)
            {
                s_form = new GoToObjectForm(dbName, datasource);
            }

            return s_form;
        }

        /// <summary>
        /// Lists the objects of another database in the open window (AddinIntegrator.GoToObject).
        /// </summary>
        public void ChangeDataSource(string dbName, List<SqlObjectWrapper> datasource)
        {
            // Load has already run here, so the labels are set directly instead of being appended
            // to.
            m_numOfObject = datasource.Count;
            goToObjectCombo.AddDataSource(datasource);
            lblDatabase.Text = dbName;
            lblObjCount.Text = String.Format("Objects: {0}", m_numOfObject);
        }

        protected override string GetFullHelpUrl()
        {
            return Properties.HelpUrls.URL_HELP;
        }

        private void GoToObjectComboOnEscapePressed()
        {
            base.Close();
        }

        private void goToObjectComboOnObjectChoosen(Helpers.SqlObjectWrapper obj)
        {
            if (ObjectChoosen != null)
            {
                ObjectChoosen.Invoke(obj);
            }
        }

        private void typeComboBox_SelectionChanged(object sender, EventArgs e)
        {
            var list = goToObjectCombo.grid;
            // Counts the grid's items after the type filter drop-down closes, so the label shows
            // only what the filter left.
            lblObjCount.Text = String.Format("Objects: {0}", list.Items.Count);
        }
        
        private void GoToObjectForm_Load(object sender, EventArgs e)
        {

            var searchTemp = goToObjectCombo.searchTextBox;
            if (searchTemp != null)
            {
                searchTemp.Focus();
            }

            goToObjectCombo.typeHeaderComboBox.DropDownClosed += typeComboBox_SelectionChanged;
            pbDatabase.Image = Common.Formatting.UI.Properties.SqlIcons.Database_16;
            pbObjects.Visible = false;
            lblDatabase.Text = m_databaseName;
            // Appends to the designer text "Objects: ", so 42 objects read "Objects: 42".
            lblObjCount.Text += m_numOfObject.ToString();
            axInfoTip_ObjectsCount.ToolTipText = "Total objects";
            axInfoTip_ObjectsCount.BackColor = System.Drawing.Color.Transparent;
        }

        private void UpdateObjectCountLabel(string text)
        {
            // Compares strings: with 120 objects, a reported "120" gives "Total objects" and "15"
            // gives "Filtered objects".
            if (text == m_numOfObject.ToString())
            {
                axInfoTip_ObjectsCount.ToolTipText = "Total objects";
            }
            else
            {
                axInfoTip_ObjectsCount.ToolTipText = "Filtered objects";
            }
            lblObjCount.Text = String.Format("Objects: {0}", text);
        }
    }
}
