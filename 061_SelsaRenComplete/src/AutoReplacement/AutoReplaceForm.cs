/*
 * Shows the auto-replacement entries as a two-column grid of find and replace texts, and lets the
 * user add, edit and delete them. LoadReplacements rebuilds the grid from the shared XmlDocument
 * returned by GetReplacements, and the add, edit and delete paths end by calling it again. Adding
 * and editing open AssignAutoReplacements dialogs. Deleting removes nodes from the document itself
 * and writes it back through SaveReplacements. m_changed records whether an edit dialog returned
 * OK or a deletion was saved, and callers read it through Changed after the form closes.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Janus.Windows.GridEX;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Metro;
using SelsaRen.Complete.Helpers;
using SelsaRen.Complete.Properties;
using SelsaRen.Common.UI;
using SelsaRen.Common.Formatting.UI.Properties;

namespace SelsaRen.Complete.AutoReplacement
{
	/// <summary>
	/// Dialog for managing the list of auto-replacements.
	/// </summary>
	[System.CLSCompliant(false)]
	public class AutoReplaceForm : MetroForm
	{
		#region Variables

		/// <summary>
		/// Set to true only after an edit dialog returns OK or a deletion is saved; nothing resets
		/// it, so once true it stays true for this form instance.
		/// </summary>
		private bool m_changed;
		private IContainer components;
		private AxMetroButton btnDelete;
		private AxMetroButton btnAdd;
		private AxMetroButton btnEdit;
		private TableLayoutPanel tableLayoutPanel1;
		private Button btnClose;
		private TableLayoutPanel tlpMain;
		private GridEX gridReplacements;
		private ContextMenuStrip contextMenuAutoReplacements;
		private ToolStripMenuItem contextNew;
		private ToolStripMenuItem contextEdit;
		private ToolStripMenuItem contextDelete;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public AutoReplaceForm()
		{
			InitializeComponent();

			//set control scaling to the current display DPI
			AutoScaleDimensions = new SizeF(6.0f, 13.0f);
			// Rescales the controls from the 6x13 base dimensions set above to the font metrics of
			// the current display.
			PerformAutoScale();

			Icon = Icon.FromHandle((Resources.Autoreplacement_manage_16).GetHicon());

			btnAdd.TitleImage = CommonIcons.Add_16;
			btnEdit.TitleImage = CommonIcons.Edit_16;
			btnDelete.TitleImage = CommonIcons.Delete_16;
			contextNew.Image = CommonIcons.Add_16;
			contextEdit.Image = CommonIcons.Edit_16;
			contextDelete.Image = CommonIcons.Delete_16;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether list of auto replacements is changed or not
		/// </summary>
		public bool Changed
		{
			get
			{
				return m_changed;
			}
		}

		#endregion

		#region Override methods
		/// <summary>
		/// Gets the help topic for the "Manage auto-replacements" dialog
		/// </summary>
		protected override string GetFullHelpUrl()
		{
			return HelpUrls.TOPIC_MANAGE_AUTO_REPLACEMENTS;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Handlers

		/// <summary>
		/// Load replacements
		/// </summary>
		private void LoadReplacements()
		{
			XmlDocument doc;
			XmlNode replace;

			// Set when any entry is rewritten during the loop, so the document is saved once at
			// the end rather than once per entry.
			bool isDirty = false;
			DataTable dt = new DataTable("replacement");
			// The grid is unbound before the rebuild, so it is left empty if the method returns
			// early.
			gridReplacements.DataSource = null;
			dt.Columns.Add().ColumnName = "find";
			dt.Columns.Add().ColumnName = "replace";

			doc = GetReplacements();

			//empty replacement file
			if (doc == null)
			{
				// With no document there is nothing to list, and the grid stays unbound.
				return;
			}

			foreach (XmlNode node in doc.SelectNodes("//Replacement"))
			{
				DataRow newRow = dt.NewRow();
				newRow["find"] = node.SelectSingleNode("@Find").InnerText;
				// An entry that keeps its replacement text in a Replace attribute is rewritten in
				// the shared document: <Replacement Find="a" Replace="b"/> becomes <Replacement
				// Find="a">b</Replacement>. After this, the element text is the only place the
				// replacement is read from.
				replace = node.SelectSingleNode("@Replace");
				if (replace != null)
				{
					node.InnerText = replace.InnerText;
					node.Attributes.Remove((XmlAttribute)replace);
					isDirty = true;
				}
				newRow["replace"] = node.InnerText;
				dt.Rows.Add(newRow);
			}

			DataSet ds = new DataSet();
			ds.Tables.Add(dt);
			// The member name "replacement" must match the DataTable name given above.
			gridReplacements.SetDataBinding(ds, "replacement");

			if (isDirty)
			{
				// A failed save is already reported and logged inside SaveReplacements; the grid
				// keeps the rewritten values either way.
				SaveReplacements(doc);
			}
		}

		/// <summary>
		/// Save replacements to file
		/// </summary>
		/// <param name="doc">XmlDocument object</param>
		private bool SaveReplacements(XmlDocument doc)
		{
            // Both catch branches show the exception to the user, log it and return false.
            // BTNDeleteClick uses false to skip marking a change and skip the reload.
            try
            {
                doc.Save(FileHelper.ReplacementFilePath);
            }
            catch (UnauthorizedAccessException ex)
            {
                AddinMessage.Instance.Exception(ex);
				CompleteLogger.Instance.Exception(ex);
                return false;
            }
            catch (Exception ex)
			{
				AddinMessage.Instance.Exception(ex);
				CompleteLogger.Instance.Exception(ex);
				return false;
			}

			return true;
		}

		private XmlDocument GetReplacements()
		{
			// Every read and write in this form calls this accessor, so entry rewrites and
			// deletions all act on the same document.
			return AutoReplacement.ReplacementDoc;
		}

		/// <summary>
		/// Form Load handle
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private void FormAutoReplaceLoad(object sender, EventArgs e)
		{
			LoadReplacements();
		}

		/// <summary>
		/// Close Button handle
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private void BTNCloseClick(object sender, EventArgs e)
		{
			// The result is Cancel even when entries were changed, so callers must check Changed
			// rather than the dialog result.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// Remove current item from auto replace list
		/// </summary>
		/// <param name="sender">Sender</param>
		/// <param name="e">Event args</param>
		private void BTNDeleteClick(object sender, EventArgs e)
		{
			// With nothing selected the method returns before the confirmation prompt is shown.
			if (gridReplacements.SelectedItems.Count == 0)
			{
				return;
			}

			if (AddinMessage.Instance.Question(GuiStrings.AUTOREPLACE_DELETE_ITEMS, MessageBoxButtons.YesNo) != DialogResult.Yes)
			{
				return;
			}

			// The using block disposes the waiting indicator on every exit, including the early
			// returns below.
			using (WaitingOperation wo = new WaitingOperation(this))
			{
				XmlDocument doc = GetReplacements();
				XmlNode node;

				//empty replacement file
				if (doc == null)
				{
					return;
				}

				foreach (GridEXSelectedItem item in gridReplacements.SelectedItems)
				{
					// Grid rows are matched to XML nodes by find text. The first Replacement
					// element in document order whose Find attribute equals that text is the one
					// removed.
					string find = item.GetRow().Cells["find"].Text;
					node = null;
					foreach (XmlNode candidate in doc.SelectNodes("//Replacement"))
					{
						XmlNode findAttribute = candidate.SelectSingleNode("@Find");
						if (findAttribute != null && findAttribute.InnerText == find)
						{
							node = candidate;
							break;
						}
					}
					if (node != null)
					{
						try
						{
							// Removal is tried under the /SelsaRenEdit root, then under /msSQLed.
							// If neither path finds a parent that holds the node, both exceptions
							// are swallowed and the entry stays in the document.
							doc.SelectSingleNode("/SelsaRenEdit/WordReplacements").RemoveChild(node);
						}
						catch
						{
							try
							{
								doc.SelectSingleNode("/msSQLed/WordReplacements").RemoveChild(node);
							}
							catch
							{
							}
						}
					}
				}

				// If the save fails, the method returns without setting m_changed or reloading the
				// grid.
				if (false == SaveReplacements(doc))
				{
					return;
				}
				
				m_changed = true;

				LoadReplacements();
			}
		}

		/// <summary>
		/// Handles keydown events for the result grid
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Param with event info</param>
		private void GridexKeyDown_Handle(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
			{
				// Uses the same handler as the Delete button, so the confirmation prompt still
				// appears.
				BTNDeleteClick(null, null);
			}
		}

		/// <summary>
		/// Handles double click events for the result grid
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Param with event info</param>
		private void GridexDblClick_Handle(object sender, Janus.Windows.GridEX.RowActionEventArgs e)
		{
			// Opens the editor for the current row's find text. The grid is reloaded after either
			// dialog result.
			AssignAutoReplacements f = new AssignAutoReplacements(((Janus.Windows.GridEX.GridEX)sender).GetRow().Cells["find"].Text);
			f.Text = "Edit auto-replacements";
			if(f.ShowDialog() == DialogResult.OK)
			{
				m_changed = true;
			}

			LoadReplacements();
		}

		/// <summary>
		/// Handles click events for the form buttons
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Param with event info</param>
		private void MetroButtonClick_Handle(object sender, EventArgs e)
		{
			// f stays null for any sender other than the two buttons, and then the method only
			// reloads the grid.
			AssignAutoReplacements f = null; 

			if(sender == btnAdd)
			{
				f = new AssignAutoReplacements();
				f.Text = "Create auto-replacement";
			}
			else if(sender == btnEdit)
			{
				// Any exception while reading the current row is swallowed, so f stays null and no
				// dialog opens.
				try
				{
					f = new AssignAutoReplacements(gridReplacements.GetRow().Cells["find"].Text);
					f.Text = "Edit auto-replacement";
				}
				catch(Exception)
				{}
			}

			if(f != null && f.ShowDialog() == DialogResult.OK)
			{
				m_changed = true;
			}

			LoadReplacements();
		}

		/// <summary>
		/// Handles click events for the context menu
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Param with event info</param>
		private void ContextMenuAutoReplacementsItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Hides the menu first so it does not stay open while a routed handler shows a dialog
			// or prompt.
			contextMenuAutoReplacements.Hide();

			if(e.ClickedItem == contextNew)
			{
				// The button is passed as sender because MetroButtonClick_Handle picks its action
				// by comparing the sender.
				MetroButtonClick_Handle(btnAdd, null);
				return;
			}

			if(e.ClickedItem == contextEdit)
			{
				MetroButtonClick_Handle(btnEdit, null);
				return;
			}

			if (e.ClickedItem == contextDelete)
			{
				BTNDeleteClick(null, null);
				return;
			}
		}

		private void AutoReplaceForm_Shown(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Handles auto-resizing of the replacments grid columns on column count changed event. 
		/// </summary>
		private void ReAutosizeColumns(object sender, EventArgs e)
		{
			// Runs on RowCountChanged. Both columns are auto-sized to their headers, and then
			// column 1 is held at a minimum width of 100; for example, a header width of 60
			// becomes 100.
			Janus.Windows.GridEX.GridEXColumn col = null;
			try
			{
				col = gridReplacements.RootTable.Columns[1];
				col.AutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayHeader;
				col.AutoSize();
				Janus.Windows.GridEX.GridEXColumn col2 = gridReplacements.RootTable.Columns[0];
				col2.AutoSizeMode = Janus.Windows.GridEX.ColumnAutoSizeMode.DisplayHeader;
				col2.AutoSize();
				if (col.Width < 100)
				{
					col.Width = 100;
				}
				return;
			}
			catch (Exception)
			{
				return;
			}
			finally
			{
				//check column width on each event and make sure than column will never have width less than 100px in any case
				if (col != null && col.Width < 100)
				{
					col.Width = 100;
				}
		}
		}

		/// <summary>
		/// Intercepts ESC key and closes the form instead of passing it further to the text editor, which would clear focus to the editor
		/// </summary>
		private void AutoReplaceForm_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set to true, so the form receives Escape before the focused control
			// does.
			if (e.KeyCode == Keys.Escape)
			{
				Close();
			}
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			components = new Container();
			GridEXLayout gridReplacements_DesignTimeLayout = new GridEXLayout();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(AutoReplaceForm));
			btnDelete = new AxMetroButton();
			btnAdd = new AxMetroButton();
			btnEdit = new AxMetroButton();
			tableLayoutPanel1 = new TableLayoutPanel();
			btnClose = new Button();
			tlpMain = new TableLayoutPanel();
			gridReplacements = new GridEX();
			contextMenuAutoReplacements = new ContextMenuStrip(components);
			contextNew = new ToolStripMenuItem();
			contextEdit = new ToolStripMenuItem();
			contextDelete = new ToolStripMenuItem();
			usrBottomBar.SuspendLayout();
			tableLayoutPanel1.SuspendLayout();
			tlpMain.SuspendLayout();
			((ISupportInitialize)gridReplacements).BeginInit();
			contextMenuAutoReplacements.SuspendLayout();
			SuspendLayout();
			// 
			// usrBottomBar
			// 
			usrBottomBar.Controls.Add(tableLayoutPanel1);
			usrBottomBar.Location = new Point(3, 471);
			usrBottomBar.Padding = new Padding(8, 5, 8, 3);
			usrBottomBar.Size = new Size(494, 41);
			// 
			// btnDelete
			// 
			btnDelete.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnDelete.BackColor = Color.White;
			btnDelete.ForeColor = Color.FromArgb(38, 38, 38);
			btnDelete.Location = new Point(158, 5);
			btnDelete.MaximumSize = new Size(75, 23);
			btnDelete.MinimumSize = new Size(75, 23);
			btnDelete.Name = "btnDelete";
			btnDelete.ReducedSpacing = true;
			btnDelete.ShowImage = true;
			btnDelete.Size = new Size(75, 23);
			btnDelete.TabIndex = 17;
			btnDelete.Text = "Delete";
			btnDelete.ToolTip = null;
			btnDelete.Click += new EventHandler(BTNDeleteClick);
			// 
			// btnAdd
			// 
			btnAdd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnAdd.BackColor = Color.White;
			btnAdd.ForeColor = Color.FromArgb(38, 38, 38);
			btnAdd.Location = new Point(8, 5);
			btnAdd.MaximumSize = new Size(75, 23);
			btnAdd.MinimumSize = new Size(75, 23);
			btnAdd.Name = "btnAdd";
			btnAdd.ReducedSpacing = true;
			btnAdd.ShowImage = true;
			btnAdd.Size = new Size(75, 23);
			btnAdd.TabIndex = 18;
			btnAdd.Tag = "BtnNew";
			btnAdd.Text = "New...";
			btnAdd.ToolTip = null;
			btnAdd.Click += new EventHandler(MetroButtonClick_Handle);
			// 
			// btnEdit
			// 
			btnEdit.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			btnEdit.BackColor = Color.White;
			btnEdit.ForeColor = Color.FromArgb(38, 38, 38);
			btnEdit.Location = new Point(83, 5);
			btnEdit.MaximumSize = new Size(75, 23);
			btnEdit.MinimumSize = new Size(75, 23);
			btnEdit.Name = "btnEdit";
			btnEdit.ReducedSpacing = true;
			btnEdit.ShowImage = true;
			btnEdit.Size = new Size(75, 23);
			btnEdit.TabIndex = 19;
			btnEdit.Tag = "BtnEdit";
			btnEdit.Text = "Edit...";
			btnEdit.ToolTip = null;
			btnEdit.Click += new EventHandler(MetroButtonClick_Handle);
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.AutoSize = true;
			tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			tableLayoutPanel1.ColumnCount = 4;
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			tableLayoutPanel1.Controls.Add(btnClose, 3, 0);
			tableLayoutPanel1.Dock = DockStyle.Fill;
			tableLayoutPanel1.Location = new Point(8, 5);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 1;
			tableLayoutPanel1.RowStyles.Add(new RowStyle());
			tableLayoutPanel1.Size = new Size(478, 33);
			tableLayoutPanel1.TabIndex = 0;
			// 
			// btnClose
			// 
			btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			btnClose.BackColor = Color.White;
			btnClose.DialogResult = DialogResult.Cancel;
			btnClose.FlatAppearance.BorderColor = Color.FromArgb(171, 171, 171);
			btnClose.FlatAppearance.MouseDownBackColor = Color.FromArgb(187, 187, 187);
			btnClose.FlatAppearance.MouseOverBackColor = Color.FromArgb(223, 223, 223);
			btnClose.FlatStyle = FlatStyle.Flat;
			btnClose.ForeColor = Color.FromArgb(38, 38, 38);
			btnClose.Location = new Point(400, 5);
			btnClose.Name = "btnClose";
			btnClose.Size = new Size(75, 25);
			btnClose.TabIndex = 20;
			btnClose.Text = "Close";
			btnClose.UseVisualStyleBackColor = false;
			btnClose.Click += new EventHandler(BTNCloseClick);
			// 
			// tlpMain
			// 
			tlpMain.ColumnCount = 6;
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
			tlpMain.ColumnStyles.Add(new ColumnStyle());
			tlpMain.ColumnStyles.Add(new ColumnStyle());
			tlpMain.ColumnStyles.Add(new ColumnStyle());
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
			tlpMain.Controls.Add(btnAdd, 1, 1);
			tlpMain.Controls.Add(btnEdit, 2, 1);
			tlpMain.Controls.Add(btnDelete, 3, 1);
			tlpMain.Controls.Add(gridReplacements, 1, 3);
			tlpMain.Dock = DockStyle.Fill;
			tlpMain.Location = new Point(3, 50);
			tlpMain.Name = "tlpMain";
			tlpMain.RowCount = 5;
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
			tlpMain.RowStyles.Add(new RowStyle());
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 15F));
			tlpMain.Size = new Size(494, 421);
			tlpMain.TabIndex = 23;
			// 
			// gridReplacements
			// 
			gridReplacements.AlternatingRowFormatStyle.BackColor = Color.White;
			gridReplacements.BackColor = Color.White;
			gridReplacements.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
			gridReplacements.CardBorders = false;
			gridReplacements.CardCaptionFormatStyle.BackColor = Color.White;
			gridReplacements.CardCaptionFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.CardColumnHeaderFormatStyle.BackColor = Color.FromArgb(234, 234, 234);
			gridReplacements.CardColumnHeaderFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.ColumnAutoResize = true;
			tlpMain.SetColumnSpan(gridReplacements, 4);
			gridReplacements.ContextMenuStrip = contextMenuAutoReplacements;
			gridReplacements.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
			gridReplacements.ControlStyle.ControlColor = Color.White;
			gridReplacements.ControlStyle.ControlTextColor = Color.FromArgb(68, 68, 68);
			gridReplacements.ControlStyle.HoverBaseColor = Color.FromArgb(223, 223, 223);
			gridReplacements.ControlStyle.HoverBlendColor = Color.White;
			gridReplacements.ControlStyle.ScrollBarColor = Color.FromArgb(223, 223, 223);
			gridReplacements.ControlStyle.WindowColor = Color.White;
			gridReplacements.ControlStyle.WindowTextColor = Color.FromArgb(38, 38, 38);
			gridReplacements_DesignTimeLayout.LayoutString = resources.GetString("gridReplacements_DesignTimeLayout.LayoutString");
			gridReplacements.DesignTimeLayout = gridReplacements_DesignTimeLayout;
			gridReplacements.Dock = DockStyle.Fill;
			gridReplacements.FilterRowFormatStyle.BackColor = Color.White;
			gridReplacements.FilterRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.FlatBorderColor = Color.FromArgb(171, 171, 171);
			gridReplacements.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
			gridReplacements.FocusCellFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			gridReplacements.FocusCellFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
			gridReplacements.Font = new Font("Segoe UI", 8.25F);
			gridReplacements.GridLineColor = Color.FromArgb(234, 234, 234);
			gridReplacements.GridLines = Janus.Windows.GridEX.GridLines.None;
			gridReplacements.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
			gridReplacements.GroupByBoxFormatStyle.BackColor = Color.White;
			gridReplacements.GroupByBoxFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.GroupByBoxInfoFormatStyle.BackColor = Color.White;
			gridReplacements.GroupByBoxInfoFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.GroupByBoxVisible = false;
			gridReplacements.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseRowStyle;
			gridReplacements.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
			gridReplacements.HeaderFormatStyle.BackColor = Color.FromArgb(234, 234, 234);
			gridReplacements.HeaderFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.HideSelection = Janus.Windows.GridEX.HideSelection.HighlightInactive;
			gridReplacements.LinkFormatStyle.BackColor = Color.White;
			gridReplacements.LinkFormatStyle.ForeColor = Color.FromArgb(43, 87, 154);
			gridReplacements.Location = new Point(11, 41);
			gridReplacements.Name = "gridReplacements";
			gridReplacements.NewRowFormatStyle.BackColor = Color.White;
			gridReplacements.NewRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.PreviewRowFormatStyle.BackColor = Color.FromArgb(38, 38, 38);
			gridReplacements.PreviewRowFormatStyle.ForeColor = Color.FromArgb(200, 200, 200);
			gridReplacements.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.CheckCurrentRow;
			gridReplacements.RowFormatStyle.BackColor = Color.White;
			gridReplacements.RowFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.RowHeaderFormatStyle.BackColor = Color.White;
			gridReplacements.RowHeaderFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.RowWithErrorsFormatStyle.BackColor = Color.White;
			gridReplacements.RowWithErrorsFormatStyle.ForeColor = Color.FromArgb(184, 59, 29);
			gridReplacements.SelectedFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			gridReplacements.SelectedFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.SelectedInactiveFormatStyle.BackColor = Color.FromArgb(223, 223, 223);
			gridReplacements.SelectedInactiveFormatStyle.ForeColor = Color.FromArgb(38, 38, 38);
			gridReplacements.Size = new Size(472, 362);
			gridReplacements.TabIndex = 21;
			gridReplacements.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
			gridReplacements.TableHeaderFormatStyle.BackColor = Color.White;
			gridReplacements.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
			gridReplacements.TotalRowFormatStyle.BackColor = Color.White;
			gridReplacements.TotalRowFormatStyle.ForeColor = Color.FromArgb(68, 68, 68);
			gridReplacements.TreeLines = false;
			gridReplacements.RowDoubleClick += new RowActionEventHandler(GridexDblClick_Handle);
			gridReplacements.RowCountChanged += new EventHandler(ReAutosizeColumns);
			gridReplacements.KeyDown += new KeyEventHandler(GridexKeyDown_Handle);
			// 
			// contextMenuAutoReplacements
			// 
			contextMenuAutoReplacements.Items.AddRange(new ToolStripItem[] { contextNew, contextEdit, contextDelete });
			contextMenuAutoReplacements.Name = "contextMenuAutoReplacements";
			contextMenuAutoReplacements.Size = new Size(108, 70);
			contextMenuAutoReplacements.ItemClicked += new ToolStripItemClickedEventHandler(ContextMenuAutoReplacementsItemClicked);
			// 
			// contextNew
			// 
			contextNew.BackColor = Color.Transparent;
			contextNew.ForeColor = SystemColors.ControlText;
			contextNew.ImageTransparentColor = Color.Magenta;
			contextNew.Name = "contextNew";
			contextNew.ShowShortcutKeys = false;
			contextNew.Size = new Size(107, 22);
			contextNew.Text = "New...";
			// 
			// contextEdit
			// 
			contextEdit.Name = "contextEdit";
			contextEdit.ShowShortcutKeys = false;
			contextEdit.Size = new Size(107, 22);
			contextEdit.Text = "Edit...";
			// 
			// contextDelete
			// 
			contextDelete.Name = "contextDelete";
			contextDelete.Size = new Size(107, 22);
			contextDelete.Text = "Delete";
			// 
			// AutoReplaceForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(500, 515);
			Controls.Add(tlpMain);
			HelpButton = true;
			KeyPreview = true;
			Margin = new Padding(4);
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new Size(500, 497);
			Name = "AutoReplaceForm";
			Padding = new Padding(3);
			Resizable = true;
			ShowHelpButton = true;
			ShowIcon = true;
			Text = "Auto-replacements";
			Load += new EventHandler(FormAutoReplaceLoad);
			Shown += new EventHandler(AutoReplaceForm_Shown);
			KeyDown += new KeyEventHandler(AutoReplaceForm_KeyDown);
			Controls.SetChildIndex(usrBottomBar, 0);
			Controls.SetChildIndex(tlpMain, 0);
			usrBottomBar.ResumeLayout(false);
			usrBottomBar.PerformLayout();
			tableLayoutPanel1.ResumeLayout(false);
			tlpMain.ResumeLayout(false);
			tlpMain.PerformLayout();
			((ISupportInitialize)gridReplacements).EndInit();
			contextMenuAutoReplacements.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion
	}
}
