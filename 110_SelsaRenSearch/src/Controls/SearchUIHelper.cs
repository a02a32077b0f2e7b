using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;

namespace SelsaRen.Search.Controls
{

    internal static class SearchUIHelper
    {
        /// <summary>
        /// Major version of this assembly, passed as the format argument for the settings folder
        /// path.
        /// </summary>
        private static readonly int s_major = Assembly.GetExecutingAssembly().GetName().Version.Major;
        private static string s_configPath;

        public static Session TempSession { get; set; }

        /// <summary>
        /// Worked out once and cached. Later calls return the same path.
        /// </summary>
        public static string SettingsFolder => s_configPath ?? (s_configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), StringUtility.Format(@"SelsaRen\SelsaRenSearch", s_major)));
        
        private static string s_optionsFilePath;
        /// <summary>
        /// Options.xml inside SettingsFolder, cached on first use.
        /// </summary>
        public static string OptionsFilePath => s_optionsFilePath ?? (s_optionsFilePath = Path.Combine(SettingsFolder, "Options.xml"));

        /// <summary>
        /// Select Combobox item by its text
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="TextValue"></param>
        public static void SetIndexByText(CheckedComboBoxEdit cmb, string TextValue)
        {
            //Don't set text if it already has the correct item selected.
            if (cmb.Text == TextValue)
            {
                return;
            }

            for (int i = 0; i < cmb.Properties.Items.Count; i++)
            {
                // Match is exact and case-sensitive on Description. The first match wins, and no
                // match leaves the selection unchanged.
                if (cmb.Properties.Items[i].Description == TextValue)
                {
                    cmb.EditValue = cmb.Properties.Items[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Select Combobox item by its text
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="TextValue"></param>
        public static void SetIndexByText(ImageComboBoxEdit cmb, string TextValue)
        {
            //Don't set text if it already has the correct item selected.
            if (cmb.Text == TextValue)
            {
                // Even when the text already matches, SelectedIndex is set again to the first item
                // with that description.
                cmb.SelectedIndex = cmb.Properties.Items.IndexOf(cmb.Properties.Items.Where(i => i.Description == TextValue).FirstOrDefault());
                return;
            }

            for (int i = 0; i < cmb.Properties.Items.Count; i++)
            {
                if (cmb.Properties.Items[i].Description == TextValue)
                {
                    cmb.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Get string from row column by column name 
        /// </summary>
        /// <param name="row"></param>
        /// <param name="columnCaption"></param>
        /// <param name="ignoreCase"></param>
        /// <param name="exactMatch"></param>
        /// <returns></returns>
        public static string GetRowsColumnStringValue(DataRow row, string columnCaption, bool ignoreCase, bool exactMatch)
        {
            try
            {
                // Ordinal comparison, with or without case.
                StringComparison comparisonType = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;

                foreach (DataColumn column in row.Table.Columns)
                {
                    if (exactMatch)
                    {
                        // Returns the first matching column in table order. A null or DBNull value
                        // yields null, the same as no match.
                        if (string.Equals(column.ColumnName, columnCaption, comparisonType))
                        {
                            object val = row[column];
                            return val != null && val != System.DBNull.Value ? val.ToString() : null;//there should not be problem in retunrimg always object as its cast to string in return statment however for possible fut preaks in cases were its value is null or db null is must to leave it IMO
                        }
                    }
                    else
                    {
                        // Substring match. "Name" also hits "ObjectName", so column order decides
                        // which one wins.
                        if (column.ColumnName.IndexOf(columnCaption, comparisonType) != -1)
                        {
                            object val = row[column];
                            return val != null && val != System.DBNull.Value ? val.ToString() : null;//there should not be problem in retunrimg always object as its cast to string in return statment however for possible fut preaks in cases were its value is null or db null is must to leave it IMO
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                SearchLogger.Instance.Exception(ex);
                // The exception is logged and then rethrown to the caller.
                throw;
            }

            return null;
        }

        public static void SetStringValueHashTable(GridControl grid, string columnName, SortedDictionary<string, string> hashTable)
        {
        }

        /// <summary>
        /// Convert databases into UI combobox items
        /// </summary>
        /// <param name="databasesList"></param>
        /// <returns></returns>
        public static List<ComboBoxItemWrapper> ConvertDatabasesToUiComboboxItems(List<string> databasesList)
        {
            List<ComboBoxItemWrapper> items = new List<ComboBoxItemWrapper>();
            List<ComboBoxItemWrapper> systemDatabases = new List<ComboBoxItemWrapper>();
            
            foreach (string i in databasesList)
            {
                var newItem = new ComboBoxItemWrapper(i);
                
                // The four system databases are kept apart and placed after the user databases.
                // The match is case-sensitive.
                if (string.Equals(i, "master") ||
                    string.Equals(i, "model") ||
                    string.Equals(i, "msdb") ||
                    string.Equals(i, "tempdb"))
                {
                    newItem.ImageIndex = 3;
                    systemDatabases.Add(newItem);
                }
                else
                {
                    // Gives user databases an image directly. System databases use ImageIndex 3
                    // instead.
                    newItem.Image = Icons.IMAGE_DATABASE.Small();
                    items.Add(newItem);
                }
            }

            //Insert separator on top 
            items.Insert(0, new ComboBoxItemWrapper { IsSeparator = true, ImageIndex = -1, Text = "-" });

            //add separator
            items.Add(new ComboBoxItemWrapper { IsSeparator = true, ImageIndex = -1, Text = "-" });
            // Final order: separator, user databases, separator, system databases. With an empty
            // input it holds just the two separators.
            items.AddRange(systemDatabases.ToArray());

            return items;
        }

        /// <summary>
        /// Get SQL parent name, currently it supports params object type
        /// </summary>
        /// <param name="objectType"></param>
        /// <param name="stringContainParentName">string containing in own it whole parent hierarchy (example: db().tbl.@id)</param>
        /// <returns></returns>
        internal static string GetSqlObjectParentName(string objectType, string stringContainParentName)
        {
            string parentName = string.Empty;
            // Null or empty input returns an empty string.
            if (string.IsNullOrEmpty(objectType) || string.IsNullOrEmpty(stringContainParentName))
                return parentName;

            if (objectType == "Parameter" || objectType == "Procedure parameter" || objectType == "Function parameter")
            {
                // Parameters split on '@', so "db().tbl.@id" gives "db().tbl.". Other types split
                // on '.', which gives "db()".
                string[] splitName = stringContainParentName.Split('@');
                parentName = splitName.Length > 0 ? splitName[0] : null;
            }
            else
            {
                string[] splitName = stringContainParentName.Split('.');
                parentName = splitName.Length > 0 ? splitName[0] : null;
            }
            return parentName;
        }

        /// <summary>
        /// Set db combo boxes common events
        /// </summary>
        /// <param name="ComboBox"></param>
        internal static void SetDBComboBoxesCommonEvents(ImageComboBoxEdit ComboBox)
        {
            // Both handlers match separators by the text "-".
            ComboBox.CloseUp += ComboBox_CloseUp;
            ComboBox.DrawItem += ComboBox_DrawItem;
        }

        /// <summary>
        /// Set db combo boxes common events
        /// </summary>
        /// <param name="ComboBox"></param>
        internal static void SetDBComboBoxesCommonEvents(CheckedComboBoxEdit ComboBox)
        {
            ComboBox.CloseUp += ComboBox_CloseUp;
            ComboBox.DrawListBoxItem += ComboBox_DrawItem;
        }

        #region Private methods
        /// <summary>
        /// ComboBoxItems Draw Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ComboBox_DrawItem(object sender, ListBoxDrawItemEventArgs e)
        {
            if (e.Item.ToString() == "-")
            {
                Rectangle rc = e.Bounds;
                // Shrinks the rectangle to a line near its vertical middle, 2px in from each side.
                rc.Inflate(-2, -rc.Height / 2 + 2);
                e.Graphics.DrawLine(Pens.Black, rc.X, rc.Y, rc.X + rc.Width, rc.Y);
                // Handled stops the default drawing, so the "-" text is never painted.
                e.Handled = true; //prevent default drawing.  
            }
        }

        /// <summary>
        /// Prevent Closing of Separator item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ComboBox_CloseUp(object sender, CloseUpEventArgs e)
        {
            //if user tries to select separator just prevent dropdown closing
            if (e.Value == null || e.Value.ToString() == "-")
            {
                // Refusing the value keeps the previous selection whenever a separator or nothing
                // is picked.
                e.AcceptValue = false;
            }
        }
        #endregion Private methods
    }
}
