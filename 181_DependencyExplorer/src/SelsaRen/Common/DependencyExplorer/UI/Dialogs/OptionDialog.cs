/*
 * Runs a modal options dialog that loads general, layout and export settings into three option
 * controls and lets the user switch between them from an accordion menu. The constructor turns the
 * stored theme enum into a skin name held in a ThemeOptions object. On OK, btnOk_Click turns that
 * name back into the enum and compares the controls with AppSettings to decide what must change.
 * It then walks every graph node to resize it, recolor it or swap its icons, redraws, relayouts
 * when node sizes changed, and saves the settings.
 */
using System;
using System.Linq;
using DependencyExplorer.Model;
using DependencyExplorer.Model.Database_Model;
using DependencyExplorer.View.Styles.FormStyle;
using DependencyExplorer.View.Styles.NodeStyle;
using System.Windows.Forms;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.UI;
using SelsaRen.Common.DependencyExplorer.Controller;
using SelsaRen.Common.DependencyExplorer.Model;
using SelsaRen.Common.DependencyExplorer.View.Controls.Options;
using SelsaRen.Common.DependencyExplorer.View.UI;
using DevExpress.LookAndFeel;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using yWorks.Graph;
using yWorks.Layout;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;
using SizeF = System.Drawing.SizeF;
using View = global::DependencyExplorer.View;
using Model = global::DependencyExplorer.Model;

namespace SelsaRen.Common.DependencyExplorer.UI.Dialogs
{
    public partial class OptionDialog : XtraForm
    {
        private readonly SelsaRen.Common.DependencyExplorer.Model.DeContext m_model;
        private readonly DependencyExplorerControl m_view;
        /// <summary>
        /// Created in the constructor before InitializeComponent runs; it receives the model and
        /// this dialog.
        /// </summary>
        ControllerOptionDialog m_controller;

        private int m_lastIndexTabSelected;
        public OptionDialog(DeContext model, DependencyExplorerControl view)
        {
            m_controller = new ControllerOptionDialog(model, this);

            m_view = view;
            m_model = model;

            // The option controls exist only after this call, so every LoadValues call and the
            // menu selection must come after it.
            InitializeComponent();

            exportOptions.LoadValues();
            layoutOptions.LoadValues();
            generalOptions.LoadValues();

            //default opened tab
            navigation.SelectElement(navigation.Elements[0].Elements[0]);

            // The frame animates page switches with a 500 frame interval when the accordion
            // selection changes.
            navigationFrame.TransitionAnimationProperties.FrameInterval = 500;

            ThemeOptions themeOptions = new ThemeOptions();
            layoutOptions.SelectedIndex = AppSettings.Instance.SelectedStyle;
            // Turns the stored Theme enum into one of three skin names, and btnOk_Click matches
            // those same strings. If GetDefaultTheme returns any other name, btnOk_Click's switch
            // matches no case and SelectedTheme stays as it was.
            switch (AppSettings.Instance.SelectedTheme)
            {
                case Theme.Blue:
                    themeOptions.Theme = "Visual Studio 2013 Blue";
                    m_view.Graph.InvalidateDisplays();
                    break;
                case Theme.White:
                    themeOptions.Theme = "Visual Studio 2013 Light";
                    m_view.Graph.InvalidateDisplays();
                    break;
                case Theme.Dark:
                    themeOptions.Theme = "Visual Studio 2013 Dark";
                    m_view.Graph.InvalidateDisplays();
                    break;
                default:
                    themeOptions.Theme = Theming.GetDefaultTheme();
                    break;
            }
            generalOptions.ThemeOptions = themeOptions;

            SetIcons();
        }

        /// <summary>
        /// Reads the skin name from the ThemeOptions object set in the constructor, so it reflects
        /// whatever the general options control now holds.
        /// </summary>
        public string m_selectedTheme { get { return generalOptions.ThemeOptions.Theme; } }

        protected override DevExpress.Skins.XtraForm.FormPainter CreateFormBorderPainter()
        {
            return new NoIconFormPainter(this, LookAndFeel);
        }

        /// <summary>
        /// Escape closes the dialog without setting DialogResult, unlike Cancel. The key is still
        /// passed to the base handler afterwards.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
                Close();
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void ApplyUILanguage()
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Only resets the three option controls; nothing is written to AppSettings or the graph
        /// until OK is pressed.
        /// </summary>
        private void btnDefaults_Click(object sender, EventArgs e)
        {
            exportOptions.LoadDefaults();
            generalOptions.LoadDefaultValues();
            layoutOptions.LoadDefaultValues();
            generalOptions.Refresh();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // These flags compare stored settings with the controls' current values. They must be
            // taken before SelectedStyle is reassigned below and before the SetValues calls, or
            // every comparison would see equal values.
            bool refreshLayout = AppSettings.Instance.SelectedStyle == layoutOptions.SelectedIndex ? false : true;

            bool nullableChanged = AppSettings.Instance.OptionsSettings.ColumnNullableTxt.Equals(layoutOptions.ColumnNullableTxt) ? false : true;

            AppSettings.Instance.IsSchemaIncludedChanged = AppSettings.Instance.OptionsSettings.HeaderIncludeSchema == layoutOptions.HeaderIncludeSchema ? false : true;

            // True if the datatype or key column flag differs, or if the nullable flag differs.
            // Example: stored datatype and key match the controls but nullable goes from false to
            // true, so !(true && true) || true gives true.
            bool othercolumnchanges = !(AppSettings.Instance.OptionsSettings.ColumnDatatype == layoutOptions.ColumnDatatype &&
                AppSettings.Instance.OptionsSettings.ColumnKey == layoutOptions.ColumnKey) || AppSettings.Instance.OptionsSettings.ColumnNullable != layoutOptions.ColumnNullable;

            AppSettings.Instance.SelectedStyle = layoutOptions.SelectedIndex;

            bool refreshIcons = false;
            // Read after SelectedStyle was just assigned, so this reflects the newly chosen style
            // index.
            bool showColors = AppSettings.Instance.SelectedStyle == 1 ? true : false;

            string invIcon = string.Empty;

            // Light and Blue need new icons only when leaving Dark, and Dark needs them when
            // entering from any other theme. Only Dark sets invIcon, which selects the alternate
            // icon keys.
            switch (m_selectedTheme)
            {
                case "Visual Studio 2013 Light":
                    if (AppSettings.Instance.SelectedTheme == Theme.Dark)
                        refreshIcons = true;

                    AppSettings.Instance.SelectedTheme = Theme.White;

                    m_view.GraphControl.BackColor = m_view.GraphOverviewControl.BackColor = Color.White;
                    m_view.RegisterGraphControl();
                    break;
                case "Visual Studio 2013 Blue":
                    if (AppSettings.Instance.SelectedTheme == Theme.Dark)
                        refreshIcons = true;

                    AppSettings.Instance.SelectedTheme = Theme.Blue;

                    Color gridBlueEmptyRegionColor = Color.White;
                    m_view.GraphControl.BackColor = m_view.GraphOverviewControl.BackColor = gridBlueEmptyRegionColor;

                    m_view.RegisterGraphControl();
                    break;
                case "Visual Studio 2013 Dark":
                    if (AppSettings.Instance.SelectedTheme != Theme.Dark)
                        refreshIcons = true;

                    AppSettings.Instance.SelectedTheme = Theme.Dark;

                    Color gridDarkEmptyRegionColor = Color.FromArgb(37, 37, 37);
                    invIcon = "_inv";
                    m_view.GraphControl.BackColor = m_view.GraphOverviewControl.BackColor = gridDarkEmptyRegionColor;

                    m_view.RegisterGraphControl();
                    break;
            }
            // Runs after SelectedTheme is updated, so the column theme follows the new choice.
            AppSettings.Instance.SetCurrentColumnTheme();

            exportOptions.SetValues();
            generalOptions.SetValues();
            layoutOptions.SetValues();

            // Applies the chosen skin application-wide through the default look and feel.
            UserLookAndFeel.Default.SetSkinStyle(generalOptions.ThemeOptions.Theme);

            //apply all changes  
            var nodes = m_view.Graph.Nodes.ToList();
            NodeStaticData nodeStaticData = new NodeStaticData();
            foreach (var node in nodes.ToList())
            {
                var nodeStyle = node.Style as global::DependencyExplorer.View.Styles.NodeStyle.NodeStyle;

                // Node sizes are recalculated only when the style or a column display option
                // changed. Constraint sizing takes precedence over column sizing, and column
                // sizing over the plain size.
                if (refreshLayout || nullableChanged || othercolumnchanges)
                {
                    SizeF vs;
                    if (AppSettings.Instance.ShowConstrains && ((nodeStyle.Object as TableViewModel)?.Constraints != null &&
                                                                (nodeStyle.Object as TableViewModel)?.Constraints.Count > 0))
                        vs = ControllerDependencyExplorerControl.CalculateNodeSizeWithConstraints(nodeStyle.Object, m_model);
                    else if (AppSettings.Instance.ShowColumns &&
                             (nodeStyle.Object.ObjectClass.Equals(ItemClass.tcRefTable) ||
                              nodeStyle.Object.ObjectClass.Equals(ItemClass.tcViewTable)))
                        vs = ControllerDependencyExplorerControl.CalculateNodeSizeWithColumns(nodeStyle.Object, m_model);
                    else
                        vs = ControllerDependencyExplorerControl.CalculateNodeSize(nodeStyle.Object, m_model);

                    // Keeps the node's current X and Y position and replaces only its width and
                    // height.
                    Compatibility.GraphCompat.SetBounds(m_view.Graph, node, new yWorks.Geometry.RectD(node.Layout.X, node.Layout.Y, vs.Width, vs.Height));
                }

                // Colors are rebuilt for every node on every OK, whatever else changed.
                nodeStyle.Colors = new NodeColorCustomization(nodeStyle.Object, false);

                // Icons are swapped only when the new style index is 1 and the style or the
                // light/dark icon set changed.
                if (showColors && (refreshLayout || refreshIcons))
                {
                    var listColumn = (nodeStyle.Object as TableViewModel)?.Columns;
                    if (listColumn != null && listColumn.Count > 0)
                    {
                        foreach (var column in listColumn.ToList())
                        {
                            // A primary key icon wins over foreign key, which wins over unique
                            // key. Keys are base name plus suffix, so Dark looks up
                            // "PrimaryKey_inv" and the other themes look up "PrimaryKey".
                            if (column.IsPrimaryKey)
                                column.ObjectImage = nodeStaticData.SvgDictionaryImages["PrimaryKey" + invIcon];
                            else if (column.IsForeignKey)
                                column.ObjectImage = nodeStaticData.SvgDictionaryImages["ForeignKey" + invIcon];
                            else if (column.IsUniqueKey)
                                column.ObjectImage = nodeStaticData.SvgDictionaryImages["Activate" + invIcon];
                        }
                    }

                    {
                        // The node's own icon is keyed by its ObjectClass name plus the same
                        // suffix.
                        nodeStyle.ObjectSvgImage = nodeStaticData.SvgDictionaryImages[nodeStyle.Object.ObjectClass.ToString() + invIcon];
                    }
                }
            }

            AppSettings.Instance.SelectedDepth = Convert.ToInt32(generalOptions.DependencyDepth);

            m_view.Graph.InvalidateDisplays();
            // Relayout only when node sizes were recalculated and a layout exists; TimeSpan.Zero applies it
            // without animation.
            if ((refreshLayout || nullableChanged || othercolumnchanges) && m_view.Model.Layout != null)
            {
                m_view.GraphControl.MorphLayout(m_view.Model.Layout, TimeSpan.Zero);
            }

            // Settings are saved only on OK; Cancel and Escape close the dialog without reaching
            // this call.
            Properties.Settings.Default.Save();

            Close();
        }

        private void navigation_SelectedElementChanged(object sender, SelectedElementChangedEventArgs e)
        {
            // The position in the inner menu list becomes the page index, which depends on the
            // menu items and the frame pages being added in the same order: General, Layout,
            // Export.
            var index = navigation.Elements[0].Elements.IndexOf(e.Element);
            navigationFrame.SelectedPageIndex = index;
            m_lastIndexTabSelected = index;
        }

        private void OptionDialog_Load(object sender, EventArgs e)
        {
            ApplyUILanguage();
        }


        private void SetIcons()
        {
        }

        #region ThemeOptions class

        public class ThemeOptions : IThemeOptions
        {
            public string Theme { get; set; }
        }

        #endregion
    }
}
