/*
 * Kinds of statement or object the code structure view distinguishes, mostly object types such as
 * tables, procedures, keys and roles, with Other for anything not listed.
 */
namespace SelsaRen.Common.Formatting.CodeStructureView
{
  public enum StatementType
  {
    AsymmetricKey,
    ApplicationRole,
    Assemblies,
    Certificate,
    Contract,
    Credential,
    Endpoint,
    Database,
    Function,
    FullTextCatalog,
    FullTextStopList,
    Login,
    MessageType,
    Procedure,
    PartitionFunction,
    PartitionSchema,
    Table,
    Trigger,
    RemoteServiceBindings,
    Role,
    Route,
    Schema,
    Synonym,
    SearchPropertyList, 
    Sequance,
    Service,
    SymmetricKey, 
    User,
    View,
    XmlSchemaCollection,
    Other
  }
}
