/*
 * Extension methods that wire WinForms and DevExpress editors, layout items and grid columns to
 * data. Bindings take lambdas such as c => c.EditValue and reduce each one to the name of the
 * member it reads, and WinForms then binds by that string. SetBinding removes any existing binding
 * on the target property before it adds one, so repeated calls replace the binding instead of
 * stacking another. Lookup editors get their rows from SetItems, which the enum helpers feed with
 * value/display-string pairs from EnumExtensions. The column helpers add visible grid columns with
 * formatting and optional cell editors.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

using SelsaRen.Common.Logging;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace SelsaRen.Defrag.UI.Extensions
{
    static class ControlExtensions
    {
        /// <summary>
        /// OnPropertyChanged writes the control value back to the source on every change, not only
        /// when the control is validated.
        /// </summary>
        private const DataSourceUpdateMode DEFAULT_UPDATE_MODE = DataSourceUpdateMode.OnPropertyChanged;

        #region AddBinding
        /// <summary>
        /// Both lambdas must be a plain member access; only the last member name is used, so s
        /// =&gt; s.Settings.Path binds to a property named "Path" on source itself, not to a nested
        /// path.
        /// </summary>
        public static Binding AddBinding<TControl, TSource, TValue>(
            this TControl control,
            Expression<Func<TControl, object>> targetPropertyExpression,
            TSource source,
            Expression<Func<TSource, TValue>> sourcePropertyExpression,
            bool formattingEnabled = true,
            DataSourceUpdateMode updateMode = DEFAULT_UPDATE_MODE)
            where TControl : Control
        {
            // Because the target lambda returns object, a value-typed property such as c =>
            // c.Visible gets wrapped in a conversion node, the cast below yields null and the
            // method throws; object-typed properties such as EditValue pass.
            MemberExpression targetProperty = targetPropertyExpression.Body as MemberExpression;

            if (targetProperty == null)
            {
                Logger.Error(Properties.Resources.TargetPropertyExpressionIsInvalid);
                throw new ArgumentException(Properties.Resources.TargetPropertyExpressionIsInvalid);
            }

            MemberExpression sourceProperty = sourcePropertyExpression.Body as MemberExpression;

            if (sourceProperty == null)
            {
                Logger.Error(Properties.Resources.SourcePropertyExpressionIsInvalid);
                throw new ArgumentException(Properties.Resources.SourcePropertyExpressionIsInvalid);
            }

            // WinForms rejects a second binding on the same control property, which is why
            // SetBinding clears the old binding before calling this.
            return control.DataBindings.Add(
                targetProperty.Member.Name,
                source,
                sourceProperty.Member.Name,
                formattingEnabled,
                updateMode
            );
        }

        /// <summary>
        /// Does nothing when no binding matches; the property name is compared exactly, with case,
        /// against the lambda's member name.
        /// </summary>
        public static void RemoveBinding<TControl>(
            this TControl control,
            Expression<Func<TControl, object>> targetPropertyExpression)
                where TControl : Control
        {
            MemberExpression targetProperty = targetPropertyExpression.Body as MemberExpression;

            if (targetProperty == null)
            {
                throw new ArgumentException(Properties.Resources.TargetPropertyExpressionIsInvalid);
            }

            Binding found = control.DataBindings
                .OfType<Binding>()
                .FirstOrDefault(b => b.PropertyName == targetProperty.Member.Name);

            if (found != null)
            {
                control.DataBindings.Remove(found);
            }
        }

        /// <summary>
        /// Remove-then-add makes this the call to use when the same editor is rebound to a new
        /// source.
        /// </summary>
        public static Binding SetBinding<TControl, TSource, TValue>(
            this TControl control,
            Expression<Func<TControl, object>> targetPropertyExpression,
            TSource source,
            Expression<Func<TSource, TValue>> sourcePropertyExpression,
            bool formattingEnabled = true,
            DataSourceUpdateMode updateMode = DEFAULT_UPDATE_MODE)
            where TControl : Control
        {
            RemoveBinding(control, targetPropertyExpression);
            return AddBinding(control, targetPropertyExpression, source, sourcePropertyExpression, formattingEnabled, updateMode);
        }
        #endregion

        /// <summary>
        /// Configures the lookup so its value member is the key lambda's property and its display
        /// member is the display lambda's property; both lambdas must be plain member accesses or
        /// an ArgumentException is thrown after logging.
        /// </summary>
        public static void SetItems<TItem, TKey>(
            this RepositoryItemLookUpEdit comboBox,
            IEnumerable<TItem> items,
            Expression<Func<TItem, TKey>> valuePropertyExpression,
            Expression<Func<TItem, object>> displayPropertyExpression)
        {
            MemberExpression key = valuePropertyExpression.Body as MemberExpression;

            if (key == null)
            {
                Logger.Error(Properties.Resources.KeyPropertyExpressionIsInvalid);
                throw new ArgumentException(Properties.Resources.KeyPropertyExpressionIsInvalid);
            }

            MemberExpression value = displayPropertyExpression.Body as MemberExpression;

            if (value == null)
            {
                Logger.Error(Properties.Resources.ValuePropertyExpressionIsInvalid);
                throw new ArgumentException(Properties.Resources.ValuePropertyExpressionIsInvalid);
            }

            comboBox.DataSource = items;
            comboBox.ValueMember = key.Member.Name;
            comboBox.DisplayMember = value.Member.Name;

            // Set first column to be same as combobox
            comboBox.Columns.Clear();
            // Leaves a single display column with header, footer and grid lines off, so the
            // dropdown looks like a plain list.
            comboBox.Columns.Add(new LookUpColumnInfo(value.Member.Name));
            comboBox.ShowHeader = false;
            comboBox.ShowFooter = false;
            comboBox.ShowLines = false;

            // Hiding the text editor stops free typing; the user can only choose from the list.
            comboBox.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        /// <summary>
        /// The items themselves are the values, and EditValue is bound to the source property; the
        /// source lambda returns object, so a value-typed source property trips the same
        /// null-member check as above.
        /// </summary>
        public static void SetItemsBinding<TSource, TValue>(
            this ComboBoxEdit comboBox,
            IEnumerable<TValue> items,
            TSource source,
            Expression<Func<TSource, object>> sourcePropertyExpression,
            bool formattingEnabled = true,
            DataSourceUpdateMode updateMode = DEFAULT_UPDATE_MODE)
        {
            SetItems(comboBox, items);
            SetBinding(
                comboBox,
                c => c.EditValue,
                source,
                sourcePropertyExpression,
                formattingEnabled,
                updateMode
            );
        }

        /// <summary>
        /// TKey ties the lookup's value member type to the type of the bound source property, so
        /// the selected key is written straight into it.
        /// </summary>
        public static void SetItemsBinding<TSource, TItem, TKey>(
            this LookUpEdit comboBox,
            IEnumerable<TItem> items,
            Expression<Func<TItem, TKey>> valuePropertyExpression,
            Expression<Func<TItem, object>> displayPropertyExpression,
            TSource source,
            Expression<Func<TSource, TKey>> sourcePropertyExpression,
            bool formattingEnabled = true,
            DataSourceUpdateMode updateMode = DEFAULT_UPDATE_MODE)
        {
            SetItems(comboBox.Properties, items, valuePropertyExpression, displayPropertyExpression);
            SetBinding(
                comboBox,
                c => c.EditValue,
                source,
                sourcePropertyExpression,
                formattingEnabled,
                updateMode
            );
        }

        /// <summary>
        /// Fills the lookup with every value of TEnum and binds EditValue to a source property of
        /// that enum type.
        /// </summary>
        public static void SetEnumBinding<TSource, TEnum>(
            this LookUpEdit comboBox,
            TSource source,
            Expression<Func<TSource, TEnum>> sourcePropertyExpression,
            bool formattingEnabled = true,
            DataSourceUpdateMode updateMode = DEFAULT_UPDATE_MODE)
        {
            SetEnumItems<TEnum>(comboBox.Properties);
            SetBinding(
                comboBox,
                c => c.EditValue,
                source,
                sourcePropertyExpression,
                formattingEnabled,
                updateMode
            );
        }

        /// <summary>
        /// Replaces the existing items; ToArray enumerates the sequence once before it is added.
        /// </summary>
        public static void SetItems<T>(
            this ComboBoxEdit comboBox,
            IEnumerable<T> items)
        {
            comboBox.Properties.Items.Clear();
            comboBox.Properties.Items.AddRange(items.ToArray());
        }

        /// <summary>
        /// Each value becomes a KeyValue whose Key is the stored value and whose Value is the
        /// display string; GetKeyValue throws when TEnum is not an enum.
        /// </summary>
        public static void SetEnumItems<TEnum>(
            this RepositoryItemLookUpEdit comboBox,
            IEnumerable<TEnum> values)
        {
            SetItems(comboBox,
                values.Select(e => e.GetKeyValue()),
                kv => kv.Key,
                kv => kv.Value
            );
        }

        public static void SetEnumItems<TEnum>(
            this RepositoryItemLookUpEdit comboBox)
        {
            SetEnumItems(comboBox, EnumExtensions.GetValues<TEnum>());
        }

        public static void SetEnumItems<TEnum>(
            this LookUpEdit comboBox)
        {
            SetEnumItems<TEnum>(comboBox.Properties);
        }

        #region SetVisibility
        public static void SetVisibility(
            this BarItem barItem,
            bool visible)
        {
            // Maps true to Always and false to Never, so the item is either always shown or fully
            // hidden.
            barItem.Visibility = visible ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        public static void SetVisibility(
            this ILayoutControl parent,
            Control control,
            bool visible)
        {
            // Acts on the layout item that hosts the control, not on the control, so the layout
            // closes the gap the control leaves.
            parent.GetItemByControl(control).Visibility = visible ? LayoutVisibility.Always : LayoutVisibility.Never;
        }
        #endregion

        #region Show/Hide
        public static void Show(
            this ILayoutControl parent,
            Control control)
        {
            parent.GetItemByControl(control).Show();
        }

        public static void Hide(
            this ILayoutControl parent,
            Control control)
        {
            parent.GetItemByControl(control).Hide();
        }

        public static void Show(
            this BaseLayoutItem item)
        {
            item.Visibility = LayoutVisibility.Always;
        }

        public static void Hide(
            this BaseLayoutItem item)
        {
            item.Visibility = LayoutVisibility.Never;
        }
        #endregion

        #region AddVisible
        public static GridColumn AddVisible(
            this GridColumnCollection columns,
            string fieldName,
            string caption,
            FormatType formatType = FormatType.None,
            string formatString = null,
            Image cellImage = null)
        {
            GridColumn column = columns.AddVisible(fieldName, caption);

            column.DisplayFormat.FormatType = formatType;
            column.DisplayFormat.FormatString = formatString;

            // When an image is given, each cell in the column shows that image before the text
            // through its own text editor.
            if (cellImage != null)
            {
                RepositoryItemTextEdit re = new RepositoryItemTextEdit {
                    ContextImage = cellImage,
                    ContextImageAlignment = ContextImageAlignment.BeforeText
                };

                column.ColumnEdit = re;
            }

            return column;
        }

        public static GridColumn AddVisibleNumeric(
            this GridColumnCollection columns,
            string fieldName,
            string caption,
            string formatString = null)
        {
            return columns.AddVisible(fieldName, caption, FormatType.Numeric, formatString);
        }

        public static GridColumn AddVisibleDateTime(
            this GridColumnCollection columns,
            string fieldName,
            string caption,
            string formatString = null)
        {
            return columns.AddVisible(fieldName, caption, FormatType.DateTime, formatString);
        }
        
        /// <summary>
        /// Cells show display strings for the enum values instead of raw numbers; nullValueText is
        /// shown for cells that hold null.
        /// </summary>
        public static GridColumn AddVisibleEnum<TEnum>(this
            GridColumnCollection columns,
            string fieldName,
            string caption,
            string nullValueText = null)
        {
            GridColumn column = columns.AddVisible(fieldName, caption);

            RepositoryItemLookUpEdit re = new RepositoryItemLookUpEdit();

            re.SetEnumItems<TEnum>();
            re.NullText = nullValueText;
            column.ColumnEdit = re;

            return column;
        }

        /// <summary>
        /// Each value's image index is its position in values: with values {A, B}, A shows image 0
        /// and B shows image 1 from smallImages.
        /// </summary>
        public static GridColumn AddVisibleImage<T>(
            this GridColumnCollection columns,
            string fieldName,
            string caption,
            T[] values,
            Func<T, string> descriptionFunc = null,
            object smallImages = null)
        {
            GridColumn column = columns.AddVisible(fieldName, caption);

            RepositoryItemImageComboBox re = new RepositoryItemImageComboBox();

            // Without descriptionFunc the items have no text, so the glyph is centred; with text
            // it sits at the near edge next to the description.
            re.GlyphAlignment = descriptionFunc != null
                ? HorzAlignment.Near
                : HorzAlignment.Center;
            re.SmallImages = smallImages;
            re.Items.AddRange(values.Select((value, i) => 
                new ImageComboBoxItem(
                    descriptionFunc != null ? descriptionFunc(value) : null,
                    value,
                    i
                )).ToArray()
            );

            column.ColumnEdit = re;

            return column;
        }

        /// <summary>
        /// Builds the column with its OwnerBand set so that it appears under that band; Visible is
        /// set directly rather than through the collection.
        /// </summary>
        public static BandedGridColumn AddVisible(
            this BandedGridColumnCollection columns,
            GridBand band,
            string fieldName,
            string caption,
            FormatType formatType = FormatType.None,
            string formatString = null)
        {
            BandedGridColumn column = new BandedGridColumn {
                Visible = true,
                OwnerBand = band,
                FieldName = fieldName,
                Caption = caption,
                DisplayFormat = { FormatType = formatType, FormatString = formatString }
            };

            columns.Add(column);

            return column;
        }

        /// <summary>
        /// The format string defaults to empty here, whereas the unbanded helpers default it to
        /// null.
        /// </summary>
        public static BandedGridColumn AddVisibleNumeric(
            this BandedGridColumnCollection columns,
            GridBand band,
            string fieldName,
            string caption,
            string formatString = "")
        {
            return columns.AddVisible(band, fieldName, caption, FormatType.Numeric, formatString);
        }

        #endregion
    }
}
