/*
 * Models a Sql2008-level relational or spatial index and writes its CREATE script. It also carries
 * the filter, spatial grid and bounding-box settings, FILESTREAM placement and per-partition data
 * compression. Partitions arrive through the collection's XML callback, AddToPartitions, which
 * builds each Sql2008Partition, reads it and files it by partition number. ScriptCreate chooses
 * between skipping, the 2005 base script, the spatial path and the simple path. Both Sql2008 paths
 * take their type words from GetScriptIndexType and their WITH options from GetScriptIndexOptions,
 * which pulls DATA_COMPRESSION text from the partition collection.
 */
using System.IO;

namespace SelsaRen.Common.Scripting
{
    public class Sql2008Index : Sql2005Index, ISql2008IndexedConstraint
    {
		#region Fields

		/// <summary>
		/// Fallback read by FileGroupIsDefault only while no FileGroup object is attached.
		/// </summary>
		[XmlSerializable]
		private bool fileGroupIsDefault;

		/// <summary>
		/// Empty means unfiltered; HasFilter, the WHERE clause and the ANSI_PADDING step of
		/// ScriptCreateSimpleIndex all depend on this field.
		/// </summary>
		private string filterDefinition = string.Empty;

        /// <summary>
        /// The bounding box is written only for GEOMETRY spatial indexes, in the order XMin, YMin,
        /// XMax, YMax.
        /// </summary>
        private double boundingBoxXMax;
        private double boundingBoxXMin;
        private double boundingBoxYMax;
        private double boundingBoxYMin;

        /// <summary>
        /// Grid densities; GRIDS is written only when all four of them are non-empty.
        /// </summary>
        private string level1Grid = string.Empty;
        private string level2Grid = string.Empty;
        private string level3Grid = string.Empty;
        private string level4Grid = string.Empty;

        /// <summary>
        /// Written as CELLS_PER_OBJECT only when positive.
        /// </summary>
        private int cellsPerObject = 0;
        private bool isSpatialIndex = false;
        /// <summary>
        /// Spatial type text; it forms the USING clause and decides whether the spatial WITH clause
        /// is written.
        /// </summary>
        private string spatialIndexType = string.Empty;

        private string fileStreamFileGroup = string.Empty;
        private string fileStreamPartitionScheme = string.Empty;

		/// <summary>
		/// Keyed by partition number; it supplies the DATA_COMPRESSION text through
		/// DataCompressionOption.
		/// </summary>
		private readonly Sql2008PhysicalPartitionsCollection physicalPartitions = new Sql2008PhysicalPartitionsCollection();
		#endregion Fields 

		#region Constructor
		public Sql2008Index()
		{
			// Hooks XML loading, so each partition element read into the collection passes through
			// AddToPartitions.
			physicalPartitions.OnAddToCollection2 += AddToPartitions;
		}
		#endregion

		#region Properties
		public bool HasFilter
		{
			get { return !string.IsNullOrEmpty(filterDefinition);  }
		}

        [XmlSerializable]
		public string FilterDefinition
		{
			get { return filterDefinition; }
			set { filterDefinition = value; }
		}

        [XmlSerializable]
        public double BoundingBoxXMax
        {
            get { return boundingBoxXMax; }
            set { boundingBoxXMax = value; }
        }
 
        [XmlSerializable]
        public double BoundingBoxXMin
        {
            get { return boundingBoxXMin; }
            set { boundingBoxXMin = value; }
        }
 
        [XmlSerializable]
        public double BoundingBoxYMax
        {
            get { return boundingBoxYMax; }
            set { boundingBoxYMax = value; }
        }
 
        [XmlSerializable]
        public double BoundingBoxYMin
        {
            get { return boundingBoxYMin; }
            set { boundingBoxYMin = value; }
        }
 
        [XmlSerializable]
        public int CellsPerObject
        {
            get { return cellsPerObject; }
            set { cellsPerObject = value; }
        }
 
        [XmlSerializable]
        public string FileStreamFileGroup
        {
            get { return fileStreamFileGroup; }
            set { fileStreamFileGroup = value; }
        }
 
        [XmlSerializable]
        public string FileStreamPartitionScheme
        {
            get { return fileStreamPartitionScheme; }
            set { fileStreamPartitionScheme = value; }
        }
 
        [XmlSerializable]
        public bool IsSpatialIndex
        {
            get { return isSpatialIndex; }
            set { isSpatialIndex = value; }
        }
 
        [XmlSerializable]
        public string Level1Grid
        {
            get { return level1Grid; }
            set { level1Grid = value; }
        }
 
        [XmlSerializable]
        public string Level2Grid
        {
            get { return level2Grid; }
            set { level2Grid = value; }
        }
 
        [XmlSerializable]
        public string Level3Grid
        {
            get { return level3Grid; }
            set { level3Grid = value; }
        }
 
        [XmlSerializable]
        public string Level4Grid
        {
            get { return level4Grid; }
            set { level4Grid = value; }
        }
 
        [XmlSerializable]
        public string SpatialIndexType
        {
            get { return spatialIndexType; }
            set { spatialIndexType = value; }
        }
    
		[XmlSerializableMember] public SubObjectsCollection PhysicalPartitions { get { return physicalPartitions; } }
		
		/// <summary>
		/// Reads from the attached FileGroup when there is one, otherwise from the stored field.
		/// The setter only changes that field while FileGroup is null.
		/// </summary>
		internal bool FileGroupIsDefault
		{
			get { return FileGroup == null ? fileGroupIsDefault : FileGroup.IsDefault; }
            set { if (FileGroup == null)  fileGroupIsDefault = value; }
		}
        
        internal virtual string SpatialIndexGridType
        {
            // Appends _GRID to the spatial type; for example, GEOMETRY becomes GEOMETRY_GRID for
            // the USING clause.
            get { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}_GRID", spatialIndexType); }
        }

        internal virtual bool ScriptGridOption
        {
            // True only when all four grid levels are set, because GRIDS needs a value for each
            // level.
            get { return (!string.IsNullOrEmpty(level1Grid) && !string.IsNullOrEmpty(level2Grid) &&
                    !string.IsNullOrEmpty(level3Grid) && !string.IsNullOrEmpty(level4Grid)); }
        }

        internal virtual bool ScriptColumnList
        {
            // Always true here. The simple path writes the column list only when this holds and
            // ColList is non-empty.
            get { return true; }
        }
		#endregion 

        #region Implementation Methods

        /// <summary>
        /// Keeps the first partition with a given number; a later one with the same number is
        /// ignored.
        /// </summary>
        public void AddPartition(Sql2008Partition physicalPartitions)
        {
            if (!this.physicalPartitions.Contains(physicalPartitions.PartitionNumber))
            {
                this.physicalPartitions.Add(physicalPartitions.PartitionNumber, physicalPartitions);
            }
        }

		#endregion Methods

		#region Sql2008Index Specific Methods
		internal virtual Sql2008Partition CreatePartition()
		{
			return new Sql2008Partition();
		}

		/// <summary>
		/// XML callback. It reuses the object handed in if that is a Sql2008Partition, otherwise it
		/// makes one through the overridable CreatePartition. It then gives the partition this
		/// index's Formater and Parent before FromXml reads it and AddPartition files it. The
		/// partition is returned to the collection that raised the callback.
		/// </summary>
		private object AddToPartitions(object objectToAdd, System.Xml.XmlReader xmlReader)
		{
			Sql2008Partition newSql2008Partition = (objectToAdd as Sql2008Partition) ?? CreatePartition();
			newSql2008Partition.Formater = this.Formater;
			newSql2008Partition.Parent = this.Parent;
			newSql2008Partition.FromXml(xmlReader);
			AddPartition(newSql2008Partition);

			return newSql2008Partition;
		}
		#endregion

		#region Sql2005IndexSubObject Specificp
		/// <summary>
		/// Factory so that the columns of this index are Sql2008IndexColumn instances.
		/// </summary>
		internal override SqlIndexColumn CreateIndexColumn()
		{
			return new Sql2008IndexColumn();
		}
		#endregion

		#region Database operation
        /// <summary>
        /// IgnoreOptions reverses IgnoreIndexes, so the index is still scripted when both are set.
        /// Every skipping branch returns true, so a skipped index still counts as handled.
        /// </summary>
        public override bool ScriptCreate(StreamWriter script)
		{
            if (Formater.Options.IgnoreIndexes && !Formater.Options.IgnoreOptions)
            {
                return true;
            }

            // Do not script if the Parent object is not on the same compatibility level
            if (!IsCompatible(Formater.Options.ScriptCompatibility))
            {
                return true;
            }

            // Below Sql2008 the 2005 script is used only when IsScriptForSQLServer holds; other
            // targets below Sql2008 go on to the Sql2008 paths.
            if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008 &&
                IsScriptForSQLServer)
            {
                return base.ScriptCreate(script);
            }

            return IsSpatialIndex ? ScriptCreateSpatialIndex(script) : ScriptCreateSimpleIndex(script);
        }

        internal override string DataCompressionOption()
        {
            // Compression text is produced only at Sql2008 or above, or for Azure V12 compatible
            // targets. Partition numbers are requested only when there are at least two
            // partitions, and in that case ignoring filegroups drops the clause entirely. A single
            // partition yields a plain DATA_COMPRESSION = X.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008 ||
                IsScriptForAzureV12Compatible)
            {
                // The collection reads its options and Tab from this Formater, so it must be set
                // before the text is built.
                physicalPartitions.Formater = Formater;
                bool bIncludePartitionNumber =
                    (physicalPartitions.Count > 1) ? true : false;

                if (Formater.Options.IgnoreFileGroups && bIncludePartitionNumber)
                {
                    return string.Empty;
                }

                return physicalPartitions.DataCompressionOption(
                    bIncludePartitionNumber);
            }

            return string.Empty;
        }

        private bool ScriptCreateSimpleIndex(StreamWriter script)
        {
            // Memory Optimized doesn't support disk based indexing yet.
            if (IsHashIndex)
            {
                // Hash Indexes are already scripted as part
                // of the Memory Optimized Table.
                return true;
            }

			// SQLServer 2017 Graph table indexes (link table indexes internal to SQL Server)
			// doesn't support uniqueness

			Sql2017Table tabSql2017 = (Parent as Sql2017Table);
			if (tabSql2017 != null)
			{
				if (tabSql2017.IsNode || tabSql2017.IsEdge)
				{
					// On node and edge tables, indexes whose names start with GRAPH_UNIQUE_INDEX_
					// are skipped without writing anything.
					if (Name.StartsWith("GRAPH_UNIQUE_INDEX_"))
					{
						return true;
					}
				}
			}

            Sql2014Table memOptParent = Parent as Sql2014Table;
            // Memory-optimized tables get the index through ALTER TABLE ... ADD INDEX instead of
            // CREATE INDEX. This branch returns early, so no filter, options, filegroup or disable
            // step is written for them.
            if (memOptParent != null && memOptParent.IsMemoryOptimized)
            {
                script.Write(Formater.ProcessSummary(ScriptActionType.Add, this));
                ScriptCheckBeforeCreate(script);
                script.Write(
                    string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "ALTER TABLE {0}\r\n",
                        Parent.QualifiedName));
                script.Write(
                    string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "{0}ADD\r\n",
                        Formater.Tab));

                // The INDEX line is written when names are not ignored, when options are ignored,
                // or when subobject names must stay in sync for any script type other than Show.
                if (!Formater.Options.IgnoreIndexesName
                    || Formater.Options.IgnoreOptions
                    || (Formater.Options.EnforceSyncingSubobjectsNames
                        && Formater.Options.ScriptType != ObjectScriptType.Show))
                {
                    script.Write(
                        string.Format(
                            System.Globalization.CultureInfo.InvariantCulture,
                            "{0}INDEX {1} ({2})\r\n",
                            Formater.Tab,
                            QualifiedName,
                            ColList));
                }

                script.Write(Formater.Delimiter);

                if (this.ExProperties.Count > 0)
                {
                    ExProperties.ScriptCreate(script);
                }

                script.Flush();
                return true;
            }

            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            string sName = this.QualifiedName;
            // In Show scripts with index names ignored, a generated name replaces the real one.
            // Example: columns A, B and C give idx_A_ followed by SimpleHashOf("BC").
            if (Formater.Options.IgnoreIndexesName && Formater.Options.ScriptType == ObjectScriptType.Show
                && !Formater.Options.IgnoreOptions)
            {
                //Create a name on the fly in the format idx_column1_hash_of_rest_of_columns
                System.Text.StringBuilder sbCols = new System.Text.StringBuilder();
                int i = 0;
                string sFirstColumnName = string.Empty;
                foreach (SqlIndexColumn idxCol in this.Columns)
                {
                    if (i != 0)
                    {
                        sbCols.Append(idxCol.Name);
                    }
                    else
                    {
                        sFirstColumnName = idxCol.Name;
                    }
                    i++;
                }

                sName = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "idx_{0}_{1}", sFirstColumnName, Formater.SimpleHashOf(sbCols.ToString()));
            }

			// ANSI_PADDING ON is written before indexes on views and before filtered indexes,
			// unless a blank delimiter is in use or ANSI padding is ignored.
			if (!Formater.Options.UseBlankDelimiter)
			{
                if (Parent.ObjectClass == SqlObjClass.View 
                    || this.HasFilter)
                {

					if (!Formater.Options.IgnoreAnsiPadding)
					{
						script.Write("SET ANSI_PADDING ON{0}", Formater.Go);
					}
                }
			}

			// Runs before CREATE, so any check it writes comes ahead of the statement.
			ScriptCheckBeforeCreate(script);
            
			// GetScriptIndexType ends with a space, so the next write can start directly with
			// INDEX; a unique clustered index reads CREATE UNIQUE CLUSTERED INDEX.
			script.Write("CREATE ");
            script.Write(GetScriptIndexType());

			script.Write("INDEX {0}{1}{2}ON {3}", sName, Formater.Cr, Formater.Tab, Parent.QualifiedName);
			if (ScriptColumnList && !string.IsNullOrEmpty(ColList))
			{
				script.Write(" ({0})", ColList);
			}

			if (this.IncludedColumns.Count > 0)
			{
				script.Write("{0}{1}INCLUDE ({2})", Formater.Cr, Formater.Tab, this.IncludedColList);
			}

			// The filter text is written as stored, inside parentheses after WHERE.
			if (!string.IsNullOrEmpty(filterDefinition))
			{			
				script.Write(string.Format(
					System.Globalization.CultureInfo.InvariantCulture,
					"\r\n{0}WHERE ({1})", Formater.Tab, filterDefinition));
			}

            // Comma-joined options, which are empty when none apply; the WITH clause is then left
            // out.
            string sOpts = this.GetScriptIndexOptions();

            if (!string.IsNullOrEmpty(sOpts))
            {
                script.Write(string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "\r\n{0}WITH ({1})", Formater.Tab, sOpts));
            }

			// Same IgnoreFileGroups/IgnoreOptions rule as the other filegroup clauses. Azure V11
			// targets never get ON.
			if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
			{
                if (!string.IsNullOrEmpty(FileGroupName)
                    && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
				{
					script.Write(string.Format(
						System.Globalization.CultureInfo.InvariantCulture,
						"{0}{1}ON {2}", Formater.Cr, Formater.Tab, this.FileGroupStatement));
				}
			}

			// FILESTREAM_ON is taken from the parent Sql2008Table, not from this index's
			// FileStreamFileGroup. It is written only for clustered indexes on non-Azure targets.
			Sql2008Table tabSql2008 = Parent as Sql2008Table;
            if (IsClustered && tabSql2008 != null && !IsScriptForAzure)
			{
				string fsFilegroup = tabSql2008.FileStreamFileGroup;
				if (!string.IsNullOrEmpty(fsFilegroup))
				{
					script.Write(string.Format(
						System.Globalization.CultureInfo.InvariantCulture,
						"{0}{1}FILESTREAM_ON {2}", Formater.Cr, Formater.Tab, fsFilegroup));
				}
			}

			script.Write(Formater.Delimiter);
            // A disabled index is created first and then disabled in a second delimited statement,
            // so the script reproduces its state.
            if (this.IsDisabled)
            {
                script.Write(string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "ALTER INDEX {0} ON {1} DISABLE", this.QualifiedName, Parent.QualifiedName));

                script.Write(this.Formater.Delimiter);
            }

            if (this.ExProperties.Count > 0)
            {
                ExProperties.ScriptCreate(script);
            }

			script.Flush();

            return true;
        }

        /// <summary>
        /// Writes CREATE SPATIAL INDEX with a USING clause, a WITH clause and the filegroup. Unlike
        /// the simple path, ANSI_PADDING ON is written whatever the parent kind or delimiter
        /// setting. It has no INCLUDE, WHERE, FILESTREAM_ON or disable step.
        /// </summary>
        protected internal virtual bool ScriptCreateSpatialIndex(StreamWriter script)
        {
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));

            string sName = this.QualifiedName;
            // Same generated-name rule as ScriptCreateSimpleIndex: the first column name, then a
            // hash of the remaining column names joined together.
            if (Formater.Options.IgnoreIndexesName && Formater.Options.ScriptType == ObjectScriptType.Show
                && !Formater.Options.IgnoreOptions)
            {
                //Create a name on the fly in the format idx_column1_hash_of_rest_of_columns
                System.Text.StringBuilder sbCols = new System.Text.StringBuilder();
                int i = 0;
                string sFirstColumnName = string.Empty;
                foreach (SqlIndexColumn idxCol in this.Columns)
                {
                    if (i != 0)
                    {
                        sbCols.Append(idxCol.Name);
                    }
                    else
                    {
                        sFirstColumnName = idxCol.Name;
                    }
                    i++;
                }

                sName = string.Format(
                    System.Globalization.CultureInfo.InvariantCulture,
                    "idx_{0}_{1}", sFirstColumnName, Formater.SimpleHashOf(sbCols.ToString()));
            }

            if (!Formater.Options.IgnoreAnsiPadding)
            {
                script.Write("SET ANSI_PADDING ON{0}", Formater.Go);
            }

            ScriptCheckBeforeCreate(script);

            script.Write("CREATE ");
            script.Write(GetScriptIndexType());

            //Script parent obj name
            script.Write("INDEX {0}{1}{2}ON {3} ({4})", sName, Formater.Cr, Formater.Tab,
                                    Parent.QualifiedName, ColList);

            if (!string.IsNullOrEmpty(spatialIndexType))
            {
                script.Write("{0}{1}USING {2}", Formater.Cr, Formater.Tab, SpatialIndexGridType);
            }
            // Each spatial setting is added with a leading comma, then the first character is cut.
            // Example: CELLS_PER_OBJECT 16 and four MEDIUM grids give " CELLS_PER_OBJECT = 16,
            // GRIDS = (MEDIUM,MEDIUM,MEDIUM,MEDIUM)".
            System.Text.StringBuilder sbSpatiallyOptions = new System.Text.StringBuilder();

            if (cellsPerObject > 0)
                sbSpatiallyOptions.Append(", CELLS_PER_OBJECT = " + cellsPerObject);
            
            if (ScriptGridOption)
                sbSpatiallyOptions.Append(
                    ", GRIDS = (" + level1Grid + "," + level2Grid + "," + level3Grid + "," + level4Grid + ")");
 
            if (sbSpatiallyOptions.Length > 0)
                sbSpatiallyOptions.Remove(0, 1);

            // General index options follow the spatial ones on a new indented line, joined by a
            // comma when both are present.
            string sOpts = this.GetScriptIndexOptions();
            if (!string.IsNullOrEmpty(sOpts))
            {
                if (sbSpatiallyOptions.Length > 0)
                    sbSpatiallyOptions.Append("," + Formater.Cr + Formater.Tab);
                sbSpatiallyOptions.Append(sOpts);
            }
    
            // Only the exact, case-sensitive text GEOMETRY produces a WITH clause. The bounding
            // box always opens that clause and the gathered options follow it. For other spatial
            // types the gathered options are not written.
            if (string.Compare(this.SpatialIndexType, "GEOMETRY") == 0)
            {
                script.Write(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                    "{0}{1}WITH ( BOUNDING_BOX = ({2}, {3}, {4}, {5})",
                    Formater.Cr, Formater.Tab, this.boundingBoxXMin, 
                    this.boundingBoxYMin, this.BoundingBoxXMax, this.boundingBoxYMax));

                if (sbSpatiallyOptions.Length > 0)
                {
                    script.Write(",{0}{1}{2} )", Formater.Cr, Formater.Tab,
                                sbSpatiallyOptions);
                }
                else
                {
                    script.Write(" )");
                }
            }

            if (!Formater.Options.IgnoreFileGroups || Formater.Options.IgnoreOptions)
            {
                if (!string.IsNullOrEmpty(FileGroupName)
                    && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                {
                    script.Write(string.Format(
                        System.Globalization.CultureInfo.InvariantCulture,
                        "{0}{1}ON {2}", Formater.Cr, Formater.Tab, this.FileGroupStatement));
                }
            }

            script.Write(Formater.Delimiter);

            if (this.ExProperties.Count > 0)
            {
                ExProperties.ScriptCreate(script);
            }

            script.Flush();

            return true;
        }

        /// <summary>
        /// Spatial indexes get only SPATIAL; other indexes get UNIQUE when unique, then CLUSTERED
        /// or NONCLUSTERED. Each word carries a trailing space for the caller's INDEX keyword.
        /// </summary>
        protected virtual string GetScriptIndexType()
        {
            System.Text.StringBuilder sbOpt = new System.Text.StringBuilder();

            if (IsSpatialIndex)
            {
                sbOpt.Append("SPATIAL ");
            }
            else //Spatial can't be clustered|Unique so
            {
                if (IsUnique)
                {
                    sbOpt.Append("UNIQUE ");
                }

                sbOpt.Append(IsClustered ? "CLUSTERED " : "NONCLUSTERED ");
            }

            return sbOpt.ToString();
        }

        /// <summary>
        /// Creates index options in format of e.g. PAD_INDEX = ON, FILLFACTOR = 70, ...
        /// </summary>
        protected virtual string GetScriptIndexOptions()
        {
            // Each option is added with a leading comma, which is stripped at the end. An Ignore
            // flag suppresses its group unless IgnoreOptions is set, which turns the group back
            // on. Data compression is written only when IgnoreOptions is off. Azure V11 targets
            // never get PAD_INDEX, FILLFACTOR or the lock options. Example: pad index on with fill
            // factor 70 gives " PAD_INDEX = ON, FILLFACTOR = 70".
            System.Text.StringBuilder sbOpt = new System.Text.StringBuilder();
            if (this.IsSpatialIndex)
            {
                if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
                {
                    //But if user elected ignore secondary then no need to script this
                    if (this.IsPadIndex
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", PAD_INDEX = ON");
                    }
                }
 
                if (!Formater.Options.IgnoreFillfactor || Formater.Options.IgnoreOptions)
                {
                    // A fill factor of 0 writes no FILLFACTOR option.
                    if (this.FillFactor != 0
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.AppendFormat(", FILLFACTOR = {0}", FillFactor);
                    }
                }
 
                if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
                {
                    if (this.IgnoreDupKeys)
                    {
                        sbOpt.Append(", IGNORE_DUP_KEY = ON");
                    }
 
                    if (this.NoRecompute)
                    {
                        sbOpt.Append(", STATISTICS_NORECOMPUTE = ON");
                    }
                }
 
                if (!Formater.Options.IgnoreIndexLock || Formater.Options.IgnoreOptions)
                {
                    if (!this.AllowRowLocks
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", ALLOW_ROW_LOCKS = OFF");
                    }
 
                    if (!this.AllowPageLocks
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", ALLOW_PAGE_LOCKS = OFF");
                    }
                }

                if (!Formater.Options.IgnoreOptions)
                {
                    string dataCompression = this.DataCompressionOption();
                    if (!string.IsNullOrEmpty(dataCompression))
                    {
                        sbOpt.AppendFormat(", {0}", dataCompression);
                    }
                }
            }
            else if (IsHashIndex)
            {
                // Hash indexes get only their bucket count; for example, 1024 gives "
                // BUCKET_COUNT=1024" once the comma is cut.
                sbOpt.Append(string.Format(", BUCKET_COUNT={0}", BucketCount));
            }
            else
            {
                if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
                {
                    //But if user elected ignore secondary then no need to script this
                    if (this.IsPadIndex
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", PAD_INDEX = ON");
                    }
                }

                if (!Formater.Options.IgnoreFillfactor || Formater.Options.IgnoreOptions)
                {
                    if (this.FillFactor != 0
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.AppendFormat(", FILLFACTOR = {0}", FillFactor);
                    }
                }

                if (!Formater.Options.IgnoreSecondaryAttributes || Formater.Options.IgnoreOptions)
                {
                    if (this.IgnoreDupKeys)
                    {
                        sbOpt.Append(", IGNORE_DUP_KEY = ON");
                    }

                    if (this.NoRecompute)
                    {
                        sbOpt.Append(", STATISTICS_NORECOMPUTE = ON");
                    }
                }

                if (!Formater.Options.IgnoreIndexLock || Formater.Options.IgnoreOptions)
                {
                    if (!this.AllowRowLocks
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", ALLOW_ROW_LOCKS = OFF");
                    }

                    if (!this.AllowPageLocks
                        && !IsScriptForAzureV11) //azure v11 and < v12 does not support this
                    {
                        sbOpt.Append(", ALLOW_PAGE_LOCKS = OFF");
                    }
                }

                if (!Formater.Options.IgnoreOptions)
                {
                    string dataCompression = this.DataCompressionOption();
                    if (!string.IsNullOrEmpty(dataCompression))
                    {
                        sbOpt.AppendFormat(", {0}", dataCompression);
                    }
                }
            }

            if (sbOpt.Length > 0)
            {
                sbOpt.Remove(0, 1); //Del ,
            }

            return sbOpt.ToString();
        }
		#endregion           
    }
    
	/// <summary>
	/// Microsoft Sql 2008 Index of clumn object implements IScriptableObject.
	/// </summary>
	public class Sql2008IndexColumn : Sql2005IndexColumn
	{
		#region Constructors
		public Sql2008IndexColumn()
		{
		}
		#endregion
	}
}
