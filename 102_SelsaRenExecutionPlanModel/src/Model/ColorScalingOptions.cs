/*
 * Holds the cost thresholds and theme used to color diagram nodes, and raises
 * ColorScalingOptionsChanged whenever any setter runs. Calling DiableScalingOptionsChanged before
 * several assignments and EnabeScalingOptionsChanged afterwards keeps the event from firing for
 * each one. Turning the event back on does not fire it for the changes made while it was off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SelsaRen.ExecutionPlanModel.Model
{
    /// <summary>
    /// Options for color scaling
    /// </summary>
    [Serializable()]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [XmlRoot(ElementName = "ColorScalingOptions", IsNullable = false)]
    public class ColorScalingOptions
    {
        public event EventHandler ColorScalingOptionsChanged;

        /// <summary>
        /// When true, the setters still store their values but raise no event.
        /// </summary>
        private bool _colorScalingOptionsChangedDisabled = false;

        /// <summary>
        /// The defaults split 0 to 100 into three bands with no overlap: low 0 to 25, medium 26 to
        /// 50, high 51 to 100. The setters do not check that the bands stay ordered.
        /// </summary>
        private int m_lowCostMinValue = 0;
        private int m_lowCostMaxValue = 25;
        private int m_mediumCostMinValue = 26;
        private int m_mediumCostMaxValue = 50;
        private int m_highCostMinValue = 51;
        private int m_highCostMaxValue = 100;

        /// <summary>
        /// The default theme is the first entry in the list, "White". This works because static
        /// initializers run before instance field initializers.
        /// </summary>
        private string _theme = AvailableThemes.First();

        private void OnColorScalingOptionsChanged()
        {
            // Fires only when something is subscribed and notifications are not turned off.
            if (ColorScalingOptionsChanged != null && !_colorScalingOptionsChangedDisabled)
            {
                this.ColorScalingOptionsChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Not saved to XML, so only the chosen theme is stored and the list always comes from
        /// code.
        /// </summary>
        [XmlIgnore()]
        public static List<string> AvailableThemes { get; } = new List<string>
        {
            "White",
            "Dark",
            "Colorful"
        };

        public string Theme { 
            get => _theme; 
            set
            {
                // Any string is accepted, including one not in AvailableThemes, and the event
                // fires even if the value has not changed.
                this._theme = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int LowCostMinValue {
            get => m_lowCostMinValue;
            set
            {
                m_lowCostMinValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int LowCostMaxValue {
            get => m_lowCostMaxValue;
            set
            {
                m_lowCostMaxValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int MediumCostMinValue {
            get => m_mediumCostMinValue;
            set
            {
                m_mediumCostMinValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int MediumCostMaxValue {
            get => m_mediumCostMaxValue;
            set
            {
                m_mediumCostMaxValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int HighCostMinValue {
            get => m_highCostMinValue;
            set
            {
                m_highCostMinValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public int HighCostMaxValue {
            get => m_highCostMaxValue;
            set
            {
                m_highCostMaxValue = value;
                OnColorScalingOptionsChanged();
            }
        }

        public void DiableScalingOptionsChanged()
        {
            _colorScalingOptionsChangedDisabled = true;
        }

        public void EnabeScalingOptionsChanged()
        {
            _colorScalingOptionsChangedDisabled = false;
        }
    }
}
