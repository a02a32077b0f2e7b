using SelsaRen.Common.Formatting.UI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace SelsaRen.Complete.Controls
{
	internal class SqlIconHelper
	{
		/// <summary>
		/// The PNG goes through a MemoryStream that stays attached as StreamSource and is never
		/// disposed.
		/// </summary>
		public static BitmapImage GetWPFImageFromDrawingImage(Image drwImg)
		{
			Image img = drwImg;
			BitmapImage biImg = new BitmapImage();
			biImg.BeginInit();
			// The stream has to be rewound after Save, otherwise BitmapImage reads from its end.
			MemoryStream ms = new MemoryStream();
			img.Save(ms, ImageFormat.Png);
			ms.Seek(0, SeekOrigin.Begin);
			biImg.StreamSource = ms;
			biImg.EndInit();

			return biImg;
		}
	}

	/// <summary>
	/// Converts text to a 16x16 SQL icon
	/// </summary>
	public class SqlStringToIconConverter : IValueConverter
	{
		/// <summary>
		/// Dictionary of all required bitmaps used for the icons.
		/// </summary>
		private static Dictionary<string, BitmapImage> s_imageDict;

		public SqlStringToIconConverter()
		{
			// The dictionary is static, yet every new converter instance replaces it, which throws
			// away icons cached by earlier instances.
			s_imageDict = new Dictionary<string, BitmapImage>();
		}

		/// <summary>
		/// Return the icon referenced
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value != null)
			{
				// Throws if the bound value is not a string; null gives no image.
				var icon = (string)value;

				BitmapImage imag;

				// Caches one bitmap per ObjectClass string, so each icon is decoded only once per
				// dictionary.
				if (s_imageDict.ContainsKey(icon))
				{
					imag = s_imageDict[icon];
				}
				else
				{
					imag = SqlIconHelper.GetWPFImageFromDrawingImage(SqlObjectsImages.GetSqlImage(icon));
					s_imageDict.Add(icon, imag);
				}

				return imag;
			}

			return null;
		}

		/// <summary>
		/// Not supported
		/// </summary>
		/// <param name="value"></param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return null;
		}
	}
}
