using System;
using System.IO;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Reflection;
using Janus.Windows.ButtonBar;
using Janus.Windows.ExplorerBar;
using Janus.Windows.GridEX;
using Janus.Windows.UI.CommandBars;
using Janus.Windows.UI.Dock;

namespace SelsaRen.Common.Misc
{
    /// <summary>
    /// Helper class to get calculate layout hash
    /// </summary>
    internal static class LayoutHash
    {
        /// <summary>
        /// Gets the layout hash for ButtonBar
        /// </summary>
        /// <param name="bar">ButtonBar object</param>
        /// <returns>Returns the layout hash</returns>
        public static string GetHash(ButtonBar bar)
        {
            return GetHash(bar, WriteButtonBarProperties);
        }

        /// <summary>
        /// Gets the layout hash for ExplorerBar
        /// </summary>
        /// <param name="bar">ExplorerBar object</param>
        /// <returns>Returns the layout hash</returns>
        public static string GetHash(ExplorerBar bar)
        {
            return GetHash(bar, WriteExplorerBarProperties);
        }


        /// <summary>
        /// Gets the layout hash for GridEX
        /// </summary>
        /// <param name="grid">GridEX object</param>
        /// <returns>Returns the layout hash</returns>
        public static string GetHash(GridEX grid)
        {
            return GetHash(grid, WriteGridProperties);
        }

        /// <summary>
        /// Gets the layout hash for UICommandManager
        /// </summary>
        /// <param name="mgr">UICommandManager object</param>
        /// <returns>Returns the layout hash</returns>
        public static string GetHash(UICommandManager mgr)
        {
            return GetHash(mgr, WriteCommandManagerProperties);
        }

        /// <summary>
        /// Gets the layout hash for UIPanelManager
        /// </summary>
        /// <param name="mgr">UIPanelManager object</param>
        /// <returns>Returns the layout hash</returns>
        public static string GetHash(UIPanelManager mgr)
        {
            return GetHash(mgr, WriteUIPanelProperties);
        }

        /// <summary>
        /// Writes button bar properties to the stream
        /// </summary>
        /// <param name="bar">ButtonBar object</param>
        /// <param name="writer">Writer object</param>
        private static void WriteButtonBarProperties(ButtonBar bar, TextWriter writer)
        {
            string[] groupProperties = GetButtonBarGroupProperties();
            string[] itemProperties = GetButtonBarItemProperties();

            foreach (ButtonBarGroup group in bar.Groups)
            {
                WritePropertyToStream(writer, group, groupProperties);

                List<ButtonBarItem> items = new List<ButtonBarItem>(group.Items.Count);
                foreach (ButtonBarItem item in group.Items)
                {
                    items.Add(item);
                }
                
                WritePropertiesToStream(writer, items, itemProperties);
            }
        }

        /// <summary>
        /// Writes explorer bar properties to the stream
        /// </summary>
        /// <param name="bar">ExplorerBar object</param>
        /// <param name="writer">Writer object</param>
        private static void WriteExplorerBarProperties(ExplorerBar bar, TextWriter writer)
        {
            string[] groupProperties = GetExplorerBarGroupProperties();
            string[] itemProperties = GetExplorerBarItemProperties();

            foreach (ExplorerBarGroup group in bar.Groups)
            {
                WritePropertyToStream(writer, group, groupProperties);

                List<ExplorerBarItem> items = new List<ExplorerBarItem>(group.Items.Count);
                foreach (ExplorerBarItem item in group.Items)
                {
                    items.Add(item);
                }

                WritePropertiesToStream(writer, items, itemProperties);
            }
        }

        /// <summary>
        /// Writes grid properties to the stream
        /// </summary>
        /// <param name="grid">GridEX object</param>
        /// <param name="writer">Writer object</param>
        private static void WriteGridProperties(GridEX grid, TextWriter writer)
        {
            WritePropertiesToStream(writer, GetColumns(grid), GetGridEXColumnProperties());
        }

        /// <summary>
        /// Writes command manager properties to the stream
        /// </summary>
        /// <param name="manager">UICommandManager object</param>
        /// <param name="writer">Writer object</param>
        private static void WriteCommandManagerProperties(UICommandManager manager, TextWriter writer)
        {
            WritePropertiesToStream(writer, GetCommands(manager), GetUICommandProperties());
        }

        /// <summary>
        /// Writes UIPanel properties to the stream
        /// </summary>
        /// <param name="manager">UIPanelManager object</param>
        /// <param name="writer">Writer object</param>
        private static void WriteUIPanelProperties(UIPanelManager manager, TextWriter writer)
        {
            WritePropertyToStream(writer, manager, GetUIPanelManagerProperties());
            WritePropertyToStream(writer, manager.TabbedMdiSettings, GetTabbedMdiSettingsProperties());
            WritePropertiesToStream(writer, GetPanels(manager), GetUIPanelProperties());
        }

        /// <summary>
        /// Writes collection of object properties to the stream
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="writer">Writer object</param>
        /// <param name="collection">Collection object</param>
        /// <param name="properties">Array of property names</param>
        private static void WritePropertiesToStream<T>(TextWriter writer, IEnumerable<T> collection,
            IEnumerable<string> properties)
        {
            Type objectType = typeof(T);
            foreach (T obj in collection)
            {
                foreach (string property in properties)
                {
                    // GetProperty is resolved on typeof(T), the static type, not on the runtime
                    // type of each element. A property that only a derived class declares is
                    // therefore never included.
                    PropertyInfo pi = objectType.GetProperty(property);
                    if (pi != null)
                    {
                        object value = pi.GetValue(obj, null);
                        writer.Write(property);
                        // TextWriter.Write(object) writes nothing for null, so a null value and an
                        // empty string hash the same. Other values go through ToString, so the
                        // hash follows the formatting of the current culture.
                        writer.Write(value);
                    }
                }
            }
            // Flushing here only pushes text to the MemoryStream. GetHash flushes again before it
            // reads, so this flush is not what the result depends on.
            writer.Flush();
        }

        /// <summary>
        /// Writes object properties to the stream
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="writer">Writer object</param>
        /// <param name="instance">Object instance</param>
        /// <param name="properties">Array of property names</param>
        private static void WritePropertyToStream<T>(TextWriter writer, T instance, IEnumerable<string> properties)
        {
            Type objectType = typeof(T);
            foreach (string property in properties)
            {
                PropertyInfo pi = objectType.GetProperty(property);
                if (pi != null)
                {
                    object value = pi.GetValue(instance, null);
                    writer.Write(property);
                    writer.Write(value);
                }
            }
            writer.Flush();
        }

        /// <summary>
        /// Gets the layout hash
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="obj">Object instance</param>
        /// <param name="writeProperties">Method that writes the object properties</param>
        /// <returns>Returns hash of object properties</returns>
        private static string GetHash<T>(T obj, WriteObjectProperties<T> writeProperties)
        {
            using (MemoryStream stream = new MemoryStream())
            using (StreamWriter writer = new StreamWriter(stream))
            {
                writeProperties(obj, writer);
                // The writer buffers its output. Without this flush ComputeHash could read an
                // incomplete stream.
                writer.Flush();
                // The stream position is at the end after writing, and ComputeHash reads from the
                // current position. Rewinding makes it hash the whole content instead of zero
                // bytes.
                stream.Seek(0, SeekOrigin.Begin);

                // When MD5 cannot be created, SHA1 is tried next. The two give different strings
                // for the same input, so a hash stored under one algorithm never matches one
                // computed under the other, and the layout is discarded.
                HashAlgorithm algorithm = null;
                try
                {
                    algorithm = new MD5CryptoServiceProvider();
                }
                catch
                {
                    try
                    {
                        algorithm = new SHA1CryptoServiceProvider();
                    }
                    catch
                    {
                        //not FIPS compliant platform
                        return null;
                    }
                }

                // The result is Base64 text so it can be stored as an XML attribute value. For
                // example, an MD5 digest of 16 bytes becomes a 24-character string.
                return Convert.ToBase64String(algorithm.ComputeHash(stream));
            }
        }

        /// <summary>
        /// Gets array of button bar group properties
        /// </summary>
        /// <returns>Returns array of button bar group properties</returns>
        private static string[] GetButtonBarGroupProperties()
        {
            return new string[] {
				"ImageAlignment",
				"Key",
				"TagString",
				"TextAlignment",
            };
        }

        /// <summary>
        /// Gets array of button bar item properties
        /// </summary>
        /// <returns>Returns array of button bar item properties</returns>
        private static string[] GetButtonBarItemProperties()
        {
            return new string[] {
				"ImageAlignment",
				"Key",
				"TagString",
				"TextAlignment",
            };
        }

        /// <summary>
        /// Gets array of explorer bar group properties
        /// </summary>
        /// <returns>Returns array of explorer bar group properties</returns>
        private static string[] GetExplorerBarGroupProperties()
        {
            return new string[] {
				"BackgroundImageDrawMode",
				"ButtonAlignment",
				"ColumnSpan",
				"ContainerHeight",
				"Expandable",
				"HeaderHeight",
				"ImageAlignment",
				"Key",
				"ShowCloseButton",
				"ShowGroupBorder",
				"ShowGroupCaption",
				"SpecialGroup",
				"TagString",
				"TextAlignment",
            };
        }

        /// <summary>
        /// Gets array of explorer bar item properties
        /// </summary>
        /// <returns>Returns array of explorer bar item properties</returns>
        private static string[] GetExplorerBarItemProperties()
        {
            return new string[] {
				"ContainerHeight",
				"Height",
				"ImageAlignment",
				"Indent",
				"ItemType",
				"Key",
				"TagString",
				"TextAlignment",
				"WordWrap",
            };
        }

        /// <summary>
        /// Gets array of GridEX column properties
        /// </summary>
        /// <returns>Returns array of GridEX column properties</returns>
        private static string[] GetGridEXColumnProperties()
        {
            return new string[] {
				"ActAsSelector",
				"AllowDrag",
				"AllowGroup",
				"AllowRemove",
				"AllowSize",
				"AllowSort",
				"ButtonDisplayMode",
				"ButtonStyle",
				"CardCaption",
				"CardIcon",
				"CardViewCaptionVisible",
				"CellStyle",
				"CharacterCasing",
				"CheckBoxAlignment",
				"CheckBoxFalseValue",
				"CheckBoxNullValue",
				"CheckBoxTriState",
				"CheckBoxTrueValue",
				"ColSpan",
				"ColumnSetColumn",
				"ColumnSetRow",
				"ColumnType",
				"CompareIgnoreCase",
				"CompareTarget",
				"DataMember",
				"DefaultGroupFormatMode",
				"DefaultGroupFormatString",
				"DefaultGroupInterval",
				"DefaultGroupPrefix",
				"EditButtonDisplayMode",
				"EditTarget",
				"EditType",
				"EmptyStringValue",
				"FilterEditType",
				"FormatMode",
				"FormatString",
				"HasValueList",
				"HeaderAlignment",
				"HeaderLineAlignment",
				"HideWhenGrouped",
				"IncludeLiterals",
				"InputMask",
				"InvalidValueAction",
				"Key",
				"LeftMargin",
				"LimitToList",
				"LineAlignment",
				"MaskPrompt",
				"MaxLength",
				"MaxLines",
				"MinLines",
				"OwnerDrawnMode",
				"PasswordChar",
				"PrintMode",
				"RightMargin",
				"RightToLeft",
				"RowSpan",
				"Selectable",
				"SelectableCells",
				"ShowInFieldChooser",
				"TextAlignment",
				"TopMargin",
				"TotalFormatMode",
				"TotalFormatString",
				"Trimming",
				"UpDownIncrement",
				"UpDownMaximum",
				"UpDownMinimum",
				"UseHeaderSelector",
				"Visible",
				"WordWrap",
            };
        }

        /// <summary>
        /// Gets array of TabbedMdiSettings properties
        /// </summary>
        /// <returns>Returns array of TabbedMdiSettings properties</returns>
        private static string[] GetTabbedMdiSettingsProperties()
        {
            return new string[] {
				"AllowDrag",
				"BorderColor",
				"GroupOrientation",
				"ImageSize",
				"MaxTabSize",
				"ScrollButtons",
				"ShowCloseButton",
				"TabCaptionTrimming",
				"UseFormIcons",
				"UseThemes",
            };
        }

        /// <summary>
        /// Gets array of UICommand properties
        /// </summary>
        /// <returns>Returns array of UICommand properties</returns>
        private static string[] GetUICommandProperties()
        {
            return new string[] {
				"CategoryName",
				"CommandStyle",
				"CommandType",
				"DefaultItem",
				"FrequencyMode",
				"ImageIndex",
				"Key",
				"MergeOrder",
				"MergeType",
				"Shortcut",
				"ShowTextInContainers",
            };
        }

        /// <summary>
        /// Gets array of UIPanelManager properties
        /// </summary>
        /// <returns>Returns array of UIPanelManager properties</returns>
        private static string[] GetUIPanelManagerProperties()
        {
            return new string[] {
				"AllowPanelDrag",
				"AllowPanelDrop",
				"AllowPanelResize",
				"BackColorAutoHideStrip",
				"BackColorGradientAutoHideStrip",
				"BackColorSplitter",
				"TabbedMdi",
				"SplitterSize",
				"UseThemes",
            };
        }

        /// <summary>
        /// Gets array of UIPanel properties
        /// </summary>
        /// <returns>Returns array of UIPanel properties</returns>
        private static string[] GetUIPanelProperties()
        {
            return new string[] {
				"AllowPanelDrag",
				"AllowPanelDrop",
				"AllowResize",
				"AutoHide",
				"AutoHideActive",
				"AutoHideButtonVisible",
				"AutoHideTabDisplay",
				"BorderCaption",
				"BorderPanel",
				"CaptionDisplayMode",
				"CaptionDoubleClickAction",
				"CaptionHeight",
				"CaptionStyle",
				"CaptionVisible",
				"CloseButtonVisible",
				"Id",
            };
        }

        /// <summary>
        /// Gets list of columns from grid object
        /// </summary>
        /// <param name="grid">GridEX object</param>
        /// <returns>Returns list of columns</returns>
        private static List<GridEXColumn> GetColumns(GridEX grid)
        {
            List<GridEXColumn> list = new List<GridEXColumn>();

            if (null != grid.RootTable)
            {
                GetColumns(list, grid.RootTable);
            }
            
            list.Sort(new ColumnComparer());

            return list;
        }

        /// <summary>
        /// Gets list of columns from grid table
        /// </summary>
        /// <param name="list">List of columns</param>
        /// <param name="table">Grid table object</param>
        private static void GetColumns(List<GridEXColumn> list, GridEXTable table)
        {
            foreach (GridEXColumn column in table.Columns)
            {
                list.Add(column);
            }

            foreach (GridEXTable childTable in table.ChildTables)
            {
                GetColumns(list, childTable);
            }
        }

        /// <summary>
        /// Gets list of commands from command manager
        /// </summary>
        /// <param name="cmdManager">UICommandManager object</param>
        /// <returns>Returns list of commands</returns>
        private static List<UICommand> GetCommands(UICommandManager cmdManager)
        {
            List<UICommand> list = new List<UICommand>();

            foreach (UICommand cmd in cmdManager.Commands)
            {
                // Commands whose CommandType casts to 10 are left out of the hash, so adding or
                // removing them does not invalidate stored command layouts.
                if (10 != (int)cmd.CommandType)
                {
                    list.Add(cmd);
                }
            }

            // Sorting by key makes the hash independent of the order in which commands were added
            // to the manager.
            list.Sort(new UICommandComparer());

            return list;
        }

        /// <summary>
        /// Gets list of panels from ui panel manager
        /// </summary>
        /// <param name="mgr">UIPanelManager object</param>
        /// <returns>Returns list of panels</returns>
        private static List<UIPanel> GetPanels(UIPanelManager mgr)
        {
            List<UIPanel> list = new List<UIPanel>();

            GetPanels(mgr.Panels, list);
            list.Sort(new UIPanelComparer());

            return list;
        }

        /// <summary>
        /// Gets list of panels from ui panel collection
        /// </summary>
        /// <param name="collection">UIPanel collection</param>
        /// <param name="list">List of panels</param>
        private static void GetPanels(UIPanelCollection collection, List<UIPanel> list)
        {
            foreach (UIPanelBase item in collection)
            {
                UIPanelGroup panelGroup = item as UIPanelGroup;
                if (null != panelGroup)
                {
                    GetPanels(panelGroup.Panels, list);
                }
                else
                {
                    UIPanel panel = item as UIPanel;
                    if (null != panel)
                    {
                        list.Add(panel);
                    }
                }
            }
        }

        /// <summary>
        /// Compares grid column
        /// </summary>
        private class ColumnComparer : IComparer<GridEXColumn>
        {
            /// <summary>
            /// Compares first with second grid column
            /// </summary>
            /// <param name="x">First grid column</param>
            /// <param name="y">Second grid column</param>
            /// <returns>Returns the result of comparing the column keys</returns>
            public int Compare(GridEXColumn x, GridEXColumn y)
            {
                // Ordinal order is not guaranteed: string.CompareTo is culture-sensitive, and so
                // is the hash order. A null Key on x throws.
                return x.Key.CompareTo(y.Key);
            }
        }

        /// <summary>
        /// Compares UICommand
        /// </summary>
        private class UICommandComparer : IComparer<UICommand>
        {
            /// <summary>
            /// Compares first with second UICommand
            /// </summary>
            /// <param name="x">First UICommand column</param>
            /// <param name="y">Second UICommand column</param>
            /// <returns>Returns the result of comparing the command keys</returns>
            public int Compare(UICommand x, UICommand y)
            {
                return x.Key.CompareTo(y.Key);
            }
        }

        /// <summary>
        /// Compares UIPanel
        /// </summary>
        private class UIPanelComparer : IComparer<UIPanel>
        {
            /// <summary>
            /// Compares first with second UIPanel
            /// </summary>
            /// <param name="x">First UIPanel column</param>
            /// <param name="y">Second UIPanel column</param>
            /// <returns>Returns the result of comparing the panel ids</returns>
            public int Compare(UIPanel x, UIPanel y)
            {
                // Id is the sort key. Panels with equal ids keep no fixed order, because List.Sort
                // is not stable.
                return x.Id.CompareTo(y.Id);
            }
        }

        /// <summary>
        /// Write all object properties to the stream using TextWriter
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="obj">Object</param>
        /// <param name="writer">Text writer</param>
        private delegate void WriteObjectProperties<T>(T obj, TextWriter writer);
    }
}
