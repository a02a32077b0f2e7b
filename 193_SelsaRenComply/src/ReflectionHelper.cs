/*
 * Renders an object and its public fields and properties as text by recursion, one line per leaf,
 * each line prefixed with its dotted path. Collections print as a bracketed count followed by
 * their items, and any exception prints "???" in place of that node.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SelsaRen.Comply
{
	public static class ReflectionHelper
	{
		public static string GetObjectGraphAsString (this object o, string name = "", int depth = 3)
		{
			try
			{
				var nameWithEquals = string.IsNullOrEmpty (name) ? name : name + " = ";
				if (o == null)
					return nameWithEquals + "null";

				var type = o.GetType ();
				// depth is decremented after the test, so the default of 3 expands three levels,
				// and each child receives the reduced value.
				if (depth-- < 1 ||
				    type == typeof (string) || type.IsValueType)
					return nameWithEquals + o;

				var sb = new StringBuilder ();
				var list = o as IEnumerable;
				if (list != null)
				{
					name = (name ?? "").TrimEnd ('[', ']') + '[';
					var items = list.Cast<object> ().Select (e => e.GetObjectGraphAsString ("", depth)).ToList ();
					var collectionString = items.Count + "] = {" + string.Join (",", items.ToArray ()) + '}';

					// Items without line breaks stay inline: for name "x" and items 1 and 2 the
					// result is "x[2] = {1,2}". Otherwise each item's lines are prefixed with its
					// indexed name, such as "x[0]".
					if (!collectionString.Contains (Environment.NewLine))
						return name + collectionString;

					var listItemIndex = 0;
					foreach (var item in items)
					{
						var itemName = name + listItemIndex++ + ']';
						sb.Append (itemName).AppendLine (item.Replace (Environment.NewLine, Environment.NewLine + itemName));
					}

					return sb.ToString ();
				}

				foreach (var field in type.GetFields ())
					sb.AppendLine (GetObjectGraphAsString (field.GetValue (o), name + '.' + field.Name, depth));
				foreach (var prop in type.GetProperties ())
					sb.AppendLine (GetObjectGraphAsString (prop.GetValue (o, null), name + '.' + prop.Name, depth));

				if (sb.Length == 0)
					return nameWithEquals + o;

				return sb.ToString ().TrimEnd ();
			}
			catch
			{
				return name + "???";
			}
		}
	}
}
