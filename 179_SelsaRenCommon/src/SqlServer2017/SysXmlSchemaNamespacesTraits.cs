using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaNamespaces
/// Contains a row for every XML namespace in an XML schema collection.
/// </summary>
public static class SysXmlSchemaNamespacesTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_namespaces]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -450;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_namespaces";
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
/// Column ID of  column xml_collection_id
/// </summary>
public	const	int	XML_COLLECTION_ID_COLUMN_ID = 1;
/// <summary>
/// Column ID of  column name
/// </summary>
public	const	int	NAME_COLUMN_ID = 2;
/// <summary>
/// Column ID of  column xml_namespace_id
/// </summary>
public	const	int	XML_NAMESPACE_ID_COLUMN_ID = 3;
}
}
