/*
 * XML settings with root name AutoUpdater and a single flag for checking at start, which is on
 * unless the stored XML turns it off.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.UpdaterService
{
	[XmlRoot("AutoUpdater")]
	public class UpdaterAppOptions
	{
		#region Private fields
		private bool checkAtStart;
		#endregion

		#region Lifecycle
		public UpdaterAppOptions()
		{
			checkAtStart = true;
		}
		#endregion

		#region Properties
		public bool CheckAtStart
		{
			get { return (checkAtStart); }
			set { checkAtStart = value; }
		}
		#endregion
	}
}
