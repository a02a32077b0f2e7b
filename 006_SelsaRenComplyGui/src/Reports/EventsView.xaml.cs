/*
 * Code-behind for a WPF reports screen that shows events in a paged DataGrid and exports the
 * report. GeneratePreview raises PreviewOrGenerateClicked so a listener can cancel. LoadReport
 * then rebuilds the columns, sends a paged request carrying the active definition and sort order,
 * and fills the grid, pager and empty marker from the reply. Sorting happens on the server: header
 * clicks change the model's order-by settings and reload, and the DataGrid's own sorting is
 * suppressed. The sort arrow is put back from currentSortColumn and currentSortDirection. Export
 * either writes the definition XML to a file or starts a server export to a chosen file, with
 * CurrentExportedReportId tracking it so it can be cancelled.
 */
namespace SelsaRen.Comply.Gui.Reports
{
  using SelsaRen.Comply.Reports.Common;
  using SelsaRen.Comply.Reports.Common.Resources;
  using SelsaRen.Comply.Reports.Shared;
  using SelsaRen.Comply.Reports.Shared.Columns;
  using SelsaRen.Comply.Shared;
  using SelsaRen.Comply.Shared.Messages;
  using SelsaRen.Comply.Shared.Reports;
  using SelsaRen.Comply.Shared.Types;
  using SelsaRen.Comply.Shared.Types.Entities;
  using SelsaRen.Comply.Shared.UiHelpers;
  using Classes;
  using Microsoft.Win32;
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Controls.Primitives;
  using System.Windows.Data;
  using System.Windows.Input;
  using Binding = System.Windows.Data.Binding;
  using Style = System.Windows.Style;
  using UserControl = System.Windows.Controls.UserControl;

  public partial class EventsView
  {
    private readonly object m_locker = new object();

    /// <summary>
    /// Raised before a preview, a report export or a definition export; a handler that sets Cancel
    /// on the args stops that action.
    /// </summary>
    public event System.EventHandler<PreviewOrGenerateClickedEventArgs> PreviewOrGenerateClicked;

    public EventsView()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Keeps the quick-export button caption in step with the stored QuickExportFormat by
    /// subscribing to UserOptions changes and applying the current value at once; does nothing when
    /// there is no ReportsModel.
    /// </summary>
    public void Init()
    {
      if(Model != null)
      {
        Model.Property( p => p.UserOptions )
          .WhenChangedExecute( ( m, v ) => UpdateQuickExportButton( m.UserOptions.QuickExportFormat ) );

        if(Model.UserOptions != null)
        {
          UpdateQuickExportButton( Model.UserOptions.QuickExportFormat );
        }
      }
    }

    private async void exportingStatus_CancelExporting(object sender, System.EventArgs e)
    {
      ReplyMessage<CommReportExportRemoveMessage> reply = await Model.SendMessageAsync( new CommReportExportRemoveMessage( CurrentExportedReportId, System.Environment.UserDomainName + "\\" + System.Environment.UserName ), 30000 );
      if(!reply.Success && !string.IsNullOrWhiteSpace(reply.Error))
      {
        Home.ShowError( reply.Error );
      }

      quickExportButton.IsEnabled = true;
      exportingStatus.Hide();

      CurrentExportedReportId = System.Guid.Empty;
    }

    /// <summary>
    /// Null whenever the DataContext is not a ReportsModel; most handlers below dereference it
    /// without checking.
    /// </summary>
    private ReportsModel Model
    {
      get
      {
        return this.DataContext as ReportsModel;
      }
    }

    private void generateButton_Click(object sender, RoutedEventArgs e)
    {
      GeneratePreview();
    }

    /// <summary>
    /// The generate button stays disabled while listeners run and LoadReport is started; a
    /// cancelling listener skips the load but the button is still re-enabled.
    /// </summary>
    public void GeneratePreview()
    {
      generateButton.IsEnabled = false;
      PreviewOrGenerateClickedEventArgs args = new PreviewOrGenerateClickedEventArgs();
      if(PreviewOrGenerateClicked != null)
      {
        PreviewOrGenerateClicked( this, args );
      }

      if(!args.Cancel)
      {
        LoadReport();
      }

      generateButton.IsEnabled = true;
    }

    /// <summary>
    /// The whole control is disabled until the reply handler runs, and every path through that
    /// handler (error, success, exception) enables it again. Columns are rebuilt before the request
    /// so the grid matches the definition being sent.
    /// </summary>
    private void LoadReport()
    {
      this.IsEnabled = false;
      GenerateDataGridColumns();

      exportingStatus.Hide();

      Home.CallAsyncWithReturnValue(
        GuiStrings.LoadingReportData,
        p =>
        {
          // The model is passed in as the first parameter of the call rather than read through the
          // Model property.
          ReportsModel m = (ReportsModel)p[0];
          PagedReportDataRequest request = new PagedReportDataRequest();
          request.RowsPerPage = m.Pager.RowsPerPage;
          request.CurrentPage = m.Pager.CurrentPage;
          request.Username = System.Environment.UserDomainName + "\\" + System.Environment.UserName;
          request.IsCustom = m.IsCustomReports;
          // The current order-by column and direction are written into whichever definition is
          // active before it is serialized, so the server sorts by exactly one column.
          if(m.IsCustomReports)
          {
            m.CustomDefinition.OrderBy = new OrderByColumn[] { new OrderByColumn { ColumnType = m.OrderBy_ColumnType, Descending = m.OrderBy_Descending } };
            request.ReportDefinitionXml = m.CustomDefinition.ToXmlString();
          }
          else
          {
            m.CommonDefinition.OrderBy = new OrderByColumn[] { new OrderByColumn { ColumnType = m.OrderBy_ColumnType, Descending = m.OrderBy_Descending } };
            request.ReportDefinitionXml = m.CommonDefinition.ToXmlString();
          }

          // Timeout is 30*60*1000 = 1,800,000 ms, that is 30 minutes.
          return m.SendMessage(new CommReportEventsListMessage(request), 30*60*1000);
        },
        reply =>
        {
          try
          {
            ReplyMessage<CommReportEventsListMessage> r = (ReplyMessage<CommReportEventsListMessage>)reply;
            // A failed reply with a blank error is not caught here and goes on to be read as data.
            if(!r.Success && !string.IsNullOrWhiteSpace(r.Error))
            {
              Home.ShowError(r.Error);
              this.IsEnabled = true;
              return;
            }

            // One BeforeAfterDataSource, holding the reply's Changes, is shared by every event on
            // the page.
            BeforeAfterDataSource dataSouce = new BeforeAfterDataSource();
            dataSouce.BeforeAfterChanges = r.Message.Changes;
            foreach(EventView ev in r.Message.Events)
            {
              ev.BeforeAfterDataSource = dataSouce;
            }

            events.ItemsSource = r.Message.Events;
            // The current page is taken from the reply's ResultingPageNumber rather than the page
            // requested; the total row count goes to the pager of the active report type.
            if(Model.IsCustomReports)
            {
              Model.Pager.CurrentPage = r.Message.ResultingPageNumber;
              Model.CustomReport.Pager.TotalRows = r.Message.TotalCount;
            }
            else
            {
              Model.Pager.CurrentPage = r.Message.ResultingPageNumber;
              Model.CommonReport.Pager.TotalRows = r.Message.TotalCount;
            }
            noEventsFound.Visibility = r.Message.Events.Count() == 0
              ? System.Windows.Visibility.Visible
              : System.Windows.Visibility.Collapsed;

            // Run after the new items are bound, so the sort arrow is recorded or restored for the
            // refreshed grid.
            UpdateOrderBy();
            this.IsEnabled = true;
          }
          catch(System.Exception ee)
          {
            System.Windows.MessageBox.Show( GuiStrings.ErrorGeneratingReport + ee.Message );
            SelsaRen.Comply.LogHelper.Log( ee, GuiStrings.ErrorGeneratingReport2 );
            this.IsEnabled = true;
          }
        },
        Model );
    }

    private void goToFirstButton_Click(object sender, RoutedEventArgs e)
    {
      Model.Pager.CurrentPage = 1;
      GeneratePreview();
    }

    /// <summary>
    /// Clamped at page 1; on the first page the same page is simply reloaded.
    /// </summary>
    private void goToPreviousButton_Click(object sender, RoutedEventArgs e)
    {
      if(Model.Pager.CurrentPage > 1)
      {
        Model.Pager.CurrentPage--;
      }
      GeneratePreview();
    }

    private void goToNextButton_Click(object sender, RoutedEventArgs e)
    {
      // Clamped at PageCount; on the last page the same page is reloaded.
      if(Model.Pager.CurrentPage < Model.Pager.PageCount)
      {
        Model.Pager.CurrentPage++;
      }
      GeneratePreview();
    }

    private void goToLastButton_Click(object sender, RoutedEventArgs e)
    {
      Model.Pager.GoToLastPage();
      GeneratePreview();
    }

    private void ExportMenuItem_Click(object sender, RoutedEventArgs e)
    {
      // The menu item's Tag carries the format name; the value "Definition" means export the XML
      // definition instead of a report.
      string exportFormat = (string)((MenuItem)sender).Tag;
      if(exportFormat == "Definition")
      {
        ExportDefinition();
        return;
      }

      // The button Tag must be updated first because StartExport reads the file format from it;
      // the export runs only as the callback after the user options are saved.
      UpdateQuickExportButton( exportFormat );
      UpdateExportFormatInUserOptions( exportFormat, () => ExportReport() );
    }

    /// <summary>
    /// Exports XML definition.
    /// </summary>
    private void ExportDefinition()
    {
      // Listeners can cancel the definition export just as they can a preview.
      PreviewOrGenerateClickedEventArgs args = new PreviewOrGenerateClickedEventArgs();
      if(PreviewOrGenerateClicked != null)
      {
        PreviewOrGenerateClicked( this, args );
      }

      if(args.Cancel)
      {
        return;
      }

      // A cancelled save dialog gives a null name and nothing is written; any failure is logged
      // and shown to the user.
      try
      {
        string targetFilename = GetDefinitionTargetFilename();

        if(StringHelper.IsNotNullOrWhitespace( targetFilename ))
        {
          Model.GetCliDefinition().ToFile( targetFilename );
        }
      }
      catch(Exception e)
      {
        LogHelper.Log( e, "Error exporting defintion:" );
        Home.ShowError( "Error exporting defintion:".FormatAuto( e.Message ) );
      }
    }

    /// <summary>
    /// Suggested name is "CustomReport" for custom reports, otherwise the report's title resource
    /// split on spaces, each word passed through ToSentenceCase and rejoined without spaces,
    /// followed by a timestamp and the xml extension. Returns null when the dialog is cancelled or
    /// the name is blank.
    /// </summary>
    private string GetDefinitionTargetFilename()
    {
      var fileDialog = new SaveFileDialog();
      fileDialog.Title = GuiStrings.SaveExportedReportAs;
      fileDialog.FileName = string.Format("{0}_{1}.{2}",
        (Model.IsCustomReports ? "CustomReport" : string.Join("", SelsaRen.Comply.Reports.Common.Resources.Titles.ResourceManager.GetString(Model.CommonDefinition.Report.ToString()).Split(" ".ToCharArray()).Select(s => s.ToSentenceCase()))),
        StartExportReportRequest.GetTimeForFileNameWithoutSpace(System.DateTime.Now),
        "xml");
      fileDialog.DefaultExt = "xml";
      fileDialog.Filter = "Report definition (XML)|*.xml";

      bool? dialogResult = fileDialog.ShowDialog(Application.Current.MainWindow);
      if(dialogResult != null && ((bool)dialogResult == true) && !string.IsNullOrWhiteSpace(fileDialog.FileName))
      {
        return fileDialog.FileName;
      }

      return null;
    }

    /// <summary>
    /// Saves the whole user options through the main window's options control and hands the
    /// callback to that save.
    /// </summary>
    private void UpdateExportFormatInUserOptions(string format, Action callback = null)
    {
      Model.UserOptions.QuickExportFormat = format;
      Home.MainInstance.UserOptionsControl.SaveUserOptions( callback );
    }

    /// <summary>
    /// The id is assigned before the dialog opens and cleared at the end, so it is set only while
    /// the dialog or the export is pending. The export reply is awaited with an int.MaxValue
    /// timeout while the quick-export button stays disabled. Finish is called with the file name
    /// whether or not the export succeeded; failures are then shown and logged.
    /// </summary>
    private async void StartExport()
    {
      var request = new StartExportReportRequest
      {
        FileFormat = (string)quickExportButton.Tag,
        UserName = System.Environment.UserDomainName + "\\" + System.Environment.UserName,
        ReportDefinitionXml = Model.GetCliDefinition().ToXmlString(),
        RequestedDate = System.DateTime.Now,
        ExportedReportId = System.Guid.NewGuid()
      };

      CurrentExportedReportId = request.ExportedReportId;

      SaveFileDialog dialog = new SaveFileDialog();
      dialog.Title = GuiStrings.SaveExportedReportAs;
      // Base name is "CustomReport" for custom reports, otherwise the common definition's title
      // with its words passed through ToSentenceCase and joined without spaces.
      dialog.FileName = request.GetDocumentFilename(
        Model.IsCustomReports ? "CustomReport" : string.Join( "", (Model.IsCustomReports ? SelsaRen.Comply.Reports.Common.Resources.Titles.Custom : Model.CommonDefinition.GetTitle()).Split( " ".ToCharArray() ).Select( s => s.ToSentenceCase() ) ) );
      dialog.DefaultExt = request.FileFormat;
      dialog.Filter = request.FileDialogFilter;

      bool? dialogResult = dialog.ShowDialog(Application.Current.MainWindow);
      if(dialogResult != null && ((bool) dialogResult == true) && !string.IsNullOrWhiteSpace( dialog.FileName ))
      {
        exportingStatus.WhenStarted();

        quickExportButton.IsEnabled = false;

        request.FullFilename = dialog.FileName;
        ReplyMessage<CommReportExportStartMessage> reply =
         await Model.SendMessageAsync( new CommReportExportStartMessage { StartExportReportRequest = request}, int.MaxValue );

        quickExportButton.IsEnabled = true;

        exportingStatus.Finish( dialog.FileName );

        if(!reply.Success)
        {
          Home.ShowError( reply.Error );
          LogHelper.Log( reply.Error, "Error exporting report" );
        }
      }

      CurrentExportedReportId = System.Guid.Empty;
    }

    /// <summary>
    /// The Tag is always replaced, but the caption changes only for pdf, word, excel or csv (any
    /// letter case); any other value leaves the previous caption.
    /// </summary>
    private void UpdateQuickExportButton(string format)
    {
      quickExportButton.Tag = format;
      switch(format.ToLowerInvariant())
      {
        case "pdf":
          quickExportButton.Content = GuiStrings.GeneratePDF;
          break;
        case "word":
          quickExportButton.Content = GuiStrings.GenerateDOC;
          break;
        case "excel":
          quickExportButton.Content = GuiStrings.GenerateXLS;
          break;
        case "csv":
          quickExportButton.Content = GuiStrings.GenerateCSV;
          break;
        default:
          break;
      }
    }

    private void quickExportButton_Click(object sender, RoutedEventArgs e)
    {
      ExportReport();
    }

    /// <summary>
    /// StartExport is async void, so this returns as soon as the save dialog flow has begun.
    /// </summary>
    private void ExportReport()
    {
      PreviewOrGenerateClickedEventArgs args = new PreviewOrGenerateClickedEventArgs();
      if(PreviewOrGenerateClicked != null)
      {
        PreviewOrGenerateClicked( this, args );
      }

      if(!args.Cancel)
      {
        StartExport();
      }
    }

    private void exportFormatDropdownButton_Click(object sender, RoutedEventArgs e)
    {
      // Opens the export format menu directly below the dropdown button.
      ExportMenu.PlacementTarget = (sender as Button);
      ExportMenu.Placement = PlacementMode.Bottom;
      ExportMenu.IsOpen = true;
    }

    private void events_Loaded(object sender, RoutedEventArgs e)
    {
      UpdateOrderBy();
    }

    /// <summary>
    /// Last known sorted column and direction, set from the grid or from GenerateDataGridColumns
    /// and reapplied after the grid is refilled.
    /// </summary>
    private DataGridColumn currentSortColumn;
    private System.ComponentModel.ListSortDirection currentSortDirection;

    /// <summary>
    /// If a column shows a direction, that column and direction are remembered. If none does, the
    /// remembered direction is put back on the column whose SortMemberPath matches the remembered
    /// one. With no columns nothing happens.
    /// </summary>
    private void UpdateOrderBy()
    {
      if(events.Columns.Count > 0)
      {
        var sortedColumn = events.Columns.Where( c => c.SortDirection.HasValue ).FirstOrDefault();
        if(sortedColumn == null)
        {
          if(currentSortColumn != null)
          {
            var matchingColumn = events.Columns.Where( c => c.SortMemberPath == currentSortColumn.SortMemberPath ).FirstOrDefault();
            if(matchingColumn != null)
            {
              matchingColumn.SortDirection = currentSortDirection;
            }
          }
          return;
        }

        currentSortColumn = events.Columns.Where( c => c.SortDirection.HasValue ).Single();
        currentSortDirection = currentSortColumn.SortDirection.Value;
      }
    }

    /// <summary>
    /// Puts the remembered direction back on the stored column each time a binding target of the
    /// grid is updated.
    /// </summary>
    private void events_TargetUpdated(object sender, DataTransferEventArgs e)
    {
      if(currentSortColumn != null)
      {
        currentSortColumn.SortDirection = currentSortDirection;
      }
    }

    private void events_Sorting(object sender, DataGridSortingEventArgs e)
    {
      // Marking the event handled stops the DataGrid's in-memory sort; ordering comes from the
      // server through columnHeader_Click.
      e.Handled = true;
    }

    /// <summary>
    /// Headers inside a DataGrid with a blank name are ignored. SortMemberPath holds a ColumnType
    /// name, so it maps back to the enum. Clicking a new column sorts it ascending; clicking the
    /// current order column flips the direction, e.g. Descending false becomes true, and the report
    /// is reloaded.
    /// </summary>
    private void columnHeader_Click(object sender, RoutedEventArgs e)
    {
      if(((DataGridColumnHeader) sender).TryFindParent<DataGrid>().Name.IsNullOrWhiteSpace())
      {
        return;
      }

      DataGridColumnHeader columnHeader = sender as DataGridColumnHeader;
      if(columnHeader != null && columnHeader.Column.CanUserSort)
      {
        if(columnHeader.Column.SortMemberPath != Model.OrderBy_ColumnType.ToString())
        {
          Model.OrderBy_ColumnType = columnHeader.Column.SortMemberPath.ToEnum<ColumnType>();
          Model.OrderBy_Descending = false;
        }
        else
        {
          Model.OrderBy_Descending = !Model.OrderBy_Descending;
        }
        GeneratePreview();
      }
    }

    private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      // Subscriptions on the new model: a change of either definition empties rows and columns; a
      // change of either report rebuilds the columns, or clears them when the report becomes null.
      if(Model != null)
      {
        Model.Property( m => m.CommonDefinition )
          .WhenChangedExecute( (s, pn) => { events.ItemsSource = new List<EventView>(); events.Columns.Clear(); } );

        Model.Property( m => m.CustomDefinition )
          .WhenChangedExecute( (s, pn) => { events.ItemsSource = new List<EventView>(); events.Columns.Clear(); } );

        Model.Property( m => m.CommonReport )
          .WhenChangedExecute( (s, pn) => {
            if(s.CommonReport != null)
            {
              GenerateDataGridColumns();
            }
            else
            {
              events.Columns.Clear();
            }
          } );

        Model.Property( m => m.CustomReport )
          .WhenChangedExecute( (s, pn) => {
            if(s.CustomReport != null)
            {
              GenerateDataGridColumns();
            }
            else
            {
              events.Columns.Clear();
            }
          } );
      }
    }

    /// <summary>
    /// Outside the row details, a copy keeps only the current cell. The cell is picked by
    /// DisplayIndex and falls back to the first cell when that index is out of range, e.g.
    /// DisplayIndex 5 with 3 cells copies cell 0. Otherwise the selected event's row details text
    /// is put on the clipboard as the single copied item.
    /// </summary>
    private void events_CopyingRowClipboardContent(object sender, DataGridRowClipboardEventArgs e)
    {
      if(!m_isMouseRightButtonDownInDetailsRow)
      {
        int columnIndex = 0;
        if(events.CurrentCell.Column.DisplayIndex < e.ClipboardRowContent.Count)
        {
          columnIndex = events.CurrentCell.Column.DisplayIndex;
        }

        DataGridClipboardCellContent cellContent = e.ClipboardRowContent[columnIndex];
        e.ClipboardRowContent.Clear();
        e.ClipboardRowContent.Add( cellContent );

        return;
      }

      DataGrid grid = sender as DataGrid;
      if(grid != null && grid.Name == "events")
      {
        int columnIndex = 0;
        if(grid.CurrentCell.Column.DisplayIndex < e.ClipboardRowContent.Count)
        {
          columnIndex = grid.CurrentCell.Column.DisplayIndex;
        }

        DataGridClipboardCellContent cellContent = e.ClipboardRowContent[columnIndex];
        e.ClipboardRowContent.Clear();
        e.ClipboardRowContent.Add( cellContent );

        return;
      }

      EventView eventView = events.SelectedItem as EventView;
      string rowDetailsAsText = eventView.GetRowDetailsAsString();
      e.ClipboardRowContent.Clear();
      Clipboard.Clear();
      Clipboard.SetText( rowDetailsAsText );

      e.ClipboardRowContent.Add(
        new DataGridClipboardCellContent(
          eventView,
          null,
          rowDetailsAsText ) );
    }

    /// <summary>
    /// Set by the right-button handler; true when the press landed inside a row details presenter.
    /// </summary>
    private bool m_isMouseRightButtonDownInDetailsRow;

    /// <summary>
    /// Right-clicks on grids with a blank name are ignored. The row, details presenter and cell
    /// under the pointer are hit-tested. The grid is focused for a click in details, otherwise the
    /// cell is. The matching row is then selected so a copy acts on it.
    /// </summary>
    private void events_PreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
    {
      if(((DataGrid) sender).Name.IsNullOrWhiteSpace())
      {
        return;
      }

      DataGridRow row = ((UIElement) sender).TryFindFromPoint<DataGridRow>(e.GetPosition(events));
      DataGridDetailsPresenter detailsPresenter = ((UIElement) sender).TryFindFromPoint<DataGridDetailsPresenter>( e.GetPosition(events) );
      m_isMouseRightButtonDownInDetailsRow = (detailsPresenter != null);

      DataGridCell currentCell = ((UIElement) sender).TryFindFromPoint<DataGridCell>( e.GetPosition(events) );
      if(m_isMouseRightButtonDownInDetailsRow)
      {
        events.Focus();
      }
      else
      {
        if(currentCell != null)
        {
          currentCell.Focus();
        }
      }

      if(row == null)
      {
        return;
      }

      // For a click in the details of a row of the "events" grid, the row owning that details
      // presenter is selected.
      if(detailsPresenter != null && detailsPresenter.TryFindParent<DataGrid>().Name == "events")
      {
        events.SelectedIndex = detailsPresenter.TryFindParent<DataGridRow>().GetIndex();
      }
      else
      {
        events.SelectedIndex = row.GetIndex();
      }
    }

    /// <summary>
    /// Rebuilds all columns from the first display column set, skipping sub-detail columns and
    /// PartionedTableSwoRegularTablesActivity. Each column binds ReportColumnName, is capped at 200
    /// pixels and wraps text. Sortable columns get the ColumnType name as SortMemberPath, and the
    /// one matching the model's order-by column gets its direction and becomes currentSortColumn.
    /// Every other column cannot be sorted by the user.
    /// </summary>
    private void GenerateDataGridColumns()
    {
      var columns = GetOutputColumns();

      events.Columns.Clear();
      foreach(var column in columns)
      {
        if(column.IsSubDetail || column.ColumnType == ColumnType.PartionedTableSwoRegularTablesActivity)
        {
          continue;
        }

        var dataGridTextColumn = new DataGridTextColumn
        {
          Header = column.Column.NameForReport,
          Binding = new Binding(column.Column.ReportColumnName),
          MaxWidth = 200,
          ElementStyle = GetTextWrappingElementStyle()
        };
        if(Column.SortableColumns.Any( c => c.Type == column.ColumnType ))
        {
          dataGridTextColumn.SortMemberPath = column.ColumnType.ToString();

          if(column.ColumnType == Model.OrderBy_ColumnType)
          {
            currentSortDirection = Model.OrderBy_Descending ? System.ComponentModel.ListSortDirection.Descending : System.ComponentModel.ListSortDirection.Ascending;
            dataGridTextColumn.SortDirection = currentSortDirection;
            currentSortColumn = dataGridTextColumn;
          }
        }
        else
        {
          dataGridTextColumn.CanUserSort = false;
        }
        events.Columns.Add(dataGridTextColumn);
      }
    }

    /// <summary>
    /// Uses the first set in DisplayColumns of whichever report type is active.
    /// </summary>
    private OutputColumn[] GetOutputColumns()
    {
      if(Model.IsCustomReports)
      {
        return Model.CustomReport.Definition.DisplayColumns[0];
      }
      else
      {
        return Model.CommonReport.Definition.DisplayColumns[0];
      }
    }

    /// <summary>
    /// Builds a new style per call that wraps text with padding of 3, 3, 4, 2.
    /// </summary>
    private Style GetTextWrappingElementStyle()
    {
      return new Style(typeof(System.Windows.Controls.TextBlock))
      {
        Setters =
              {
                new Setter( TextBlock .TextWrappingProperty, System.Windows.TextWrapping .Wrap),
                new Setter(TextBlock.PaddingProperty, new Thickness(3, 3, 4, 2))
              }
      };
    }

    private void columnsButton_Click(object sender, RoutedEventArgs e)
    {
      OpenColumnChooserDialog();
    }

    /// <summary>
    /// The editable list starts from the custom definition's first display set, and the available
    /// list holds every column whose ColumnType is not already displayed. OK starts disabled and is
    /// enabled after any change that leaves at least one column.
    /// </summary>
    private void OpenColumnChooserDialog()
    {
      var control = new ColumnChooserControl();

      Model.DisplayedColumnsEditable = new System.Collections.ObjectModel.ObservableCollection<OutputColumn>( Model.CustomDefinition.DisplayColumns[0] );
      Model.AvailableDisplayColumns = new System.Collections.ObjectModel.ObservableCollection<OutputColumn>( Model.AllDisplayColumns.Where( o => (!Model.DisplayedColumnsEditable.Any( c => c.ColumnType == o.ColumnType )) ) );
      control.ControlInitialize( Model);

      var result = ContainerFormHelper.ShowInContainerForm(control,
        f =>
        {
          f.Buttons = new[] { ContainerButton.Close, ContainerButton.Ok };
          f.Title = GuiStrings.EditDisplayedColumns;
          f.MinWidth = 580;
          f.MinHeight = 380;
          f.GetButton(ContainerButton.Ok).IsEnabled = false;
          f.ResizeMode = System.Windows.ResizeMode.NoResize;
          f.WindowStartupLocation = WindowStartupLocation.CenterScreen;
          Model.DisplayedColumnsEditable.CollectionChanged += (s, le) =>
          {
            f.GetButton( ContainerButton.Ok ).IsEnabled = ( Model.DisplayedColumnsEditable.Count > 0 );
          };
        });

      // On OK, if the current order-by column is no longer displayed, the first displayed column
      // becomes the ascending order and the grid is rebuilt. The columns are then saved and the
      // report reloaded.
      if(result == ContainerButton.Ok)
      {
        Model.CustomDefinition.DisplayColumns[0] = Model.DisplayedColumnsEditable.ToArray();

        if(!Model.CustomDefinition.DisplayColumns[0].Any( c => c.ColumnType == Model.CustomDefinition.OrderBy[0].ColumnType ))
        {
          var newOrderByColumn = Model.CustomDefinition.DisplayColumns[0].FirstOrDefault();
          if(newOrderByColumn != null)
          {
            Model.OrderBy_ColumnType = newOrderByColumn.ColumnType;
            Model.OrderBy_Descending = false;
            GenerateDataGridColumns();
          }
        }

        PersistDisplayColumns( () =>
        {
          GeneratePreview();
        } );
      }
    }

    /// <summary>
    /// Only the definition whose Id equals NewDefinitionId is saved; for any other the callback
    /// runs at once. A failed save shows the error and still runs the callback. A successful save
    /// reloads the custom definitions and passes the callback on to that reload.
    /// </summary>
    private void PersistDisplayColumns(Action callback = null)
    {
      if(Model.SelectedCustomDefinitionEntity.Id != Model.NewDefinitionId)
      {
        if(callback != null)
        {
          callback();
        }
        return;
      }

      // The edited custom definition is stored as binary data in DefaultDefinition, which is then
      // sent as XML with a 30 second timeout.
      Model.DefaultDefinition.DefinitionData = Model.CustomDefinition.GetDefinitionDataBinary();
      Home.CallAsyncWithReturnValue(
        GuiStrings.SavingReport,
        parameters =>
        {
          ReportsModel model = parameters[0] as ReportsModel;
          return model.SendMessage( new CommReportCustomDefinitionSaveMessage( model.CurrentUser, model.DefaultDefinition.ToXmlString() ), 30000 );
        },
        replyMessage =>
        {
          var reply = (ReplyMessage<CommReportCustomDefinitionSaveMessage>)replyMessage;
          if(!reply.Success && !string.IsNullOrWhiteSpace( reply.Error ))
          {
            Home.ShowError( reply.Error );
            if(callback != null)
            {
              callback();
            }
            return;
          }
          Home.MainInstance.LoadCustomReportDefinitions( callback );
        },
        Model);
    }

    private void filterCommonButton_Click(object sender, RoutedEventArgs e)
    {
      Model.IsCommonFilterVisible = !Model.IsCommonFilterVisible;
    }

    private void filterCustomButton_Click(object sender, RoutedEventArgs e)
    {
      Model.IsCustomFilterVisible = !Model.IsCustomFilterVisible;
    }

    /// <summary>
    /// Guid.Empty when no export is pending.
    /// </summary>
    public Guid CurrentExportedReportId
    {
      get;
      set;
    }

    private void TextBox_KeyUp( object sender, KeyEventArgs e )
    {
      // Enter reloads the report, then returns focus to the page number box.
      if ( e.Key == Key.Return )
      {
        GeneratePreview();

        pageNumberTextBox.Focus();
      }
    }
  }
}
