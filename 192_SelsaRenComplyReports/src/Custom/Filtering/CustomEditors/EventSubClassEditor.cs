/*
 * Filter editor for event sub classes, which only have meaning when paired with their event class.
 * The single-string base members therefore throw, and values are parsed from a two-element array
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class EventSubClassEditor : CustomEditor
	{
		public override object GetItemsSource()
		{
			throw new Exception("Not implemented. Use EventClassEditor instead because it contains event sub classes");
		}

		public override int ParseExpressionValue(string expressionValue)
		{
			throw new Exception("Not implemented. Reason: the expression and the output need to be pairs of values (EventClass & EventSubClass). Use the other Parse method instead.");
		}
		public KeyValuePair<int, short> ParseExpressionValue(string [] expressionValue)
		{
			// Element [0] must be a TraceEventId name and [1] a 16-bit integer, so {name, "3"}
			// gives (id, 3). An array with fewer than two elements throws
			// IndexOutOfRangeException.
			KeyValuePair<int, short> result = new KeyValuePair<int, short>((int)Enum.Parse(typeof(TraceEventId), expressionValue[0]), Int16.Parse(expressionValue[1]));
			return result;
		}
	}
}
