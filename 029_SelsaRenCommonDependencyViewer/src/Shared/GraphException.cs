using System;

namespace SelsaRen.Common.DependencyViewer.Shared
{
	/// <summary>
	/// An error of the layout library, with the layout's name in front.
	/// </summary>
	public class GraphException : Exception
	{
		public GraphException(string message)
			: base(message)
		{
		}
	}
}
