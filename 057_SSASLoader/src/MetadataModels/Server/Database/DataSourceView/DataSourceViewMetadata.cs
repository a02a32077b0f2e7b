using AutoMapper;
using System.Collections.Generic;
using System.Data;

namespace SSASLoader.MetadataModels.Server.Database.DataSourceView
{
    /// <summary>
    /// Represents a data source view
    /// </summary>
    public class DataSourceViewMetadata : MetadataBase
    {
        /// <summary>
		/// The backing store for the annotations
		/// </summary>
		private List<AnnotationMetadata> m_annotations;

		/// <summary>
		/// Loaded from the server on first read and cached. Needs Parent, ParentServer and Id to be
		/// set first, or the lookup fails.
		/// </summary>
		[IgnoreMap]
        public List<AnnotationMetadata> Annotations
        {
            get
            {
                if (m_annotations == null)
                {
                    m_annotations = Mapper.Map<List<AnnotationMetadata>>
                    (
                        SSASLoader.Worker
                                  .SSASConnection
                                  .Instance(ParentServer.Name, true).Databases
                                  .Find(Parent.Id).DataSourceViews
                                  .Find(Id).Annotations
                    );
                }

                return m_annotations;
            }
        }

        /// <summary>
        /// The ID of the data source that is currently being used
        /// </summary>
        public string DataSourceId { get; set; }

        /// <summary>
        /// Gets or sets the name of the data source view
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The database that owns this view. Its Id is used to find the view on the server.
        /// </summary>
        public DatabaseMetadata Parent { get; set; }

        /// <summary>
        /// Its Name picks the server connection used when annotations load lazily.
        /// </summary>
        public ServerMetadata ParentServer { get; set; }

        /// <summary>
        /// Gets or sets the tables of this data source view
        /// </summary>
        public DataTableCollection Schema { get; set; }
    }

    /// <summary>
    /// Represents a relation in data source view
    /// </summary>
    public class RelationModel
    {
        /// <summary>
        /// Columns that belong to the child table of this relationship
        /// </summary>
        public string[] ChildColumns { get; set; }

        /// <summary>
        /// Name of the child table of the relation
        /// </summary>
        public string ChildTable { get; set; }

        /// <summary>
        /// Columns that belong to the parent table of this relationship
        /// </summary>
        public string[] ParentColumns { get; set; }

        /// <summary>
        /// Name of the parent table of the relation
        /// </summary>
        public string ParentTable { get; set; }

        /// <summary>
        /// Name of the relation
        /// </summary>
        public string RelationName { get; set; }
    }
}
