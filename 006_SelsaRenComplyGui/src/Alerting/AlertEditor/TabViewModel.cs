/*
 * Describes one tab of the alert editor and decides which tabs an alert type gets. GenerateTabs
 * builds the ordered tab list from the editor model's alert type, and each tab keeps a reference
 * back to that shared editor model. The constructor fixes the header text from the tab type.
 * Content and ContentModel are left for other code to assign, and IsValid then reads the validity
 * of whichever ContentModel was assigned.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Servers;
using SelsaRen.Comply.Gui.Alerting.AlertEditor.Summary;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui.Alerting.AlertEditor
{
    public class TabViewModel
    {
        public TabViewModel(TabType tabType, AlertEditorViewModel editorModel)
        {
            TabType = tabType;
            AlertEditorViewModel = editorModel;

            // Header is the fixed English label for the tab. A TabType value without a case here
            // throws, so adding a tab type also needs a header added.
            switch (tabType)
            {
                case TabType.Actions:
                    Header = "Actions";
                    break;
                case TabType.Basic:
                    Header = "Basic";
                    break;
                case TabType.Servers:
                    Header = "Servers";
                    break;
                case TabType.Conditions:
                    Header = "Conditions";
                    break;
                case TabType.Interval:
                    Header = "Interval";
                    break;
                case TabType.Summary:
                    Header = "Summary";
                    break;
                default:
                    throw new ArgumentOutOfRangeException("tabType");
            }


        }

        public AlertEditorViewModel AlertEditorViewModel { get; set; }
        public FrameworkElement Content { get; set; }
        public AlertEditorBaseViewModel ContentModel { get; set; }
        public string Header { get; set; }
        public TabType TabType { get; set; }

        /// <summary>
        /// Tabs come out in wizard order: Basic first, then the optional Servers, Conditions and
        /// Interval tabs, and always Actions and Summary last. For example,
        /// BackgroundWriterWriteTimeAlert skips Conditions but gets Interval.
        /// </summary>
        public static IEnumerable<TabViewModel> GenerateTabs(AlertEditorViewModel editorModel)
        {
            var alertTyp = editorModel.AlertType;

            var tabs = new List<TabViewModel>
            {
                new TabViewModel(TabType.Basic, editorModel)
            };

            if (!alertTyp.IsCrdOnly())
            {
                tabs.Add(new TabViewModel(TabType.Servers, editorModel));
            }

            if (alertTyp != AlertType.BackgroundWriterWriteTimeAlert)
            {
                tabs.Add(new TabViewModel(TabType.Conditions, editorModel));
            }

            if (alertTyp.IsSystemAlert() || 
                alertTyp == AlertType.SystemConsumption || 
                alertTyp == AlertType.BackgroundWriterWriteTimeAlert)
            {
                tabs.Add(new TabViewModel(TabType.Interval, editorModel));
            }
            tabs.Add(new TabViewModel(TabType.Actions, editorModel));
            tabs.Add(new TabViewModel(TabType.Summary, editorModel));

            return tabs;
        }

        /// <summary>
        /// ContentModel must be assigned before this is called.
        /// </summary>
        public bool IsValid()
        {
            return ContentModel.IsValid;
        }
    }
}
