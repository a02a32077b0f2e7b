/*
 * Shows a property-grid drop-down holding a ListBox whose items a subclass supplies. When the grid
 * calls EditValue, it gets the editor service, builds and fills the list, preselects the current
 * value and shows the list as a drop-down. A click on the list closes it, and the selected item
 * becomes the new value. The service is kept in a field only for the length of that call, so the
 * click handler can reach it.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.ComponentModel;

namespace SelsaRen.SourceControlTool.Options.Design
{
    ///Base drop down list type editor
    public abstract class BaseDropDownListTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Non-null only while EditValue runs; List_Click depends on it, and the finally block
        /// clears it afterwards.
        /// </summary>
        IWindowsFormsEditorService m_fEdSvc;

        ///Populate list
        protected abstract void FillInList(ITypeDescriptorContext pContext,
                                           IServiceProvider pProvider, ListBox pListBox);

        ///Update styles
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext pContext)
        {
            // Without an instance to edit there is nothing to drop down for, so the base style is
            // used.
            if (pContext != null && pContext.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            else
            {
                return base.GetEditStyle(pContext);
            }
        }

        ///Edit value
        public override object EditValue(ITypeDescriptorContext pContext, IServiceProvider pProvider,
                                         object pValue)
        {
            // If the context, instance or provider is missing, the value comes back unchanged.
            if (pContext != null && pContext.Instance != null && pProvider != null)
            {
                try
                {
                    m_fEdSvc = (IWindowsFormsEditorService)pProvider.GetService
                                                           (typeof(IWindowsFormsEditorService));

                    ListBox objListBox = new ListBox();
                    objListBox.Click += new EventHandler(List_Click);

                    FillInList(pContext, pProvider, objListBox);

                    // Preselects the incoming value so the list opens on it.
                    objListBox.SelectedItem = pValue;

                    // DropDownControl blocks until the drop-down closes, so the next line reads
                    // the final selection.
                    m_fEdSvc.DropDownControl(objListBox);

                    return objListBox.SelectedItem;
                }//try
                finally
                {
                    m_fEdSvc = null;
                }//finally
            }//if

            return pValue;
        }//EditValue

        //
        //    Events
        //
        protected void List_Click(object pSender, EventArgs pArgs)
        {
            // Closing the drop-down ends the blocking DropDownControl call in EditValue.
            m_fEdSvc.CloseDropDown();
        }//List_Click
    }//class
}//ns
