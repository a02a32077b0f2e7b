/*
 * Builds a spatial Index object from a parsed CREATE SPATIAL INDEX statement and adds it to the
 * data object store. ParseCreateSpatialIndex walks the root's children in order and tells repeated
 * symbols apart by position. It passes each USING grid clause to ParseSpatialIndexWith, which
 * reads the grid type, the bounding box, cells per object, the pad-index option and the four level
 * densities. Bounding boxes and densities are accepted either as four positional values or as
 * named entries. ParseNumber turns literal tokens, including signed nonterminals, into doubles.
 */
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// Loader for spatial indexes; the static helpers only write onto the IndexConstraint passed to
    /// them.
    /// </summary>
    internal class SpatialIndexLoader : ILoader
    {
        #region Fields

        private readonly MetadataSource source;

        #endregion Fields

        #region Constructors

        internal SpatialIndexLoader(MetadataSource source)
        {
            this.source = source;
        }

        #endregion Constructors

        #region Methods

        public void LoadObject(NonterminalToken root)
        {
            ParseCreateSpatialIndex(root);
        }

        private void ParseCreateSpatialIndex(NonterminalToken root)
        {
            Index spatialIndex = new Index(source.DataObjectsStore);
            spatialIndex.IsSpatialIndex = true;
            // This default of 8 is replaced when a FLOAT appears inside a LEVEL_GRID clause.
            spatialIndex.CellsPerObject = 8;

            // The same symbol means different things by position, and these flags record which
            // occurrence is being read.
            bool foundIndexName = false;
            bool foundColumnName = false;

            for (int i = 0; i < root.Tokens.Length; i++)
            {
                // The first Name is the index name. Any later Name becomes the parent object, with
                // the last one winning.
                if (root.Tokens[i].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.Name)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                    if (!foundIndexName)
                    {
                        spatialIndex.Name = name.Name;
                        foundIndexName = true;
                    }
                    else
                        spatialIndex.ParentName = name;
                }
                else if (root.Tokens[i].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.Contract_name)
                {
                    // The first Contract_name is the single key column, ordinal 0 and ascending.
                    // Later ones set the data space.
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                    if (!foundColumnName)
                    {
                        IndexColumn column = new IndexColumn(source.DataObjectsStore, name.Name);
                        column.KeyOrdinal = 0;
                        column.IsDescendingKey = false;

                        spatialIndex.IndexColumns.Add(column);

                        foundColumnName = true;
                    }
                    else
                    {
                        spatialIndex.DataSpaceName = StringHelper.UnquoteObjectName(root.Tokens[i].Text);

                        // The keyword default, in any case, is replaced with the name of the
                        // store's default filegroup.
                        if (spatialIndex.DataSpaceName.ToLower().Equals("default"))
                            spatialIndex.DataSpaceName = source.DataObjectsStore.GetDefaultFilegroup().Name;
                    }
                }
                else if (root.Tokens[i].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.USING_GEOMETRY_GRID ||
                         root.Tokens[i].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.USING_GEOGRAPHY_GRID)
                    ParseSpatialIndexWith(root.Tokens[i].AsNonterminal, spatialIndex);
            }

            // The index is added even when no name or column was found.
            source.DataObjectsStore.AddDataObject(spatialIndex);
        }

        /// <summary>
        /// Sets GEOMETRY or GEOGRAPHY from the clause symbol, then handles each BOUNDING_BOX and
        /// LEVEL_GRID child of the clause.
        /// </summary>
        private void ParseSpatialIndexWith(NonterminalToken optionToken, IndexConstraint index)
        {
            if (((Token)optionToken).Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.USING_GEOMETRY_GRID)
                index.SpatialIndexType = "GEOMETRY";
            else if (((Token)optionToken).Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.USING_GEOGRAPHY_GRID)
                index.SpatialIndexType = "GEOGRAPHY";

            // When an AN or A token is present, SetSpatialIndexGrid is called with (false, true),
            // the same call a LEVEL_GRID clause makes when it has no cell count.
            if (optionToken.FindTokenNonRecursive((int)SelsaRen.Common.GrammarParser.SqlSymbol.AN, (int)SelsaRen.Common.GrammarParser.SqlSymbol.A) != null)
                index.SetSpatialIndexGrid(false, true);

            for (int i = 0; i < optionToken.Tokens.Length; i++)
            {
                var token = optionToken.Tokens[i];
                if (token.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.BOUNDING_BOX)
                {
                    List<int> boundingBoxParams = new List<int>();
                    boundingBoxParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.Named_box_coord);
                    boundingBoxParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.LOC);
                    // Collects the coordinate entries of the box, either positional LOC values or
                    // Named_box_coord pairs.
                    var boundingBoxSubtoken = ParsedTreeHelper.FindTokens(token.AsNonterminal, boundingBoxParams, null, boundingBoxParams);
                    bool orderedWasUsed = false;

                    // Exactly four entries are handled here. If the first is LOC, the order is
                    // xmin, ymin, xmax, ymax, so values 0, 0, 500, 200 give Xmin 0, Ymin 0, Xmax
                    // 500 and Ymax 200.
                    if (boundingBoxSubtoken.Count == 4)
                    {
                        orderedWasUsed = true;
                        if (boundingBoxSubtoken[0].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LOC)
                        {
                            index.BoundingBoxXmin = ParseNumber(boundingBoxSubtoken[0]);
                            index.BoundingBoxYmin = ParseNumber(boundingBoxSubtoken[1]);
                            index.BoundingBoxXmax = ParseNumber(boundingBoxSubtoken[2]);
                            index.BoundingBoxYmax = ParseNumber(boundingBoxSubtoken[3]);
                        }
                        else
                        {
                            // For named entries, the side comes from the leftmost non-comment
                            // terminal and the value from the last non-comment token, so the order
                            // of the names does not matter.
                            foreach (Token nameCoordinateToken in boundingBoxSubtoken)
                            {
                                double value = ParseNumber(nameCoordinateToken.AsNonterminal.LastTokenNonComment);
                                switch (((Token)nameCoordinateToken.AsNonterminal.LeftmostTerminalNonComment).Symbol.Index)
                                {
                                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.RIGHT:
                                        index.BoundingBoxXmax = value;
                                        break;
                                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEFT:
                                        index.BoundingBoxXmin = value;
                                        break;
                                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.TOP:
                                        index.BoundingBoxYmax = value;
                                        break;
                                    case (int)SelsaRen.Common.GrammarParser.SqlSymbol.BOTTOM:
                                        index.BoundingBoxYmin = value;
                                        break;
                                }
                            }
                        }
                    }

                    // Entry counts other than four are read as named coordinates, but only when
                    // the first entry is a Named_box_coord.
                    if (!orderedWasUsed)
                    {
                        if (boundingBoxSubtoken[0].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.Named_box_coord)
                        {
                            foreach (NonterminalToken namedCoordinate in boundingBoxSubtoken)
                            {
                                ParseNamedBoxCoordinate(namedCoordinate, index);
                            }
                        }
                    }
                }
                else if (token.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_GRID)
                {
                    List<int> levelGridParams = new List<int>();

                    levelGridParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.FLOAT);
                    levelGridParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.PAD_INDEX);
                    bool cellWasUsed = false;
                    // FLOAT sets CellsPerObject after truncating through an int cast, so 16.0
                    // becomes 16. PAD_INDEX is handed to the shared index-option parser with -1.
                    foreach (Token levelGridToken in ParsedTreeHelper.FindTokens(token.AsNonterminal, levelGridParams, null, levelGridParams))
                    {
                        if (levelGridToken.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.FLOAT)
                        {
                            index.CellsPerObject = (int)ParseNumber(levelGridToken);
                            cellWasUsed = true;
                        }
                        else if (levelGridToken.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.PAD_INDEX)
                        {
                            PrimaryUniqueConstraintLoader.ParseIndexOption(levelGridToken.AsNonterminal, index, -1, source, true);
                        }
                    }

                    // The second argument is true only when no cell count was given.
                    index.SetSpatialIndexGrid(false, !cellWasUsed);

                    levelGridParams.Clear();
                    levelGridParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_DENSITY);
                    levelGridParams.Add((int)SelsaRen.Common.GrammarParser.SqlSymbol.Density_Value);
                    var gridDensityValue = ParsedTreeHelper.FindTokens(token.AsNonterminal, levelGridParams, null, levelGridParams);
                    bool levelGridWasUsed = false;
                    // Four Density_Value entries map to levels 1 to 4 in order.
                    if (gridDensityValue.Count == 4 && gridDensityValue[0].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.Density_Value)
                    {
                        index.Level1Grid = GetSpatialDensityValue(gridDensityValue[0].AsNonterminal);
                        index.Level2Grid = GetSpatialDensityValue(gridDensityValue[1].AsNonterminal);
                        index.Level3Grid = GetSpatialDensityValue(gridDensityValue[2].AsNonterminal);
                        index.Level4Grid = GetSpatialDensityValue(gridDensityValue[3].AsNonterminal);
                        levelGridWasUsed = true;
                    }

                    // This reads element 0 only when the list is not empty.
                    if (!levelGridWasUsed && gridDensityValue.Count > 0 && gridDensityValue[0].Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_DENSITY)
                    {
                        foreach (NonterminalToken densityToken in gridDensityValue)
                        {
                            ParseGridDensity(densityToken, index);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The first non-comment child picks the side and the FLOAT child gives the value. If
        /// either is missing, nothing is set.
        /// </summary>
        private static void ParseNamedBoxCoordinate(NonterminalToken namedCoordinate, IndexConstraint index)
        {
            Token type = ParsedTreeHelper.GetFirstChildSkipComments(namedCoordinate);
            var value = ParsedTreeHelper.FindToken(namedCoordinate, (int)SelsaRen.Common.GrammarParser.SqlSymbol.FLOAT, false);

            if (type != null && value != null)
            {
                if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEFT)
                    index.BoundingBoxXmin = ParseNumber(value);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.BOTTOM)
                    index.BoundingBoxYmin = ParseNumber(value);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.RIGHT)
                    index.BoundingBoxXmax = ParseNumber(value);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.TOP)
                    index.BoundingBoxYmax = ParseNumber(value);
            }
        }

        /// <summary>
        /// Works like ParseNamedBoxCoordinate: LEVEL_1 to LEVEL_4 choose which level receives the
        /// density. If the level or value is missing, nothing is set.
        /// </summary>
        private static void ParseGridDensity(NonterminalToken namedCoordinate, IndexConstraint index)
        {
            Token type = ParsedTreeHelper.GetFirstChildSkipComments(namedCoordinate);
            Token value = ParsedTreeHelper.FindToken(namedCoordinate, (int)SelsaRen.Common.GrammarParser.SqlSymbol.Density_Value, false);

            if (type != null && value != null)
            {
                if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_1)
                    index.Level1Grid = GetSpatialDensityValue(value.AsNonterminal);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_2)
                    index.Level2Grid = GetSpatialDensityValue(value.AsNonterminal);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_3)
                    index.Level3Grid = GetSpatialDensityValue(value.AsNonterminal);
                else if (type.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.LEVEL_4)
                    index.Level4Grid = GetSpatialDensityValue(value.AsNonterminal);
            }
        }

        /// <summary>
        /// Returns the grammar symbol name of the value's first non-comment child, not its text. It
        /// returns an empty string when the value is null or has no such child.
        /// </summary>
        private static string GetSpatialDensityValue(NonterminalToken value)
        {
            if (value == null)
                return string.Empty;

            Token type = ParsedTreeHelper.GetFirstChildSkipComments(value);
            if (type != null)
                return type.Symbol.Name;
            return string.Empty;
        }

        /// <summary>
        /// Returns 0.0 for a null token, an empty nonterminal or empty text. For a nonterminal it
        /// finds the first numeric terminal and recurses on it.
        /// </summary>
        private static double ParseNumber(Token number)
        {
            if (number == null)
                return 0.0;

            if (number.IsTerminal)
            {
                string num = number.Text;
                // INT text has its first character dropped before parsing.
                if (number.Symbol.Index == (int)SelsaRen.Common.GrammarParser.SqlSymbol.INT)
                    num = num.Substring(1);

                // double.Parse uses the current culture, so the dot is swapped for that culture's
                // separator. For example, 2.5 becomes 2,5 under a comma culture and still parses
                // as 2.5.
                num = num.Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                if (!string.IsNullOrEmpty(num))
                    return double.Parse(num);

                return 0.0;
            }

            if (number.AsNonterminal.Tokens.Length == 0)
                return 0.0;

            // A MINUS anywhere under the token negates the result, so -1.5 parses as 1.5 and is
            // returned as -1.5. If no numeric token is found, the recursive call returns 0.0.
            bool sign = ParsedTreeHelper.FindToken(number.AsNonterminal, (int)SelsaRen.Common.GrammarParser.SqlSymbol.MINUS, false) != null;
            Token numberToken = number.AsNonterminal.FindToken((int)SelsaRen.Common.GrammarParser.SqlSymbol.FLOAT, (int)SelsaRen.Common.GrammarParser.SqlSymbol.NUMERIC_STR, (int)SelsaRen.Common.GrammarParser.SqlSymbol.INT, (int)SelsaRen.Common.GrammarParser.SqlSymbol.UNSIGNED_INT, (int)SelsaRen.Common.GrammarParser.SqlSymbol.UNSIGNED_INT_MATH, (int)SelsaRen.Common.GrammarParser.SqlSymbol.UNSIGNED_INT_MATH2);

            if (!sign)
                return ParseNumber(numberToken);
            return -ParseNumber(numberToken);
        }

        #endregion Methods
    }
}
