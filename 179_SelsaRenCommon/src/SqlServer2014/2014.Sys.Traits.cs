/*
 * Holds, as compile-time constants, the identity and column numbering of six XML-schema catalog
 * views in the sys schema for the SQL Server 2014 namespace. Every class has the same shape: a
 * bracket-quoted FULL_NAME, its SCHEMA and NAME parts, a negative ID, TYPE "V", four flags that
 * are all false, and one COLUMN_ID constant per column numbered contiguously from 1. Nothing here
 * runs or keeps state. Because the values are const, C# copies them into each referencing assembly
 * at build time, so an edit reaches callers only after they are rebuilt.
 */
using System;

namespace SelsaRen.Common.SqlServer2014
{
	public static class SysXmlSchemaFacetsTraits
	{
		/// <summary>
		/// FULL_NAME equals "[" + SCHEMA + "].[" + NAME + "]", but all three are separate literals,
		/// so renaming one means editing the other two by hand.
		/// </summary>
		public const System.String FULL_NAME = "[sys].[xml_schema_facets]";
		/// <summary>
		/// Negative, like every sys view ID in this file. The dbo view in the 2016 namespace has a
		/// positive ID. The value is a fixed literal and is not read from a server.
		/// </summary>
		public const System.Int32 ID = -453;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_facets";
		/// <summary>
		/// "V" is the sys.objects type code for a view, which matches the four flags below being
		/// false.
		/// </summary>
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Column IDs here run from 1 to 6 with no gaps. A zero-based reader ordinal for the same
		/// column is one less, so VALUE, at 6, would be ordinal 5 if the columns come back in this
		/// order.
		/// </summary>
		public const System.Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const System.Int32 FACET_ID_COLUMN_ID = 2;
		public const System.Int32 KIND_COLUMN_ID = 3;
		/// <summary>
		/// KIND_DESC sits right after KIND. The same code-then-description pairing recurs in the
		/// other classes as SYMBOL_SPACE, DERIVATION, COMPOSITOR and PROCESS_CONTENT with their
		/// _DESC partners.
		/// </summary>
		public const System.Int32 KIND_DESC_COLUMN_ID = 4;
		public const System.Int32 IS_FIXED_COLUMN_ID = 5;
		public const System.Int32 VALUE_COLUMN_ID = 6;
	}

	public static class SysXmlSchemaModelGroupsTraits
	{
		public const System.String FULL_NAME = "[sys].[xml_schema_model_groups]";
		public const System.Int32 ID = -455;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_model_groups";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Columns 1 to 13 are numbered the same way in this class, the types class and the
		/// wildcards class, so NAME_COLUMN_ID is 5 in all three.
		/// </summary>
		public const System.Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const System.Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const System.Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const System.Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const System.Int32 NAME_COLUMN_ID = 5;
		public const System.Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const System.Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const System.Int32 KIND_COLUMN_ID = 8;
		public const System.Int32 KIND_DESC_COLUMN_ID = 9;
		public const System.Int32 DERIVATION_COLUMN_ID = 10;
		public const System.Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const System.Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const System.Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		/// <summary>
		/// From 14 on, the three layouts differ. Column 14 is COMPOSITOR here, IS_ABSTRACT in the
		/// types class and PROCESS_CONTENT in the wildcards class, so any ID above 13 must come
		/// from the class of the view being read.
		/// </summary>
		public const System.Int32 COMPOSITOR_COLUMN_ID = 14;
		public const System.Int32 COMPOSITOR_DESC_COLUMN_ID = 15;
	}

	public static class SysXmlSchemaNamespacesTraits
	{
		public const System.String FULL_NAME = "[sys].[xml_schema_namespaces]";
		public const System.Int32 ID = -450;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_namespaces";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Here the collection ID is column 1, while the types, model groups and wildcards classes
		/// put it at 2. Take each constant from the matching class rather than reusing a number.
		/// </summary>
		public const System.Int32 XML_COLLECTION_ID_COLUMN_ID = 1;
		public const System.Int32 NAME_COLUMN_ID = 2;
		public const System.Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
	}

	public static class SysXmlSchemaTypesTraits
	{
		public const System.String FULL_NAME = "[sys].[xml_schema_types]";
		public const System.Int32 ID = -452;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_types";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		public const System.Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const System.Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const System.Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const System.Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const System.Int32 NAME_COLUMN_ID = 5;
		public const System.Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const System.Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const System.Int32 KIND_COLUMN_ID = 8;
		public const System.Int32 KIND_DESC_COLUMN_ID = 9;
		public const System.Int32 DERIVATION_COLUMN_ID = 10;
		public const System.Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const System.Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const System.Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		/// <summary>
		/// Types has the widest layout in this file. Its run of IS_ and ALLOWS_ columns starts at
		/// 14 and ends at 21.
		/// </summary>
		public const System.Int32 IS_ABSTRACT_COLUMN_ID = 14;
		public const System.Int32 ALLOWS_MIXED_CONTENT_COLUMN_ID = 15;
		public const System.Int32 IS_EXTENSION_BLOCKED_COLUMN_ID = 16;
		public const System.Int32 IS_RESTRICTION_BLOCKED_COLUMN_ID = 17;
		public const System.Int32 IS_FINAL_EXTENSION_COLUMN_ID = 18;
		public const System.Int32 IS_FINAL_RESTRICTION_COLUMN_ID = 19;
		public const System.Int32 IS_FINAL_LIST_MEMBER_COLUMN_ID = 20;
		public const System.Int32 IS_FINAL_UNION_MEMBER_COLUMN_ID = 21;
	}

	public static class SysXmlSchemaWildcardNamespacesTraits
	{
		public const System.String FULL_NAME = "[sys].[xml_schema_wildcard_namespaces]";
		public const System.Int32 ID = -458;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_wildcard_namespaces";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		/// <summary>
		/// Only two columns. XML_COMPONENT_ID is at 1, the same position it has in the facets
		/// class, and NAMESPACE is at 2.
		/// </summary>
		public const System.Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const System.Int32 NAMESPACE_COLUMN_ID = 2;
	}

	public static class SysXmlSchemaWildcardsTraits
	{
		public const System.String FULL_NAME = "[sys].[xml_schema_wildcards]";
		public const System.Int32 ID = -457;
		public const System.String SCHEMA = "sys";
		public const System.String NAME = "xml_schema_wildcards";
		public const System.String TYPE = "V";
		public const System.Boolean IS_SYSTEM_TABLE = false;
		public const System.Boolean IS_TABLE = false;
		public const System.Boolean IS_FAKE_TABLE = false;
		public const System.Boolean IS_TABLE_FUNCTION = false;

		public const System.Int32 XML_COMPONENT_ID_COLUMN_ID = 1;
		public const System.Int32 XML_COLLECTION_ID_COLUMN_ID = 2;
		public const System.Int32 XML_NAMESPACE_ID_COLUMN_ID = 3;
		public const System.Int32 IS_QUALIFIED_COLUMN_ID = 4;
		public const System.Int32 NAME_COLUMN_ID = 5;
		public const System.Int32 SYMBOL_SPACE_COLUMN_ID = 6;
		public const System.Int32 SYMBOL_SPACE_DESC_COLUMN_ID = 7;
		public const System.Int32 KIND_COLUMN_ID = 8;
		public const System.Int32 KIND_DESC_COLUMN_ID = 9;
		public const System.Int32 DERIVATION_COLUMN_ID = 10;
		public const System.Int32 DERIVATION_DESC_COLUMN_ID = 11;
		public const System.Int32 BASE_XML_COMPONENT_ID_COLUMN_ID = 12;
		public const System.Int32 SCOPING_XML_COMPONENT_ID_COLUMN_ID = 13;
		public const System.Int32 PROCESS_CONTENT_COLUMN_ID = 14;
		public const System.Int32 PROCESS_CONTENT_DESC_COLUMN_ID = 15;
		/// <summary>
		/// Column 16 ends the wildcards layout, three past the shared 1 to 13 prefix.
		/// </summary>
		public const System.Int32 DISALLOW_NAMESPACES_COLUMN_ID = 16;
	}
}
