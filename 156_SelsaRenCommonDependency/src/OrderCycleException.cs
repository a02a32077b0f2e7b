/*
 * Reports a dependency cycle found during ordering. It carries the object at which the cycle was
 * detected and a chain list that starts empty and is exposed through Cycle for filling. ToString
 * prints the message followed by that chain.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// This exception is thrown when the cycle in FK is discovered.
	/// </summary>
	[Serializable]
	internal class OrderCycleException : BaseException
	{
		#region fields

		private readonly List<OrderParsedObject> cycle;

		private readonly OrderParsedObject cycleObject;

		#endregion

		#region constructors

		public OrderCycleException(string message, OrderParsedObject cycleObject) : base(message, null)
		{
			this.cycleObject = cycleObject;
			cycle = new List<OrderParsedObject>();
		}

		protected OrderCycleException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		#region properties

		public List<OrderParsedObject> Cycle
		{
			get
			{
				return cycle;
			}
		}

		public OrderParsedObject CycleObject
		{
			get
			{
				return cycleObject;
			}
		}

		#endregion

		#region public functions

		public override string ToString()
		{
			string message = Message;
			// The serialization constructor does not restore the fields, so after deserialization
			// cycle is null and only the message is returned.
			if (cycle != null)
			{
				if (cycle.Count > 0)
				{
					message += (cycle[cycle.Count - 1])?.ToString() + " <" + cycle[cycle.Count - 1].ObjectType + ">";
				}

				// The list is printed from its last entry back to its first and then closed with
				// the cycle object: entries B, A with object C give A, then --> B, then --> C,
				// each followed by its type in angle brackets.
				for (int i = cycle.Count - 2; i >= 0; i--)
				{
					message += (" --> " + cycle[i])?.ToString() + " <" + cycle[i].ObjectType + "> ";
				}
				message += (" --> " + cycleObject)?.ToString() + " <" + cycleObject.ObjectType + "> ";
			}
			return message;
		}
		#endregion
	}
}
