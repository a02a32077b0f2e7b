using System.Xml;
using SelsaRen.Common.Db;

namespace SelsaRen.Common.Documenter.Classes.DataSources
{
	/// <summary>
	/// Helper for abstract data sources
	/// </summary>
	public abstract class DataSource
	{
		/// <summary>
		///  Collection of objects from data source
		/// </summary>
		private DataSourceSelection m_selection = new DataSourceSelection();

		/// <summary>
		/// Connection information of data source 
		/// </summary>
		private DocConnectionInfo m_dbInfo;

		/// <summary>
		/// Connection to reset with
		/// </summary>
		private DocConnectionInfo m_resetDbInfo;

		/// <summary>
		/// Tells if data source has been initialised before Reset
		/// </summary>
		private bool m_resetInitialized;

		/// <summary>
		/// Collection of objects that will be reseted
		/// </summary>
		private DataSourceSelection m_resetSelection = new DataSourceSelection();

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="dbInfo">Connection Information</param>
		protected DataSource(DocConnectionInfo dbInfo)
		{
			m_dbInfo = dbInfo;
		}

        /// <summary>
		/// Constructor
		/// </summary>
		protected DataSource()
		{
		}

        /// <summary>
        /// Checks if a DB is Connected
        /// </summary>
        public virtual bool Connected
        { 
            get
            {
                // False when no connection info has been set.
                return m_dbInfo != null && m_dbInfo.Connected;
            }
            set
            {
                // Setting Connected while DbInfo is null is ignored.
                if (m_dbInfo != null)
                {
                    m_dbInfo.Connected = value;
                }
            }
        }

        /// <summary>
        /// Data source connection information (SQL Data Source)
        /// </summary>
        public virtual DocConnectionInfo DbInfo
		{
			get
			{
				return m_dbInfo;
			}
			set
			{
				m_dbInfo = value;
			}
		}
		
		/// <summary>
		/// Gets or sets if data source is initialized
		/// </summary>
		public bool Initialized { get; set; }

		/// <summary>
		/// Gets or sets items for documenting that selected to be documented from csv file
		/// </summary>
		public virtual int ItemsForDocumentingCount { get; set; }

		/// <summary>
		/// Gets name of data sources
		/// </summary>
		public virtual string Name
		{
			get
			{
				// Requires DbInfo. The parameterless constructor leaves it null, so subclasses
				// using that constructor must set it or override this.
				return m_dbInfo.ServerName;
			}
		}

        /// <summary>
        /// Gets or sets the project of data source
        /// </summary>
        public DocProject Project { get; set; }

		/// <summary>
		/// Gets or sets collection of objects from data source
		/// </summary>
		public DataSourceSelection Selection
		{
			get
			{
				return m_selection;
			}
			set
			{
				m_selection = value;
			}
		}

		/// <summary>
		/// Gets data source type (SQL Data Source)
		/// </summary>
		public virtual SourceType SourceType
		{
			get
			{
				// Same requirement as Name: DbInfo must be set unless this is overridden.
				return m_dbInfo.Type;
			}
		}

		/// <summary>
		/// Gets version of data source definition (SQL Data Source)
		/// </summary>
		public abstract int Version
		{
			get;
		}

		/// <summary>
		/// Checks if data source is included in data source list (SQL Data Source)
		/// </summary>
		public virtual bool Contains(DocConnectionInfo dbInfo)
		{
			// Uses the == operator of DocConnectionInfo. Without an overload this is reference
			// identity, and an equal copy does not match.
			return dbInfo == m_dbInfo;
		}

		/// <summary>
		/// Performances connection check operation for data source (SQL Data Source)
		/// </summary>
		public abstract ConnectionResult CheckConnection();

		/// <summary>
		/// Checks if data source is correct
		/// </summary>
		public abstract DataSourceErrorReport CheckCorrectness();

		/// <summary>
		/// Copies data source to a new data source (SQL Data Source)
		/// </summary>
		public abstract bool CopyToProject();

		/// <summary>
		/// Initializez data source (SQL Data Source)
		/// </summary>
		/// <param name="project">Relative project</param>
		public void Initialize(DocProject project)
		{
			// Runs only once. Later calls with a different project are ignored and Project keeps
			// the first one.
			if (!Initialized)
            {
                Project = project;
				InitializeDataSource(project);
				// Set only after InitializeDataSource returns. If it throws, Initialized stays
				// false and the next call retries.
				Initialized = true;
			}
		}

		/// <summary>
		/// Initializez data source internal (SQL Data Source)
		/// </summary>
		/// <param name="project">Relative project</param>
		protected abstract void InitializeDataSource(DocProject project);

        /// <summary>
		/// Loads a data source (SQL Data Source)
		/// </summary>
		/// <param name="element">XML element</param>
		/// <param name="version">Project version</param>
		/// <param name="project">Project object</param>
		public abstract void Load(DocProject project, XmlNode element, int version);

		/// <summary>
		/// Reloads data selection list for data source
		/// </summary>
		public abstract bool RefreshSelection();

		/// <summary>
		/// Marks the reset state
		/// </summary>
		public virtual void MarkResetState()
		{
			// Records the state that Reset restores.
			m_resetInitialized = Initialized;

			m_resetSelection = new DataSourceSelection();
			// Cloned, not shared, so later edits to Selection do not change the reset copy.
			m_resetSelection.CloneFrom(m_selection);

			DocConnectionInfo ndbnic = new DocConnectionInfo();
			m_resetDbInfo = ndbnic;
			m_resetDbInfo.CopyFrom(DbInfo);
		}

		/// <summary>
		/// Resets the data source to before initialization state
		/// </summary>
		public virtual void Reset()
		{
			// If MarkResetState was never called, Reset restores defaults: not initialized, an
			// empty selection, and a null connection passed to Update.
			Initialized = m_resetInitialized;
			if (DbInfo == null)
			{
				// Ensures DbInfo is not null before Update runs.
				DocConnectionInfo dbInfo = new DocConnectionInfo();
				DbInfo = dbInfo;
			}
			// Copies into the existing selection object, so anything holding Selection sees the
			// restored items.
			m_selection.CloneFrom(m_resetSelection);
			Update(m_resetDbInfo);
		}

		/// <summary>
		/// Saves a data source (SQL Data Source)
		/// </summary>
		/// <param name="document">XML document</param>
		/// <param name="parent">XML parent element</param>
		public abstract void Save(XmlDocument document, XmlElement parent);

		/// <summary>
		/// Called when application is exiting
		/// </summary>
		public abstract void Shutdown();

        /// <summary>
		/// Updates connection of data source (SQL Data Source)
		/// </summary>
		/// <param name="dbInfo">Connection information</param>
		public abstract void Update(DocConnectionInfo dbInfo);
    }
}
