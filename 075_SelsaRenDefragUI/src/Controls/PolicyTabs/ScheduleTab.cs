/*
 * Hosts a schedule editor control on a policy tab and moves schedule data between it and a
 * PolicyViewModel. SetViewModel must run first: it stores the view model, builds a schedule object
 * when none exists, and later loads it into the editor. CommitChangesAsync copies the editor's
 * schedule back into the view model.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelsaRen.Common.CommonLib.Schedule;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.XtraEditors;

namespace SelsaRen.Defrag.UI.Controls.PolicyTabs
{
    public class ScheduleTab : XtraUserControl, ISupportsViewModel<PolicyViewModel>
    {
        private PolicyViewModel m_viewModel;
        private System.ComponentModel.IContainer components;
        private AxSchedule schPolicySchedule;

        public ScheduleTab()
        {
            InitializeComponent();
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        public void SetViewModel(PolicyViewModel viewModel)
        {
            m_viewModel = viewModel;
            // Only a missing AxScheduleInfo is built here, and an existing one is kept. Types
            // other than Once and Daily leave it null.
            if (viewModel.Schedule.AxScheduleInfo == null)
            {
                if (viewModel.Schedule.Type == PolicyScheduleType.Once)
                {
                    m_viewModel.Schedule.AxScheduleInfo = new OneTimeSchedule(m_viewModel.Schedule.DateTime);
                }
                if (viewModel.Schedule.Type == PolicyScheduleType.Daily)
                {
                    // Only the time of day is kept, so a DateTime at 08:30:00 gives a daily
                    // occurrence at 08:30:00 and the date part is dropped.
                    var dailyOccurance = new DailyOccurance(new Time(viewModel.Schedule.DateTime.Hour, viewModel.Schedule.DateTime.Minute, viewModel.Schedule.DateTime.Second));
                    var time = new Duration(DateTime.Now, null);
                    var days = viewModel.Schedule.Days;
                    m_viewModel.Schedule.AxScheduleInfo = new WeeklySchedule(1, days, dailyOccurance, time);
                }
            }
            // The editor receives the schedule only after the 500 ms delay, not during this call,
            // so CommitChangesAsync called sooner reads the editor before SetSchedule has run.
            Task.Delay(500).GetAwaiter().OnCompleted(() =>
            {
                schPolicySchedule.SetSchedule(m_viewModel.Schedule.AxScheduleInfo);
            });
        }

        public Task CommitChangesAsync(IDataContext db, CancellationToken cancellationToken)
        {
            // db and cancellationToken are unused; the returned task is already complete.
            m_viewModel.Schedule.AxScheduleInfo = schPolicySchedule.GetSchedule();
            return Task.FromResult(0);
        }

        public void SetDefaults()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.schPolicySchedule = new AxSchedule();

            this.SuspendLayout();
            // 
            // schPolicySchedule
            // 
            this.schPolicySchedule.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.schPolicySchedule.Location = new System.Drawing.Point(0, 0);
            this.schPolicySchedule.MinimumSize = new System.Drawing.Size(455, 380);
            this.schPolicySchedule.Name = "schPolicySchedule";
            this.schPolicySchedule.Size = new System.Drawing.Size(460, 380);
            this.schPolicySchedule.TabIndex = 3;
            // 
            // ScheduleTab
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.schPolicySchedule);
            MinimumSize = new System.Drawing.Size(200, 116);
            this.Name = "ScheduleTab";
            this.Size = new System.Drawing.Size(450, 380);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
