using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Refactor.Forms.Options
{
    /// <summary>
    /// Asks for the name, description and author of a new, copied or edited formatting profile.
    /// The name must be given and must not be the name of another profile in the collection.
    /// </summary>
    public class CreateEditProfile : Form
    {
        private readonly FormattingOptionsSecond.EditMode m_mode;
        private readonly FormattingOptionsCollection m_collection;
        private readonly FormattingOptions m_profile;

        private readonly TextBox m_txtName = new TextBox();
        private readonly TextBox m_txtDescription = new TextBox();
        private readonly TextBox m_txtAuthor = new TextBox();
        private readonly Button m_btnOk = new Button();
        private readonly Button m_btnCancel = new Button();

        public CreateEditProfile(FormattingOptionsSecond.EditMode mode, FormattingOptionsCollection collection, FormattingOptions profile)
        {
            m_mode = mode;
            m_collection = collection;
            m_profile = profile;

            switch (mode)
            {
                case FormattingOptionsSecond.EditMode.New:
                    Text = "New profile";
                    break;
                case FormattingOptionsSecond.EditMode.Copy:
                    Text = "Copy profile";
                    if (profile != null)
                    {
                        m_txtName.Text = "Copy of " + profile.Name;
                        m_txtDescription.Text = profile.Description;
                        m_txtAuthor.Text = profile.Author;
                    }
                    break;
                case FormattingOptionsSecond.EditMode.Edit:
                    Text = "Edit profile";
                    if (profile != null)
                    {
                        m_txtName.Text = profile.Name;
                        m_txtDescription.Text = profile.Description;
                        m_txtAuthor.Text = profile.Author;
                    }
                    break;
            }

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 170);

            AddRow("Name:", m_txtName, 12);
            AddRow("Description:", m_txtDescription, 44);
            AddRow("Author:", m_txtAuthor, 76);

            m_btnOk.Text = "OK";
            m_btnOk.Location = new Point(192, 130);
            m_btnOk.Click += BtnOkClick;
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Location = new Point(275, 130);
            m_btnCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(m_btnOk);
            Controls.Add(m_btnCancel);
            AcceptButton = m_btnOk;
            CancelButton = m_btnCancel;
        }

        public string ProfileName
        {
            get { return m_txtName.Text.Trim(); }
        }

        public string ProfileDescription
        {
            get { return m_txtDescription.Text; }
        }

        public string ProfileAuthor
        {
            get { return m_txtAuthor.Text; }
        }

        /// <summary>
        /// Empty when the name can be used, else the reason it cannot.
        /// </summary>
        public string ValidateName()
        {
            if (ProfileName.Length == 0)
            {
                return "Enter the profile name.";
            }

            if (m_collection != null)
            {
                FormattingOptions existing = m_collection.GetProfileByName(ProfileName);
                if (existing != null && !(m_mode == FormattingOptionsSecond.EditMode.Edit && ReferenceEquals(existing, m_profile)))
                {
                    return "A profile with this name already exists.";
                }
            }

            return string.Empty;
        }

        private void AddRow(string caption, TextBox box, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(12, top + 3);
            label.Size = new Size(80, 20);
            box.Location = new Point(95, top);
            box.Size = new Size(253, 22);
            Controls.Add(label);
            Controls.Add(box);
        }

        private void BtnOkClick(object sender, EventArgs e)
        {
            string error = ValidateName();
            if (error.Length != 0)
            {
                AddinMessage.Instance.Warning(this, error);
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
