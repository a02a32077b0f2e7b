/*
 * Loads three small icons once and maps each dependency type to one of them, so every edge style
 * built from the same instance shares the same bitmaps.
 */
using System.Drawing;
using SelsaRen.Common.Dependency;
using SelsaRen.Common.UI;

namespace DependencyExplorer.View.Styles.EdgeStyle
{
	public class EdgeStaticData
	{
		private Bitmap m_executableImage;
		private Bitmap m_foreignKeyImage;
		private Bitmap m_schemaImage;

		public EdgeStaticData()
		{
			Inic();
		}

		/// <summary>
		/// Schema, Master and DataTuning share one image, and every other type, including unlisted
		/// values, gets the executable image.
		/// </summary>
		internal Bitmap this[DependencyType type]
		{
			get
			{
				switch (type)
				{
					case DependencyType.Foreign:
						return m_foreignKeyImage;

					case DependencyType.Schema:
						return m_schemaImage;

					case DependencyType.Master:
						return m_schemaImage;

					case DependencyType.DataTuning:
						return m_schemaImage;

					default:
						return m_executableImage;
				}
			}
		}

		private void Inic()
		{
			m_foreignKeyImage = Icons.SmallIconFK.Small();
			m_schemaImage = Icons.SmallIconNotInUse.Small();
			m_executableImage = Icons.DependencyViewerSmall.Small();
		}
	}
}
