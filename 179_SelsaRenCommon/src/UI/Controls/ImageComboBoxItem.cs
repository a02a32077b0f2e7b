/*
 * Holds a combo box entry made of an image, a text, an optional font and an optional wrapped
 * object. When an object is wrapped, it takes precedence over Text for display and cloning.
 */
namespace SelsaRen.Common.UI.Controls
{
	using System;
	using System.Windows.Forms;
	using System.Drawing;

	[Obsolete]
	public sealed class ImageComboBoxItem
	{
		public ImageComboBoxItem()
		{
		}
		public ImageComboBoxItem( string text )
		{
			this.text = text;
		}
		public ImageComboBoxItem( System.Drawing.Image image, string text )
		{
			Image = image;
			this.text = text;
		}
		public ImageComboBoxItem( System.Drawing.Image image, string text, Font font )
		{
			Image = image;
			this.text = text;
			this.font = font;
		}
		public ImageComboBoxItem( object item )
		{
			Item = item;
			// Text is copied from the item once, here, and is not kept in step with later changes
			// to the item; ToString still reflects them.
			Text = item.ToString();
		}
		
		public System.Drawing.Image Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}
		public object Item
		{
			get
			{
				return this.item;
			}
			set
			{
				this.item = value;
			}
		}
		public Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}
	
		public override string ToString()
		{
			if( Item != null )
			{
				return Item.ToString();
			}
			
			return Text;
		}
	
		public object Clone()
		{
			if( Item != null )
			{
				// The clone wraps the same object reference and derives its Text again from it.
				return new ImageComboBoxItem( this.item );
			}
			
			// Only Image and text are copied, so the Font of an item without a wrapped object is
			// not carried over to the clone.
			return new ImageComboBoxItem( Image, this.text );
		}
		
		private System.Drawing.Image image;
		/// <summary>
		/// Starts empty so that an item built without text returns an empty string, not null, from
		/// Text and ToString.
		/// </summary>
		private string text = string.Empty;
		private Font font;
		private object item;
	}
}
