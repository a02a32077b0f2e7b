namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents Sql2012XmlSchemaCollection.
    /// </summary>
    public class Sql2012XmlSchemaCollection : Sql2005XmlSchemaCollection, ISql2012SchemaScopedObject
    {
        #region Constructor

        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012XmlSchemaCollection()
        {
        }
        #endregion Constructor
    }
}
