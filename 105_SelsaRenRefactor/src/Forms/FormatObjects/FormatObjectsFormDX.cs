using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Metro;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Refactor.Forms.FormatObjects
{
    /// <summary>
    /// Lists the database's scripted objects; the checked ones are formatted with the chosen
    /// profile into FormattingString (one batch per object, separated by GO).
    /// </summary>
    public class FormatObjectsFormDX : MetroForm
    {
        private readonly Session m_session;
        private readonly IList<FormattingOptions> m_profiles;
        private readonly CheckedListBox m_objects = new CheckedListBox();
        private readonly ComboBox m_profile = new ComboBox();
        private readonly Button m_ok = new Button();
        private readonly Button m_cancel = new Button();
        private List<ISqlCommentedObject> m_loaded;

        public FormatObjectsFormDX(Session session, IList<FormattingOptions> formattingOptionsList)
        {
            m_session = session;
            m_profiles = formattingOptionsList ?? new List<FormattingOptions>();

            Text = "Format objects";
            Width = 520;
            Height = 480;
            m_profile.DropDownStyle = ComboBoxStyle.DropDownList;
            m_profile.Dock = DockStyle.Top;
            foreach (FormattingOptions profile in m_profiles)
                m_profile.Items.Add(profile.Name);
            if (m_profile.Items.Count > 0)
                m_profile.SelectedIndex = 0;
            m_objects.Dock = DockStyle.Fill;
            m_objects.CheckOnClick = true;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            m_cancel.Text = "Cancel";
            m_cancel.DialogResult = DialogResult.Cancel;
            m_ok.Text = "OK";
            m_ok.Click += OkClick;
            buttons.Controls.Add(m_cancel);
            buttons.Controls.Add(m_ok);
            Controls.Add(m_objects);
            Controls.Add(m_profile);
            Controls.Add(buttons);
            AcceptButton = m_ok;
            CancelButton = m_cancel;
            Load += (sender, e) => LoadObjects();
        }

        /// <summary>
        /// The formatted scripts of the checked objects.
        /// </summary>
        public string FormattingString { get; private set; }

        private void LoadObjects()
        {
            using (var addinWrapper = new AddinWrapper())
            {
                m_loaded = addinWrapper.ExtractSqlCommentedObjects(m_session);
            }

            foreach (ISqlCommentedObject obj in m_loaded)
                m_objects.Items.Add(((SqlObject)obj).Owner + "." + ((SqlObject)obj).Name);
        }

        private void OkClick(object sender, EventArgs e)
        {
            FormattingOptions profile = m_profile.SelectedIndex >= 0 ? m_profiles[m_profile.SelectedIndex] : new FormattingOptions();
            var result = new StringBuilder();
            foreach (int index in m_objects.CheckedIndices)
            {
                string script;
                using (var stream = new MemoryStream())
                using (var writer = new StreamWriter(stream))
                {
                    ((SqlObject)m_loaded[index]).ScriptCreate(writer);
                    writer.Flush();
                    script = Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
                }
                result.AppendLine(FormattingRules.FormatSql(script, profile));
                result.AppendLine("GO");
            }

            FormattingString = result.ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
