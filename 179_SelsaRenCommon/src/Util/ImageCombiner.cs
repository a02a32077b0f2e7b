using System.Drawing;

namespace SelsaRen.Common.Util
{
	/// <summary>
	/// Class represents a static class for combining two images
	/// </summary>
	public static class ImageCombiner
	{
		/// <summary>
		/// Combines two images and returns a new one
		/// </summary>
		/// <param name="imageBase">Base image</param>
		/// <param name="imageHover">Hover image</param>
		/// <param name="imageHoverDestRect">Destination rectangle for the hover image over base image</param>
		/// <returns>Combined image</returns>
		public static Image Combine(Image imageBase, Image imageHover, Rectangle imageHoverDestRect)
		{
			// The output takes the base image's size; any part of the overlay beyond it is
			// clipped.
			Bitmap output = new Bitmap(imageBase.Width, imageBase.Height);
			using(Graphics gr = Graphics.FromImage(output))
			{
				gr.DrawImage(imageBase, new Point(0, 0));
				gr.DrawImage(imageHover, imageHoverDestRect);
			}
			return output;
		}

		/// <summary>
		/// Combines two images and returns a new one
		/// </summary>
		/// <param name="imageBase">Base image</param>
		/// <param name="imageHover">Hover image</param>
		/// <param name="imageHoverStartPoint">Hover image start point</param>
		/// <returns>Combined image</returns>
		public static Image Combine(Image imageBase, Image imageHover, Point imageHoverStartPoint)
		{
			Bitmap output = new Bitmap(imageBase.Width, imageBase.Height);
			using(Graphics gr = Graphics.FromImage(output))
			{
				gr.DrawImage(imageBase, new Point(0, 0));
				gr.DrawImage(imageHover, new Point(imageHoverStartPoint.X, imageHoverStartPoint.Y));
			}
			return output;
		}

		/// <summary>
		/// Combines two images and returns a new one
		/// </summary>
		/// <param name="imageBase">Base image</param>
		/// <param name="imageHover">Hover image</param>
		/// <returns>Combined image</returns>
		public static Image Combine(Image imageBase, Image imageHover)
		{
			return Combine(imageBase,imageHover,new Point(0,0));
		}

		public static Image Combine(Image imageBase, Image imageHover, ImageDock imageHoverDock)
		{
			if (imageHoverDock == ImageDock.Center)
			{
				// Halves round toward zero, and a larger overlay gives a negative offset, e.g.
				// base 16 wide, overlay 20 wide gives x = -2.
				Point startPoint = new Point((imageBase.Width - imageHover.Width)/2, (imageBase.Height - imageHover.Height)/2);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.Up)
			{
				Point startPoint = new Point((imageBase.Width - imageHover.Width)/2, 0);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.Down)
			{
				Point startPoint = new Point((imageBase.Width - imageHover.Width)/2, (imageBase.Height - imageHover.Height));
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.Left)
			{
				Point startPoint = new Point(0, (imageBase.Height - imageHover.Height)/2);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.Right)
			{
				Point startPoint = new Point((imageBase.Width - imageHover.Width), (imageBase.Height - imageHover.Height)/2);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.UpLeft)
			{
				Point startPoint = new Point(0, 0);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.UpRight)
			{
				Point startPoint = new Point(imageBase.Width - imageHover.Width, 0);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.DownLeft)
			{
				Point startPoint = new Point(0, imageBase.Height - imageHover.Height);
				return Combine(imageBase,imageHover,startPoint);
			} 
			else if (imageHoverDock == ImageDock.DownRight)
			{
				Point startPoint = new Point(imageBase.Width - imageHover.Width, imageBase.Height - imageHover.Height);
				return Combine(imageBase,imageHover,startPoint);
			} 
			// Any unlisted dock value draws the overlay at the top-left corner.
			return Combine(imageBase, imageHover, new Point(0, 0));
		}
	}
}
