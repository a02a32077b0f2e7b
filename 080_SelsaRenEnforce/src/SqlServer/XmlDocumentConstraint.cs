namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// Default is zero, so an unset constraint defers to the server setting.
    /// </summary>
    public enum XmlDocumentConstraint 
    {
        /// <summary>
        /// The value of Default is an enumeration value of XmlDocumentConstraint at the server that is obtained by querying the "default for XML documents" property on the host server for the database where the Schema Collection is being created.
        /// The value for this at the server is one of the enum values of XmlDocumentConstraint.Content or XmlDocumentConstraint.Document. If the user does not specify this option, the IsDocument property takes this value.
        /// </summary>
        Default = 0,

        /// <summary>
        /// The Schema Collection would only register content-Schemas, i.e. none of the Schemas being registered can have the necessary elements and target namespaces set to declare a top-level element that allows SQL Server to use xsi:schemaLocation to bind through the namespace to a Schema.
        /// </summary>
        Content = 1,

        /// <summary>
        /// The Schema collection would only register document-Schemas, i.e. all the global elements and namespaces in the target namespace of each of the registering Schemas would be marked as those that allow SQL Server to use xsi:schemaLocation to bind to a Schema.
        /// </summary>
        Document = 2
    }
}
