/*
 * A WPF control edits one alert condition through the ConditionViewModel it is given. It fills a
 * popup menu with the model's valid relation operators. For conditions on the operation property,
 * it also keeps an operation filter control and the model's operation values in step. A search
 * button opens a browser dialog chosen by the condition's property name. Values picked in that
 * dialog are appended to the model's value list, skipping ones already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SelsaRen.Comply.Gui.Filter;
using SelsaRen.Comply.Gui.Alerting.Models;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui.Alerting.Controls
{
    /// <summary>
    /// Interaction logic for ConditionParameterControl.xaml
    /// </summary>
    public partial class ConditionParameterControl : UserControl
    {
        public ConditionParameterControl(ConditionViewModel model)
        {
            // The model is set as DataContext before InitializeComponent, because the Model
            // property and the context menu setup both read it through DataContext.
            this.DataContext = model;
            InitializeComponent();
            // This reads Model and fills relationOperatorMenu, a XAML element, so it must run
            // after the two lines above.
            InitializeContextMenu();

            if (model.Condition.IsAuditEventProperty(p => p.Operation))
            {
                // The filter offers every mapped operation type, with the condition's current
                // values preselected; those values are cast to OperationType.
                operationFilterControl.ControlInitialize(
                new HashSetEx<OperationType>(Mappings.AllOperationTypes),
                new HashSetEx<OperationType>(model.Condition.Values.Cast<OperationType>()));

                // Only operation conditions get this subscription, so other conditions never reach
                // SelectedOperationsOnHashSetChanged.
                operationFilterControl.SelectedOperations.HashSetChanged += SelectedOperationsOnHashSetChanged;
            }
        }

        /// <summary>
        /// This casts DataContext on every read, so replacing DataContext with an object of another
        /// type makes this getter throw.
        /// </summary>
        public ConditionViewModel Model { get { return (ConditionViewModel)DataContext; } }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            relationOperatorMenu.IsOpen = true;
        }

        private void InitializeContextMenu()
        {
            Model.ValidRelationOperators.Foreach(p =>
                {
                    MenuItem menuItem = new MenuItem()
                                            {
                                                Header = p.GetDescription(),
                                                Tag = p
                                            };
                    // Each item keeps its operator in Tag, and this handler reads it back from the
                    // clicked item to set the model's RelationOperator.
                    menuItem.Click += (sender, e) =>
                                          {
                                              MenuItem item = sender as MenuItem;
                                              if (item == null)
                                                  return;
                                              Model.RelationOperator = (MatchingOperation)item.Tag;
                                          };

                    relationOperatorMenu.Items.Add(menuItem);
                });
        }

        private void SelectedOperationsOnHashSetChanged(object sender, HashSetChangedEventArgs<OperationType> e)
        {
            // The model receives the whole current selection each time, not only the change
            // carried in the event arguments.
            Model.SetOperationValues(operationFilterControl.SelectedOperations);
        }

        private void ButtonSearch_OnClick(object sender, RoutedEventArgs e)
        {
            ObjectFilterType objecFilterType;
            Dictionary<string, ObjectFilterType> fieldNameObjectFilterTypePair = GetObjectFilterTypeMap();

            // Application, database and login properties open the server object browser filtered
            // to that kind. ObjectName opens the general object browser. Any other property does
            // nothing.
            if (fieldNameObjectFilterTypePair.TryGetValue(Model.Condition.PropertyName, out objecFilterType))
            {
                var objectView = new ServerObjectBrowserControl();
                objectView.ValueInserted += PickerControlOnValueInserted;
                objectView.ControlInitialize(new ServerObjectBrowserControlViewModel(Model.MainModel, objecFilterType));

                ShowDialog(objectView);
                return;
            }

            if (Model.Condition.PropertyName == _<AuditEvent>.GetName(p => p.ObjectName))
            {
                var objectView = new ObjectBrowserControl();
                objectView.ValueInserted += PickerControlOnValueInserted;
                objectView.ControlInitialize(new ObjectBrowserControlViewModel(Model.MainModel));

                ShowDialog(objectView);
            }
        }

        private void PickerControlOnValueInserted(object sender, EventArgs<string> e)
        {
            // A value already in the list is ignored, so picking the same object twice adds it
            // once.
            if (!Model.Values.Contains(e.Value))
                Model.Values.Add(e.Value);
        }

        private void ShowDialog(UserControl control)
        {
            ContainerFormHelper.ShowInContainerForm(control, p =>
                                                                 {
                                                                     p.MinHeight = 500;
                                                                     p.MinWidth = 400;
                                                                     p.Title = "Object browser";
                                                                     p.Owner = Application.Current.MainWindow;

                                                                     // The dialog's left edge goes at this control's
                                                                     // right edge on screen; a control at screen X 100
                                                                     // with width 300 gives Left 400.
                                                                     Point cp = PointToScreen(new Point(0, 0));
                                                                     var pp = new Point(cp.X + ActualWidth, cp.Y + ActualHeight);
                                                                     p.Left = pp.X;
                                                                 });
        }

        private Dictionary<string, ObjectFilterType> GetObjectFilterTypeMap()
        {
            // A new map is built on every call, keyed by the names returned for the AuditEvent
            // properties.
            return new Dictionary<string, ObjectFilterType>
                          {
                              { _<AuditEvent>.GetName(p => p.ApplicationName), ObjectFilterType.Application},
                              { _<AuditEvent>.GetName(p => p.DatabaseName), ObjectFilterType.Database},
                              { _<AuditEvent>.GetName(p => p.LoginName), ObjectFilterType.Login},
                          };
        }
    }


}
