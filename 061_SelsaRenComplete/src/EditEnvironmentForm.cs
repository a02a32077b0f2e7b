/*
 * A dialog for editing a table of environments in a grid, where each row has a name and a colour
 * stored as an ARGB integer. The Color column is painted as a filled swatch and edited through a
 * hidden PictureBox that opens a ColorDialog. A new row is rejected when its name is empty or
 * matches an existing one, and that rejection also keeps the form open on the next close attempt.
 * An environment cannot be deleted while any row of the coloring table still refers to its name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Complete.Properties;
using Janus.Windows.GridEX;

using SelsaRen.Common.Metro;

namespace SelsaRen.Complete
{
	public class EditEnvironmentForm : MetroForm
	{
		private DataTable m_dataEnvironments;
		/// <summary>
		/// Only read when deleting, to find rows that still refer to an environment.
		/// </summary>
		private DataTable m_dataColoring;
			
		private string colName;
		private string currentName;

		private IContainer components;
		private TableLayoutPanel tblLayPnlForBtns;
		private Button btnOk;
		private Button btnCancel;
		private GridEX dataGridEnvironments;
		private PictureBox ctrlColorSelector;
		private AxMetroButton btnNewEnvironment;
		private AxMetroButton btnDeleteEnvironment;
		private DataSet dataSet2;

		public EditEnvironmentForm(DataTable dataEnvironments, DataTable dataColoring)
		{
			m_dataEnvironments=dataEnvironments;
			m_dataColoring=dataColoring;

			InitializeComponent();
		}

		/// <summary>
		/// When false, the next InitCustomEdit does not open the colour dialog; it is set back to
		/// true after each custom edit starts.
		/// </summary>
		private bool m_openColorDialog= true;
		/// <summary>
		/// Position of the most recently added row, or -1 until one is added.
		/// </summary>
		private int m_lastInsertedRow = -1;
		private void EditEnvironmentForm_Load(object sender, EventArgs e)
		{
			dataGridEnvironments.SetDataBinding(m_dataEnvironments, "");
			// RetrieveStructure builds columns from the bound table, so the Color column settings
			// below rely on that table having a Color column.
			dataGridEnvironments.RetrieveStructure();

			dataGridEnvironments.RootTable.Columns["Color"].AllowSize=false;
			dataGridEnvironments.RootTable.Columns["Color"].Width=80;
			// Custom drawing and editing send this column to OnGridControlDrawGridArea and the
			// InitCustomEdit/EndCustomEdit handlers.
			dataGridEnvironments.RootTable.Columns["Color"].OwnerDrawnMode=ColumnOwnerDrawnMode.Custom;
			dataGridEnvironments.RootTable.Columns["Color"].EditType = EditType.Custom;

			// These two handlers are subscribed here and removed again in btnCancel_Click.
			dataGridEnvironments.AddingRecord+=new CancelEventHandler(checkRecord);
			dataGridEnvironments.RecordAdded+=new EventHandler(recordAdded_Handler); 
		}
		/// <summary>
		/// False after a new row is rejected, so the next close is cancelled once.
		/// </summary>
		private bool m_closingFormValidation = true;
		private void checkRecord(object sender, CancelEventArgs e)
		{
		    try
		    {
		        // Cells[0] is treated as the Name column.
		        if (((GridEX)sender).CurrentRow.Cells[0].Value.ToString() == "")
		        {
		            e.Cancel = true;
		            AddinMessage.Instance.Info("Name of environment cannot be empty");
		            m_openColorDialog = false;
		            m_closingFormValidation = false;
		            return;
		        }

		        foreach (GridEXRow row in dataGridEnvironments.GetRows())
		        {

		            if (((GridEX)sender).CurrentRow.Cells[0].Value.ToString() == row.Cells["Name"].Value.ToString())
		            {
		                e.Cancel = true;
		                AddinMessage.Instance.Info("Name of environment alredy exist, please change it");
		                m_openColorDialog = false;
		                m_closingFormValidation = false;
		                return;
		            }
		        }
		    }
		    catch (Exception ex)
		    {
		        AddinMessage.Instance.Info(ex.Message);
		        // The message is shown first, then the exception is rethrown to the grid.
		        throw;
		    }

		}

		private void OnGridControlDrawGridArea( object sender, DrawGridAreaEventArgs e )
		{
			if (e.Column.Key.CompareTo("Color")==0)
			{
				// Setup.
				Color backColor = Color.FromKnownColor(KnownColor.Window);
				object val = e.Row.Cells[e.Column].Value;

				if ( (val != null) && (val != DBNull.Value) )
				{
					// The stored integer is read as ARGB; for example, -65536 (0xFFFF0000) paints
					// opaque red.
					backColor = Color.FromArgb(Convert.ToInt32(val));
				}

				// Fill the row's cell color.
				using (Brush backgroundBrush = new SolidBrush(backColor))
				{
					e.Graphics.FillRectangle(backgroundBrush, e.Bounds);
				}

				// Marking the event handled stops the grid from also drawing the raw number.
				e.Handled = true;
			}
			
		}

		private void dataGridEnvironments_InitCustomEdit(object sender, InitCustomEditEventArgs e)
		{
			e.EditControl = ctrlColorSelector;

			Color backColor = Color.FromKnownColor(KnownColor.Window);

			if ( (e.Value != null) && (e.Value != DBNull.Value) )
			{
				backColor = Color.FromArgb( Convert.ToInt32(e.Value) );
			}


			ctrlColorSelector.BackColor = backColor;
			// Opening the dialog straight away lets a single cell edit choose a colour.
			if (m_openColorDialog)
			{
				ctrlColorSelector_Click(ctrlColorSelector, null);
			}
			m_openColorDialog= true;
		}

		private void dataGridEnvironments_EndCustomEdit(object sender, EndCustomEditEventArgs e)
		{
			if (!e.CancelUpdate)
			{
				// ToArgb matches the FromArgb read in the draw handler; a cancelled update leaves
				// the cell value unchanged.
				e.Value = ctrlColorSelector.BackColor.ToArgb();
				e.DataChanged = true;
			}
		}

		private void ctrlColorSelector_Click(object sender, EventArgs e)
		{
			
			ColorDialog dialog = new ColorDialog();

			dialog.Color = ctrlColorSelector.BackColor;

			// If the dialog is cancelled, BackColor keeps its old value, so EndCustomEdit writes
			// that value back.
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				ctrlColorSelector.BackColor = dialog.Color;
			}
			
		}

		private void btnNewEnvironment_Click(object sender, EventArgs e)
		{
			// Adding is only allowed from here until recordAdded_Handler turns it off again.
			dataGridEnvironments.AllowAddNew= InheritableBoolean.True;
			dataGridEnvironments.MoveToNewRecord();
			// An empty name makes checkRecord reject the row unless the user types a name.
			dataGridEnvironments.CurrentRow.Cells["Name"].Value = string.Empty;
		}

		private void recordAdded_Handler(object sender, EventArgs e)
		{
			dataGridEnvironments.AllowAddNew=InheritableBoolean.False;
			m_lastInsertedRow = ((GridEX)sender).CurrentRow.Position;
			m_openColorDialog= true;
		}

		private void btnDeleteEnvironment_Click(object sender, EventArgs e)
		{
			if (dataGridEnvironments.CurrentRow!=null)
			{
				if (dataGridEnvironments.CurrentRow.RowType==RowType.NewRecord)
				{
					AddinMessage.Instance.Info(this, "It is not possible to delete insertion row");
					return;
				}

				try 
				{
					// Any answer other than Yes, including Cancel, aborts the delete.
					if (AddinMessage.Instance.Question(GuiStrings.ENVIRONMENT_DEL, MessageBoxButtons.YesNoCancel)!=DialogResult.Yes)
					{
						return;
					}

					foreach (DataRow row in m_dataColoring.Rows)
					{
						// An Environment value that is not a string becomes null here and never
						// matches.
						if (row["Environment"] as string==dataGridEnvironments.CurrentRow.Cells[0].Value.ToString())
						{
							AddinMessage.Instance.Warning(GuiStrings.ENVIRONMENT_CANNOT_DEL, MessageBoxButtons.OK);
							return;					
						}
					}
					dataGridEnvironments.CurrentRow.Delete();
				}
				catch(Exception ex)
				{
					AddinMessage.Instance.Warning(ex.Message, MessageBoxButtons.OK);
				}
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			dataGridEnvironments.AddingRecord-=new CancelEventHandler(checkRecord);
			dataGridEnvironments.RecordAdded-=new EventHandler(recordAdded_Handler); 
			Close();
		}

		private void btnOKEventHandler(object sender, EventArgs e)
		{
			// Commits pending grid edits; the button's DialogResult then closes the form, which
			// OnClosing may still cancel.
			dataGridEnvironments.UpdateData();
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (!m_closingFormValidation)
			{
				// Clearing DialogResult keeps the modal dialog open, and resetting the flag limits
				// this to a single blocked close.
				DialogResult=DialogResult.None;
				m_closingFormValidation=true;
				e.Cancel=true;
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Reads the name of the row recorded by CellValueChanged, then warns if another row
		/// already has that name.
		/// </summary>
		private void dataGridEnvironments_CellEdited(object sender, ColumnActionEventArgs e)
		{
			try
			{
				foreach (GridEXRow row in dataGridEnvironments.GetRows())
				{
					if (row.Position == curRow)
					{
						currentName = row.Cells["Name"].Value.ToString();
					}
				}
				foreach (GridEXRow row in dataGridEnvironments.GetRows())
				{
					// curRow stays -1 until CellValueChanged has run, and no comparison is made
					// before then.
					if (curRow >= 0 && row.Position != curRow &&
					    row.Cells["Name"].Value.ToString() == currentName && colName != null)
					{
						foreach (GridEXRow rr in dataGridEnvironments.GetRows())
						{

							if (rr.Position == curRow)
							{
								((GridEX)sender).CurrentRow.Cells[0].Value = colName;
							}
						}
						
						AddinMessage.Instance.Info("Name of environment alredy exist, please change it");
						return;
					}
				}
			}
			catch (Exception ex)
			{
				AddinMessage.Instance.Info(ex.Message);
				throw;
			}
		}

		/// <summary>
		/// Records the current row's name and position for CellEdited to check; a null value
		/// records nothing.
		/// </summary>
		private void dataGridEnvironments_CellValueChanged(object sender, ColumnActionEventArgs e)
		{
			if (((GridEX)sender).CurrentRow.Cells[0].Value != null)
			{
				colName = ((GridEX)sender).CurrentRow.Cells[0].Value.ToString();
				curRow = ((GridEX)sender).CurrentRow.Position;
			}

		}
		private int curRow = -1;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			GridEXLayout dataGridEnvironments_DesignTimeLayout = new GridEXLayout();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(EditEnvironmentForm));
			this.tblLayPnlForBtns = new TableLayoutPanel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.dataGridEnvironments = new GridEX();
			this.ctrlColorSelector = new PictureBox();
			this.btnNewEnvironment = new AxMetroButton();
			this.btnDeleteEnvironment = new AxMetroButton();
			this.dataSet2 = new DataSet();
			this.usrBottomBar.SuspendLayout();
			this.tblLayPnlForBtns.SuspendLayout();
			((ISupportInitialize)(this.dataGridEnvironments)).BeginInit();
			((ISupportInitialize)(this.ctrlColorSelector)).BeginInit();
			((ISupportInitialize)(this.dataSet2)).BeginInit();
			this.SuspendLayout();
			// 
			// usrBottomBar
			// 
			this.usrBottomBar.Controls.Add(this.tblLayPnlForBtns);
			this.usrBottomBar.Location = new Point(1, 344);
			this.usrBottomBar.Size = new Size(403, 41);
			// 
			// tblLayPnlForBtns
			// 
			this.tblLayPnlForBtns.ColumnCount = 2;
			this.tblLayPnlForBtns.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tblLayPnlForBtns.ColumnStyles.Add(new ColumnStyle());
			this.tblLayPnlForBtns.Controls.Add(this.btnOk, 0, 0);
			this.tblLayPnlForBtns.Controls.Add(this.btnCancel, 1, 0);
			this.tblLayPnlForBtns.Dock = DockStyle.Fill;
			this.tblLayPnlForBtns.Location = new Point(10, 5);
			this.tblLayPnlForBtns.Name = "tblLayPnlForBtns";
			this.tblLayPnlForBtns.RowCount = 1;
			this.tblLayPnlForBtns.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tblLayPnlForBtns.Size = new Size(383, 31);
			this.tblLayPnlForBtns.TabIndex = 6;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.BackColor = Color.White;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
			this.btnOk.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
			this.btnOk.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
			this.btnOk.FlatStyle = FlatStyle.Flat;
			this.btnOk.ForeColor = Color.FromArgb(38, 38, 38);
			this.btnOk.Location = new Point(224, 3);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 25);
			this.btnOk.TabIndex = 6;
			this.btnOk.Text = "OK";
			this.btnOk.UseVisualStyleBackColor = false;
			this.btnOk.Click += new EventHandler(this.btnOKEventHandler);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.BackColor = Color.White;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
			this.btnCancel.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
			this.btnCancel.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
			this.btnCancel.FlatStyle = FlatStyle.Flat;
			this.btnCancel.ForeColor = Color.FromArgb(38, 38, 38);
			this.btnCancel.Location = new Point(305, 3);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = false;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// dataGridEnvironments
			// 
			this.dataGridEnvironments.AllowDelete = InheritableBoolean.True;
			this.dataGridEnvironments.AlternatingRowFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.BackColor = Color.White;
			this.dataGridEnvironments.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			this.dataGridEnvironments.CardBorders = false;
			this.dataGridEnvironments.CardCaptionFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.CardCaptionFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.CardColumnHeaderFormatStyle.BackColor = Color.FromArgb(234, 234, 234);
			this.dataGridEnvironments.CardColumnHeaderFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.ColumnAutoResize = true;
			this.dataGridEnvironments.ControlStyle.ButtonAppearance = ButtonAppearance.FlatBorderless;
			this.dataGridEnvironments.ControlStyle.ControlColor = Color.White;
			this.dataGridEnvironments.ControlStyle.ControlTextColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.ControlStyle.HoverBaseColor = Color.FromArgb(223, 223, 223);
			this.dataGridEnvironments.ControlStyle.HoverBlendColor = Color.White;
			this.dataGridEnvironments.ControlStyle.ScrollBarColor = Color.FromArgb(223, 223, 223);
			this.dataGridEnvironments.ControlStyle.WindowColor = Color.White;
			this.dataGridEnvironments.ControlStyle.WindowTextColor = Color.FromArgb(38, 38, 38);
			dataGridEnvironments_DesignTimeLayout.LayoutString = resources.GetString("dataGridEnvironments_DesignTimeLayout.LayoutString");
			this.dataGridEnvironments.DesignTimeLayout = dataGridEnvironments_DesignTimeLayout;
			this.dataGridEnvironments.FilterRowFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.FilterRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.FlatBorderColor = Color.FromArgb(171, 171, 171);
			this.dataGridEnvironments.FocusCellDisplayMode = FocusCellDisplayMode.UseFocusCellFormatStyle;
			this.dataGridEnvironments.FocusCellFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			this.dataGridEnvironments.FocusCellFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.FocusStyle = FocusStyle.None;
			this.dataGridEnvironments.Font = new Font("Segoe UI", 8.25F);
			this.dataGridEnvironments.GridLineColor = Color.FromArgb(234, 234, 234);
			this.dataGridEnvironments.GridLines = GridLines.Both;
			this.dataGridEnvironments.GridLineStyle = GridLineStyle.Solid;
			this.dataGridEnvironments.GroupByBoxFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.GroupByBoxFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.GroupByBoxInfoFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.GroupByBoxInfoFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.GroupByBoxVisible = false;
			this.dataGridEnvironments.GroupRowVisualStyle = GroupRowVisualStyle.UseRowStyle;
			this.dataGridEnvironments.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
			this.dataGridEnvironments.HeaderFormatStyle.BackColor = Color.FromArgb(234, 234, 234);
			this.dataGridEnvironments.HeaderFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.LinkFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.LinkFormatStyle.ForeColor = Color.FromArgb(43, 87, 154);
			this.dataGridEnvironments.Location = new Point(13, 88);
			this.dataGridEnvironments.Margin = new Padding(0);
			this.dataGridEnvironments.Name = "dataGridEnvironments";
			this.dataGridEnvironments.NewRowFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.NewRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.PreviewRowFormatStyle.BackColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.PreviewRowFormatStyle.ForeColor = Color.FromArgb(200, 200, 200);
			this.dataGridEnvironments.RightToLeft = RightToLeft.No;
			this.dataGridEnvironments.RowCheckStateBehavior = RowCheckStateBehavior.CheckCurrentRow;
			this.dataGridEnvironments.RowFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.RowFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.RowHeaderFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.RowHeaderFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.RowWithErrorsFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.RowWithErrorsFormatStyle.ForeColor = Color.FromArgb(184, 59, 29);
			this.dataGridEnvironments.SelectedFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			this.dataGridEnvironments.SelectedFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.SelectedInactiveFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			this.dataGridEnvironments.SelectedInactiveFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			this.dataGridEnvironments.Size = new Size(378, 240);
			this.dataGridEnvironments.TabIndex = 4;
			this.dataGridEnvironments.TabKeyBehavior = TabKeyBehavior.ControlNavigation;
			this.dataGridEnvironments.TableHeaderFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.ThemedAreas = ThemedArea.None;
			this.dataGridEnvironments.TotalRowFormatStyle.BackColor = Color.White;
			this.dataGridEnvironments.TotalRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			this.dataGridEnvironments.TreeLines = false;
			this.dataGridEnvironments.UpdateOnLeave = false;
			this.dataGridEnvironments.CellValueChanged += new ColumnActionEventHandler(this.dataGridEnvironments_CellValueChanged);
			this.dataGridEnvironments.CellEdited += new ColumnActionEventHandler(this.dataGridEnvironments_CellEdited);
			this.dataGridEnvironments.DrawGridArea += new DrawGridAreaEventHandler(this.OnGridControlDrawGridArea);
			this.dataGridEnvironments.InitCustomEdit += new InitCustomEditEventHandler(this.dataGridEnvironments_InitCustomEdit);
			this.dataGridEnvironments.EndCustomEdit += new EndCustomEditEventHandler(this.dataGridEnvironments_EndCustomEdit);
			// 
			// ctrlColorSelector
			// 
			this.ctrlColorSelector.BackColor = Color.Transparent;
			this.ctrlColorSelector.Location = new Point(306, 282);
			this.ctrlColorSelector.Name = "ctrlColorSelector";
			this.ctrlColorSelector.Size = new Size(85, 28);
			this.ctrlColorSelector.TabIndex = 5;
			this.ctrlColorSelector.TabStop = false;
			this.ctrlColorSelector.Visible = false;
			this.ctrlColorSelector.Click += new EventHandler(this.ctrlColorSelector_Click);
			// 
			// btnNewEnvironment
			// 
			this.btnNewEnvironment.Anchor = AnchorStyles.Left;
			this.btnNewEnvironment.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnNewEnvironment.BackColor = Color.Transparent;
			this.btnNewEnvironment.Location = new Point(13, 60);
			this.btnNewEnvironment.Margin = new Padding(3, 3, 0, 3);
			this.btnNewEnvironment.MaximumSize = new Size(75, 25);
			this.btnNewEnvironment.MinimumSize = new Size(75, 25);
			this.btnNewEnvironment.Name = "btnNewEnvironment";
			this.btnNewEnvironment.Padding = new Padding(2, 0, 0, 0);
			this.btnNewEnvironment.ShowImage = true;
			this.btnNewEnvironment.Size = new Size(75, 25);
			this.btnNewEnvironment.TabIndex = 7;
			this.btnNewEnvironment.Tag = "New";
			this.btnNewEnvironment.Text = "New";
			this.btnNewEnvironment.TitleImage = (Image)resources.GetObject("btnNewEnvironment.TitleImage");
			this.btnNewEnvironment.ToolTip = null;
			this.btnNewEnvironment.Click += new EventHandler(this.btnNewEnvironment_Click);
			// 
			// btnDeleteEnvironment
			// 
			this.btnDeleteEnvironment.Anchor = AnchorStyles.Left;
			this.btnDeleteEnvironment.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.btnDeleteEnvironment.BackColor = Color.Transparent;
			this.btnDeleteEnvironment.Location = new Point(91, 60);
			this.btnDeleteEnvironment.Margin = new Padding(3, 3, 0, 3);
			this.btnDeleteEnvironment.MaximumSize = new Size(75, 25);
			this.btnDeleteEnvironment.MinimumSize = new Size(75, 25);
			this.btnDeleteEnvironment.Name = "btnDeleteEnvironment";
			this.btnDeleteEnvironment.Padding = new Padding(2, 0, 0, 0);
			this.btnDeleteEnvironment.ShowImage = true;
			this.btnDeleteEnvironment.Size = new Size(75, 25);
			this.btnDeleteEnvironment.TabIndex = 9;
			this.btnDeleteEnvironment.Tag = "Remove";
			this.btnDeleteEnvironment.Text = "Delete";
			this.btnDeleteEnvironment.TitleImage = (Image)resources.GetObject("btnDeleteEnvironment.TitleImage");
			this.btnDeleteEnvironment.ToolTip = null;
			this.btnDeleteEnvironment.Click += new EventHandler(this.btnDeleteEnvironment_Click);
			// 
			// dataSet2
			// 
			this.dataSet2.DataSetName = "NewDataSet";
			// 
			// EditEnvironmentForm
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(405, 386);
			this.Controls.Add(this.btnDeleteEnvironment);
			this.Controls.Add(this.btnNewEnvironment);
			this.Controls.Add(this.ctrlColorSelector);
			this.Controls.Add(this.dataGridEnvironments);
			this.Margin = new Padding(4);
			this.Name = "EditEnvironmentForm";
			this.Text = "Edit environment";
			this.Load += new EventHandler(this.EditEnvironmentForm_Load);
			this.Controls.SetChildIndex(this.usrBottomBar, 0);
			this.Controls.SetChildIndex(this.dataGridEnvironments, 0);
			this.Controls.SetChildIndex(this.ctrlColorSelector, 0);
			this.Controls.SetChildIndex(this.btnNewEnvironment, 0);
			this.Controls.SetChildIndex(this.btnDeleteEnvironment, 0);
			this.usrBottomBar.ResumeLayout(false);
			this.tblLayPnlForBtns.ResumeLayout(false);
			((ISupportInitialize)(this.dataGridEnvironments)).EndInit();
			((ISupportInitialize)(this.ctrlColorSelector)).EndInit();
			((ISupportInitialize)(this.dataSet2)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
