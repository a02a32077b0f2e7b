using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    /// <summary>
    /// Node in the data source tree; it either wraps a DataSource or is a group identified only by
    /// a source type.
    /// </summary>
    public class DataSourceViewItem
    {
        readonly DataSource m_dataSource;
        readonly List<DataSourceViewItem> m_children = new List<DataSourceViewItem>();
        readonly SourceType m_sourceType = SourceType.DbEngine;

        /// <summary>
        /// Initializes new instance of the object
        /// </summary>
        /// <param name="name">Name of new view item</param>
        /// <param name="sourceType">Type of core datasource</param>
        public DataSourceViewItem(string name, SourceType sourceType)
        {
            Name = name;
            VisibleType = name;
            m_sourceType = sourceType;
        }

        /// <summary>
        /// Initialized new instance of object
        /// </summary>
        /// <param name="dataSource">Datasource implementation</param>
        public DataSourceViewItem(DataSource dataSource)
        {
            m_dataSource = dataSource;
            Name = dataSource.Name;
            VisibleType = SourceTypeUtils.GetSourceTypeName(dataSource.SourceType);
        }

        public DataSourceViewItem(string name)
        {
            Name = name;
            VisibleType = name;
            m_sourceType = SourceTypeUtils.GetSourceTypeByName(name);
        }

        public ICollection<DataSourceViewItem> Children => m_children;

        /// <summary>
        /// A group node without a data source always reports false.
        /// </summary>
        public bool Connected => m_dataSource != null && m_dataSource.Connected;

        public DataSource DataSource => m_dataSource;

        public string Name { get; set; }

        /// <summary>
        /// Prefers the wrapped source's type; the DbEngine default applies only when neither
        /// constructor that sets it was used.
        /// </summary>
        public SourceType SrcType => m_dataSource != null ?  m_dataSource.SourceType : m_sourceType;

        public string VisibleType { get; set; }

        /// <summary>
        /// Return entity based on name.
        /// </summary>
        /// <param name="name">Name of entry to return.</param>
        /// <returns>DataSourceViewEntity referenced by name. Null if not exists.</returns>
        public DataSourceViewItem FindByName(string name)
        {
            foreach (DataSourceViewItem item in m_children)
            {
                if (item.Name == name)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Called when refresh is needed on connected data source.
        /// </summary>
        public void RefreshRequired()
        {
            // Pushes the on-screen selection into the source before re-listing, so checks are not
            // lost, then notifies the manager.
            if (m_dataSource != null)
            {
                m_dataSource.CopyToProject();
                m_dataSource.RefreshSelection();

                DataSourceManager.Instance.RefreshedDataSource(m_dataSource);
            }
        }
    }
}
