/*
 * Fills the drop-down from the SettingsValueListAttribute on the edited property. It finds the
 * property by the descriptor's name via reflection, adds each comma-split value, sizes the list,
 * and selects the entry that exactly matches the property's current string value.
 */
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel;
using System;

namespace SelsaRen.SourceControlTool.Options.Design
{
    ///Settings value list editor
    public class SettingsValueListEditor : BaseDropDownListTypeEditor
    {
        /// <summary>
        /// Adds one extra row of height beyond the item count.
        /// </summary>
        private const int ADDIITIONAL_ITEM_COUNT = 1;

        ///Fill in list
        protected override void FillInList(ITypeDescriptorContext pContext,
                                           IServiceProvider pProvider, ListBox pListBox)
        {
            PropertyInfo prop = pContext.Instance.GetType().GetProperty(
                                          pContext.PropertyDescriptor.Name);
            // No public property with that name, so the list stays empty.
            if (prop == null)
            {
                return;
            }//if

            object[] customAttributes = prop.GetCustomAttributes(typeof(SettingsValueListAttribute), true);
            if ((customAttributes != null) && customAttributes.Length > 0)
            {
                // Only the first matching attribute is used.
                SettingsValueListAttribute attribute = customAttributes[0] as SettingsValueListAttribute;
                if (attribute != null)
                {
                    foreach (string value in attribute.Values)
                    {
                        pListBox.Items.Add(value);
                    }//foreach
                }//if
                // Example: 3 values with 16-pixel rows give (3 + 1) * 16 = 64 pixels.
                pListBox.Height = (pListBox.Items.Count + ADDIITIONAL_ITEM_COUNT) * pListBox.GetItemRectangle(0).Height;
            }//if

            object currentValue = prop.GetValue(pContext.Instance, null);
            // A value that is not a string, or that has no exact match, makes FindStringExact
            // return -1, which clears the selection.
            pListBox.SelectedIndex = pListBox.FindStringExact(currentValue as string);
        }//FillInList  
    }//class
}//ns
