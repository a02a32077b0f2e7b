using System.Collections.Generic;
using System.Text;
using System.Xml;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine
{
    /// <summary>
    /// Represents a single item in OwnerFilterTable
    /// </summary>
    public class OwnerFilterItem
    {
        /// <summary>
        /// Initialize a single item in OwnerFilter list
        /// </summary>
        /// <param name="isChecked">Determine is items checked for comparison in table UI</param>
        /// <param name="userName">name of the owner</param>
        public OwnerFilterItem(bool isChecked, string userName)
        {
            // The name is also the dictionary key in OwnerFilterTable. Changing UserName later
            // does not rekey the entry.
            IsChecked = isChecked;
            UserName = userName;
        }

        /// <summary>
        /// Determine is items checked for comparison in table UI
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// name of the owner
        /// </summary>
        public string UserName { get; set; }
    }

	/// <summary>
	/// Represents a table containing all database user names, which
	/// will be used to compare users in 2 databases.
	/// </summary>
	public class OwnerFilterTable
	{
		/// <summary>
		/// Keys are owner names compared case-sensitively with the default comparer, so "dbo" and
		/// "DBO" are two entries.
		/// </summary>
		private Dictionary<string, OwnerFilterItem> filterItems;

        /// <summary>
        /// Initialize OwnerFilter table
        /// </summary>
        public OwnerFilterTable()
        {
            this.filterItems = new Dictionary<string, OwnerFilterItem>();
        }

        /// <summary>
        /// Returns Db Owner filter settigns in xml representation
        /// </summary>
        public string AsXml
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.Append("<OwnerFilter>\r\n");
                foreach (OwnerFilterItem item in filterItems.Values)
                {
                    // The output always has an OwnerFilter root with one User element per entry.
                    // Checked is written as "1" or "0" and the name is XML-encoded.
                    builder.AppendFormat("\t<User Checked=\"{0}\" UserName=\"{1}\" />\r\n",
                        item.IsChecked ? "1" : "0",
                        XmlHelper.XmlEncode(item.UserName));
                }
                builder.Append("</OwnerFilter>\r\n");
                return builder.ToString();
            }
            set
            {
                // Null or empty input keeps the current items. Any other input clears them first,
                // so a parse failure leaves the table empty.
                if (string.IsNullOrEmpty(value))
                    return;

                Clear();
                XmlDocument doc = new XmlDocument();
                // A null resolver stops the parser from loading external entities.
                doc.XmlResolver = null;
                doc.LoadXml(value);

                // Two layouts are accepted: User elements under an OwnerFilter child of the root,
                // and User elements directly under the root, as the getter writes them. Both sets
                // are merged.
                XmlNodeList nodes = doc.DocumentElement.SelectNodes("./OwnerFilter/User");
                foreach (XmlElement element in nodes)
                {
                    // Any Checked value other than "1", including a missing one, means unchecked.
                    bool isChecked = "1" == element.GetAttribute("Checked");
                    string name = element.GetAttribute("UserName");
                    // Add skips a repeated name, so the first occurrence wins. A missing UserName
                    // attribute gives an empty-string key.
                    this.Add(isChecked, name);
                }

                nodes = doc.DocumentElement.SelectNodes("./User");
                foreach (XmlElement element in nodes)
                {
                    bool isChecked = "1" == element.GetAttribute("Checked");
                    string name = element.GetAttribute("UserName");
                    this.Add(isChecked, name);
                }
            }
        }

        /// <summary>
        /// OwnerFilter list
        /// </summary>
        public ICollection<OwnerFilterItem> Items
        {
            get { return filterItems.Values; }
        }

        /// <summary>
        /// Adds new OwnerFilterItem to OwnerFilter list
        /// </summary>
        /// <param name="isChecked">Determine is items checked for comparison in table UI</param>
        /// <param name="user">name of the owner</param>
        /// <returns>False if item already exist in collection</returns>
        public bool Add(bool isChecked, string user)
        {
            // The first entry for a name is kept, and later adds of the same name return false.
            if (this.filterItems.ContainsKey(user)) return false;
            this.filterItems.Add(user, new OwnerFilterItem(isChecked, user));
            return true;
        }

        /// <summary>
        /// Clear OwnerFilter list
        /// </summary>
        public void Clear()
        {
            this.filterItems.Clear();
        }

        /// <summary>
        /// Check if user is in the OwnerFilter list
        /// </summary>
        /// <param name="userName">owner name</param>
        /// <returns>true if it is</returns>
        public bool Contains(string userName)
        {
            // A null or empty name always passes the filter. This also keeps a null key away from
            // the dictionary, which would throw.
            if (string.IsNullOrEmpty(userName)) return true;
            return this.filterItems.ContainsKey(userName);
        }

        /// <summary>
        /// Makes a copy of OwnerFilter object
        /// </summary>
        /// <returns>A copy of current OwnerFilter object</returns>
        public OwnerFilterTable Copy()
        {
            // New items are created, so changing IsChecked on the copy leaves the original
            // unchanged.
            OwnerFilterTable table = new OwnerFilterTable();
            foreach (OwnerFilterItem item in this.filterItems.Values)
                table.filterItems.Add(item.UserName, new OwnerFilterItem(item.IsChecked, item.UserName));
            return table;
        }
	}
}
