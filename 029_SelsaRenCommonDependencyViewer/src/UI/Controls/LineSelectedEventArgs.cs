using System;

using SelsaRen.Common.Dependency;
using SelsaRen.Common.DependencyViewer.Shared;

namespace SelsaRen.Common.DependencyViewer.UI.Controls
{

	/// <summary>
	/// The <see cref="SelsaRen.DependencyViewer.LineSelectedEventArgs">LineSelectedEventArgs</see> class is returned from the <see cref="DependencyViewer.LineSelected">LineSelected</see> event and is an indication that a hyperlink on a line connection was selected.
	/// </summary>
	public class LineSelectedEventArgs :  EventArgs
	{

		/// <summary>
		/// Same shape as LineMouseEventArgs but without mouse data, for a hyperlink chosen on a
		/// line rather than a raw click.
		/// </summary>
		private SchemaItem _child;
		private SchemaItem _parent;
		private DependencyType _type;

		/// <summary>
		/// Internal, so only this assembly raises it; parent comes first, child second, and the
		/// order must match the line's direction.
		/// </summary>
		internal LineSelectedEventArgs(SchemaItem parent, SchemaItem child,DependencyType type) 
		{
			_parent = parent;
			_child = child;
			_type = type;
		}
	
		/// <summary>
		/// Gets the parent side <see cref="Shared.SchemaItem">SchemaItem</see> for the dependencyviewer line that was selected.
		/// </summary>
		public SchemaItem ParentSchemaItem
		{
			get
			{
				return _parent;
			}
		}
	
		/// <summary>
		/// Gets the child side <see cref="Shared.SchemaItem">SchemaItem</see> for the dependencyviewer line that was selected.
		/// </summary>
		public SchemaItem ChildSchemaItem
		{
			get
			{
				return _child;
			}
		}
	
		/// <summary>
		/// Gets the <see cref="Common.Dependency.DependencyType">DependencyType</see> for the dependencyviewer line that was selected.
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
