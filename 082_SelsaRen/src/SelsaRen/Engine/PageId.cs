using System;

namespace SelsaRen.Engine
{
	[Serializable]
	public struct PageId
	{
		/// <summary>
		/// Page pageNo.
		/// </summary>
		public uint pageNo;

		/// <summary>
		/// File id from the log file.
		/// </summary>
		public ushort fileId;

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// The cast to int keeps the bits, so X8 still prints eight hex digits above
			// int.MaxValue. For example, fileId 1 with pageNo 255 gives "0001:000000FF".
			string text =
				$"{((int)fileId).ToString("X4", null as IFormatProvider)}:{((int)pageNo).ToString("X8", null as IFormatProvider)}";
			return text;
		}
	}
}
