using System;
using System.Windows.Forms;

namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Represents a panel that can provide text that can be searched using ContentSearchView.
	/// </summary>
	public interface IContentView : IDisposable
	{
		/// <summary>
		/// The control is expected to hold searchable content; disposing the view is the owner's
		/// job.
		/// </summary>
		Control Content { get; }
	}
}
