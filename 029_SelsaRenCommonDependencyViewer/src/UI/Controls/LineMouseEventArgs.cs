using System.Windows.Forms;

using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{

	/// <summary>
	/// The <see cref="SelsaRen.DependencyViewer.LineMouseEventArgs">LineMouseEventArgs</see> class extends on the <see cref="System.Windows.Forms.MouseEventArgs">MouseEventArgs</see> class to provide mouse event for relation lines.
	/// </summary>
	public class LineMouseEventArgs :  MouseEventArgs
	{

		/// <summary>
		/// All three fields are set only by the constructor and read through getters, so every
		/// handler sees the same line.
		/// </summary>
		private SchemaItem _child;
		private SchemaItem _parent;
		private DependencyType _type;

		/// <summary>
		/// Parent comes before child here; swapping the two arguments at a call site would silently
		/// reverse the line's direction.
		/// </summary>
		internal LineMouseEventArgs(MouseButtons  buttons,int clicks,int x,int y, int delta,
			SchemaItem parent, SchemaItem child,DependencyType type) : base  (buttons, clicks,x,y,delta)
		{
			_parent = parent;
			_child = child;
			_type = type;
		}
	
		/// <summary>
		/// Gets the Parent <see cref="Shared.SchemaItem">SchemaItem</see> for the line.
		/// </summary>
		public SchemaItem ParentSchemaItem
		{
			get
			{
				return _parent;
			}
		}
	
		/// <summary>
		/// Gets the Child <see cref="Shared.SchemaItem">SchemaItem</see> for the line.
		/// </summary>
		public SchemaItem ChildSchemaItem
		{
			get
			{
				return _child;
			}
		}
	
		/// <summary>
		/// Gets the <see cref="Common.Dependency.DependencyType">Dependency Type</see> for the line.
		/// </summary>
		public DependencyType DependencyType
		{
			get
			{
				return _type;
			}
		}
	}
}
