using System;
using System.Linq;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using GalaSoft.MvvmLight;
using System.Windows.Media;

namespace SelsaRen.QueryExecutionPlan.ViewModel.Options
{
    /// <summary>
    /// ViewModel for color scaling options
    /// </summary>
    public class
        ColorScalingOptionsViewModel : ViewModelBase, IOptionsViewModel
    {
        #region Fields
        /// <summary>
        /// Field for HighThresholdMax property
        /// </summary>
        private int _thr1;

        /// <summary>
        /// Field for HighThresholdMin and MediumThresholdMax properties
        /// </summary>
        private int _thr2;

        /// <summary>
        /// Index into ColorScalingOptions.AvailableThemes; SelectedTheme reads through it.
        /// </summary>
        private int _selectedThemeIndex;

        private bool m_mediumCostEnabled = true;
        private bool m_highCostEnabled = true;


        #endregion
        #region Properties

        /// <summary>
        /// Gets high threshold color
        /// </summary>
        public Color HighThresholdColor
        {
            get
            {
                return Color.FromRgb(255, 77, 60);
            }
        }

        /// <summary>
        /// Gets or sets max value of high cost threshold
        /// </summary>
        public int HighThresholdMax
        {
            get
            {
                return 100;
            }
            set
            {
                // The value is fixed at 100; the setter only re-raises the notification so
                // bindings refresh.
                RaisePropertyChanged(() => HighThresholdMax);
            }
        }

        /// <summary>
        /// Gets or sets min value of high cost threshold
        /// </summary>
        public int HighThresholdMin
        {
            get
            {
                // High-cost minimum and medium-cost maximum share Thr2, so the two bands always
                // meet.
                return Thr2;
            }
            set
            {
                if (value > 100)
                {
                    value = 100;
                }
                Thr2 = value;

                // Keeps Thr1 below Thr2: setting 30 when Thr1 is 40 moves Thr1 to 29.
                if (value <= Thr1)
                {
                    Thr1 = value - 1;
                }
            }
        }
        /// <summary>
        /// Gets low threshold color
        /// </summary>
        public Color LowThresholdColor
        {
            get
            {
                return Color.FromRgb(118, 167, 151);
            }
        }

        /// <summary>
        /// Gets or sets max value of low cost threshold
        /// </summary>
        public int LowThresholdMax
        {
            get
            {
                return Thr1;
            }
            set
            {
                // Thr1 clamps to 0..99 itself; clamping here first keeps the comparison below on
                // the stored value.
                if (value < 0)
                {
                    value = 0;
                }
                Thr1 = value;

                // Keeps Thr2 above Thr1: setting 60 when Thr2 is 50 moves Thr2 to 61; at 99, Thr2
                // becomes 100.
                if (value >= Thr2)
                {
                    Thr2 = value + 1;
                }
            }
        }
        /// <summary>
        /// Gets or sets min value of low cost threshold
        /// </summary>
        public int LowThresholdMin
        {
            get
            {
                return 0;
            }
            set
            {
                // Fixed at 0; the setter only re-raises the notification.
                RaisePropertyChanged(() => LowThresholdMin);
            }
        }

        /// <summary>
        /// Gets medium threshold color
        /// </summary>
        public Color MediumThresholdColor
        {
            get
            {
                return Color.FromRgb(254, 219, 77);
            }
        }

        /// <summary>
        /// Shows or hides the medium cost <see cref="MediumThresholdColor"/> colored scale
        /// </summary>
        public bool MediumCostEnabled
        {
            get
            {
                return m_mediumCostEnabled;
            }
            set
            {
                m_mediumCostEnabled = value;
                RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Shows or hides the high cost <see cref="HighThresholdColor"/> colored scale
        /// </summary>
        public bool HighCostEnabled
        {
            get
            {
                return m_highCostEnabled;
            }
            set
            {
                m_highCostEnabled = value;
                RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Gets or sets max value of medium cost threshold
        /// </summary>
        public int MediumThresholdMax
        {
            get
            {
                return Thr2;
            }
            set
            {
                if (value > 100)
                {
                    value = 100;
                }
                Thr2 = value;

                if (value <= Thr1)
                {
                    Thr1 = value - 1;
                }
            }
        }

        /// <summary>
        /// Gets or sets min value of medium cost threshold
        /// </summary>
        public int MediumThresholdMin
        {
            get
            {
                return Thr1;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }
                Thr1 = value;

                if (value >= Thr2)
                {
                    Thr2 = value + 1;
                }

            }
        }
        /// <summary>
        /// Gets or sets the selected plan theme
        /// </summary>
        public string SelectedTheme
        {
            get
            {
                // SelectedThemeIndex must be a valid index; a value of -1 from an unmatched theme
                // name makes this getter throw.
                return ColorScalingOptions.AvailableThemes[SelectedThemeIndex];
            }
            set
            {
                // Name match ignores case; FindIndex returns -1 when no theme matches.
                SelectedThemeIndex = ColorScalingOptions.AvailableThemes.FindIndex(t =>
                        string.Equals(t, value, StringComparison.OrdinalIgnoreCase));
            }
        }
        
        public int SelectedThemeIndex
        {
            get
            {
                return _selectedThemeIndex;
            }
            set
            {
                _selectedThemeIndex = value;
                RaisePropertyChanged("SelectedThemeIndex");
                RaisePropertyChanged("SelectedTheme");
            }
        }
        
        /// <summary>
        /// Threshold 1 private storage
        /// </summary>
        private int Thr1
        {
            get
            {
                return _thr1;
            }
            set
            {
                if (value < 0)
                {
                    value = 0;
                }

                // Capped at 99 so at least one value remains for Thr2, whose floor is 1.
                if (value > 99)
                {
                    value = 99;
                }
                _thr1 = value;

                // Every threshold property is raised because each one reads Thr1 or Thr2.
                RaisePropertiesChanged();
            }
        }

        /// <summary>
        /// Threshold 2 private storage
        /// </summary>
        private int Thr2
        {
            get
            {
                return _thr2;
            }
            set
            {
                if (value > 100)
                {
                    value = 100;
                }

                // Floor of 1 so the band below Thr2 can hold Thr1 at 0.
                if (value < 1)
                {
                    value = 1;
                }
                _thr2 = value;

                RaisePropertiesChanged();
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ColorScalingOptionsViewModel()
        {
            LoadOptionsData();
        }


        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Loads cost options data
        /// </summary>
        public void LoadOptionsData(bool isInitialize = true)
        {
            // Removing before adding keeps a single subscription when this method runs more than
            // once, so the handler never fires twice.
            ApplicationOptions.Instance.ColorScalingOptions.ColorScalingOptionsChanged
                    -= new EventHandler(ColorScalingOptions_ColorScalingOptionsChanged);
            ApplicationOptions.Instance.ColorScalingOptions.ColorScalingOptionsChanged
                    += new EventHandler(ColorScalingOptions_ColorScalingOptionsChanged);

            SetValuesFromOptions();
        }

        /// <summary>
        /// Sets default report options
        /// </summary>
        public void SetDefaults()
        {
            SelectedThemeIndex = 0;
            // Defaults give low 0 to 25, medium 25 to 50, high 50 to 100. These writes bypass the
            // ordering checks in the public setters.
            Thr1 = 25;
            Thr2 = 50;
            MediumCostEnabled = true;
            HighCostEnabled = true;
        }
        #endregion

        #region Private
        /// <summary>
        /// Color scaling options changed event
        /// </summary>
        private void ColorScalingOptions_ColorScalingOptionsChanged(object
                sender, EventArgs e)
        {
            SetValuesFromOptions();
        }

        /// <summary>
        /// Sets values from options
        /// </summary>
        private void SetValuesFromOptions()
        {
            // Raw writes to Thr1 and Thr2 get range clamping only, so stored values with Thr1 at
            // or above Thr2 load unchanged.
            Thr1 = ApplicationOptions.Instance.ColorScalingOptions.LowCostMaxValue;
            Thr2 = ApplicationOptions.Instance.ColorScalingOptions.HighCostMinValue;
            MediumCostEnabled = ApplicationOptions.Instance.ColorScalingOptions.MediumCostEnabled;
            HighCostEnabled = ApplicationOptions.Instance.ColorScalingOptions.HighCostEnabled;
            // Set last; an unknown theme name leaves the index at -1.
            SelectedTheme = ApplicationOptions.Instance.ColorScalingOptions.Theme;
        }

        /// <summary>
        /// Raises every threshold and enabled flag together, because one change can move values on
        /// several bands.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged(() => LowThresholdMax);
            RaisePropertyChanged(() => MediumThresholdMin);
            RaisePropertyChanged(() => MediumThresholdMax);
            RaisePropertyChanged(() => HighThresholdMin);
            RaisePropertyChanged(() => MediumCostEnabled);
            RaisePropertyChanged(() => HighCostEnabled);
        }

        #endregion
        #endregion
    }
}
