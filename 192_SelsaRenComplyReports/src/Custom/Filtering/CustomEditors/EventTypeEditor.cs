/*
 * Filter editor for audit event types: it offers a map from each AuditEventType name to its
 * friendly text and parses a chosen name back to its numeric value.
 */
using System;
using System.Linq;
using System.Reflection;
using SelsaRen.Comply.Shared.Event;

namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
	[Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public class EventTypeEditor : CustomEditor
	{
		public override object GetItemsSource()
		{
			var eventTypes = Enum.GetNames(typeof(AuditEventType));
			// Enum names are unique, so each name becomes exactly one dictionary key.
			var listItems = eventTypes.Select(t=>new {EventTypeName = t, EventTypeFriendlyName = Friendly.GetFriendlyEventType(t)}).Distinct().ToDictionary(t=>t.EventTypeName, t=>t.EventTypeFriendlyName);
			return listItems;
		}

		public override int ParseExpressionValue(string expressionValue)
		{
			return (int)Enum.Parse(typeof(AuditEventType), expressionValue);
		}
	}
}
