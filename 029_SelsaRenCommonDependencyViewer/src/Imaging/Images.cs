using System.Collections.Generic;
using System.Drawing;

namespace SelsaRen.Common.DependencyViewer.Imaging
{
	// the part holds none of its icons: each Png16 is a blank 16x16 placeholder
	public sealed class Images
	{
		private static Images instance;
		private readonly Dictionary<Png16, Image> images = new Dictionary<Png16, Image>();

		public static Images Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new Images();
				}
				return instance;
			}
		}

		public Image this[Png16 image]
		{
			get
			{
				Image img;
				if (!images.TryGetValue(image, out img))
				{
					img = new Bitmap(16, 16);
					images[image] = img;
				}
				return img;
			}
		}
	}
}
