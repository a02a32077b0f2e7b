// The button strip the console's dialogs share and the frame of the two job forms (snapshot, health check).
using System;
using System.Windows.Forms;
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.UI.Controls;

namespace SelsaRen.Manage.UI.Forms
{
    internal static class DialogLayout
    {
        /// <summary>
        /// Docks the strip of Cancel (the form's cancel button) and the given button at the bottom of the form; gives
        /// the button back.
        /// </summary>
        public static Button AddButtons(Form form, Button ok)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            form.Controls.Add(buttons);
            form.CancelButton = cancel;
            return ok;
        }

        public static Button AddButtons(Form form, string okText, EventHandler okClick)
        {
            var ok = new Button { Text = okText };
            ok.Click += okClick;
            return AddButtons(form, ok);
        }

        /// <summary>
        /// The job forms' frame: the name on top, the schedule under it, the servers beside the job's own list, Cancel
        /// and OK at the bottom; an edited job's name and schedule filled in.
        /// </summary>
        public static void LayOutJobForm(Form form, string text, JobInfo job, TextBox name, ScheduleControl schedule, CheckedListBox servers,
            Control list, string listCaption, EventHandler okClick)
        {
            form.Text = text;
            form.Width = 560;
            form.Height = 560;
            form.StartPosition = FormStartPosition.CenterParent;
            if (job != null)
            {
                name.Text = job.Command.ScheduleName;
                schedule.AxSchedule.SetSchedule(job.Schedule);
            }

            var lists = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Vertical };
            lists.Panel1.Controls.Add(servers);
            lists.Panel1.Controls.Add(new Label { Text = "Servers", Dock = DockStyle.Top });
            lists.Panel2.Controls.Add(list);
            lists.Panel2.Controls.Add(new Label { Text = listCaption, Dock = DockStyle.Top });
            form.Controls.Add(lists);
            form.Controls.Add(schedule);
            form.Controls.Add(name);
            form.Controls.Add(new Label { Text = "Name", Dock = DockStyle.Top });
            AddButtons(form, "OK", okClick);
        }
    }
}
