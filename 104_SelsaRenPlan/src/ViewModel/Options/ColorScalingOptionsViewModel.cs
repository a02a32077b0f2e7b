/*
 * Edits the color scaling options: a theme chosen by index, plus two cost thresholds that split
 * 0–100 into low, medium and high bands. The private Thr1 backs both the low max and the medium
 * min, and Thr2 backs both the medium max and the high min. Each public setter pushes the other
 * threshold so that Thr1 stays below Thr2. Values load from ApplicationOptions.Instance on
 * construction and again each time its ColorScalingOptionsChanged event fires.
 */
using System;
using System.Windows.Media;
using SelsaRen.ExecutionPlanModel.Model;

namespace SelsaRen.Plan.ViewModel.Options
{
	public class ColorScalingOptionsViewModel : ViewModelBase
	{
		public string SelectedTheme
		{
			get
			{
				// An out-of-range index, such as -1, reads as null.
				return SelectedThemeIndex >= 0 && SelectedThemeIndex < ColorScalingOptions.AvailableThemes.Count ? ColorScalingOptions.AvailableThemes[SelectedThemeIndex] : null;
			}
			set
			{
				// Matching ignores case, and a name with no match stores index -1.
				SelectedThemeIndex = ColorScalingOptions.AvailableThemes.FindIndex(t => string.Equals(t, value, StringComparison.OrdinalIgnoreCase));
			}
		}

		private int _selectedThemeIndex;
		public int SelectedThemeIndex
		{
			get
			{
				return _selectedThemeIndex;
			}
			set
			{
				_selectedThemeIndex = value;
				// SelectedTheme is raised as well because it is derived from the index.
				RaisePropertyChanged(()=>SelectedThemeIndex);
				RaisePropertyChanged(() => SelectedTheme);
			}
		}

		public ColorScalingOptionsViewModel()
		{
			LoadOptionsData();
		}

		private int _thr1;
		private int Thr1
		{
			get { return _thr1; }
			set
			{
				// Capping at 99 leaves room for Thr2 = Thr1 + 1 within 100.
				if (value < 0) value = 0;
				if (value > 99) value = 99;

				_thr1 = value;
				RaisePropertiesChanged();
			}
		}
		private int _thr2;
		private int Thr2
		{
			get { return _thr2; }
			set
			{
				// A floor of 1 leaves room for Thr1 = Thr2 - 1 to stay at 0 or above.
				if (value > 100) value = 100;
				if (value < 1) value = 1;

				_thr2 = value;
				RaisePropertiesChanged();
			}
		}

		private void RaisePropertiesChanged()
		{
			RaisePropertyChanged(() => LowThresholdMax);
			RaisePropertyChanged(() => MediumThresholdMin);
			RaisePropertyChanged(() => MediumThresholdMax);
			RaisePropertyChanged(() => HighThresholdMin);
		}

		public int LowThresholdMin
		{
			get { return 0; }
			set
			{
				RaisePropertyChanged(() => LowThresholdMin);
			}
		}
		public int LowThresholdMax
		{
			get { return Thr1; }
			set
			{
				if (value < 0) value = 0;
				Thr1 = value;
				// For example, with Thr2 at 50, setting 60 gives Thr1 60 and Thr2 61.
				if (value >= Thr2)
				{
					Thr2 = value + 1;
				}
			}
		}

		public int MediumThresholdMin
		{
			get { return Thr1; }
			set
			{
				if (value < 0) value = 0;
				Thr1 = value;
				if (value >= Thr2)
				{
					Thr2 = value + 1;
				}
			}
		}
		public int MediumThresholdMax
		{
			get { return Thr2; }
			set
			{
				if (value > 100) value = 100;
				Thr2 = value;
				// For example, with Thr1 at 25, setting 20 gives Thr2 20 and Thr1 19.
				if (value <= Thr1)
				{
					Thr1 = value - 1;
				}
			}
		}

		public int HighThresholdMin
		{
			get { return Thr2; }
			set
			{
				if (value > 100) value = 100;
				Thr2 = value;
				if (value <= Thr1)
				{
					Thr1 = value - 1;
				}
			}
		}
		public int HighThresholdMax
		{
			get { return 100; }
			set
			{
				RaisePropertyChanged(() => HighThresholdMax);
			}
		}

		public Color LowThresholdColor
		{
			get
			{
				return Color.FromRgb(0x76, 0xA7, 0x97);
			}
		}
		public Color MediumThresholdColor
		{
			get
			{
				return Color.FromRgb(0xED, 0xC8, 0x7E);
			}
		}
		public Color HighThresholdColor
		{
			get
			{
				return Color.FromRgb(0xD6, 0x55, 0x32);
			}
		}

		public void LoadOptionsData (bool isInitialize = true)
		{
			// Removing the handler before adding it keeps repeated loads from subscribing twice.
			ApplicationOptions.Instance.ColorScalingOptions.ColorScalingOptionsChanged -= ColorScalingOptions_ColorScalingOptionsChanged;
			ApplicationOptions.Instance.ColorScalingOptions.ColorScalingOptionsChanged += ColorScalingOptions_ColorScalingOptionsChanged;

			// These go through the private setters, which clamp each value but do not reorder the
			// two.
			Thr1 = ApplicationOptions.Instance.ColorScalingOptions.LowCostMaxValue;
			Thr2 = ApplicationOptions.Instance.ColorScalingOptions.HighCostMinValue;
			SelectedTheme = ApplicationOptions.Instance.ColorScalingOptions.Theme;
		}

		private void ColorScalingOptions_ColorScalingOptionsChanged(object sender, EventArgs e)
		{
			Thr1 = ApplicationOptions.Instance.ColorScalingOptions.LowCostMaxValue;
			Thr2 = ApplicationOptions.Instance.ColorScalingOptions.HighCostMinValue;
			SelectedTheme = ApplicationOptions.Instance.ColorScalingOptions.Theme;
		}

		public void SetDefaults()
		{
			// Index 0 selects the first available theme, and the bands become 0–25, 25–50 and
			// 50–100.
			SelectedThemeIndex = 0;
			Thr1 = 25;
			Thr2 = 50;
		}
	}
}
