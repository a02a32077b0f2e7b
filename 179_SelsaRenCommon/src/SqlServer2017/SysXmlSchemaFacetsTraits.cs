using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaFacets
/// Contains one row for every restriction of a base type or built-in type.
/// </summary>
public static class SysXmlSchemaFacetsTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_facets]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -453;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_facets";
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
/// Column ID of  column facet_id
/// </summary>
public	const	int	FACET_ID_COLUMN_ID = 2;
/// <summary>
/// Column ID of  column kind
/// </summary>
public	const	int	KIND_COLUMN_ID = 3;
/// <summary>
/// Column ID of  column kind_desc
/// </summary>
public	const	int	KIND_DESC_COLUMN_ID = 4;
/// <summary>
/// Column ID of  column is_fixed
/// </summary>
public	const	int	IS_FIXED_COLUMN_ID = 5;
/// <summary>
/// Column ID of  column value
/// </summary>
public	const	int	VALUE_COLUMN_ID = 6;
}
}
