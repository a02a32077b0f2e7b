namespace SelsaRen.Manage.Shared.Classes
{
    /// <summary>
    /// Class that represent property with name and value fields
    /// </summary>
    public class Property
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public bool Checker { get; set; }
        #region Constructors

        /// <summary>
        /// Creates an instance of the Property
        /// </summary>
        /// <param name="name">Instance name value</param>
        /// <param name="value">Instance server value</param>
        public Property(string name, string value, bool checker = false)
        {
            Name = name;
            Value = value;
            Checker = checker;
        }
        #endregion
    }
}
