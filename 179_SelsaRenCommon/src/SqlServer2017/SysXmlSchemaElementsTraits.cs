using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaElements
/// Contains one row for every element in an XML schema collection.
/// </summary>
public static class SysXmlSchemaElementsTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_elements]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -454;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_elements";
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
/// Column ID of  column is_default_fixed
/// </summary>
public	const	int	IS_DEFAULT_FIXED_COLUMN_ID = 14;
/// <summary>
/// Column ID of  column is_abstract
/// </summary>
public	const	int	IS_ABSTRACT_COLUMN_ID = 15;
/// <summary>
/// Column ID of  column is_nillable
/// </summary>
public	const	int	IS_NILLABLE_COLUMN_ID = 16;
/// <summary>
/// Column ID of  column must_be_qualified
/// </summary>
public	const	int	MUST_BE_QUALIFIED_COLUMN_ID = 17;
/// <summary>
/// Column ID of  column is_extension_block
/// </summary>
public	const	int	IS_EXTENSION_BLOCKED_COLUMN_ID = 18;
/// <summary>
/// Column ID of  column is_restriction_block
/// </summary>
public	const	int	IS_RESTRICTION_BLOCKED_COLUMN_ID = 19;
/// <summary>
/// Column ID of  column is_substitution_block
/// </summary>
public	const	int	IS_SUBSTITUTION_BLOCKED_COLUMN_ID = 20;
/// <summary>
/// Column ID of  column is_final_extension
/// </summary>
public	const	int	IS_FINAL_EXTENSION_COLUMN_ID = 21;
/// <summary>
/// Column ID of  column is_final_restriction
/// </summary>
public	const	int	IS_FINAL_RESTRICTION_COLUMN_ID = 22;
/// <summary>
/// Column ID of  column default_value
/// </summary>
public	const	int	DEFAULT_VALUE_COLUMN_ID = 23;
}
}
