/*
 * Shows the options dialog, which fills three option pages (general, style and export) from
 * AppSettings and switches between them with an accordion menu. On OK, it writes the pages back to
 * the settings and re-styles the graph in the view it was given. The OK handler compares the old
 * settings with the dialog's values before it overwrites them. It then uses those differences to
 * decide whether nodes are resized, their icons swapped or the layout re-run. Cancel and Escape
 * close the form without calling any page's SetValues, and Defaults only refills the pages.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DependencyExplorer.Controller;
using DependencyExplorer.Model;
using DependencyExplorer.Properties;
using DependencyExplorer.UI.Controls;
using DependencyExplorer.View.Controls.Options;
using DependencyExplorer.View.UI;
using DependencyExplorer.View.Utils;
using yWorks.yFiles.UI.Model;

namespace DependencyExplorer.UI.Dialogs
{
	public class OptionDialog : XtraForm
	{
		/// <summary>
		/// The option pages exist only after InitializeComponent, so LoadValues and the property
		/// assignments must stay below that call.
		/// </summary>
		public OptionDialog(DeContext model, DependencyExplorerControl view)
		{
			this.m_controller = new ControllerOptionDialog(model, this);
			this.m_view = view;
			this.m_model = model;
			this.InitializeComponent();
			this.exportOptions.LoadValues();
			this.layoutOptions.LoadValues();
			this.generalOptions.DependencyDepth = AppSettings.Instance.SelectedDepth;
			// Selects the first child of the hidden group element (General), so the accordion
			// highlight matches the frame's initial page.
			this.navigation.SelectElement(this.navigation.Elements[0].Elements[0]);
			this.navigationFrame.TransitionAnimationProperties.FrameInterval = 500;
			OptionDialog.ThemeOptions themeOptions = new OptionDialog.ThemeOptions();
			this.layoutOptions.SelectedIndex = AppSettings.Instance.SelectedStyle;
			Theme selectedTheme = AppSettings.Instance.SelectedTheme;
			// Maps the stored Theme enum to the skin name that the General page edits. A value
			// other than Blue, White or Dark falls back to Theming.GetDefaultTheme and skips the
			// graph redraw.
			if (selectedTheme != Theme.Blue)
			{
				if (selectedTheme != Theme.White)
				{
					if (selectedTheme != Theme.Dark)
					{
						themeOptions.Theme = Theming.GetDefaultTheme();
					}
					else
					{
						themeOptions.Theme = "Visual Studio 2013 Dark";
						this.m_view.Graph.InvalidateDisplays();
					}
				}
				else
				{
					themeOptions.Theme = "Visual Studio 2013 Light";
					this.m_view.Graph.InvalidateDisplays();
				}
			}
			else
			{
				themeOptions.Theme = "Visual Studio 2013 Blue";
				this.m_view.Graph.InvalidateDisplays();
			}
			this.generalOptions.ThemeOptions = themeOptions;
			this.SetIcons();
		}

		/// <summary>
		/// The skin name currently chosen on the General page, which btnOk_Click matches against
		/// three fixed strings.
		/// </summary>
		public string m_selectedTheme
		{
			get
			{
				return this.generalOptions.ThemeOptions.Theme;
			}
		}

		protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
		{
			return new DependencyExplorer.View.Styles.FormStyle.NoIconFormPainter(this, base.LookAndFeel);
		}

		/// <summary>
		/// Escape closes the form, and the key is still passed to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				base.Close();
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void ApplyUILanguage()
		{
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			base.Close();
		}

		/// <summary>
		/// Only refills the pages with defaults; nothing reaches AppSettings unless OK is pressed
		/// afterwards.
		/// </summary>
		private void btnDefaults_Click(object sender, EventArgs e)
		{
			this.exportOptions.LoadDefaults();
			this.generalOptions.LoadDefaultValues();
			this.layoutOptions.LoadDefaultValues();
			this.generalOptions.Refresh();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The comparisons below must run before AppSettings is overwritten here and by
			// SetValues, because afterwards the old and new values would be equal. This flag is
			// true when the style index changed.
			bool flag = AppSettings.Instance.SelectedStyle != this.layoutOptions.SelectedIndex;
			// True when the nullable marker text is unchanged, so it is negated in the resize test
			// below.
			bool flag2 = AppSettings.Instance.OptionsSettings.ColumnNullableTxt.Equals(this.layoutOptions.ColumnNullableTxt);
			AppSettings.Instance.IsSchemaIncludedChanged = (AppSettings.Instance.OptionsSettings.HeaderIncludeSchema != this.layoutOptions.HeaderIncludeSchema);
			// True when any of the datatype, key or nullable column toggles changed.
			bool flag3 = AppSettings.Instance.OptionsSettings.ColumnDatatype != this.layoutOptions.ColumnDatatype || AppSettings.Instance.OptionsSettings.ColumnKey != this.layoutOptions.ColumnKey || AppSettings.Instance.OptionsSettings.ColumnNullable != this.layoutOptions.ColumnNullable;
			AppSettings.Instance.SelectedStyle = this.layoutOptions.SelectedIndex;
			// Set when the theme moves into or out of Dark, meaning the light or inverted icon
			// sets must be swapped.
			bool flag4 = false;
			// Icons are replaced only when style index 1 is in effect after the update.
			bool flag5 = AppSettings.Instance.SelectedStyle == 1;
			// Suffix for icon dictionary keys: empty for light themes, "_inv" for Dark. For
			// example, a primary-key column resolves "PrimaryKey_inv" under Dark and "PrimaryKey"
			// otherwise.
			string text = string.Empty;
			// The three checks are independent. If the skin name matches none of them,
			// SelectedTheme, the background colours and the suffix stay as they were.
			if (this.m_selectedTheme == "Visual Studio 2013 Light")
			{
				if (AppSettings.Instance.SelectedTheme == Theme.Dark)
				{
					flag4 = true;
				}
				AppSettings.Instance.SelectedTheme = Theme.White;
				this.m_view.GraphOverviewControl.BackColor = (this.m_view.GraphControl.BackColor = System.Drawing.Color.White);
				this.m_view.RegisterGraphControl();
			}
			if (this.m_selectedTheme == "Visual Studio 2013 Blue")
			{
				if (AppSettings.Instance.SelectedTheme == Theme.Dark)
				{
					flag4 = true;
				}
				AppSettings.Instance.SelectedTheme = Theme.Blue;
				this.m_view.GraphOverviewControl.BackColor = (this.m_view.GraphControl.BackColor = System.Drawing.Color.White);
				this.m_view.RegisterGraphControl();
			}
			if (this.m_selectedTheme == "Visual Studio 2013 Dark")
			{
				if (AppSettings.Instance.SelectedTheme != Theme.Dark)
				{
					flag4 = true;
				}
				AppSettings.Instance.SelectedTheme = Theme.Dark;
				// The dark theme's graph and overview background is RGB (37, 37, 37).
				this.m_view.GraphOverviewControl.BackColor = (this.m_view.GraphControl.BackColor = System.Drawing.Color.FromArgb(37, 37, 37));
				text = "_inv";
				this.m_view.RegisterGraphControl();
			}
			AppSettings.Instance.SetCurrentColumnTheme();
			this.exportOptions.SetValues();
			this.generalOptions.SetValues();
			this.layoutOptions.SetValues();
			// Applies the chosen skin to the default look and feel.
			DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle(this.generalOptions.ThemeOptions.Theme);
			DependencyExplorer.View.Styles.NodeStyle.NodeStaticData nodeStaticData = new DependencyExplorer.View.Styles.NodeStyle.NodeStaticData();
			// The node list is materialised with ToList before the loop, which calls SetBounds on
			// those nodes.
			foreach (yWorks.yFiles.UI.Model.INode node in this.m_view.Graph.Nodes.ToList<yWorks.yFiles.UI.Model.INode>())
			{
				DependencyExplorer.View.Styles.NodeStyle.NodeStyle nodeStyle = node.Style as DependencyExplorer.View.Styles.NodeStyle.NodeStyle;
				// Node sizes are recalculated only when the style, the nullable text or a column
				// toggle changed.
				if (flag || !flag2 || flag3)
				{
					System.Drawing.SizeF size;
					// Size precedence: constraint sizing when constraints are shown and the table
					// or view has at least one, then column sizing for tables and views when
					// columns are shown, otherwise the plain size.
					if (AppSettings.Instance.ShowConstrains && (nodeStyle.Object as DependencyExplorer.Model.Database_Model.TableViewModel)?.Constraints != null && ((nodeStyle.Object as DependencyExplorer.Model.Database_Model.TableViewModel)?.Constraints.Count > 0))
					{
						size = ControllerDependencyExplorerControl.CalculateNodeSizeWithConstraints(nodeStyle.Object, this.m_model);
					}
					else if (AppSettings.Instance.ShowColumns && (nodeStyle.Object.ObjectClass.Equals(SelsaRen.Common.Dependency.ItemClass.@Table) || nodeStyle.Object.ObjectClass.Equals(SelsaRen.Common.Dependency.ItemClass.View)))
					{
						size = ControllerDependencyExplorerControl.CalculateNodeSizeWithColumns(nodeStyle.Object, this.m_model);
					}
					else
					{
						size = ControllerDependencyExplorerControl.CalculateNodeSize(nodeStyle.Object, this.m_model);
					}
					// Keeps the node's X and Y and replaces only its width and height.
					this.m_view.Graph.SetBounds(node, new yWorks.Canvas.Geometry.Structs.RectD(node.Layout.X, node.Layout.Y, (double)size.Width, (double)size.Height));
				}
				// Colours are rebuilt for every node on each OK, whatever changed.
				nodeStyle.Colors = new DependencyExplorer.Model.NodeColorCustomization(nodeStyle.Object, false);
				// Under style 1, icons are refreshed when the dark state flipped or the style
				// itself changed.
				if (flag5 && (flag4 || flag))
				{
					System.Collections.Generic.IList<DependencyExplorer.Model.Database_Model.ColumnModel> list = (nodeStyle.Object as DependencyExplorer.Model.Database_Model.TableViewModel)?.Columns;
					if (list != null && list.Count > 0)
					{
						foreach (DependencyExplorer.Model.Database_Model.ColumnModel columnModel in list.ToList<DependencyExplorer.Model.Database_Model.ColumnModel>())
						{
							// Key icons are checked in order primary, foreign, unique. A column
							// flagged as more than one gets only the first match, and a column
							// with none keeps its current image.
							if (columnModel.IsPrimaryKey)
							{
								columnModel.ObjectImage = nodeStaticData.SvgDictionaryImages["PrimaryKey" + text];
							}
							else if (columnModel.IsForeignKey)
							{
								columnModel.ObjectImage = nodeStaticData.SvgDictionaryImages["ForeignKey" + text];
							}
							else if (columnModel.IsUniqueKey)
							{
								columnModel.ObjectImage = nodeStaticData.SvgDictionaryImages["Activate" + text];
							}
						}
					}
					// The node icon key is the object class text plus the theme suffix.
					nodeStyle.ObjectSvgImage = nodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass + text];
				}
			}
			AppSettings.Instance.SelectedDepth = Convert.ToInt32(this.generalOptions.DependencyDepth);
			this.m_view.Graph.InvalidateDisplays();
			// When the style changed, the stored layout is re-applied through MorphLayout with a
			// zero duration.
			if (flag && this.m_view.Model.Layout != null)
			{
				this.m_view.GraphControl.MorphLayout(this.m_view.Model.Layout, TimeSpan.Zero, null);
			}
			Settings.Default.Save();
			base.Close();
		}

		private void navigation_SelectedElementChanged(object sender, DevExpress.XtraBars.Navigation.SelectedElementChangedEventArgs e)
		{
			// The position of the clicked entry inside the group element is used directly as the
			// frame page index. This relies on GeneralMenu, LayoutMenu and ExportMenu being in the
			// same order as the frame's pages.
			int num = this.navigation.Elements[0].Elements.IndexOf(e.Element);
			this.navigationFrame.SelectedPageIndex = num;
			this.m_lastIndexTabSelected = num;
		}

		private void OptionDialog_Load(object sender, EventArgs e)
		{
			this.ApplyUILanguage();
		}

		private void SetIcons()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The frame's Pages list and the group element's children are added in matching order,
		/// which navigation_SelectedElementChanged depends on.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnCancel = new SimpleButton();
			this.btnOk = new SimpleButton();
			this.navigation = new DevExpress.XtraBars.Navigation.AccordionControl();
			this.accordionControlElement2 = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.GeneralMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.LayoutMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.ExportMenu = new DevExpress.XtraBars.Navigation.AccordionControlElement();
			this.navigationFrame = new DevExpress.XtraBars.Navigation.NavigationFrame();
			this.pageGeneralOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.generalOptions = new GeneralOptions();
			this.pageLayoutOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.layoutOptions = new LayoutOptions();
			this.pageExportOptions = new DevExpress.XtraBars.Navigation.NavigationPage();
			this.exportOptions = new ExportOptions();
			this.labelControl1 = new LabelControl();
			this.labelControl2 = new LabelControl();
			this.btnDefaults = new SimpleButton();
			this.accordionControlSeparator1 = new DevExpress.XtraBars.Navigation.AccordionControlSeparator();
			((System.ComponentModel.ISupportInitialize)this.navigation).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.navigationFrame).BeginInit();
			this.navigationFrame.SuspendLayout();
			this.pageGeneralOptions.SuspendLayout();
			this.pageLayoutOptions.SuspendLayout();
			this.pageExportOptions.SuspendLayout();
			base.SuspendLayout();
			this.btnCancel.Location = new System.Drawing.Point(410, 447);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.btnOk.Location = new System.Drawing.Point(325, 447);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 3;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.navigation.AllowItemSelection = true;
			this.navigation.AnimationType = DevExpress.XtraBars.Navigation.AnimationType.None;
			this.navigation.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[]
			{
				this.accordionControlElement2
			});
			this.navigation.Location = new System.Drawing.Point(12, 12);
			this.navigation.Name = "navigation";
			this.navigation.ScrollBarMode = DevExpress.XtraBars.Navigation.ScrollBarMode.Hidden;
			this.navigation.Size = new System.Drawing.Size(112, 166);
			this.navigation.TabIndex = 5;
			this.navigation.SelectedElementChanged += new DevExpress.XtraBars.Navigation.SelectedElementChangedEventHandler(this.navigation_SelectedElementChanged);
			this.accordionControlElement2.Elements.AddRange(new DevExpress.XtraBars.Navigation.AccordionControlElement[]
			{
				this.GeneralMenu,
				this.LayoutMenu,
				this.ExportMenu
			});
			this.accordionControlElement2.Expanded = true;
			this.accordionControlElement2.HeaderVisible = false;
			this.accordionControlElement2.Name = "accordionControlElement2";
			this.accordionControlElement2.Text = "Element2";
			this.GeneralMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[]
			{
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)
			});
			this.GeneralMenu.Name = "GeneralMenu";
			this.GeneralMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.GeneralMenu.Text = "General";
			this.LayoutMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[]
			{
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)
			});
			this.LayoutMenu.Name = "LayoutMenu";
			this.LayoutMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.LayoutMenu.Text = "Style";
			this.ExportMenu.HeaderTemplate.AddRange(new DevExpress.XtraBars.Navigation.HeaderElementInfo[]
			{
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Image),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.Text),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.HeaderControl),
				new DevExpress.XtraBars.Navigation.HeaderElementInfo(DevExpress.XtraBars.Navigation.HeaderElementType.ContextButtons)
			});
			this.ExportMenu.Name = "ExportMenu";
			this.ExportMenu.Style = DevExpress.XtraBars.Navigation.ElementStyle.Item;
			this.ExportMenu.Text = "Export";
			this.navigationFrame.Controls.Add(this.pageGeneralOptions);
			this.navigationFrame.Controls.Add(this.pageLayoutOptions);
			this.navigationFrame.Controls.Add(this.pageExportOptions);
			this.navigationFrame.Location = new System.Drawing.Point(122, 10);
			this.navigationFrame.Name = "navigationFrame";
			this.navigationFrame.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[]
			{
				this.pageGeneralOptions,
				this.pageLayoutOptions,
				this.pageExportOptions
			});
			this.navigationFrame.SelectedPage = this.pageGeneralOptions;
			this.navigationFrame.Size = new System.Drawing.Size(363, 423);
			this.navigationFrame.TabIndex = 6;
			this.navigationFrame.Text = "navigationFrame1";
			this.pageGeneralOptions.Caption = "pageGeneralOptions";
			this.pageGeneralOptions.Controls.Add(this.generalOptions);
			this.pageGeneralOptions.Name = "pageGeneralOptions";
			this.pageGeneralOptions.Size = new System.Drawing.Size(363, 423);
			this.generalOptions.DependencyDepth = 1;
			this.generalOptions.IncludeSystemObjects = false;
			this.generalOptions.Location = new System.Drawing.Point(0, 0);
			this.generalOptions.Name = "generalOptions";
			this.generalOptions.Size = new System.Drawing.Size(359, 420);
			this.generalOptions.TabIndex = 0;
			this.generalOptions.ThemeOptions = null;
			this.pageLayoutOptions.Caption = "pageLayoutOptions";
			this.pageLayoutOptions.Controls.Add(this.layoutOptions);
			this.pageLayoutOptions.Name = "pageLayoutOptions";
			this.pageLayoutOptions.Size = new System.Drawing.Size(363, 423);
			this.layoutOptions.ColumnDatatype = false;
			this.layoutOptions.ColumnKey = false;
			this.layoutOptions.ColumnNullable = false;
			this.layoutOptions.ColumnNullableTxt = "N";
			this.layoutOptions.HeaderBold = false;
			this.layoutOptions.HeaderIncludeSchema = false;
			this.layoutOptions.HeaderNameOnlyBold = false;
			this.layoutOptions.HeaderSeparator = false;
			this.layoutOptions.KeyAK = false;
			this.layoutOptions.KeyFK = false;
			this.layoutOptions.KeyIcons = false;
			this.layoutOptions.KeyPK = false;
			this.layoutOptions.KeyPKSeparator = false;
			this.layoutOptions.KeyTrimmedSides = false;
			this.layoutOptions.Location = new System.Drawing.Point(0, -4);
			this.layoutOptions.Name = "layoutOptions";
			this.layoutOptions.SelectedIndex = -1;
			this.layoutOptions.Size = new System.Drawing.Size(363, 436);
			this.layoutOptions.SyntaxDatatypes = false;
			this.layoutOptions.SyntaxKeys = false;
			this.layoutOptions.TabIndex = 0;
			this.pageExportOptions.Controls.Add(this.exportOptions);
			this.pageExportOptions.Name = "pageExportOptions";
			this.pageExportOptions.Size = new System.Drawing.Size(363, 423);
			this.exportOptions.AlignCenter = false;
			this.exportOptions.AlignLeft = false;
			this.exportOptions.AlignRight = false;
			this.exportOptions.Author = "";
			this.exportOptions.AuthorOptional = false;
			this.exportOptions.Bold = false;
			this.exportOptions.DateAndTimeOptional = false;
			this.exportOptions.DateTimeFormat = "";
			this.exportOptions.DateTimePosition = "";
			this.exportOptions.HeaderFooterPosition = "";
			this.exportOptions.HeaderFooterText = "";
			this.exportOptions.HeaderOptional = CheckState.Unchecked;
			this.exportOptions.ImgPath = "";
			this.exportOptions.ImgPosition = "";
			this.exportOptions.Italic = false;
			this.exportOptions.Legal = "";
			this.exportOptions.LegalOptional = false;
			this.exportOptions.Location = new System.Drawing.Point(0, 0);
			this.exportOptions.Name = "exportOptions";
			this.exportOptions.SelectedColor = System.Drawing.Color.Black;
			this.exportOptions.SelectedFont = "";
			this.exportOptions.SelectedFontSize = 7;
			this.exportOptions.Size = new System.Drawing.Size(363, 408);
			this.exportOptions.TabIndex = 0;
			this.exportOptions.Underline = false;
			this.exportOptions.Watermark = "";
			this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 11f);
			this.labelControl1.Appearance.Options.UseFont = true;
			this.labelControl1.Location = new System.Drawing.Point(19, 7);
			this.labelControl1.Name = "labelControl1";
			this.labelControl1.Size = new System.Drawing.Size(31, 18);
			this.labelControl1.TabIndex = 3;
			this.labelControl1.Text = "Style";
			this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 11f);
			this.labelControl2.Appearance.Options.UseFont = true;
			this.labelControl2.Location = new System.Drawing.Point(10, 86);
			this.labelControl2.Name = "labelControl2";
			this.labelControl2.Size = new System.Drawing.Size(64, 18);
			this.labelControl2.TabIndex = 4;
			this.labelControl2.Text = "Advanced";
			this.btnDefaults.Location = new System.Drawing.Point(10, 447);
			this.btnDefaults.Name = "btnDefaults";
			this.btnDefaults.Size = new System.Drawing.Size(75, 23);
			this.btnDefaults.TabIndex = 7;
			this.btnDefaults.Text = "Defaults";
			this.btnDefaults.Click += new EventHandler(this.btnDefaults_Click);
			this.accordionControlSeparator1.Name = "accordionControlSeparator1";
			base.AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			base.ClientSize = new System.Drawing.Size(495, 480);
			base.Controls.Add(this.navigationFrame);
			base.Controls.Add(this.btnDefaults);
			base.Controls.Add(this.navigation);
			base.Controls.Add(this.btnOk);
			base.Controls.Add(this.btnCancel);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "OptionDialog";
			base.Padding = new System.Windows.Forms.Padding(10);
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Options";
			base.Load += new EventHandler(this.OptionDialog_Load);
			((System.ComponentModel.ISupportInitialize)this.navigation).EndInit();
			((System.ComponentModel.ISupportInitialize)this.navigationFrame).EndInit();
			this.navigationFrame.ResumeLayout(false);
			this.pageGeneralOptions.ResumeLayout(false);
			this.pageLayoutOptions.ResumeLayout(false);
			this.pageExportOptions.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		private ControllerOptionDialog m_controller;

		private int m_lastIndexTabSelected;

		private DeContext m_model;

		private DependencyExplorerControl m_view;

		private SimpleButton btnCancel;

		private SimpleButton btnOk;

		private DevExpress.XtraBars.Navigation.AccordionControl navigation;

		private DevExpress.XtraBars.Navigation.AccordionControlElement accordionControlElement2;

		private DevExpress.XtraBars.Navigation.AccordionControlElement GeneralMenu;

		private DevExpress.XtraBars.Navigation.AccordionControlElement LayoutMenu;

		private DevExpress.XtraBars.Navigation.AccordionControlElement ExportMenu;

		private DevExpress.XtraBars.Navigation.NavigationFrame navigationFrame;

		private DevExpress.XtraBars.Navigation.NavigationPage pageGeneralOptions;

		private DevExpress.XtraBars.Navigation.NavigationPage pageLayoutOptions;

		private DevExpress.XtraBars.Navigation.NavigationPage pageExportOptions;

		private GeneralOptions generalOptions;

		private LayoutOptions layoutOptions;

		private ExportOptions exportOptions;

		private LabelControl labelControl1;

		private LabelControl labelControl2;

		private SimpleButton btnDefaults;

		private DevExpress.XtraBars.Navigation.AccordionControlSeparator accordionControlSeparator1;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Carries the selected skin name between the constructor, the General page and
		/// btnOk_Click.
		/// </summary>
		public class ThemeOptions : IThemeOptions
		{
			public string Theme { get; set; }
		}
	}
}
