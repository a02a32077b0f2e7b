/*
 * Static helpers for Windows Forms screens built on Janus and SyntaxEditor controls. They
 * normalize tooltip texts across a control tree, toggle a busy cursor on a shared main form, and
 * read the selected record row from grids. They also copy combo box items to and from string
 * arrays and load syntax definitions from embedded resources. MainForm and IsGUIMode are
 * process-wide static state that callers set before use.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Janus.Windows.ButtonBar;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.StatusBar;

namespace SelsaRen.Common.UI
{
    public class UiHelper
    {
        private static Form mainForm;
        private static Boolean isGuiMode;
        const string ttAdd = " ";

        /// <summary>
        /// Null or empty text becomes an empty string; other text is trimmed and gets ttAdd
        /// appended, e.g. "  Save " becomes "Save ".
        /// </summary>
        private static string NormalizeTooltip(string toolTipText)
        {
            return (!string.IsNullOrEmpty(toolTipText)) ? toolTipText.Trim() + ttAdd : string.Empty;
        }

        /// <summary>
        /// Add space at the end of all controls ToolTipText's found within collection
        /// </summary>
        /// <remarks>
        /// This is done to improve user experience: all tooltips will look better (at least with Server 2003 and XP)
        /// </remarks>
        /// <param name="controlCollection">Parent control collection to drill down into</param>
        public static void NormalizeControls(Control.ControlCollection controlCollection)
        {
            // Children are processed before the control itself, so nested toolbars, bars and
            // panels at any depth are reached.
            foreach (Control ctrl in controlCollection)
            {
                if (ctrl.Controls.Count > 0)
                {
                    NormalizeControls(ctrl.Controls);
                }

                if (ctrl is UIRebar)
                {
                    foreach (UICommand cmd in ((UIRebar)ctrl).CommandManager.Commands)
                    {
                        cmd.ToolTipText = NormalizeTooltip(cmd.ToolTipText);
                    }
                }
                else if (ctrl is UIButton)
                {
                    UIButton btn = (UIButton)ctrl;
                    btn.ToolTipText = NormalizeTooltip(btn.ToolTipText);
                }
                else if (ctrl is ButtonBar)
                {
                    foreach (ButtonBarGroup grp in ((ButtonBar)ctrl).Groups)
                    {
                        foreach (ButtonBarItem item in grp.Items)
                        {
                            item.ToolTipText = NormalizeTooltip(item.ToolTipText);
                        }
                    }
                }
                else if (ctrl is UIStatusBar)
                {
                    foreach (UIStatusBarPanel panel in ((UIStatusBar)ctrl).Panels)
                    {
                        panel.ToolTipText = NormalizeTooltip(panel.ToolTipText);
                    }
                }
                else if (ctrl is UIGroupBox)
                {
                    // A group box caption is normalized here, not a tooltip.
                    Control gb = (UIGroupBox)ctrl;
                    gb.Text = NormalizeTooltip(gb.Text);
                }
                
            }
        } // NormalizeControls

        public static Form MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        } // MainForm

        public static void SetBusy(Boolean busy)
        {
            // Does nothing until MainForm has been assigned.
            if (mainForm == null) return;

            if (busy)
            {
                mainForm.Cursor = Cursors.AppStarting;
            }
            else
            {
                mainForm.Cursor = Cursors.Default;
            }
        } // SetBusy

        public static Boolean IsGUIMode
        {
            set { isGuiMode = value; }
            get { return isGuiMode; }
        } // IsGUIMode

        /// <summary>
        /// Only the first selected item counts, and the result is null unless that row is a data
        /// record, so group headers and other row types are excluded.
        /// </summary>
        public static GridEXRow GetSelectedRow(GridEX grex)
        {
            if (grex.SelectedItems.Count == 0)
                return null;

            var row = grex.SelectedItems[0].GetRow();
            
            if (row == null || row.RowType != Janus.Windows.GridEX.RowType.Record)
                return null;

            return row;
        }

        public static GridEXRow GetRowFromSender(object sender)
        {
            return GetSelectedRow(sender as GridEX);
        }

        public static GridEXRow GetRowFromCmSender(object sender)
        {
            var castSender = sender as UIContextMenu;
            // The grid is the control the context menu was opened on.
            var grid = castSender.SourceControl as GridEX;
            return GetSelectedRow(grid);
        }

        //get
        public static String[] CmbGetItems(UIComboBox cmb)
        {
            // Copies each item's Text in order, giving an empty array for an empty combo box.
            int count = cmb.Items.Count;
            string[] items = new String[count];

            for (int i = 0; i < count; i++)
            {
                items[i] = cmb.Items[i].Text;
            }

            return items;
        }

        //set
        public static void CmbSetItems(UIComboBox cmb, string[] items)
        {
            // Uses image index 0 for every item.
            CmbSetItems(cmb, items, 0); //default index
        }

        //set
        public static void CmbSetItems(UIComboBox cmb, string[] items, int imageIndex)
        {
            // The box is cleared first, so a null array leaves it empty rather than unchanged.
            cmb.Items.Clear();

            if (items == null)
                return;

            foreach (string s in items)
            {
                cmb.Items.Add(new UIComboBoxItem(s, imageIndex));
            }
        }

        public static void CmbSetItems(UIComboBox cmb, string[] items, Image image)
        {
            // Every added item shares the same Image instance.
            cmb.Items.Clear();

            if (items == null)
                return;

            foreach (string s in items)
            {
                UIComboBoxItem item = new UIComboBoxItem(s);
                item.Image = image;
                cmb.Items.Add(item);
            }
        }

        /// <summary>
        /// Applies xml language definition to specified editor
        /// </summary>
        /// <param name="editor">Editor to apply syntax</param>
        /// <param name="filePath">Resource containing xml language definition</param>
        public static void ApplySyntaxFormat(ref SyntaxEditor editor, String filePath)
        {
            // filePath is the name of a manifest resource embedded in the assembly that holds
            // UiHelper, not a path on disk.
            editor.Document.LoadLanguageFromXml(Assembly.GetAssembly(typeof(UiHelper)).GetManifestResourceStream(filePath), 0);
        }

    } // UiHelper
}
