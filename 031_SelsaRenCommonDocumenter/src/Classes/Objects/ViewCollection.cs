/*
 * Builds the HTML and help-file documentation for the database's views. Documenting walks the
 * analyzable views sorted by owner and then name, and writes one summary row per view. It hands
 * each view's own page to View.Documenting and adds table-of-contents entries, with optional
 * Triggers, Indexes and Statistics child nodes. It then writes views.htm. The PageBy methods fill
 * the same template from a prebuilt tree for filegroup, owner or partition-scheme groupings.
 * ReloadMetadata refreshes base metadata, then each view's schema-binding flag and its index and
 * statistics list; Documenting later reads that flag back.
 */
using System.Linq;
using System.Text;
using System.Data;
using System.Globalization;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Classes.DbSnapshots;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.Logging;
using System;


namespace SelsaRen.Common.Documenter.Classes.Objects
{
    /// <summary>
    /// Class that handles the views.
    /// </summary>
    public class ViewCollection : ScriptingBaseCollection<View>
    {
        #region Constructors        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="db">database</param>
        public ViewCollection(BaseDocDatabase db)
            : base(db)
        {
        }        

        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Shows Documenting String
        /// </summary>
        public override string DocumentingString
        {
            get
            {
                // The localized progress text shown while the views are being documented.
                return DocCommon.UpdateStrings(strings.DocumentingViews);
            }
        }

        /// <summary>
        /// Is Grouped By File group
        /// </summary>
        public override bool GroupedByFg
        {
            get
            {
                // Returning true lets views be listed on per-filegroup pages built by
                // PageByFileGroup.
                return true;
            }
        }

        /// <summary>
        /// Is Grouped By Partition Scheme
        /// </summary>
        public override bool GroupedByPs
        {
            get
            {
                // Returning false means views are not grouped by partition scheme, even though
                // PageByPartitionScheme is overridden here.
                return false;
            }
        }

        /// <summary>
        /// Value that shows if Collection is schema based
        /// </summary>
        public override bool IsSchemaBased
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Shows re-loading string
        /// </summary>
        public override string ReloadingString
        {
            get
            {
                // The localized progress text shown while view metadata is being reloaded.
                return DocCommon.UpdateStrings(strings.ReloadingViews);
            }
        }

        /// <summary>
        /// Start Compatibility for Collection Object
        /// </summary>
        public override SqlVersion StartCompatibility
        {
            get
            {
                // The earliest server version value this collection reports for views.
                return SqlVersion.SqlAzureV12;
            }
        }

        /// <summary>
        /// Gets Object Type
        /// </summary>
        public override ObjectType Type
        {
            get
            {
                return ObjectType.View;
            }
        }

        /// <summary>
        /// Method for documenting
        /// </summary>
        /// <param name="options">Doc Options</param>
        /// <param name="files">DocFiles</param>
        /// <param name="status">StatusReporting</param>
        /// <param name="toc">Chm Toc</param>
        /// <param name="index">Chm Index</param>
        /// <param name="glossary">Glossary</param>
        public override void Documenting( DocOptions options, DocFiles files, StatusReporting status, ChmToc toc,
                                          ChmIndex index, Glossary glossary )
        {
	        // The analyzable views are counted first so that the partial progress bar has the
	        // right length; views that are not analyzable are skipped below and do not advance it.
	        Logger.Info("Documenting ViewCollection started.");
	        bool            isSchemaBound, isEncrypted;
            string          objDescr, tempContent;
            string          resultString        = string.Empty;
            int             nTotalViews          = 0;
            // The views.htm template is the starting point, and its placeholder markers are
            // replaced in place as the page is built.
            StringBuilder   content             = new StringBuilder( Templates.Instance["views.htm"] );

            int analyzableCount = this.Cast<View>().Count(view => view.Analyzable);
	        status.InitPartial(analyzableCount);

			content.Replace( "<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32( options ) );
            content.Replace( "<!--IMAGE_DIR-->", HtmlHelper.GetImageDir( options ) );

            // The owner column header reads "Schema" when the database uses schemas and "Owner"
            // otherwise.
            content.Replace( "<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner" );

            // Sorting by owner and then name fixes the order of both the summary rows and the
            // table-of-contents entries.
            foreach ( var view in this.Cast<View>().OrderBy( s1 => s1.Owner ).ThenBy( s1 => s1.Name ) )
			{
				SqlView sView = view.Obj as SqlView;

				if( view.Analyzable )
				{
                    // Progress advances once per analyzable view, and the user can cancel between
                    // views, which aborts the run with UserBrokenProcessException.
                    status.NextPartial( false, SqlDatabaseObject.ObjectName( view.Owner, view.Name, options.DbOptions.OptionalItems.ShowDefaultOwner ) );
					if ( status.StopProcess )
					{
						throw new UserBrokenProcessException();
					}
					isSchemaBound           = view.IsSchemaBound;
					isEncrypted             = false;
					// A view without a body object is reported as not encrypted.
					if ( sView.Body != null )
					{
						isEncrypted = sView.Body.IsEncrypted;
					}

					//Row for "Views" table T2
					objDescr = "<TR>\n";
					// The first cell links the view name to the view's own page.
					objDescr += HtmlHelper.TableCell( HtmlHelper.MakeObjectHref( view, options.DbOptions.OptionalItems.ShowDefaultOwner, SqlDatabaseObject.ObjectName( view.Name, options.DbOptions.OptionalItems.ShowDefaultOwner ) ) );

					if ( Database.UseSchema )
					{
						Sql2005View objView = sView as Sql2005View;
						content.Replace( "<!--OWNERNAME-->", "Schema" );
						// In schema mode the object is treated as a Sql2005View, and its schema
						// name is linked to the schema page.
						objDescr += HtmlHelper.TableCell( HtmlHelper.MakeObjectHrefByName( objView.SchemaName, ObjectType.Schema, Database.Objects, Database.ObjectCollections[ObjectType.Schema], string.Empty ) );
					}
					else
					{
						//Row for "Views" table T2
						//  column Owner
						content.Replace( "<!--OWNERNAME-->", "Owner" );
						// Without schemas, the owner is linked to the matching user page.
						objDescr += HtmlHelper.TableCell( HtmlHelper.MakeObjectHrefByName( view.Obj.Owner, ObjectType.User, Database.Objects, Database.ObjectCollections[ObjectType.User], string.Empty ) );
					}

					//Row for "Views" table T1
					//  column Extented Property
					tempContent = view.GetExtPropSqlObject( options.DbOptions.ExtPropName );
					// This cell holds the extended property named in the options, as returned for
					// the view.
					objDescr += HtmlHelper.TableCell( tempContent );

					// The schema-bound and encrypted flags are rendered as boolean image cells, in
					// the same order as the template's columns.
					objDescr += HtmlHelper.MakeBoolImageRow( isSchemaBound );
					objDescr += HtmlHelper.MakeBoolImageRow( isEncrypted );

					//  column Create Date
					objDescr    += HtmlHelper.TableCell( DocAppOptions.Instance.FormatDate( view.Obj.CreateDate ) + "&nbsp;" );

					objDescr    += "</TR>\n";

					// Each finished row is appended to resultString, which later replaces the
					// ROW_LIST marker.
					resultString += objDescr;

					// Enter and Leave bracket the view's own documentation so that
					// HtmlFilesRelations records the files written during that call as one unit.
					HtmlFilesRelations.Instance.Enter();
					view.Documenting( options,
									  files,
									  index,
									  glossary );
					HtmlFilesRelations.Instance.Leave();
			
					/// Adding to chm
					string tocParent = toc.AddObject( view.Name,
													  view.Url, string.Empty,
													  string.Empty, view.Owner,
													  ObjectType.View,
													  objDescr );

					/// Subcollections
					if ( Database.ServerCompatibilityLevel > (SqlVersion)( -110 ) )
					{
						string tocTriggers;

						#region Triggers						

						// Trigger nodes need three things: triggers enabled, explicit triggers
						// enabled, and triggers selected as an analyzable type.
						if ( options.DbOptions.ViewOptions.Triggers && options.DbOptions.ViewOptions.ExplicitTriggers && options.DbObjectTypeSelection.IsAnalyzableType[ObjectType.Trigger] )
						{
							// Check if triggers exist
							SelsaRen.Common.Scripting.SqlObject[] parObj = Database.ObjectCollections[ObjectType.Trigger].Cast<Trigger>().Select( objTrigger => Database.DbScripting.GetParentObjectBySubObjectId( objTrigger.Id ) ).ToArray();

							// Any trigger whose parent has this view's id makes the Triggers node
							// appear.
							if ( parObj.Any( parObj1 => ( parObj1 != null ) && ( parObj1.Id == view.Id ) ) )
							{
								// Two child levels are opened, one under the view and one under
								// the Triggers node, so two AddLastChild calls are needed to close
								// them. No trigger entries are added between them.
								toc.AddStartChild( ObjectType.View, tocParent );
								tocTriggers = toc.AddObject( "Triggers",
															  files.GetDbUrl( "Views/triggers_" + view.Id + ".htm" ), string.Empty,
															  string.Empty, string.Empty,
															  ObjectType.View );

								toc.AddStartChild( ObjectType.View, tocTriggers );

								toc.AddLastChild( ObjectType.View );
								toc.AddLastChild( ObjectType.View );
							}
						}

						#endregion Triggers

						#region Indexes

						// The Indexes node is added only when index documentation is enabled,
						// explicit indexes are enabled, and the view has at least one index.
						if ( options.DbOptions.ViewOptions.Indexes && options.DbOptions.ViewOptions.ExplicitIndexes && sView.Indexes.Count != 0 )
						{
							toc.AddStartChild( ObjectType.View, tocParent );
							string tocIndexes = toc.AddObject( "Indexes",
                                                              files.GetDbUrl( "Views/indexes_on_" + view.Id + ".htm" ), string.Empty,
                                                              string.Empty, string.Empty,
                                                              ObjectType.View );

							toc.AddStartChild( ObjectType.View, tocIndexes );
							foreach ( SqlIndex index_ in sView.Indexes )
							{
								string tocFg    = string.Empty;
								string tocPs    = string.Empty;
								// An index's storage name goes into either the partition-scheme
								// slot or the filegroup slot, depending on whether the database
								// treats it as a partition scheme. An index with no FileGroup
								// passes an empty string, so both slots stay empty.
								if ( Database.IsPartitionScheme( index_.FileGroup != null ? index_.FileGroup.Name : string.Empty ) )
								{
                                    tocPs    = index_.FileGroup != null ? index_.FileGroup.Name : string.Empty;
								}
								else
								{
                                    tocFg    = index_.FileGroup != null ? index_.FileGroup.Name : string.Empty;
								}
								toc.AddObject( index_.Name,
											   HtmlHelper.MakeObjectPath( index_, true, files ), tocFg,
                                               tocPs, view.Owner,
											   ObjectType.View );
							}
							// These close the index list level and then the Indexes node level,
							// balancing the two AddStartChild calls above.
							toc.AddLastChild( ObjectType.View );
							toc.AddLastChild( ObjectType.View );
						}

						#endregion Indexes

						#region Statistics

						if ( options.DbOptions.ViewOptions.Statistics && options.DbOptions.ViewOptions.ExplicitStatistics && sView.Statistics.Count != 0 )
						{
							toc.AddStartChild( ObjectType.View, tocParent );
							string tocStatistics = toc.AddObject( "Statistics",
                                                              files.GetDbUrl( "Views/statistics_on_" + view.Id + ".htm" ), string.Empty,
                                                              string.Empty, string.Empty,
                                                              ObjectType.View );

							toc.AddStartChild( ObjectType.View, tocStatistics );
							// For statistics, the filegroup name is passed when there is one and
							// the partition-scheme slot is always empty.
							foreach ( SqlStatistics statistics in sView.Statistics )
							{
								toc.AddObject( statistics.Name,
											   HtmlHelper.MakeObjectPath( statistics, true, files ), ( statistics.FileGroup != null ) ? statistics.FileGroup.Name : string.Empty,
											   string.Empty, view.Owner,
											   ObjectType.View );
							}
							// These close the statistics list level and the Statistics node level.
							toc.AddLastChild( ObjectType.View );
							toc.AddLastChild( ObjectType.View );

						}

						#endregion Statistics

					}

					// Only analyzable views are counted, so the total matches the rows in
					// resultString.
					nTotalViews ++;
				}
			}

			//Report for views
			content.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
			content.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));
			// The root Views node is created after all per-view entries have been added.
			toc.MakeRoot( "Views", "2000Views", files.GetDbUrl( "views.htm" ), ObjectType.View );
			
			content.Replace( "<!--ROW_LIST-->", resultString );
			// SelectBlock picks the VIEWS block variant based on whether any view was documented.
			// When empty sections are hidden, the block is also disabled for an empty list.
			HtmlHelper.SelectBlock( content, "VIEWS", nTotalViews == 0 );
			if ( !options.ShowEmptySections )
			{
				HtmlHelper.DisableBlock( content, "VIEWS", nTotalViews == 0 );
			}
			//table T10
			content.Replace( "<!--TOTAL_ROWS-->", nTotalViews.ToString( CultureInfo.CurrentCulture ) );
			TopBottomContent topBottomContent = new TopBottomContent( Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString( ObjectType.View ), string.Empty, string.Empty );

			// The finished page is written to views.htm, with a header and footer naming the
			// server, database and object type.
			files.WriteResultFile( files.GetDbPath( "views.htm" ), content.ToString(), topBottomContent );
			Logger.Info("Documenting ViewCollection finished successfully.");
		}
		/// <summary>
		/// Handles file group page
		/// </summary>
		/// <param name="tree">Tree</param>
		/// <param name="owner">Owner</param>
		/// <param name="options">Doc Options</param>
		/// <param name="files">DocFiles</param>
		/// <returns>content</returns>
		public override string PageByFileGroup( ChmTocNode tree, string owner, DocOptions options, DocFiles files )
        {
            // The rows come from the prepared tree through MakeContentTable instead of from this
            // collection, so this page lists only the views grouped under one filegroup.
            StringBuilder content = new StringBuilder( Templates.Instance["views.htm"] );
            content.Replace( "<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner" );

			content.Replace( "<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32( options ) );
            content.Replace( "<!--IMAGE_DIR-->", HtmlHelper.GetImageDir( options ) );

            Utilities.MakeContentTable( content, tree, "VIEWS" );

            //Report for views
            content.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
			content.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			// The file name combines views.htm, the owner value and the "fg" tag. It is returned
			// so that the caller can link to the page.
			string fileName     = Utilities.GetFileName( "views.htm", owner, "fg" );
			string resultFile   = files.GetDbPath( fileName );

			//table T10
			TopBottomContent topBottomContent = new TopBottomContent( Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString( ObjectType.View ), string.Empty, string.Empty );

            files.WriteResultFile( resultFile, content.ToString(), topBottomContent );
            return fileName;
        }
		/// <summary>
		/// Handles owner page 
		/// </summary>
		/// <param name="tree">Tree</param>
		/// <param name="owner">Owner</param>
		/// <param name="options">Doc Options</param>
		/// <param name="files">DocFiles</param>
		/// <returns>content</returns>
		public override string PageByOwner( ChmTocNode tree, string owner, DocOptions options, DocFiles files )
        {
            // This page is built like the filegroup page, but the file name is tagged "owner".
            StringBuilder content = new StringBuilder( Templates.Instance["views.htm"] );
			content.Replace( "<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner" );

			content.Replace( "<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32( options ) );
            content.Replace( "<!--IMAGE_DIR-->", HtmlHelper.GetImageDir( options ) );

            Utilities.MakeContentTable( content, tree, "VIEWS" );

            //Report for views
            content.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
			content.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			string fileName     = Utilities.GetFileName( "views.htm", owner, "owner" );
			string resultFile   = files.GetDbPath( fileName );

			//table T10
			TopBottomContent topBottomContent = new TopBottomContent( Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, string.Empty, string.Empty, string.Empty );

            files.WriteResultFile( resultFile, content.ToString(), topBottomContent );
            return fileName;
        }
		/// <summary>
		/// Handles Partition Scheme Page
		/// </summary>
		/// <param name="tree">Tree</param>
		/// <param name="owner">Owner</param>
		/// <param name="options">Doc Options</param>
		/// <param name="files">Doc Files</param>
		/// <returns>content</returns>
		public override string PageByPartitionScheme( ChmTocNode tree, string owner, DocOptions options, DocFiles files )
        {
            // This page is built like the filegroup page, but the file name is tagged "ps".
            StringBuilder content = new StringBuilder( Templates.Instance["views.htm"] );
			content.Replace( "<!--OWNERNAME-->", Database.UseSchema ? "Schema" : "Owner" );

			content.Replace( "<!--IMAGE_DIR_32-->", HtmlHelper.GetImageDir32( options ) );
            content.Replace( "<!--IMAGE_DIR-->", HtmlHelper.GetImageDir( options ) );

            Utilities.MakeContentTable( content, tree, "VIEWS" );

            //Report for views
            content.Replace("<!--HREF_TABLES-->", HtmlHelper.MakeOptionalHref("tables.htm", "Tables", options));
			content.Replace("<!--HREF_DBOVERVIEW-->", HtmlHelper.MakeOptionalHref("dboverview.htm", "Database overview", options));

			string fileName     = Utilities.GetFileName( "views.htm", owner, "ps" );
			string resultFile   = files.GetDbPath( fileName );

			//table T10
			TopBottomContent topBottomContent = new TopBottomContent( Database.DatabaseInfo.ServerName, Database.DatabaseInfo.DatabaseName, SqlObjectUtil.GetObjectTypeString( ObjectType.View ), string.Empty, string.Empty );

			files.WriteResultFile( resultFile, content.ToString(), topBottomContent );
            return fileName;
        }
		/// <summary>
		/// Method that loads Metadata
		/// </summary>
		/// <param name="db">DB connection</param>
		/// <param name="objects">Selected objects</param>
		/// <param name="status">Status reporting</param>
		public override void ReloadMetadata( MsSQLConnection db, ObjectSelection objects, StatusReporting status )
        {
	        Logger.Info("Loading ViewCollection metadata started.");
			// Base metadata is reloaded first, because the loop below reads each view's Obj, its
			// indexes and its statistics.
			base.ReloadMetadata( db, objects, status );

            status.InitPartial( this.Count );

            foreach ( View view in this )
            {
                string fullName = SqlDatabaseObject.ObjectName( view.Owner, view.Name, Database.CommonOptions.DbOptions.OptionalItems.ShowDefaultOwner );
                // Every view advances progress here, analyzable or not, and the user can cancel
                // between views.
                status.NextPartial( true, string.Format( CultureInfo.CurrentCulture, strings.ReloadingObject, fullName ) );
                if ( status.StopProcess )
                {
                    throw new UserBrokenProcessException();
                }
				SqlView    sView = view.Obj as SqlView;

				// On SQL Server 2005 or later, and on Azure, the schema-binding flag comes from
				// the loaded Sql2005View. On SQL Server 2000 it is queried directly. Any other
				// level leaves the flag unchanged.
				if ( Database.ServerCompatibilityLevel >= SqlVersion.Sql2005 || Database.ServerCompatibilityLevel == SqlVersion.SqlAzure )
				{
                    Sql2005View sView2005 = view.Obj as Sql2005View;

                    view.IsSchemaBound  = sView2005.IsSchemaBound;
                }
				else if ( Database.ServerCompatibilityLevel == SqlVersion.Sql2000 )
				{
					int isSchemaBound;
					// Connect, the query and CloseConnection each take the shared DbMutex lock, so
					// other threads can't use the connection during those calls.
					lock ( DbMutex.Mutex )
					{
						db.Connect();
					}
					try
					{
						lock ( DbMutex.Mutex )
						{
							// Single quotes in the qualified name are doubled so that the name
							// stays inside the SQL string literal. A null name becomes an empty
							// string.
							string qualifiedName = ( view.Obj.QualifiedName ?? string.Empty ).Replace( "'", "''" );
							// OBJECTPROPERTY gives 1 for a schema-bound view. A non-int result,
							// such as a database null, fails the cast, is logged, and counts as
							// not schema bound.
							isSchemaBound   = (int)db.ExecuteScalar(string.Format( CultureInfo.CurrentCulture, "SELECT OBJECTPROPERTY(OBJECT_ID('{0}'), 'IsSchemaBound')", qualifiedName ) );
						}
					}
					catch ( InvalidCastException e )
					{
						Logger.Error("Loading ViewCollection metadata failed:");
						Logger.Exception(e);
						isSchemaBound   = 0;
					}
					view.IsSchemaBound  = isSchemaBound == 1;

					lock ( DbMutex.Mutex )
					{
						db.CloseConnection();
					}
				}

                sView = view.Obj as SqlView;

                // The list is cleared before it is rebuilt, so reloading never keeps entries from
                // an earlier load.
                view.Indexes.Clear();
                if ( Database.CommonOptions.DbOptions.ViewOptions.Indexes )
                {
	                // Indexes are keyed by name in view.Indexes, and null entries are skipped.
	                foreach ( var index in sView.Indexes.Cast<SqlIndex>().Where( index => Database.CommonOptions.DbOptions.ViewOptions.Indexes && ( index != null ) ) )
	                {
		                view.Indexes.Add( index.Name, new Index( index, view ) );
	                }
                }
                if ( Database.CommonOptions.DbOptions.ViewOptions.Statistics )
                {
	                // Statistics are wrapped as Index objects and go into the same view.Indexes
	                // collection as the indexes.
	                foreach ( var index in sView.Statistics.Cast<SqlStatistics>().Where( index => Database.CommonOptions.DbOptions.ViewOptions.Statistics && ( index != null ) ) )
	                {
		                view.Indexes.Add( index.Name, new Index( index, view ) );
	                }
                }

                foreach ( Index index in view.Indexes.Values )
                {
                    // Sizes and statistics are refreshed from the server only when the database is
                    // not a snapshot.
                    if ( !Database.IsSnapshot() )
                    {
                        index.UpdateIndexSize( db );
                        index.UpdateIndexStatistic( db );
                    }
                }
            }
            Logger.Info("Loading ViewCollection metadata finished successfully.");
		}

		#endregion Overrides
	}
}
