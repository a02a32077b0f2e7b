namespace SelsaRen.Common.DependencyViewer.StringUtils
{
	public class StringUtils
	{
		/// <summary>
		/// Define whether two strings are equal ignoring case
		/// </summary>
		/// <param name="s1">First string</param>
		/// <param name="s2">Second string</param>
		/// <returns>True if strings are the same</returns>
		public static bool AreEqual(string s1, string s2)
		{
			// The comparison ignores case, and two null strings count as equal, but a null never
			// equals an empty string.
			return string.Compare(s1, s2, true) == 0;
		}


		/// <summary>
		/// Check if string has length bigger than 0
		/// </summary>
		public static bool HasLength(string value)
		{
			// Whitespace counts as length, so a string of spaces returns true.
			return (value!= null && value.Length > 0);
		}
    }
}
