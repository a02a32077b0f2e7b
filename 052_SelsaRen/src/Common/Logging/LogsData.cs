using System.Collections.Generic;
using System.IO;

namespace SelsaRen.Common.Logging
{
    /// <summary>
    /// Represents application log data
    /// </summary>
    public class LogsData
    {
        /// <summary>
        /// Gets or sets the application from which logs are collected
        /// </summary>
        public string Application
        {
            set;
            get;
        }

        /// <summary>
        /// Gets or sets the description of the issue that requires logs
        /// </summary>
        public string Description
        {
            set;
            get;
        }

        /// <summary>
        /// Gets or sets the mail address of the user creating Support Request
        /// </summary>
        public string Email
        {
            set;
            get;
        }

        /// <summary>
        /// Creates a file with log data
        /// </summary>
        /// <param name="filename">Path of the resulting file</param>
        public void SaveToFile(string filename)
        {
            // ".txt" is added to the given name and the file is opened for appending, so saving
            // twice to the same name adds a second block. Null properties are written as empty
            // values.
            using (StreamWriter sw = new StreamWriter($"{filename}.txt", true))
            {
                sw.WriteLine($"Application: {Application}");
                sw.WriteLine($"Email: {Email}");
                sw.WriteLine($"Description: {Description}");
            }
        }

	    /// <summary>
	    /// Creates a list of key-value pairs used for forming HTTP request
	    /// </summary>
	    /// <returns>IEnumerable used for forming HTTP request</returns>
	    public IEnumerable<KeyValuePair<string, string>> ToRequestData()
	    {
			// The keys match the labels in SaveToFile. Null properties stay null in the pairs.
			return new List<KeyValuePair<string, string>>
			{
				new KeyValuePair<string, string>("Application", Application),
				new KeyValuePair<string, string>("Description", Description),
				new KeyValuePair<string, string>("Email", Email)
			};
	    }
    }
}
