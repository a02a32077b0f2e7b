using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaModelGroups
/// Contains one row for every model group in an XML schema collection.
/// </summary>
public static class SysXmlSchemaModelGroupsTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_model_groups]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -455;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_model_groups";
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
/// Column ID of  column xml_collection_id
/// </summary>
public	const	int	XML_COLLECTION_ID_COLUMN_ID = 2;
/// <summary>
/// Column ID of  column xml_namespace_id
/// </summary>
public	const	int	XML_NAMESPACE_ID_COLUMN_ID = 3;
/// <summary>
/// Column ID of  column is_qualified
/// </summary>
public	const	int	IS_QUALIFIED_COLUMN_ID = 4;
/// <summary>
/// Column ID of  column name
/// </summary>
public	const	int	NAME_COLUMN_ID = 5;
/// <summary>
/// Column ID of  column symbol_space
/// </summary>
public	const	int	SYMBOL_SPACE_COLUMN_ID = 6;
/// <summary>
/// Column ID of  column symbol_space_desc
/// </summary>
public	const	int	SYMBOL_SPACE_DESC_COLUMN_ID = 7;
/// <summary>
/// Column ID of  column kind
/// </summary>
public	const	int	KIND_COLUMN_ID = 8;
/// <summary>
/// Column ID of  column kind_desc
/// </summary>
public	const	int	KIND_DESC_COLUMN_ID = 9;
/// <summary>
/// Column ID of  column derivation
/// </summary>
public	const	int	DERIVATION_COLUMN_ID = 10;
/// <summary>
/// Column ID of  column derivation_desc
/// </summary>
public	const	int	DERIVATION_DESC_COLUMN_ID = 11;
/// <summary>
/// Column ID of  column base_xml_component_id
/// </summary>
public	const	int	BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
/// <summary>
/// Column ID of  column scoping_xml_component_id
/// </summary>
public	const	int	SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
/// <summary>
/// Column ID of  column compositor
/// </summary>
public	const	int	COMPOSITOR_COLUMN_ID = 14;
/// <summary>
/// Column ID of  column compositor_desc
/// </summary>
public	const	int	COMPOSITOR_DESC_COLUMN_ID = 15;
}
}
