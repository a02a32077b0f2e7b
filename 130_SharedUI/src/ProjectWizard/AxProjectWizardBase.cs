/*
 * Provides a base for project wizard page controls. ControlInitialize binds the page to a model
 * and fills the header text and description from ProjectWizardMappings by page id. GetAllControls
 * walks the nested control tree without recursion. ForceUpdateDataSource uses that walk to re-read
 * each control's first data binding, then asks the model to raise property changes. Subclasses
 * override CompleteStep, LoadStep, SetDefaults and ApplyUILanguage; ApplyUILanguage runs after the
 * base load handling.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using DevExpress.XtraEditors;

namespace SharedUI.ProjectWizard
{
    public class AxProjectWizardBase : AxBaseAuditControl
    {
        /// <summary>
        /// Page id stored by ControlInitialize; until then it keeps the enum default, None.
        /// </summary>
        private ProjectWizardPage m_id;

        public AxProjectWizardBase()
        {
        }

        public string HeaderDescription { get; set; }
        public string HeaderText { get; set; }
        public ProjectWizardPage Id
        {
            get { return m_id; }
        }

        /// <summary>
        /// Get all controls included in the current one and
        /// its sub-controls
        /// </summary>
        /// <param name="baseCollection">Base Control collection</param>
        public static IEnumerable<Control> GetAllControls(Control.ControlCollection baseCollection)
        {
            // Depth-first, pre-order walk that keeps only the current collection and index i, and
            // climbs back through Parent links instead of using a stack.
            Control.ControlCollection currentCollection = baseCollection;
            int i = 0;

            // A null or empty collection yields nothing.
            bool repeat = baseCollection != null && baseCollection.Count > 0;
            while (repeat)
            {
                //Get current control
                Control currentControl = currentCollection[i];

                //Return current control
                yield return currentControl;

                //Check if current control is a parent
                if (currentControl.Controls.Count > 0)
                {
                    //If it is, go dipper one level to 
                    //search current control's children
                    currentCollection = currentControl.Controls;
                    i = 0;
                    // continue skips the i++ below, so the first child at index 0 is returned
                    // next.
                    continue;
                }
                else
                {
                    //Navigate backwards if needed, to find the next
                    //right control
                    while (i == currentCollection.Count - 1)
                    {
                        if (currentCollection == baseCollection)
                        {
                            repeat = false;
                            break;
                        }
                        else
                        {
                            // The grandparent's collection holds the parent, so the walk can
                            // resume at the parent's next sibling.
                            currentCollection = currentControl.Parent.Parent.Controls;
                            currentControl = currentControl.Parent;
                            i = currentCollection.IndexOf(currentControl);
                        }
                    }
                }
                //Get next control
                i++;
            }
        }

        public virtual bool CompleteStep()
        {
            return true;
        }
        
        public virtual void ControlInitialize(BaseTriggerProjectViewModel model, ProjectWizardPage id)
        {
            if (model == null)
            {
                throw new ArgumentNullException("model");
            }

            base.ControlInitialize(model);
            m_id = id;
            string header;
            string description;
            Png32 headerImage;
            ProjectWizardMappings.GetHeaderDescription(id, out header, out description, out headerImage);

            HeaderText = header;

            HeaderDescription = description;
        }

        public virtual void ForceUpdateDataSource()
        {
            //update all controls
            foreach (Control currentControl in GetAllControls(this.Controls))
            {
                if (currentControl != null 
                    && currentControl.DataBindings != null
                    && currentControl.DataBindings.Count > 0)
                {
                    // Only the first binding is read; ReadValue pulls the data source value back
                    // into the bound control property.
                    currentControl.DataBindings[0].ReadValue();
                }
            }

            if (this.Model != null)
            {
                this.Model.ForcePropertyChange();
            }
        }

        public virtual void LoadStep()
        {

        }

        public virtual void SetDefaults(bool useApexDefaults)
        {
            // The base only refreshes bindings; the flag is left to overrides.
            ForceUpdateDataSource();
        }

        public void SetHeader(string headerText, Png32 headerImage)
        {
        }

        protected virtual void ApplyUILanguage()
        {
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ApplyUILanguage();
        }

        #region button evet handler

        private void btnDefaults_Click(object sender, EventArgs e)
        {
            // Applies the user's own defaults through SetDefaults(false), and only when a model is
            // set.
            UseMyDefaults();
        }

        private void btnSaveMyDefults_Click(object sender, EventArgs e)
        {
            SaveMyDefaults();
        }

        private void SaveMyDefaults()
        {
        }

        private void UseSelsaRenDefaults()
        {
            if (this.Model != null)
            {
                SetDefaults(true);
            }
        }

        private void UseMyDefaults()
        {
            if (this.Model != null)
            {
                SetDefaults(false);
            }
        }
        #endregion
    }
}
