using System;
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Comply.Gui
{
	/// <summary>
	/// This interface should be implemented by all abstracted controls provided by various modules
	/// and given to condition containers for showing UI for setting filter values.
	/// </summary>
	public interface IConditionValueControl
	{
		/// <summary>
		/// Event used when Preview content has changed
		/// </summary>
		event EventHandler PreviewContentChanged;

		/// <summary>
		/// Event used when values change in the ui control
		/// </summary>
		event EventHandler<ValuesChangedEventArgs> ValuesChanged;

		/// <summary>
		/// Text shown as a summary of the chosen values; PreviewContentChanged should be raised
		/// when it changes.
		/// </summary>
		string PreviewContent { get; }

		/// <summary>
		/// Designates if this control can be used in editable mode directly on gui, as opposed to be 
		/// show in do popup dialog box.
		/// </summary>
		bool SupportsInlineEditing { get; }

		/// <summary>
		/// Called once the control is loaded, with the condition property it edits and its current
		/// values.
		/// </summary>
		void ControlLoaded(ItemConditionProperty conditionProperty, IEnumerable values);
	}
}
