using System.ComponentModel.DataAnnotations;
using System.Linq;
using SelsaRen.QueryExecutionPlan.ViewModel.Properties;
using GalaSoft.MvvmLight.Command;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Input;
using Telerik.Windows.Controls;
using System;
namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// Base class for all dialogs
    /// </summary>
    public class DialogViewModelBase : ViewModelBase
    {
        #region Public properties
        [XmlIgnore]
        public ICommand CmdOpenHelpPage { get; private set; }


        /// <summary>
        /// The Defaults button stays hidden until a derived dialog sets this to Visible.
        /// </summary>
        private Visibility m_isDefaultsVisible = System.Windows.Visibility.Collapsed;
       

        /// <summary>
        /// Captions start from the localized strings and can be overridden per dialog; the setters
        /// raise change notification so bound buttons relabel.
        /// </summary>
        private string m_captionOK = ViewModelStrings.Ok;
        private string m_captionCancel = ViewModelStrings.Cancel;
        private string m_captionDefaults = ViewModelStrings.Defaults;
        #endregion Public properties



        /// <summary>
        /// DialogViewModelBase
        /// </summary>
        public DialogViewModelBase()
        {

            // CanHelp always returns false, so this command is never enabled in the base class.
            CmdOpenHelpPage = new RelayCommand(new Action(Help), CanHelp);
        }

        private bool CanHelp()
        {
            return false;
        }

        private void Help()
        {
        }

        /// <summary>
        /// Don't like doing it dirty, but it's not a big deal...
        /// An attempt to provide DialogResult from a dialog to the calling code, without the use of a Code-Behind
        /// since it violates MVVM pattern.
        /// 
        /// Even though it's not a clean solution, but it shouldn't hurt, since all dialog are pretty much isolated,
        /// this code shouldn't be used in general cases Dialog x MainWindow
        /// </summary>
        /// <param name="obj">Representing a dialog window, on which DialogResult will be set</param>        
        public virtual void OK(object obj)
        {
            // A non-RadWindow or null parameter makes OK a no-op: no result is set and nothing
            // closes.
            var window = obj as RadWindow;
            if (window != null)
            {
                // DialogResult must be set before Close so the caller reading the result after the
                // window closes sees true.
                window.DialogResult = true;
                window.Close();
            }
        }

        /// <summary>
        /// Closes without setting DialogResult, so the caller sees the window's unset result rather
        /// than true.
        /// </summary>
        public virtual void Cancel(object obj)
        {
            if (obj is RadWindow)
            {
                ((RadWindow) obj).Close();
            }
        }

        /// <summary>
        /// Defaults closes exactly like Cancel here; derived dialogs override it to apply their
        /// default values before closing.
        /// </summary>
        public virtual void Defaults(object obj)
        {
            if (obj is RadWindow)
            {
                ((RadWindow) obj).Close();
            }
        }

        private RelayCommand<object> m_cmdOK;
        [XmlIgnore]
        public RelayCommand<object> CmdOK
        {
            get
            {
                if (m_cmdOK == null)
                {
                    // Created once on first access, so bindings always share the same command
                    // instance.
                    m_cmdOK = new RelayCommand<object>(obj => OK(obj), CanExecuteCmdOK);
                }
                // Raised on every get so the button re-queries CanExecuteCmdOK and picks up
                // HasErrors changes whenever the binding re-reads this property.
                m_cmdOK.RaiseCanExecuteChanged();
                return m_cmdOK;
            }
        }

        /// <summary>
        /// OK is disabled while validation reports errors; overrides can add further conditions.
        /// </summary>
        public virtual bool CanExecuteCmdOK(object obj)
        {
            return (!HasErrors);
        }

        [XmlIgnore]
        public Visibility IsDefaultsVisible
        {
            get { return m_isDefaultsVisible; }
            set {
                m_isDefaultsVisible = value;
                RaisePropertyChanged(() => IsDefaultsVisible);
            }
        }

        private RelayCommand<object> m_cmdCancel;
        [XmlIgnore]
        public RelayCommand<object> CmdCancel
        {
            get
            {
                if (m_cmdCancel == null)
                {
                    // No CanExecute predicate, so Cancel is always enabled.
                    m_cmdCancel = new RelayCommand<object>(obj => Cancel(obj));
                }
                return m_cmdCancel;
            }
        }

        private RelayCommand<object> m_cmdDefaults;
        [XmlIgnore]
        public RelayCommand<object> CmdDefaults
        {
            get
            {
                if (m_cmdDefaults == null)
                {
                    m_cmdDefaults = new RelayCommand<object>(obj => Defaults(obj), CanExecuteDefaults);
                }
                return m_cmdDefaults;
            }
        }

        protected virtual bool CanExecuteDefaults(object arg)
        {
            return true;
        }

        [XmlIgnore]
        public string CaptionOK
        {
            get { return m_captionOK; }
            set
            {
                m_captionOK = value;
                RaisePropertyChanged("CaptionOK");
            }
        }

        [XmlIgnore]
        public string CaptionCancel
        {
            get { return m_captionCancel; }
            set
            {
                m_captionCancel = value;
                RaisePropertyChanged("CaptionCancel");
            }
        }
        [XmlIgnore]
        public string CaptionDefaults
        {
            get { return m_captionDefaults; }
            set
            {
                m_captionDefaults = value;
                RaisePropertyChanged(() => CaptionDefaults);
            }
        }
    }
}
