/*
 * Specializes a catalog data object for views. It reads row counts from the master and target
 * views when constructed, and after a comparison that finds differences it fills in any missing or
 * zero count from the sizes of the row stores. When data-synchronization options ask for indexes
 * to be dropped, ScriptHeader writes drop statements for the qualifying indexes on the destination
 * view and ScriptFooter writes the matching create statements. Both turn the destination
 * scripter's blank-delimiter option on only while they run. FillCompatibleKeys rebuilds the
 * comparison key from pairs of unique indexes on the two sides.
 */
using SelsaRen.Common.Scripting;

using System;
using System.IO;

namespace SelsaRen.DataDiff.Engine.Data.CatalogObjects
{
    public class CatalogDataView : CatalogDataObject
    {
        /// <summary>
        /// An unknown (null) count is reported as 0, the same as an empty view, so callers cannot
        /// tell the two apart.
        /// </summary>
        public override long MasterRowCount
        {
            get
            {
                return m_rowMasterCount ?? 0;
            }
        }
        public override long TargetRowCount
        {
            get
            {
                return m_rowTargetCount ?? 0;
            }
        }

        /// <summary>
        /// MasterObject and TargetObject are cast to SqlView here and in Compare's callers, so
        /// passing non-view objects fails with an InvalidCastException; objects with a custom key
        /// start unchecked for comparison.
        /// </summary>
        internal CatalogDataView(ITabledObject masterObject, ITabledObject targetObject, ICoreProject currentProject, bool isRestored) : base(masterObject, targetObject, currentProject, isRestored)
        {
            CompareAll = CurrentProject.Data.Views.CompareAll;
            ObjectClass = SqlObjClass.View;
            CollectionKey = BuildCollectionKey(masterObject.Owner, masterObject.Name, targetObject.Owner, targetObject.Name);
            CheckedForComparison = !Key.IsCustom;
            m_rowMasterCount = ((SqlView)MasterObject).RowCount;
            m_rowTargetCount = ((SqlView)TargetObject).RowCount;
        }

        /// <summary>
        /// Counts are only back-filled when the base comparison reports a difference; e.g. a master
        /// count of 0 with 3 master-only, 2 different and 10 equal rows becomes 15, and the target
        /// count uses target-only rows in place of master-only.
        /// </summary>
        public override bool Compare()
        {
            bool dataDifference = base.Compare();

            if (dataDifference)
            {
                if (null == m_rowMasterCount || 0 == m_rowMasterCount)
                {
                    m_rowMasterCount = Store.MasterOnlyRowsStore.RowCount + Store.DifferentRowsStore.RowCount + Store.EqualRowsStore.RowCount;
                }
                if (null == m_rowTargetCount || 0 == m_rowTargetCount)
                {
                    m_rowTargetCount = Store.TargetOnlyRowsStore.RowCount + Store.DifferentRowsStore.RowCount + Store.EqualRowsStore.RowCount;
                }
            }

            return dataDifference;
        }

        /// <summary>
        /// The finally block turns the blank-delimiter option off even if scripting throws, so it
        /// does not stay on for objects scripted afterwards; the delimiter is written only when at
        /// least one index qualified and full output was requested.
        /// </summary>
        public override void ScriptFooter(StreamWriter stream, bool needGenerateJustSummariesAndWarnings)
        {
            try
            {
                ((DataCatalog)CurrentProject.Data).DestinationScripter.FormatProvider.Options.UseBlankDelimiter = true;

                if (CurrentProject.Options.DataSynchronization.DropPKsIndexesAndUniques ||
                    CurrentProject.Options.DataSynchronization.DropUniqueIndexes)
                {
                    if (ScriptCreateIndexes((SqlView)DestinationObject,
                    CurrentProject.Options.DataSynchronization.DropUniqueIndexes, stream, needGenerateJustSummariesAndWarnings))
                    {
                        if (!needGenerateJustSummariesAndWarnings)
                            stream.Write(Delimiter);
                    }
                }
            }
            finally
            {
                ((DataCatalog)CurrentProject.Data).DestinationScripter.FormatProvider.Options.UseBlankDelimiter = false;
            }
        }

        /// <summary>
        /// Unlike the footer, the delimiter is written whenever any drop was scripted, because
        /// dropping has no summary-only mode.
        /// </summary>
        public override void ScriptHeader(StreamWriter stream, bool needGenerateJustSummariesAndWarnings)
        {
            try
            {
                ((DataCatalog)CurrentProject.Data).DestinationScripter.FormatProvider.Options.UseBlankDelimiter = true;

                if (CurrentProject.Options.DataSynchronization.DropPKsIndexesAndUniques ||
                    CurrentProject.Options.DataSynchronization.DropUniqueIndexes)
                {
                    if (ScriptDropIndexes((IIndexedObject)DestinationObject,
                    CurrentProject.Options.DataSynchronization.DropUniqueIndexes, stream))
                    {
                        stream.Write(Delimiter);
                    }
                }
            }
            finally
            {
                ((DataCatalog)CurrentProject.Data).DestinationScripter.FormatProvider.Options.UseBlankDelimiter = false;
            }
        }
        /// <summary>
        /// Every unique index on the master is paired with every unique index on the target (n×m
        /// checks), and each pair Key accepts is added; clearing first keeps repeated calls from
        /// piling up pairs.
        /// </summary>
        internal override void FillCompatibleKeys()
        {
            IIndexedObject sourceObj = (IIndexedObject)MasterObject;
            IIndexedObject destinationObj = (IIndexedObject)TargetObject;

            Key.Clear();

            foreach (ISqlIndexedConstraint index in sourceObj.Indexes)
            {
                foreach (ISqlIndexedConstraint index2 in destinationObj.Indexes)
                {
                    if (index.IsUnique && index2.IsUnique)
                    {
                        if (Key.KeysCompatible(index, index2))
                        {
                            Key.AddCompatibleKeys(index, index2);
                        }
                    }
                }
            }

            Key.InitKey();
        }

        /// <summary>
        /// An index qualifies if it is non-unique, or unique while dropUniqueIndexes is set; the
        /// first qualifying index is preceded by the sub-object footer and later ones by a CRLF;
        /// the return value tells the caller whether any index qualified.
        /// </summary>
        private bool ScriptCreateIndexes(SqlView obj, bool dropUniqueIndexes, StreamWriter stream, bool needGenerateJustSummariesAndWarnings)
        {
            bool headerWritten = false;

            foreach (ISqlIndexedConstraint index in obj.Indexes)
            {
                if ((index.IsUnique && dropUniqueIndexes) || !index.IsUnique)
                {
                    if (!needGenerateJustSummariesAndWarnings)
                    {
                        if (!headerWritten)
                            ScriptFooterForSubObjects(stream, obj, CommentedSubObject.Index);
                        else
                            stream.Write("\r\n");
                    }

                    headerWritten = true;

                    // In summary-only mode nothing is written, and the first qualifying index is
                    // enough to return true.
                    if (needGenerateJustSummariesAndWarnings) return true;
                    index.ScriptCreate(stream);

                    //Script index ex properties
                    foreach (SqlExProperty ex in obj.ExProperties)
                    {
                        // Extended properties are matched to the index by level-2 type and name
                        // and are written right after its create statement.
                        if (ex.Level2Type == "INDEX" && ex.Level2Name == index.Name)
                        {
                            stream.Write("\r\n");
                            ex.ScriptCreate(stream);
                        }
                    }

                }
            }
            return headerWritten;
        }

        /// <summary>
        /// Uses the same qualifying rule as ScriptCreateIndexes, with the sub-object header before
        /// the first drop and a CRLF before each later one; it writes no extended properties.
        /// </summary>
        private bool ScriptDropIndexes(IIndexedObject obj, bool dropUniqueIndexes, StreamWriter stream)
        {
            bool headerWritten = false;

            foreach (ISqlIndexedConstraint index in obj.Indexes)
            {
                if ((index.IsUnique && dropUniqueIndexes) || !index.IsUnique)
                {
                    if (!headerWritten)
                        ScriptHeaderForSubObjects(stream, obj as ISqlObject, CommentedSubObject.Index);
                    else
                        stream.Write("\r\n");

                    headerWritten = true;
                    index.ScriptDrop(stream);
                }
            }
            return headerWritten;
        }
    }
}
