/*
 * Carries the patched text to WorkCompleted handlers and is empty unless set.
 */
using System;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	public class PatchEventArgs : EventArgs
	{
		public string PatchedString { get; set; } = string.Empty;
	}
}
