/*
 * Reports table features for a compared table by inspecting its two sides, the DestinationObject
 * and the SourceObject inherited from CatalogObject. Each flag checks the destination first, then
 * the source, with an `as` type test against a version-specific table class, and returns true if
 * either side has the feature. A side that is null, or of another class, counts as not having it.
 */
namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using SelsaRen.Common.Scripting;
    using SelsaRen.Diff.Engine.Comments;
    using SelsaRen.Diff.Engine.Db;
    using SelsaRen.Diff.Engine.Helper;

    #endregion Using Directives


    /// <summary>
    /// Table catalog object
    /// </summary>
    public sealed partial class CatalogTable : CatalogObject
    {
        #region DelegateAdditonalDiffCheck
        #endregion DelegateAdditonalDiffCheck

        /// <summary>
        /// Settable link to a second CatalogTable; none of the flags below read it.
        /// </summary>
        public CatalogTable HistoryTable { get; set; }

        /// <summary>
        /// True when either side is a Sql2017Table whose IsEdge is set. For example, a Sql2014Table
        /// destination with an edge Sql2017Table source gives true.
        /// </summary>
        internal bool IsEdge
        {
            get
            {
                if (DestinationObject != null)
                {
                    // `as` yields null for any other type, so the null test below covers both a
                    // missing side and a side of a different class.
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsEdge)
                    {
                        return true;
                    }
                }

                // The source is still checked when the destination exists but is not an edge, so a
                // feature present on only one side still reports true.
                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsEdge)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same either-side rule as IsEdge, applied to Sql2017Table.IsGraphTable.
        /// </summary>
        internal bool IsGraphTable
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsGraphTable)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsGraphTable)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Tests against Sql2014Table rather than Sql2017Table, so only objects castable to
        /// Sql2014Table can make this true.
        /// </summary>
        internal bool IsMemoryOptimizied
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2014Table sql2014Table = DestinationObject as Sql2014Table;
                    if (null != sql2014Table && sql2014Table.IsMemoryOptimized)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2014Table sql2014Table = SourceObject as Sql2014Table;
                    if (null != sql2014Table && sql2014Table.IsMemoryOptimized)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Same either-side rule, applied to Sql2017Table.IsNode.
        /// </summary>
        internal bool IsNode
        {
            get
            {
                if (DestinationObject != null)
                {
                    Sql2017Table sql2017Table = DestinationObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsNode)
                    {
                        return true;
                    }
                }

                if (SourceObject != null)
                {
                    Sql2017Table sql2017Table = SourceObject as Sql2017Table;
                    if (null != sql2017Table && sql2017Table.IsNode)
                    {
                        return true;
                    }
                }

                // Reached when both sides are null, of another type, or lack the node flag.
                return false;
            }
        }

    }
}
