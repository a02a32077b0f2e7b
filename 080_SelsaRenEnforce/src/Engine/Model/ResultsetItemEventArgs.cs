using System;

namespace SelsaRen.Enforce.Engine.Model
{
	/// <summary>
	/// EventArgs for events raised about one result item, before and after a rule runs.
	/// </summary>
	public class ResultsetItemEventArgs : EventArgs
	{
		/// <summary>
		/// The item the event is about.
		/// </summary>
		public readonly ResultsetItem Item;

		public ResultsetItemEventArgs(ResultsetItem anItem)
		{
			Item = anItem;
		}
	}
}
