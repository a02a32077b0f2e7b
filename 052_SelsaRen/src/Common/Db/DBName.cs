/*
 * Pairs a database name with an integer compatibility level as a mutable value type.
 */
namespace SelsaRen.Common.Db
{
    public struct DBName
    {
        public DBName(string name, int cmptlevel)
        {
            Name = name;
            CmptLevel = cmptlevel;
        }

        /// <summary>
        /// Compatibility level
        /// </summary>
        public int CmptLevel { get; set; }

        /// <summary>
        /// Database name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns only the name, so the level never shows when printed.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
