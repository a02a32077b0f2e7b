using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.Diff.Engine
{
	/// <summary>
	/// Class which aggregates owner filter table information, and which
	/// has methods for managing it for user.
	/// </summary>
	public class OwnerFilter
	{
		/// <summary>
		/// This table is always non-null, because the setter ignores null.
		/// </summary>
		private OwnerFilterTable ownerFilter;

        internal OwnerFilter()
        {
            ownerFilter = new OwnerFilterTable();
        }

		/// <summary>
		/// Returns Db Owner filter settigns in xml representation
		/// </summary>
		public string AsXml
		{
			get { return ownerFilter.AsXml; }
			set { ownerFilter.AsXml = value; }
		}

        /// <summary>
		/// OwnerFilter table
		/// </summary>
		public OwnerFilterTable Filter
        {
            get { return ownerFilter; }
            set
            {
                // Null is ignored, so the old filter is kept instead of being cleared.
                if (value == null) return;
                ownerFilter = value;
            }
        }

        /// <summary>
        /// Adds new OwnerFilterItem to OwnerFilter list
        /// </summary>
        /// <param name="isChecked">Determine is items checked for comparison in table UI</param>
        /// <param name="user">name of the owner</param>
        /// <returns>False if item already exist in collection</returns>
        public bool Add(bool isChecked, string user)
        {
            // A duplicate name returns false, and the existing entry keeps its checked state.
            return ownerFilter.Add(isChecked, user);
        }

        /// <summary>
        /// Adds new OwnerFilterItem to OwnerFilter list
        /// </summary>
        /// <param name="isChecked">Determine is items checked for comparison in table UI</param>
        /// <param name="user">name of the user</param>
        /// <returns>False if item already exist in collection</returns>
        public bool AddNew(bool isChecked, string user)
        {
            // This is an alias for Add, with the same duplicate rule.
            return Add(isChecked, user);
        }

        /// <summary>
        /// Clear OwnerFilter list
        /// </summary>
        public void Clear()
        {
            ownerFilter.Clear();
        }

        /// <summary>
        /// Check if user is in the OwnerFilter list
        /// </summary>
        /// <param name="userName">owner name</param>
        /// <returns>true if it is</returns>
        public bool Contains(string userName)
        {
            // A null or empty name counts as contained, because the table treats it that way.
            return ownerFilter.Contains(userName);
        }
	}
}
