/*
 * Holds the three text values entered for a log report and emits them as appended text lines or as
 * name/value pairs in a fixed order.
 */
using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.Logging
{
	public class LogsData
	{
		public string Application { get; set; }
		public string Description { get; set; }
		public string Email { get; set; }

		public void SaveToFile(string filename)
		{
			// ".txt" is appended to the given name and the file is opened in append mode, so each
			// save adds another three-line block.
			using (var sw = new StreamWriter(filename + ".txt", true))
			{
				sw.WriteLine("Application: " + Application);
				sw.WriteLine("Email: " + Email);
				sw.WriteLine("Description: " + Description);
			}
		}

		public IEnumerable<KeyValuePair<string, string>> ToRequestData()
		{
			var result = new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>(@"Application", Application),
				new KeyValuePair<string, string>(@"Description", Description),
				new KeyValuePair<string, string>(@"Email", Email)
			};

			return result;
		}
	}
}
