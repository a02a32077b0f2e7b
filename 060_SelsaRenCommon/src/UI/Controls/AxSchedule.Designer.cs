using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;

namespace SelsaRen.Common.UI.Controls
{
    // The designer half of AxSchedule: the editors it reads, the frequency pages, the
    // daily frequency and duration groups it shows and hides, and the events it handles.
    partial class AxSchedule
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTipController1 = new DevExpress.Utils.ToolTipController();

            rbFrequencyOnce = Radio("Once", 0);
            rbFrequencyDaily = Radio("Daily", 0);
            rbFrequencyWeekly = Radio("Weekly", 0);
            rbFrequencyMonthly = Radio("Monthly", 0);
            rbFrequencyOnce.Checked = true;

            occursOnCalendarCombo = DateTimeEdit();
            everyCountDaysIntegerUpDown = Spin(1, 365);
            everyCountWeeksIntegerUpDown = Spin(1, 52);
            everyCountMonthsIntegerUpDown = Spin(1, 12);
            onMonthDayIntegerUpDown = Spin(1, 31);
            chkMonday = Check("Monday");
            chkTuesday = Check("Tuesday");
            chkWednesday = Check("Wednesday");
            chkThursday = Check("Thursday");
            chkFriday = Check("Friday");
            chkSaturday = Check("Saturday");
            chkSunday = Check("Sunday");
            rbOnMonthDay = Radio("Day", 1);
            rbOnMonthSegmentWeekDay = Radio("The", 1);
            rbOnMonthDay.Checked = true;
            onMonthSegmentComboBox = Combo("First", "Second", "Third", "Fourth", "Last");
            onMonthWeekDayComboBox = Combo("Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday", "Sunday");

            rbDailyOnceAt = Radio("Occurs once at", 2);
            rbDailyEveryTime = Radio("Occurs every", 2);
            rbDailyOnceAt.Checked = true;
            dailyOnceAtCalendarCombo = DateTimeEdit();
            intDailyEveryHours = Spin(0, 23);
            intDailyEveryMinutes = Spin(0, 59);
            dailyStartingAtTimeCalendarCombo = DateTimeEdit();
            dailyEndingAtTimeCalendarCombo = DateTimeEdit();

            durationStartDateCalendarCombo = DateTimeEdit();
            chkUseEndDate = Check("End date");
            durationEndDateCalendarCombo = DateTimeEdit();
            lblSummary = new LabelControl { AutoSizeMode = LabelAutoSizeMode.Vertical, Dock = DockStyle.Fill };

            groupTitle1 = new GroupTitle { Title = "Frequency" };
            groupTitle2 = new GroupTitle { Title = "Daily frequency" };
            groupTitle3 = new GroupTitle { Title = "Duration" };
            groupTitle4 = new GroupTitle { Title = "Summary" };

            pageOnce = Page(Row("Occurs on", occursOnCalendarCombo));
            pageDaily = Page(Row("Every", everyCountDaysIntegerUpDown, "day(s)"));
            pageWeekly = Page(Row("Every", everyCountWeeksIntegerUpDown, "week(s) on"),
                Row(chkMonday, chkTuesday, chkWednesday, chkThursday), Row(chkFriday, chkSaturday, chkSunday));
            pageMonthly = Page(Row("Every", everyCountMonthsIntegerUpDown, "month(s)"),
                Row(rbOnMonthDay, onMonthDayIntegerUpDown), Row(rbOnMonthSegmentWeekDay, onMonthSegmentComboBox, onMonthWeekDayComboBox));
            navigationFrequency = new DevExpress.XtraBars.Navigation.NavigationFrame { Height = 96 };
            navigationFrequency.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] { pageOnce, pageDaily, pageWeekly, pageMonthly });
            navigationFrequency.SelectedPage = pageOnce;

            lcMain = new LayoutControl { Dock = DockStyle.Fill };
            lcMain.Root = new LayoutControlGroup { GroupBordersVisible = false };
            lcgFrequency = Group(lcMain.Root);
            lcgFrequency.AddItem(null, groupTitle1);
            lcgFrequency.AddItem(null, Row(rbFrequencyOnce, rbFrequencyDaily, rbFrequencyWeekly, rbFrequencyMonthly));
            lcgFrequency.AddItem(null, navigationFrequency);
            layoutDailyFrequency = Group(lcMain.Root);
            layoutDailyFrequency.AddItem(null, groupTitle2);
            layoutDailyFrequency.AddItem(null, Row(rbDailyOnceAt, dailyOnceAtCalendarCombo));
            layoutDailyFrequency.AddItem(null, Row(rbDailyEveryTime, intDailyEveryHours, "hour(s)", intDailyEveryMinutes, "minute(s)"));
            layoutDailyFrequency.AddItem(null, Row("Starting at", dailyStartingAtTimeCalendarCombo, "Ending at", dailyEndingAtTimeCalendarCombo));
            layoutDuration = Group(lcMain.Root);
            layoutDuration.AddItem(null, groupTitle3);
            layoutDuration.AddItem(null, Row("Start date", durationStartDateCalendarCombo, chkUseEndDate, durationEndDateCalendarCombo));
            lcgSummary = Group(lcMain.Root);
            lcgSummary.AddItem(null, groupTitle4);
            lcgSummary.AddItem(null, lblSummary);
            lcgTime = lcMain.Root;
            layoutDailyFrequency.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            layoutDuration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            rbFrequencyOnce.CheckedChanged += cbOnce_CheckedChanged;
            rbFrequencyDaily.CheckedChanged += cbDaily_CheckedChanged;
            rbFrequencyWeekly.CheckedChanged += cbWeekly_CheckedChanged;
            rbFrequencyMonthly.CheckedChanged += cbMonthly_CheckedChanged;
            chkUseEndDate.CheckedChanged += cbUseEndDate_CheckedChanged;
            rbDailyEveryTime.CheckedChanged += dailyEveryTimeRadioButton_CheckedChanged;
            rbDailyOnceAt.CheckedChanged += dailyOnceAtRadioButton_CheckedChanged;
            rbOnMonthDay.CheckedChanged += onMonthDayRadioButton_CheckedChanged;
            rbOnMonthSegmentWeekDay.CheckedChanged += onMonthSegmentWeekDayRadioButton_CheckedChanged;
            foreach (var check in new[] { chkMonday, chkTuesday, chkWednesday, chkThursday, chkFriday, chkSaturday, chkSunday })
                check.CheckedChanged += controlsChanged;
            foreach (var spin in new[] { everyCountDaysIntegerUpDown, everyCountWeeksIntegerUpDown, everyCountMonthsIntegerUpDown, onMonthDayIntegerUpDown, intDailyEveryHours, intDailyEveryMinutes })
                spin.EditValueChanged += controlsChanged;
            foreach (var date in new[] { occursOnCalendarCombo, dailyOnceAtCalendarCombo, dailyStartingAtTimeCalendarCombo, dailyEndingAtTimeCalendarCombo, durationStartDateCalendarCombo, durationEndDateCalendarCombo })
                date.EditValueChanged += controlsChanged;
            onMonthSegmentComboBox.SelectedIndexChanged += controlsChanged;
            onMonthWeekDayComboBox.SelectedIndexChanged += controlsChanged;

            Controls.Add(lcMain);
            Name = "AxSchedule";
            Size = new Size(560, 420);
            Load += ScheduleTime_Load;
        }

        private static CheckEdit Radio(string text, int group)
        {
            var edit = new CheckEdit { Text = text, AutoSize = true };
            edit.Properties.CheckStyle = CheckStyles.Radio;
            edit.Properties.RadioGroupIndex = group;
            return edit;
        }

        private static CheckEdit Check(string text) => new CheckEdit { Text = text, AutoSize = true };

        private static SpinEdit Spin(int min, int max)
        {
            var edit = new SpinEdit { Width = 60 };
            edit.Properties.MinValue = min;
            edit.Properties.MaxValue = max;
            edit.EditValue = min;
            return edit;
        }

        private static DateEdit DateTimeEdit() => new DateEdit { Width = 150 };

        private static ComboBoxEdit Combo(params string[] items)
        {
            var edit = new ComboBoxEdit { Width = 110 };
            edit.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            edit.Properties.Items.AddRange(items);
            edit.SelectedIndex = 0;
            return edit;
        }

        /// <summary>One line of controls; a text item is a caption label. Radio edits of one group share this line's parent.</summary>
        private static FlowLayoutPanel Row(params object[] items)
        {
            var row = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Dock = DockStyle.Top };
            foreach (var item in items)
                row.Controls.Add(item as Control ?? new LabelControl { Text = Convert.ToString(item), AutoSize = true, Padding = new Padding(0, 4, 0, 0) });
            return row;
        }

        private static DevExpress.XtraBars.Navigation.NavigationPage Page(params Control[] rows)
        {
            var page = new DevExpress.XtraBars.Navigation.NavigationPage();
            for (int i = rows.Length - 1; i >= 0; i--)
                page.Controls.Add(rows[i]);
            return page;
        }

        private static LayoutControlGroup Group(LayoutControlGroup root)
        {
            var group = new LayoutControlGroup { GroupBordersVisible = false };
            root.Items.Add(group);
            return group;
        }
    }
}
