/*
 * Holds a reference to an object for sorting, built from an identifier string, with a fixed level
 * and a settable item class. ToString joins up to four name parts with dots, skipping only leading
 * empty parts.
 */
using SelsaRen.Common.Dependency.Helpers;
using System;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Represent Object for sorting
	/// </summary>
	public class OrderItem : ObjectRef
	{
		internal OrderItem(string identificator, ItemClass objectType, int level)
		{
			base.InitializeWithString(identificator, null);
			this.objectType = objectType;
			this.level = level;
		}

		/// <summary>
		/// Represents the level of object
		/// </summary>
		public int Level
		{
			get { return level; }
		}

		/// <summary>
		/// Represents type of object
		/// </summary>
		public ItemClass ObjectType
		{
			get { return objectType; }
			set { objectType = value; }
		}

		#region Private fields
		private readonly int level;
		private ItemClass objectType;
		#endregion

		#region Implemented methods
		/// <summary>
		/// Every emitted part is quoted with QuoteType.SquareBracket. Once a part has been written,
		/// later empty parts are still emitted. The part at index 2 is replaced by a quoted "*"
		/// when TypeConvertHelper.AllowSchema rejects the object type.
		/// </summary>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < 4; i++)
			{
				if (m_names[i] != String.Empty || sb.Length > 0)
				{
					if (sb.Length > 0)
					{
						sb.Append('.');
					}
					if (i == 2 && !TypeConvertHelper.AllowSchema(objectType))
					{
						sb.Append(QuoteString("*", QuoteType.SquareBracket));
					}
					else
					{
						sb.Append(QuoteString(m_names[i], QuoteType.SquareBracket));
					}
				}
			}
			return sb.ToString();
		}
		#endregion
	}
}
