/*
 * Holds the per-document state that a tabbed editor binds to: title, file path, visibility, focus
 * and the commands for running or cancelling a query. Setting FilePath derives Title from the file
 * name, and every Title change also announces HeaderTitle, which derived documents can override to
 * build a custom tab caption. IsVisible and IsFocused are kept consistent: focusing a hidden
 * document shows it, and hiding a focused one clears its focus. Equality guards keep the two
 * setters from calling each other endlessly. The base query and cancel commands only show
 * information messages labelled with PaneHeader, and derived documents can override ExecuteQuery
 * and Cancel. None of these properties are XML-serialized.
 */
using System;
using System.IO;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using System.Xml.Serialization;
using SelsaRen.Plan.Helpers;

namespace SelsaRen.Plan.ViewModel
{
    /// <summary>
    /// Basic document model - providing ability for multiple document approach.
    /// </summary>
    public class DocumentViewModel : ViewModelBase
    {
        private string _id;
        private string _filePath;
        private string _title;
        private bool _isVisible;
        private bool _isFocused;
        private bool _cursorPositionVisible;
        private ICommand _executeQueryCommand;
        private ICommand _cancelCommand;

        /// <summary>
        /// Indicates whether cursor position in query text editors should be shown.
        /// </summary>
        [XmlIgnore]
        public bool CursorPositionVisible
        {
            get
            {
                return _cursorPositionVisible;
            }
            set
            {
                _cursorPositionVisible = value;
                RaisePropertyChanged(() => CursorPositionVisible);
            }
        }

        [XmlIgnore]
        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                RaisePropertyChanged(() => Title);
                // HeaderTitle is computed from Title, so its change has to be announced here for
                // the tab caption to refresh.
                RaisePropertyChanged(() => HeaderTitle);
            }
        }

        /// <summary>
        /// Must be set for any type of a document before writing it to disk.
        /// For example: results file path of the query editor document.
        /// </summary>
        [XmlIgnore]
        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                _filePath = value;
                
                // A null or empty path leaves the previous Title in place; otherwise Title becomes
                // the file name part, for example C:\work\plan.sql gives plan.sql.
                if (!string.IsNullOrEmpty(value))
                {
                    // Title and HeaderTitle are therefore announced before FilePath itself.
                    Title = Path.GetFileName(value);
                }

                RaisePropertyChanged(() => FilePath);
            }
        }

        [XmlIgnore]
        public ICommand ExecuteQueryCommand
        {
            get
            {
                return _executeQueryCommand;
            }
            set
            {
                _executeQueryCommand = value;
                RaisePropertyChanged(() => ExecuteQueryCommand);
            }
        }

        /// <summary>
        /// The base class reports true and discards assignments; derived documents can override it
        /// to expose real state.
        /// </summary>
        [XmlIgnore]
        public virtual bool CanExecuteQueryCommand
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        [XmlIgnore]
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
                RaisePropertyChanged(() => Id);
            }
        }

        [XmlIgnore]
        public bool IsVisible
        {
            get 
            { 
                return _isVisible; 
            }
            set
            {
                // This guard ends the mutual updates with IsFocused: when one setter sets the
                // other to a value it already holds, the call returns at once.
                if (_isVisible == value)
                {
                    return;
                }

                _isVisible = value;
                RaisePropertyChanged(() => IsVisible);
                // The event is raised after the field is updated, so handlers that read IsVisible
                // see the new value.
                OnIsVisibleChanged();

                // Hiding a focused document clears its focus. For example, setting IsVisible to
                // false while focused sets IsFocused to false, and that setter then skips its own
                // check because value is false.
                if (!value && 
                    IsFocused)
                {
                    IsFocused = false;
                }
            }
        }

        [XmlIgnore]
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                if (_isFocused == value)
                {
                    return;
                }

                _isFocused = value;
                RaisePropertyChanged(() => IsFocused);

                // Focusing a hidden document makes it visible, which raises IsVisibleChanged;
                // IsVisible's focus check is then skipped because value is true.
                if (value && 
                    !IsVisible)
                {
                    IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Base documents never report busy and discard writes; derived documents can override this
        /// to drive a busy indicator.
        /// </summary>
        [XmlIgnore]
        public virtual bool IsBusyIndicator
        {
            get
            {
                return false;
            }
            set
            {   
            }
        }

        /// <summary>
        /// Used to generate custom captions to be shown in tab header.
        /// </summary>
        [XmlIgnore]
        public virtual string HeaderTitle
        {
            get
            {
                return Title;
            }
        }

        public DocumentViewModel()
        {
            // The commands are assigned through their setters, so each raises a property change.
            // ExecuteQueryCommand forwards its string parameter to ExecuteQuery.
            ExecuteQueryCommand = new RelayCommand<string>(ExecuteQuery);
            CancelCommand = new RelayCommand(Cancel);
        }

        protected virtual void ExecuteQuery(string param)
        {
            // The base implementation only shows an information message built from the command
            // parameter and PaneHeader; overrides can replace it.
            ExecutePlanInfoMessageHelper.ShowExecutionInfoMessage(param, PaneHeader, false);
        }

        protected virtual void Cancel()
        {
            // Like ExecuteQuery, the base Cancel only shows a message built from PaneHeader.
            ExecutePlanInfoMessageHelper.ShowCancelInfoMessage(PaneHeader);
        }

        [XmlIgnore]
        public ICommand CancelCommand
        {
            get
            {
                return _cancelCommand;
            }
            set
            {
                _cancelCommand = value;
                RaisePropertyChanged(() => CancelCommand);
            }
        }

        [XmlIgnore]
        public virtual bool CanCancelExecution { get; set; }

        [XmlIgnore]
        public string PaneHeader { get; set; }

        /// <summary>
        /// Providing visibility changed event which is used for updating document view Visibility property.
        /// </summary>
        public event EventHandler IsVisibleChanged;

        /// <summary>
        /// Triggers <see cref="IsVisibleChanged"/> event.
        /// </summary>
        protected virtual void OnIsVisibleChanged()
        {
            // The null-conditional invoke skips raising the event when no handler is attached.
            IsVisibleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
