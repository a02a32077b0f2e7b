/*
 * Provides a design-time editor that shows the entries of the static List array in a borderless
 * drop-down list box. EditValue refills and sizes the list, then hands it to the editor service. A
 * click on the list closes the drop-down, and the selected entry becomes the edited value.
 */
namespace SelsaRen.Common.UI.Controls
{
	using System;
	using SysDrawing = System.Drawing;
	using System.Drawing.Design;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;

	[Obsolete]
	public sealed class DropDownDrawModes : UITypeEditor
	{
		public DropDownDrawModes()
		{
			listbox.BorderStyle = BorderStyle.None;
			listbox.Click += new EventHandler( this.OnListboxClick );
		}
	
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context )
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value )
		{
			// The items are reloaded from the shared List on every edit, so changes made to List
			// appear the next time the drop-down opens.
			listbox.Items.Clear();
			listbox.Items.AddRange( DropDownDrawModes.List );
			listbox.Height = listbox.PreferredHeight;

			editorService = (IWindowsFormsEditorService)provider.GetService( typeof(IWindowsFormsEditorService) );
			if( editorService != null )
			{
				// DropDownControl blocks until the drop-down closes, so the selection is read only
				// after the user has clicked or dismissed it.
				editorService.DropDownControl( listbox );
				// Keeps the existing value if the drop-down closes with nothing selected.
				return listbox.SelectedItem ?? value;
			}

			return( value );
		}

		private void OnListboxClick( object sender, EventArgs e )
		{
			// editorService was set in EditValue before the list was shown, and closing here ends
			// the wait inside DropDownControl.
			editorService.CloseDropDown();
		}

		/// <summary>
		/// Shared by every editor instance, because all of them load their items from this one
		/// array.
		/// </summary>
		public static object[] List;
		private IWindowsFormsEditorService editorService;
		private readonly ListBox listbox = new ListBox();
	}
}
