using System;
namespace SelsaRen.Common.SqlServer2017
{
/// <summary>
/// System view XmlSchemaComponentPlacements
/// Contains one row for every placement of an XML schema component.
/// </summary>
public static class SysXmlSchemaComponentPlacementsTraits
{
/// <summary>
/// Full table name	
/// </summary>
public	const	string	FULL_NAME = "[sys].[xml_schema_component_placements]";
/// <summary>
/// Table id
/// </summary>
public	const	int	ID = -459;
/// <summary>
/// Table schema name
/// </summary>
public	const	string	SCHEMA = "sys";
/// <summary>
/// Table name
/// </summary>
public	const	string	NAME = "xml_schema_component_placements";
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
/// Column ID of  column placement_id
/// </summary>
public	const	int	PLACEMENT_ID_COLUMN_ID = 2;
/// <summary>
/// Column ID of  column placed_xml_component_id
/// </summary>
public	const	int	PLACED_XML_COMPONENT_ID_COLUMN_ID = 3;
/// <summary>
/// Column ID of  column is_default_fixed
/// </summary>
public	const	int	IS_DEFAULT_FIXED_COLUMN_ID = 4;
/// <summary>
/// Column ID of  column min_occurs
/// </summary>
public	const	int	MIN_OCCURENCES_COLUMN_ID = 5;
/// <summary>
/// Column ID of  column max_occurs
/// </summary>
public	const	int	MAX_OCCURENCES_COLUMN_ID = 6;
/// <summary>
/// Column ID of  column default_value
/// </summary>
public	const	int	DEFAULT_VALUE_COLUMN_ID = 7;
}
}
