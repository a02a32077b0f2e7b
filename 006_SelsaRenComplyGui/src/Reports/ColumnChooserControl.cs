/*
 * Lets the user pick and order report columns by moving OutputColumn items between the model's
 * available and displayed lists, which the two list boxes show. ControlInitialize must run before
 * any button is clicked, because every handler reads the lists through the Model property, which
 * is taken from DataContext. Each transfer removes the selected item from one list and appends it
 * to the other, then moves the selection to a neighbour so repeated clicks keep working.
 */
namespace SelsaRen.Comply.Gui.Reports
{
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using SelsaRen.Comply.Reports.Common;
    using SelsaRen.Comply.Reports.Shared.Columns;

    /// <summary>
    /// Interaction logic for ColumnChooserControl.xaml
    /// </summary>
    public partial class ColumnChooserControl : System.Windows.Controls.UserControl
    {
        public ColumnChooserControl()
        {
            this.InitializeComponent();
        }

        internal void ControlInitialize(ReportsModel Model)
        {
            this.DataContext = Model;
        }

        /// <summary>
        /// Returns null when DataContext is unset or is not a ReportsModel.
        /// </summary>
        private ReportsModel Model
        {
            get
            {
                return this.DataContext as ReportsModel;
            }
        }

        /// <summary>
        /// Moves the selected available column to the end of the displayed list and selects it
        /// there.
        /// </summary>
        private void destinationButton_Click(object sender, RoutedEventArgs e)
        {
            OutputColumn col = (OutputColumn)this.availableColumns.SelectedItem;
            if (col != null)
            {
                int Index = Model.AvailableDisplayColumns.IndexOf(col);

                Model.AvailableDisplayColumns.Remove(col);
                Model.DisplayedColumnsEditable.Add(col);

                this.displayedColumns.SelectedItem = col;

                // Selects the item just above the removed one: removing index 3 selects 2, while
                // removing index 0 selects the item that moved into slot 0.
                if (Index > 0)
                {
                    Index--;
                }

                // Sets no selection once the available list is empty.
                if (Model.AvailableDisplayColumns.Count > 0)
                {
                    this.availableColumns.SelectedIndex = Index;
                }
            }
        }

        /// <summary>
        /// Mirrors the transfer in the other direction, but leaves the returned column unselected
        /// in the available list.
        /// </summary>
        private void sourceButton_Click(object sender, RoutedEventArgs e)
        {
            OutputColumn col = (OutputColumn)this.displayedColumns.SelectedItem;
            if (col != null)
            {
                int Index = Model.DisplayedColumnsEditable.IndexOf(col);

                Model.DisplayedColumnsEditable.Remove(col);
                Model.AvailableDisplayColumns.Add(col);

                if (Index > 0)
                {
                    Index--;
                }

                if (Model.DisplayedColumnsEditable.Count > 0)
                {
                    this.displayedColumns.SelectedIndex = Index;
                }
            }
        }

        private void moveUpButton_Click(object sender, RoutedEventArgs e)
        {
            OutputColumn col = (OutputColumn)this.displayedColumns.SelectedItem;
            if (col != null)
            {
                int Index = Model.DisplayedColumnsEditable.IndexOf(col);

                // The first item cannot move up.
                if (Index > 0)
                {
                    Model.DisplayedColumnsEditable.Remove(col);
                    Model.DisplayedColumnsEditable.Insert(Index - 1, col);

                    this.displayedColumns.SelectedItem = col;
                }
            }
        }

        private void moveDownButton_Click(object sender, RoutedEventArgs e)
        {
            OutputColumn col = (OutputColumn)this.displayedColumns.SelectedItem;
            if (col != null)
            {
                int Index = Model.DisplayedColumnsEditable.IndexOf(col);

                // The last item cannot move down; after Remove, Index + 1 is still a valid insert
                // position.
                if (Index < Model.DisplayedColumnsEditable.Count - 1)
                {
                    Model.DisplayedColumnsEditable.Remove(col);
                    Model.DisplayedColumnsEditable.Insert(Index + 1, col);

                    this.displayedColumns.SelectedItem = col;
                }
            }
        }
    }
}
