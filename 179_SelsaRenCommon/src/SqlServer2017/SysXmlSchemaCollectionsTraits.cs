using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaCollections
/// Contains a row for every collection of XML schema components.
/// </summary>
public static class SysXmlSchemaCollectionsTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_collections]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -463;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_collections";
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
/// Column ID of  column schema_id
/// </summary>
public	const	int	SCHEMA_ID_COLUMN_ID = 2;
/// <summary>
/// Column ID of  column principal_id
/// </summary>
public	const	int	PRINCIPAL_ID_COLUMN_ID = 3;
/// <summary>
/// Column ID of  column name
/// </summary>
public	const	int	NAME_COLUMN_ID = 4;
/// <summary>
/// Column ID of  column create_date
/// </summary>
public	const	int	CREATE_DATE_COLUMN_ID = 5;
/// <summary>
/// Column ID of  column modify_date
/// </summary>
public	const	int	MODIFY_DATE_COLUMN_ID = 6;
}
}
