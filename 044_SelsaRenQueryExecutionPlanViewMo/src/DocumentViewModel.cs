/*
 * Base view model for a document pane that keeps title, file path, id, visibility and focus state
 * and raises property-change notifications for each setter that has a backing field. Every
 * property declared here is marked XmlIgnore, so XML serialization skips them all. Visibility and
 * focus are linked: focusing a hidden document shows it, hiding a document clears its focus, and
 * each real visibility change fires IsVisibleChanged. The execute and cancel commands call virtual
 * methods that by default only show info messages through a helper, and the virtual flags give
 * fixed defaults for subclasses to override.
 */
using SelsaRen.QueryExecutionPlan.Helpers;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.IO;
using System.Windows.Input;
using System.Xml.Serialization;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class DocumentViewModel : ViewModelBase
    {
        #region Fields

        private ICommand _cancelCommand;
        private bool _cursorPositionVisible;
        private ICommand _executeQueryCommand;
        private string _filePath;
        private string _id;
        private bool _isFocused;
        private bool _isVisible;
        private string _title;
        #endregion

        #region Constructors

        public DocumentViewModel()
        {
            // Neither command gets a can-execute predicate, so the commands themselves stay
            // enabled. The command parameter string goes straight to ExecuteQuery.
            ExecuteQueryCommand = new RelayCommand<string>(ExecuteQuery);
            CancelCommand = new RelayCommand(Cancel);
        }

        #endregion

        #region Events

        public event EventHandler IsVisibleChanged;
        #endregion

        #region Properties

        [XmlIgnore]
        public virtual bool QueryTextButtonVisible => false;

        [XmlIgnore]
        public virtual bool CanCancelExecution { get; set; }

        /// <summary>
        /// The getter always returns false and the setter drops the value, so only an override of
        /// both can hold real state.
        /// </summary>
        [XmlIgnore]
        public virtual bool CancelWindowVisible { get => false; set { } }
        [XmlIgnore]
        public ICommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                _cancelCommand = value;
                RaisePropertyChanged(() => CancelCommand);
            }
        }

        /// <summary>
        /// Same fixed pattern: the getter always returns true and assignments are ignored.
        /// </summary>
        [XmlIgnore]
        public virtual bool CanExecuteQueryCommand { get => true; set { } }
        [XmlIgnore]
        public bool CursorPositionVisible
        {
            get => _cursorPositionVisible;
            set
            {
                _cursorPositionVisible = value;
                RaisePropertyChanged(() => CursorPositionVisible);
            }
        }

        [XmlIgnore]
        public ICommand ExecuteQueryCommand
        {
            get => _executeQueryCommand;
            set
            {
                _executeQueryCommand = value;
                RaisePropertyChanged(() => ExecuteQueryCommand);
            }
        }

        [XmlIgnore]
        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;

                // A non-empty path also renames the document: "C:\q\plan.sql" sets Title to
                // "plan.sql", which raises Title and HeaderTitle before FilePath. A null or empty
                // path leaves Title unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    Title = Path.GetFileName(value);
                }

                RaisePropertyChanged(() => FilePath);
            }
        }

        /// <summary>
        /// This is derived from Title, so the Title setter raises it too. An override that reads
        /// other state needs its own notification.
        /// </summary>
        [XmlIgnore]
        public virtual string HeaderTitle => Title;

        [XmlIgnore]
        public string Id
        {
            get => _id;
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        /// <summary>
        /// Fixed false with a no-op setter until a subclass overrides it.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsBusyIndicator { get => false; set { } }
        [XmlIgnore]
        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                // The equality guard stops the IsFocused and IsVisible setters from calling each
                // other in a loop.
                if (_isFocused == value)
                {
                    return;
                }

                _isFocused = value;
                RaisePropertyChanged(() => IsFocused);

                // Setting IsVisible to true here cannot clear focus again, because that setter
                // clears focus only when the new value is false.
                if (value && !IsVisible)
                {
                    IsVisible = true;
                }
            }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
                // Listeners get the event after the property-change notification and before focus
                // is cleared.
                OnIsVisibleChanged();

                // Hiding clears focus. The IsFocused setter then sees false and leaves visibility
                // alone, so the chain stops here.
                if (!value && IsFocused)
                {
                    IsFocused = false;
                }
            }
        }

        /// <summary>
        /// Plain auto-property with no change notification. It is passed to the message helper as
        /// the pane label.
        /// </summary>
        [XmlIgnore]
        public string PaneHeader { get; set; }

        [XmlIgnore]
        public string Title
        {
            get => _title;
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
                // HeaderTitle reads Title, so bindings to it must be told when Title changes.
                RaisePropertyChanged(() => HeaderTitle);
            }
        }
        /// <summary>
        /// Gets whether Management tab should be visible
        /// </summary>
        [XmlIgnore]
        public virtual bool ManagementTabVisible => false;
        /// <summary>
        /// Gets whether Procedure tab should be visible
        /// </summary>
        [XmlIgnore]
        public virtual bool ProcedureTabVisible => false;
        #endregion       

        #region Methods

        protected virtual void Cancel()
        {
            // The default cancel only shows a message for this pane and stops nothing. Subclasses
            // override it to do real cancellation.
            ExecutePlanInfoMessageHelper.ShowCancelInfoMessage(PaneHeader);
        }

        protected virtual void ExecuteQuery(string param)
        {
            // The default execution only shows an info message built from the command parameter
            // and PaneHeader.
            ExecutePlanInfoMessageHelper.ShowExecutionInfoMessage(param, PaneHeader,false);
        }

        protected virtual void OnIsVisibleChanged()
        {
            // Called only from the IsVisible setter, after a real change of value.
            IsVisibleChanged?.Invoke(this, EventArgs.Empty);
        }       
        #endregion
    }
}
