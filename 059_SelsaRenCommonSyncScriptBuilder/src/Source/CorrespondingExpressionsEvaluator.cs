/*
 * Aligns two ordered lists of SQL expressions, first and second, into ParseResult pairs. Matching
 * objects are paired, objects only in the first list become drops, and objects only in the second
 * list get an EmptyExpression on the first side. Evaluate trims the matching prefix and suffix,
 * then aligns the middle with a longest common subsequence that FillMatrix computes and
 * FindEqualElemsIndexesViaLCS walks back. SameObject decides what counts as a match. CheckPairs
 * splits any pair its expression rejects into two one-sided results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.SyncScriptBuilder.Sql;
using SelsaRen.Common.SyncScriptBuilder.Sql.Expressions;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    internal static class CorrespondingExpressionsEvaluator
    {
        /// <summary>
        /// Output order follows the lists: prefix pairs, then the middle in LCS order, then suffix
        /// pairs. Example: first [A,B,C,D] and second [A,X,C,D] give A–A, B–empty, empty–X, C–C,
        /// D–D when B and X are not the same object.
        /// </summary>
        internal static IList<ParseResult> Evaluate(
            SqlServerVersion requiredSqlVersion,
            ISqlGenerator sqlGenerator, 
            IList<BaseExpression> firstExpressions, 
            IList<BaseExpression> secondExpressions)
        {
            // When one list is empty nothing can match, so each item of the other list becomes a
            // one-sided pair.
            if (firstExpressions.Count == 0)
            {
                var missingExpressions = secondExpressions
                    .Select(secondExpression => new ParseResult(new EmptyExpression(), secondExpression))
                    .ToList();

                return CheckPairs(sqlGenerator, missingExpressions);
            }

            if (secondExpressions.Count == 0)
            {
                var missingExpressions = firstExpressions
                    .Select(firstExpression => new ParseResult(firstExpression, new EmptyExpression()))
                    .ToList();

                return CheckPairs(sqlGenerator, missingExpressions);
            }

            var pairs = new List<ParseResult>();

            var beginIndex = 0;
            // Both lists are non-empty here, so index 0 is valid; the loop returns as soon as
            // either list runs out, which keeps beginIndex in range for both.
            while (SameObject(firstExpressions[beginIndex], secondExpressions[beginIndex]))
            {
                pairs.Add(new ParseResult(firstExpressions[beginIndex], secondExpressions[beginIndex]));

                beginIndex++;

                // The common prefix has used up the first list, so whatever is left in the second
                // list has no partner.
                if (beginIndex >= firstExpressions.Count)
                {
                    if (beginIndex < secondExpressions.Count)
                    {
                        for (var index = beginIndex; index < secondExpressions.Count; index++)
                        {
                            pairs.Add(new ParseResult(new EmptyExpression(), secondExpressions[index]));
                        }
                        
                    }
                    return CheckPairs(sqlGenerator, pairs);
                }

                if (beginIndex >= secondExpressions.Count)
                {
                    if (beginIndex < firstExpressions.Count)
                    {
                        for (int index = beginIndex; index < firstExpressions.Count; index++)
                        {
                            pairs.Add(new ParseResult(firstExpressions[index], new EmptyExpression()));
                        }
                    }
                    return CheckPairs(sqlGenerator, pairs);
                }
            }

            // Walks back from both ends while the objects match; inserting at index 0 keeps
            // endPairs in forward order.
            var endIndex1 = firstExpressions.Count - 1;
            var endIndex2 = secondExpressions.Count - 1;

            var endPairs = new List<ParseResult>();

            while (SameObject(firstExpressions[endIndex1], secondExpressions[endIndex2]))
            {
                endPairs.Insert(0, new ParseResult(firstExpressions[endIndex1], secondExpressions[endIndex2]));

                endIndex1--;
                endIndex2--;

                // The first list has no middle left, so the second list's leftover items
                // beginIndex..endIndex2 are unmatched and are placed before the suffix pairs.
                if (endIndex1 < beginIndex)
                {
                    if (beginIndex <= endIndex2)
                    {
                        for (int index = beginIndex; index <= endIndex2; index++)
                        {
                            pairs.Add(new ParseResult(new EmptyExpression(), secondExpressions[index]));
                        }
                    }

                    pairs.AddRange(endPairs);

                    return CheckPairs(sqlGenerator, pairs);
                }
                if (endIndex2 < beginIndex)
                {
                    if (beginIndex <= endIndex1)
                    {
                        for(int index = beginIndex; index <= endIndex1; index++)
                        {
                            pairs.Add(new ParseResult(firstExpressions[index], new EmptyExpression()));
                        }
                    }

                    pairs.AddRange(endPairs);

                    return CheckPairs(sqlGenerator, pairs);
                }
            }

            // Only the unmatched middle reaches the quadratic LCS step: items
            // beginIndex..endIndex1 of the first list and beginIndex..endIndex2 of the second.
            var restFirstExpressions = 
                firstExpressions
                .Skip(beginIndex)
                .Take(endIndex1 - beginIndex + 1)
                .ToArray();

            var restSecondExpressions =
                secondExpressions
                .Skip(beginIndex)
                .Take(endIndex2 - beginIndex + 1)
                .ToArray();

            var equalElemsIndexes = FindEqualElemsIndexesViaLCS(restFirstExpressions, restSecondExpressions);

            var index1 = 0;
            var index2 = 0;
            var equalElemsIndexesIndex = 0;
            // Each pass first emits the unmatched items that lie before the next LCS match,
            // first-list leftovers before second-list leftovers, and then the match itself. When
            // the matches run out, the bounds jump to the array ends to flush the tail, and the
            // index is set to -1 to end the loop.
            do
            {
                Int32 i1;
                Int32 i2;
                if (equalElemsIndexesIndex < equalElemsIndexes.Length)
                {
                    i1 = equalElemsIndexes[equalElemsIndexesIndex][0];
                    i2 = equalElemsIndexes[equalElemsIndexesIndex][1];
                }
                else
                {
                    i1 = restFirstExpressions.Length;
                    i2 = restSecondExpressions.Length;
                    equalElemsIndexesIndex = -1;
                }

                for (var index = index1; index < i1; index++)
                {
                    var expression = restFirstExpressions[index];

                    // EmptyExpression items in the middle are skipped instead of being paired with
                    // another empty.
                    if (!(expression is EmptyExpression))
                    {
                        pairs.Add(new ParseResult(expression, new EmptyExpression()));
                    }
                        
                }

                for (var index = index2; index < i2; index++)
                {
                    var expression = restSecondExpressions[index];

                    if (!(expression is EmptyExpression))
                    {
                        pairs.Add(new ParseResult(new EmptyExpression(), expression));
                    }
                        
                }

                if (equalElemsIndexesIndex >= 0)
                {
                    pairs.Add(new ParseResult(restFirstExpressions[i1], restSecondExpressions[i2]));
                    index1 = i1 + 1;
                    index2 = i2 + 1;
                    equalElemsIndexesIndex++;
                }
                    
            } while (equalElemsIndexesIndex >= 0);

            pairs.AddRange(endPairs);
            return CheckPairs(sqlGenerator, pairs);
        }

        /// <summary>
        /// Two expressions are the same object when statement type, object type and Name.Equals all
        /// agree and the subtypes match; prefix, suffix and LCS matching all use this test.
        /// </summary>
        private static bool SameObject(BaseExpression firstExpression, BaseExpression secondExpression)
        {
            if (firstExpression.StatementType != secondExpression.StatementType)
                return false;

            if (firstExpression.Name.ObjectType != secondExpression.Name.ObjectType)
                return false;

            if (!firstExpression.Name.Equals(secondExpression.Name))
                return false;

            return SubTypesEqual(firstExpression.SubType, secondExpression.SubType);
        }

        /// <summary>
        /// Two null subtypes match, but one null does not; otherwise case is ignored, so "abc" and
        /// "ABC" match.
        /// </summary>
        private static bool SubTypesEqual(String subType1, String subType2)
        {
            if (subType1 == null || subType2 == null)
                return subType1 == subType2;

            return subType1.Equals(subType2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// c[i,j] holds the length of the longest common subsequence of the first i and first j
        /// expressions; row 0 and column 0 stay zero as the base case. Example: [A,B] against [B,A]
        /// gives c[2,2] = 1.
        /// </summary>
        private static int[,] FillMatrix(IList<BaseExpression> firstExpressions, IList<BaseExpression> secondExpressions)
        {
            var c = new int[firstExpressions.Count + 1, secondExpressions.Count + 1];

            for (var i = 1; i <= firstExpressions.Count; i++)
            {
                for (var j = 1; j <= secondExpressions.Count; j++)
                {
                    if (SameObject(firstExpressions[i - 1], secondExpressions[j - 1]))
                    {
                        c[i, j] = c[i - 1, j - 1] + 1;
                    }
                    else
                    {
                        c[i, j] = Math.Max(c[i - 1, j], c[i, j - 1]);
                    }
                }
            }

            return c;
        } 

        private static Int32[][] FindEqualElemsIndexesViaLCS(IList<BaseExpression> firstExpressions, IList<BaseExpression> secondExpressions)
        {
            var c = FillMatrix(firstExpressions, secondExpressions);

            var list = new List<Int32[]>();

            var i = firstExpressions.Count;
            var j = secondExpressions.Count;

            // Backtracks from c[n,m]. On a match it records the pair and steps both indexes back;
            // otherwise it moves toward the neighbour holding the longer subsequence, stepping j
            // back on ties. Pairs come out last-first, hence the Reverse, which leaves the (first
            // index, second index) pairs in ascending order.
            while (i > 0 && j > 0)
            {
                
                if (SameObject(firstExpressions[i-1], secondExpressions[j - 1]))
                {
                    list.Add(new[]{ i - 1, j - 1});
                    i--;
                    j--;
                }
                else
                {
                    if (c[i - 1, j] > c[i, j - 1])
                        i--;
                    else
                        j--;
                }
            }

            list.Reverse();

            return list.ToArray();
        }

        /// <summary>
        /// Pairs the expression accepts stay as they are; any other pair is replaced in place by
        /// Split's drop followed by its second-side pair, so the order is kept.
        /// </summary>
        private static IList<ParseResult> CheckPairs(ISqlGenerator sqlGenerator, List<ParseResult> pairs)
        {
            var checkedPairs = new List<ParseResult>();

            foreach (var pair in pairs)
            {
                if (pair.CanBeUsedAsPair(sqlGenerator))
                {
                    checkedPairs.Add(pair);
                }
                else
                {
                    checkedPairs.AddRange(pair.Split());
                }
            }

            return checkedPairs;
        }
    }
}
