namespace SelsaRen.UnitTest.Data.Web
{
    /// <summary>
    /// Version information.
    /// </summary>
    public class FrameworkVersion
    {
        /// <summary>
        /// Gets or sets version.
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// Gets or sets details.
        /// </summary>
        public string Details { get; set; }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="obj">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="obj" /> parameter; otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj is FrameworkVersion)
            {
                var dest = (FrameworkVersion)obj;
                // Compared with ordinal string equality; two nulls are equal, so two empty objects
                // match.
                return string.Equals(Version, dest.Version) && string.Equals(Details, dest.Details);
            }
            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object" />.
        /// </returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Uses the same two fields as Equals, so equal objects hash the same; a null field
                // counts as 0, and the product may overflow without error because it is unchecked.
                return ((Version != null ? Version.GetHashCode() : 0) * 397) ^ (Details != null ? Details.GetHashCode() : 0);

            }
        }
    }
}
