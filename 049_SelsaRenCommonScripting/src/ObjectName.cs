namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Encapsulation for Database object name.
    /// Contains object name and schema.
    /// </summary>
    public struct ObjectName
    {
        /// <summary>
        /// Create instance of the ObjectName class.
        /// </summary>
        /// <param name="name">Db object name</param>
        /// <param name="owner">Owner name</param>
        public ObjectName(string name, string owner)
        {
            // A struct constructor must assign every field before it returns.
            this.name = name;
            this.owner = owner;
        }

        /// <summary>
        ///  Db object name
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Owner name
        /// </summary>

        public string Owner
        {
            get { return owner; }
            set { owner = value; }
        }

        private string name;
        private string owner;
    }
}
