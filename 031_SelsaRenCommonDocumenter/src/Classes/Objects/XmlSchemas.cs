/*
 * Documents a single XML schema collection as an HTML page. The constructor builds the shared
 * option list for this object kind once per DictKey, using the database's XML schema collection
 * settings for extended properties, permissions and properties. IsChecked reads those options
 * back. Documenting uses them to decide which help-index entries and page blocks to include.
 * Documenting fills the XmlSchemaCollection.htm template with name, schema, owner, id,
 * dependencies, formatted DDL and permissions, then writes the result to the object's Path.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
	/// <summary>
	/// Summary description for DatabaseXmlSchemas.
	/// </summary>
	public class XmlSchemas : SqlDatabaseObject
	{
		#region Constructors

		/// <summary>
		///  Constructor
		/// </summary>
		/// <param name="database">Database</param>
		/// <param name="obj">Object</param>
		public XmlSchemas( BaseDocDatabase database, SelsaRen.Common.Scripting.SqlObject obj )
			:
				base( database, obj )
		{
			// The option list is shared per DictKey and built only by the first instance
			// constructed with that key; later instances reuse it as stored.
			if ( !DbObjectOptionCollection.Contains( DictKey ) )
			{
				List<DbObjectOption> list = new List<DbObjectOption>();

				DumpXmlSchemaCollectionOptions options = m_database.CommonOptions.DbOptions.XmlSchemaCollectionOptions;

				foreach ( XmlSchemaCollectionOptionTypes type in Enum.GetValues( typeof( XmlSchemaCollectionOptionTypes ) ) )
				{
					// Checked defaults to true, but every handled case overwrites it with the
					// configured setting.
					DbObjectOption option = new DbObjectOption {
						                        Name = type.ToString(), 
												Checked = true};
					switch ( type )
					{
						case XmlSchemaCollectionOptionTypes.ExtendedProperties:
							option.Checked = options.ExtendedProperties;
							option.Display = GuiStrings.ExtendedProperties;
							break;
						case XmlSchemaCollectionOptionTypes.Permissions:
							option.Checked = options.Permissions;
							option.Display = GuiStrings.PerMissions;
							break;
						case XmlSchemaCollectionOptionTypes.Properties:
							option.Checked = options.Properties;
							option.Display = GuiStrings.Properties;
							break;
						default:
							// Enum values with no case here are dropped, so only extended
							// properties, permissions and properties become options.
							option = null;
							break;
					}
					if ( option != null )
					{
						list.Add( option );
					}
				}
				DbObjectOptionCollection.Add( DictKey, list );
			}
		}

		#endregion Constructors

		#region Overrides

		/// <summary>
		/// Gets and sets Permission Object Set
		/// </summary>
		public override PermissionObjectSet PermissionSet
		{
			get
			{
				return PermissionObjectSet.SetCheck( true, true, false, false, false, false, true, true, true, true, false,
													 false, false );
			}
		}

		/// <summary>
		/// Method for documenting
		/// </summary>
		/// <param name="options">Doc Options</param>
		/// <param name="files">DocFiles</param>
		/// <param name="index">Chm Index</param>
		/// <param name="glossary">Glossary</param>
		public override void Documenting( DocOptions options, DocFiles files, ChmIndex index, Glossary glossary )
		{
			StringBuilder	content;
			string			tempStr, url, path, dependsonText, extPropHeader;
			// The object is read as a Sql2005XmlSchemaCollection, which supplies the schema, owner
			// and id used below.
			Sql2005XmlSchemaCollection objTableType = Obj as Sql2005XmlSchemaCollection;

			content     = new StringBuilder( Templates.Instance["XmlSchemaCollection.htm"] );
			url         = Url;
			path        = Path;
			extPropHeader   = GetExtPropSqlObject( options.DbOptions.ExtPropName, IsChecked( XmlSchemaCollectionOptionTypes.ExtendedProperties ) );
			HtmlHelper.PrepareMainExtPropertyString( content, extPropHeader, files, true );
			index.AddElement( Name + " XML Schema Collection", url );
			// The help-index entry for the collection gets child entries for each enabled page
			// section, and AddLastChild closes that child level.
			index.AddStartChild();
			if ( IsChecked( XmlSchemaCollectionOptionTypes.Properties ) )
			{
				index.AddElement( "properties", url + "#properties" );
			}
            if (options.DbOptions.PerformanceIntensive.Dependencies)
            {
                index.AddElement( "dependencies", url + "#dependencies" );
            }
            if ( IsChecked( XmlSchemaCollectionOptionTypes.Permissions ) )
			{
				index.AddElement( "permissions", url + "#permissions" );
			}
            if (options.DbOptions.PerformanceIntensive.Ddl)
            {
                index.AddElement( "ddl", url + "#ddl" );
            }
            index.AddLastChild();
			
			content.Replace( "<!--NAME-->", ObjectName( Name, options.DbOptions.OptionalItems.ShowDefaultOwner ) );
			content.Replace( "<!--NAMEHEADER-->", GetObjectNameForHeader(options.DbOptions.OptionalItems.ShowDefaultOwner ) );

			// The owner is the owning principal's name if there is one, otherwise the schema's
			// owner, and otherwise an empty string.
			string ownerName = string.Empty;
			if ( objTableType.OwningPrincipal != null )
			{
				ownerName = objTableType.OwningPrincipal.Name;
			}
			else if ( objTableType.Schema != null )
			{
				ownerName = objTableType.Schema.Owner;
			}

			content.Replace( "<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32( options ) );
			content.Replace( "<!--IMAGE_DIR-->", HtmlHelper.GetImageDir( options ) );

			content.Replace( "<!--SCHEMA-->", HtmlHelper.MakeObjectHrefByScriptingObject( objTableType.Schema, m_database, options.DbOptions.OptionalItems.ShowDefaultOwner ) );
			tempStr = HtmlHelper.MakeObjectHrefByName( ownerName, ObjectType.User, m_database.Objects, m_database.ObjectCollections[ObjectType.User], ObjectName( ownerName, options.DbOptions.OptionalItems.ShowDefaultOwner ) );
			content.Replace( "<!--OWNER-->", tempStr );
			content.Replace( "<!--ID-->", objTableType.Id.ToString( CultureInfo.CurrentCulture ) );

			dependsonText       = GetDependencies( files );
			content.Replace( "<!--DEPENDENCIES-->", dependsonText );

			ReplaceExtTemplate( content, options, files );

			string ddl = GetObjectDdl( options );
            try
            {
                // The non-greedy pattern matches the first complete xsd:schema element in the DDL.
                // That element is pretty-printed, and Regex.Replace with the same pattern swaps
                // each match for the formatted text.
                Regex regex = new Regex("<xsd:schema([\\s\\S]*?)</xsd:schema>");
                Match m = regex.Match( ddl );
                if (m.Success)
                {
                    string o = DocCommon.FormatXml(m.Value);
                    ddl = Regex.Replace( ddl, regex.ToString(), o );
                };
            }
            catch{}
            content.Replace( "<!--DDL-->", HtmlHelper.MakeDdlBlock( ColorSql.Instance.ColorCodeTsql( ddl,false ) ) );
			string permissions = GetFullObjectPermissions( IsChecked( XmlSchemaCollectionOptionTypes.Permissions ), files, options );
			content.Replace( "<!--PERMISSIONS-->", permissions );

			HtmlHelper.ReplaceExtParametersTemplate( content );
			
			// Each section is hidden when its option is off. Extended properties also need the
			// global ExtProperties setting.
			HtmlHelper.DisableBlock( content, "PROPERTIES", !IsChecked( XmlSchemaCollectionOptionTypes.Properties ) );
			HtmlHelper.DisableBlock( content, "PERMISSIONS", !IsChecked( XmlSchemaCollectionOptionTypes.Permissions ) );
            HtmlHelper.DisableBlock( content, "DDL", !options.DbOptions.PerformanceIntensive.Ddl);
            HtmlHelper.DisableBlock( content, "EXTENDED_PROPERTIES", !options.DbOptions.ExtProperties || !IsChecked( XmlSchemaCollectionOptionTypes.ExtendedProperties ) );

			// The custom tags block is always disabled on this page.
			HtmlHelper.DisableBlock( content, "CUSTOM_TAGS", true );
			TopBottomContent topBottomContent = new TopBottomContent( m_database.DatabaseInfo.ServerName, m_database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString( Type ), Owner, Name );
			
			files.WriteResultFile( path, content.ToString(), topBottomContent );
		}

		#endregion Overrides

		/// <summary>
		/// Reports whether the named option is checked in the shared option list for this object's
		/// DictKey.
		/// </summary>
		private bool IsChecked( XmlSchemaCollectionOptionTypes option )
		{
			return DbObjectOptionCollection.IsChecked( DictKey, option.ToString() );
		}
	}
}
