using System.Xml.Serialization;
using SelsaRen.SourceControlTool.Options.Public;

namespace SelsaRen.SourceControlTool.Options
{
    /// <summary>
    /// Wrapper for public options, can be expanded if more sections created
    /// </summary>
    public class PublicOptions
    {
		#region Members

		/// <summary>
		/// Starts non-null from the constructor, but the setter accepts null.
		/// </summary>
		SourceControlOptionsPublic m_sourceControl;

		/// <summary>
		/// Public source control options. 
		/// </summary>
		[XmlElement(ElementName = "SourceControlSettings", IsNullable = false)]
		public SourceControlOptionsPublic SourceControlPublic
		{
			get
			{
				return m_sourceControl;
			}
			set
			{
				m_sourceControl = value;
			}
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public PublicOptions()
        {
            m_sourceControl = new SourceControlOptionsPublic();
        }

        #endregion
    }//class
}//ns
