/*
 * Wraps a DateTime as a SQL date value that can be compared and written to or read from a binary
 * stream.
 */
using System;
using System.IO;

namespace SelsaRen.DataDiff.Engine.Data
{
	[Serializable]
	internal class SqlDate : IComparable
	{
		private readonly DateTime date;

		/// <summary>
		/// The stored value keeps its time of day. Only Date, ToString and callers see the date
		/// part; CompareTo compares the full value.
		/// </summary>
		public DateTime Date => date.Date;

		/// <summary>
		/// Leaves the value at DateTime.MinValue.
		/// </summary>
		public SqlDate() { }

		public SqlDate(DateTime dt)
		{
			date = dt;
		}

		public int CompareTo(object obj)
		{
			// Null sorts before any date. Types other than DateTime and SqlDate throw.
			if (obj == null)
			{
				return 1;
			}
			if (obj is DateTime)
			{
				return date.CompareTo(obj);
			}
			if (obj is SqlDate)
			{
				return date.CompareTo(((SqlDate)obj).date);
			}
			throw new ArgumentException();
		}

		public static SqlDate Read(BinaryReader r)
		{
			DateTime date = DateTime.FromBinary(r.ReadInt64());
			return new SqlDate(date);
		}

		public override string ToString()
		{
			return date.ToString("yyyyMMdd");
		}

		public void Write(BinaryWriter w)
		{
			// ToBinary and FromBinary round-trip the ticks and the Kind.
			w.Write(date.ToBinary());
		}
	}
}
