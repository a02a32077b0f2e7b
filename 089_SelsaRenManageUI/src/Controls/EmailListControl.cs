/*
 * Shows an editable list of email address strings with a toolbar of Add, Edit and Remove buttons.
 * The list box is bound to a BindingList that wraps the same List<string> that EmailList returns,
 * so the buttons change that list directly. SetDataSource swaps in a caller's list, which is then
 * edited in place. Adding first checks that an SMTP server is set and offers the configuration
 * dialog when it is not.
 */
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Icons = SelsaRen.Common.UI.Icons;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Represents a Email List Control
    /// </summary>
    [ToolboxItem(true)]
    public class EmailListControl : XtraUserControl
    {
        #region fields

        private BarManager barManager1;
        private Bar bar2;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem btnAddEmail;
        private BarButtonItem btnEditEmail;
        private BarButtonItem btnRemoveEmail;
        private BarAndDockingController barAndDockingController1;
        private ListBoxControl lbcEmails;
        private ImageCollection imageCollection1;
        /// <summary>
        /// Backing store for the binding, and the same instance that the BindingList wraps, so
        /// EmailList reflects every edit made through the buttons.
        /// </summary>
        private List<string> m_emails = new List<string>();
        private IContainer components = null;

        #endregion

        #region c'tor

        public EmailListControl()
        {
            InitializeComponent();
            // BindingList wraps m_emails rather than copying it. The handlers cast DataSource back
            // to BindingList<string>, so it must stay of that type.
            lbcEmails.DataSource = new BindingList<string>(m_emails);
            SetIcons();
        }

        #endregion
        #region properties

        /// <summary>
        /// Gets the list of emails
        /// </summary>
        public List<string> EmailList
        {
            get
            {
                return m_emails;
            }
        }

        #endregion //properties

        #region public methods

        /// <summary>
        /// Sets the data source for list of emails
        /// </summary>
        /// <param name="emails">The list of emails as data source</param>
        public void SetDataSource(List<string> emails)
        {
            // The caller's list becomes the backing store, so later button edits change that list
            // itself.
            m_emails = emails;
            lbcEmails.DataSource = new BindingList<string>(m_emails);
        }

        #endregion //public methods 

        #region eventHandlers

        /// <summary>
        /// Adding goes ahead only if an SMTP server is set, or if the user agrees to configure one
        /// and closes that dialog with OK. A No answer or a cancelled dialog leaves the list
        /// unchanged.
        /// </summary>
        private void btnAddEmail_ItemClick(object sender, ItemClickEventArgs e)
        {
            //Check for email settings
            if (string.IsNullOrEmpty(ManageOptions.Instance.SmtpServer))
            {
                var result = MetroMessage.Question(this, Resources.SmtpNotConfigured, MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    var emailConfigurationForm = new EmailConfigurationForm();
                    if (emailConfigurationForm.ShowDialog() == DialogResult.OK)
                        addEmailAddress();
                    else
                        return;
                }
                else
                    return;
            }
            else
            {
                addEmailAddress();
            }
        }

        private void addEmailAddress()
        {
            var form = new EmailAddressForm();
            // The address is added through the BindingList so the list box refreshes, and it is
            // not checked for duplicates here.
            if (form.ShowDialog() == DialogResult.OK)
                ((BindingList<string>)lbcEmails.DataSource).Add(form.EmailAddress);
        }

        private void btnEditEmail_ItemClick(object sender, ItemClickEventArgs e)
        {
            var form = new EmailAddressForm();
            // SelectedItem is null when nothing is selected, so the user is asked to pick an
            // address first.
            var email = lbcEmails.SelectedItem as string;
            if (email == null)
            {
                MetroMessage.Info(this, SelsaRen.Manage.Shared.Properties.Resources.SelectMailToEdit);
                return;
            }

            form.EmailAddress = email;
            // The edited value replaces the old address at the selected index instead of being
            // added as a new entry.
            if (form.ShowDialog() == DialogResult.OK)
                ((BindingList<string>)lbcEmails.DataSource)[lbcEmails.SelectedIndex] = form.EmailAddress;
        }

        private void btnRemoveEmail_ItemClick(object sender, ItemClickEventArgs e)
        {
            // A negative index means nothing is selected, and removal is skipped without any
            // message, unlike Edit.
            if (lbcEmails.SelectedIndex < 0)
                return;
            if (MetroMessage.Question(this, SelsaRen.Manage.Shared.Properties.Resources.DoYouWantToRemoveSelectedEmail, MessageBoxButtons.YesNo) == DialogResult.Yes)
                ((BindingList<string>)lbcEmails.DataSource).RemoveAt(lbcEmails.SelectedIndex);
        }


        #endregion //eventHandlers   

        #region private methods  

        void SetIcons()
        {
            // Clearing removes the images loaded from the designer resource stream, so the three
            // icons land at indices 0 to 2.
            imageCollection1.Clear();
            var addImage = IconsExtensions.Small(Icons.Plus);
            // The size comes from the first small icon and is set before any image is added.
            imageCollection1.ImageSize = new System.Drawing.Size(addImage.Width, addImage.Height);
            imageCollection1.AddImage(addImage);
            imageCollection1.AddImage(IconsExtensions.Small(Icons.Edit));
            imageCollection1.AddImage(IconsExtensions.Small(Icons.MinusCircle));

            // These indices must match the order of the AddImage calls above.
            btnAddEmail.ImageIndex = 0;
            btnEditEmail.ImageIndex = 1;
            btnRemoveEmail.ImageIndex = 2;
        }


        #endregion //private methods

        #region designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                // The container owns the bar manager, the docking controller and the image
                // collection that were created with it.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(EmailListControl));
            barManager1 = new BarManager(components);
            bar2 = new Bar();
            btnAddEmail = new BarButtonItem();
            btnEditEmail = new BarButtonItem();
            btnRemoveEmail = new BarButtonItem();
            barAndDockingController1 = new BarAndDockingController(components);
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            imageCollection1 = new ImageCollection(components);
            lbcEmails = new ListBoxControl();
            ((ISupportInitialize)barManager1).BeginInit();
            ((ISupportInitialize)barAndDockingController1).BeginInit();
            ((ISupportInitialize)imageCollection1).BeginInit();
            ((ISupportInitialize)lbcEmails).BeginInit();
            SuspendLayout();
            // 
            // barManager1
            // 
            barManager1.Bars.AddRange(new Bar[] { bar2 });
            barManager1.Controller = barAndDockingController1;
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Images = imageCollection1;
            barManager1.Items.AddRange(new BarItem[] { btnAddEmail, btnEditEmail, btnRemoveEmail });
            barManager1.MainMenu = bar2;
            barManager1.MaxItemId = 3;
            // 
            // bar2
            // 
            bar2.BarName = "Main menu";
            bar2.DockCol = 0;
            bar2.DockRow = 0;
            bar2.DockStyle = BarDockStyle.Top;
            bar2.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(btnAddEmail),
                new LinkPersistInfo(btnEditEmail),
                new LinkPersistInfo(btnRemoveEmail)});
            bar2.OptionsBar.AllowQuickCustomization = false;
            bar2.OptionsBar.DrawBorder = false;
            bar2.OptionsBar.DrawDragBorder = false;
            bar2.OptionsBar.UseWholeRow = true;
            bar2.Text = "Main menu";
            // 
            // btnAddEmail
            // 
            btnAddEmail.Caption = "Add";
            btnAddEmail.Id = 0;
            btnAddEmail.Name = "btnAddEmail";
            btnAddEmail.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnAddEmail.ItemClick += new ItemClickEventHandler(btnAddEmail_ItemClick);
            // 
            // btnEditEmail
            // 
            btnEditEmail.Caption = "Edit";
            btnEditEmail.Id = 1;
            btnEditEmail.Name = "btnEditEmail";
            btnEditEmail.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnEditEmail.ItemClick += new ItemClickEventHandler(btnEditEmail_ItemClick);
            // 
            // btnRemoveEmail
            // 
            btnRemoveEmail.Caption = "Remove";
            btnRemoveEmail.Id = 2;
            btnRemoveEmail.Name = "btnRemoveEmail";
            btnRemoveEmail.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            btnRemoveEmail.ItemClick += new ItemClickEventHandler(btnRemoveEmail_ItemClick);
            // 
            // barAndDockingController1
            // 
            barAndDockingController1.PropertiesBar.ScaleIcons = false;
            barAndDockingController1.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Classic;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Manager = barManager1;
            barDockControlTop.Size = new System.Drawing.Size(403, 20);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 325);
            barDockControlBottom.Manager = barManager1;
            barDockControlBottom.Size = new System.Drawing.Size(403, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 20);
            barDockControlLeft.Manager = barManager1;
            barDockControlLeft.Size = new System.Drawing.Size(0, 305);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(403, 20);
            barDockControlRight.Manager = barManager1;
            barDockControlRight.Size = new System.Drawing.Size(0, 305);
            // 
            // imageCollection1
            // 
            imageCollection1.ImageStream = (ImageCollectionStreamer)resources.GetObject("imageCollection1.ImageStream");
            // 
            // lbcEmails
            // 
            lbcEmails.Dock = DockStyle.Fill;
            lbcEmails.Location = new System.Drawing.Point(0, 20);
            lbcEmails.Name = "lbcEmails";
            lbcEmails.Size = new System.Drawing.Size(403, 305);
            lbcEmails.TabIndex = 4;
            // 
            // EmailListControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lbcEmails);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "EmailListControl";
            Size = new System.Drawing.Size(403, 325);
            ((ISupportInitialize)barManager1).EndInit();
            ((ISupportInitialize)barAndDockingController1).EndInit();
            ((ISupportInitialize)imageCollection1).EndInit();
            ((ISupportInitialize)lbcEmails).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion //designer
    }
}
