using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace SelsaRen.SourceControlTool.Options.Wrapper
{
    ///Wrap for color to make it serializable
    [Serializable]
    [XmlRoot(ElementName = "Color")]
    public class SerializableColor
    {
        ///Member
        string m_argbColor = string.Empty;

        ///Constructor
        public SerializableColor()
        {
            // Only the colour's Name is stored; ToColor, SystemColor and FromName all go through
            // that string.
            m_argbColor = Color.Empty.Name;
        }

        ///Constructor
        public SerializableColor(Color initValue)
        {
            m_argbColor = initValue.Name;
        }

		///Convert to color
		public Color ToColor()
		{
			// Color.FromName round-trips named colours such as Orchid.
			return ParseColor(m_argbColor);
		}//ToColor

		private static Color ParseColor(string name)
		{
			Color named = Color.FromName(name);
			int argb;
			if (!named.IsKnownColor && int.TryParse(name, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out argb))
				return Color.FromArgb(argb);
			return named;
		}

		///Convert from color
		public void FromColor(Color value)
		{
			m_argbColor = value.Name;
		}//FromColor

		///Serializable property
		[XmlElement(ElementName = "Value", IsNullable = false)]
        public string ArgbColor
        {
            get
            {
                return m_argbColor;
            }
            set
            {
                m_argbColor = value;
            }
        }

		/// <summary>
		/// Serialisation properly works with strings
		/// </summary>
		[XmlIgnore]
		public Color SystemColor
		{
			get
			{
				return ParseColor(m_argbColor);
			}//get
			set
			{
				m_argbColor = value.Name;
			}//set
		}//SystemColor
	}//class
}//ns
