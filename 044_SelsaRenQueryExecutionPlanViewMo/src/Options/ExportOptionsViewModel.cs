using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using GalaSoft.MvvmLight;
namespace SelsaRen.QueryExecutionPlan.ViewModel.Options
{
    /// <summary>
    /// ViewModel for export options
    /// </summary>
    public class
        ExportOptionsViewModel : ViewModelBase, IOptionsViewModel
    {
        #region Fields

        /// <summary>
        /// Field for whether export of the header is selected
        /// </summary>
        private bool? m_exportHeader;

        /// <summary>
        /// Field for whether export of the date is selected
        /// </summary>
        private bool m_exportDate;

        /// <summary>
        /// Field for whether export of the author is selected
        /// </summary>
        private bool m_exportAuthor;

        /// <summary>
        /// Field for whether export of the legal is selected
        /// </summary>
        private bool m_exportLegal;

        /// <summary>
        /// Field for author text
        /// </summary>
        private string m_author;

        /// <summary>
        /// Field for legal text
        /// </summary>
        private string m_legal;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets whether to export a header
        /// </summary>
        public bool? ExportHeader
        {
            get
            {
                return m_exportHeader;
            }
            set
            {
                m_exportHeader = value;

                // A null (mixed) header value unchecks all three parts, the same as false; only
                // true checks them.
                m_exportDate = m_exportLegal = m_exportAuthor =
                        (value.HasValue && value.Value);

                // The backing fields are written directly, so the three part properties raise no
                // events of their own and must be announced here.
                RaisePropertyChanged("ExportHeader");
                RaisePropertyChanged("ExportDate");
                RaisePropertyChanged("ExportAuthor");
                RaisePropertyChanged("ExportLegal");
            }
        }

        /// <summary>
        /// Gets or sets whether to export the date
        /// </summary>
        public bool ExportDate
        {
            get
            {
                return m_exportDate;
            }
            set
            {
                m_exportDate = value;

                // Recomputes the three-state header so the master switch shows checked, unchecked
                // or mixed after each single change.
                SetHeaderState();

                RaisePropertyChanged("ExportDate");
            }
        }


        /// <summary>
        /// Gets or sets whether to export the author
        /// </summary>
        public bool ExportAuthor
        {
            get
            {
                return m_exportAuthor;
            }
            set
            {
                m_exportAuthor = value;

                SetHeaderState();

                RaisePropertyChanged("ExportAuthor");
            }
        }

        /// <summary>
        /// Gets or sets whether to export the legal
        /// </summary>
        public bool ExportLegal
        {
            get
            {
                return m_exportLegal;
            }
            set
            {
                m_exportLegal = value;

                SetHeaderState();

                RaisePropertyChanged("ExportLegal");
            }
        }

        /// <summary>
        /// Gets or sets author name
        /// </summary>
        public string Author
        {
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;

                RaisePropertyChanged("Author");
            }
        }

        /// <summary>
        /// Gets or sets legal text
        /// </summary>
        public string Legal
        {
            get
            {
                return m_legal;
            }
            set
            {
                m_legal = value;

                RaisePropertyChanged("Legal");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>

        public
            ExportOptionsViewModel()
        {
            LoadOptionsData();
        }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Loads options data
        /// </summary>
        public void LoadOptionsData(bool isInitialize = true)
        {
            Legal = ApplicationOptions.Instance.
                    ExportOptions.Legal;
            Author = ApplicationOptions.Instance.
                    ExportOptions.Author;
            // Order matters: setting ExportHeader overwrites all three part flags, so the
            // individual flags are loaded after it to restore their stored values.
            ExportHeader = ApplicationOptions.Instance.
                    ExportOptions.ExportHeader;
            ExportAuthor = ApplicationOptions.Instance.
                    ExportOptions.ExportAuthor;
            ExportDate = ApplicationOptions.Instance.
                    ExportOptions.ExportDate;
            ExportLegal = ApplicationOptions.Instance.
                    ExportOptions.ExportLegal;
        }

        /// <summary>
        /// Sets default report options
        /// </summary>
        public void SetDefaults()
        {
            Legal = "© 2018 [Insert company name]";
            Author = "[Insert author name]";
            // The parts are cleared first and the header set last, so the header ends as false and
            // every part ends unchecked.
            ExportDate = ExportAuthor = ExportLegal = false;
            ExportHeader = false;
        }

        #endregion

        #region Private

        /// <summary>
        /// Sets header state
        /// </summary>
        private void SetHeaderState()
        {
            // Null means the three parts disagree, e.g. date on, author and legal off.
            m_exportHeader = null;

            if (m_exportAuthor && m_exportDate && m_exportLegal)
            {
                m_exportHeader = true;
            }
            else if (!m_exportAuthor && !m_exportDate &&
                     !m_exportLegal)
            {
                m_exportHeader = false;
            }

            RaisePropertyChanged("ExportHeader");
        }

        #endregion

        #endregion
    }
}
