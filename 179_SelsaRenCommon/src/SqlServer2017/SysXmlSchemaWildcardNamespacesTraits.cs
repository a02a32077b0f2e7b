using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaWildcardNamespaces
/// Contains a row for every namespace URI that appears in namespace or notNamespace attributes in sys.xml_schema_wildcards.
/// </summary>
public static class SysXmlSchemaWildcardNamespacesTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_wildcard_namespaces]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -458;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_wildcard_namespaces";
/// <summary>
/// Type
/// </summary>
public	const	string	TYPE = "V";
/// <summary>
/// Table is system table
/// </summary>
public	const	bool	IS_SYSTEM_TABLE = false;
/// <summary>
/// Table is table
/// </summary>
public	const	bool	IS_TABLE = false;
/// <summary>
/// Table is fake table
/// </summary>
public	const	bool	IS_FAKE_TABLE = false;
/// <summary>
/// Table is function
/// </summary>
public	const	bool	IS_TABLE_FUNCTION = false;
/// <summary>
/// Column ID of  column xml_component_id
/// </summary>
public	const	int	XML_COMPONENT_ID_COLUMN_ID = 1;
/// <summary>
/// Column ID of  column namespace
/// </summary>
public	const	int	NAMESPACE_COLUMN_ID = 2;
}
}
