/*
 * Collects the settings of a join: the join type, the aliases of the left and right sources, the
 * pairs of key column names to match, and optionally the column selectors to output. Every
 * constructor first sets type, aliases and selectors through the four-argument Initialize, which
 * the shorter Initialize overloads call. It then fills Keys either from a single pair or by
 * pairing two name lists by position. Aliases that are left out become empty strings and selectors
 * that are left out stay null, which JoinEvaluator reads as a request for all columns of both
 * sources.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class JoinConfigurator
    {
        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey, string leftDataSourceAlias, string rightDataSourceAlias)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

        /// <summary>
        /// With no aliases given, both aliases stay empty strings.
        /// </summary>
        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey)
        {
            Initialize(joinType);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys, string leftDataSourceAlias, string rightDataSourceAlias)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys)
        {
            // The alias properties still hold their empty-string defaults at this point, so both
            // aliases are set to empty.
            Initialize(joinType, LeftDataSourceAlias, RightDataSourceAlias);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey,
            string leftDataSourceAlias, string rightDataSourceAlias, IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias, selectors);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

        /// <summary>
        /// The params selector overloads pass the array on as a sequence to the matching
        /// constructor.
        /// </summary>
        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey,
            string leftDataSourceAlias, string rightDataSourceAlias, params ColumnSelector[] selectors)
            : this(joinType, joinLeftKey, joinRightKey, leftDataSourceAlias, rightDataSourceAlias, (IEnumerable<ColumnSelector>)selectors)
        {
        }

        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys, string leftDataSourceAlias, string rightDataSourceAlias,
            params ColumnSelector[] selectors)
            : this(joinType, joinLeftKeys, joinRightKeys, leftDataSourceAlias, rightDataSourceAlias, (IEnumerable<ColumnSelector>)selectors)
        {
        }

        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey,
            IEnumerable<ColumnSelector> selectors)
        {
            // Aliases become empty strings. With selectors present, JoinEvaluator resolves each
            // selector name by the prefixes "leftAlias." and "rightAlias.", which here are both
            // ".".
            Initialize(joinType, selectors);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys, string leftDataSourceAlias, string rightDataSourceAlias,
            IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias, selectors);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys, IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, LeftDataSourceAlias, RightDataSourceAlias, selectors);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        /// <summary>
        /// Pairs of (left key column name, right key column name), matched position by position
        /// during the join.
        /// </summary>
        internal List<KeyValuePair<string, string>> Keys { get; } = new List<KeyValuePair<string, string>>();
        internal string LeftDataSourceAlias { get; private set; } = string.Empty;
        internal string RightDataSourceAlias { get; private set; } = string.Empty;
        internal JoinType JoinType { get; private set; }
        /// <summary>
        /// Null when no selectors were given; JoinEvaluator then outputs every column of both
        /// sources.
        /// </summary>
        internal IEnumerable<ColumnSelector> Selectors { get; private set; }

        private void Initialize(JoinType joinType)
        {
            Initialize(joinType, string.Empty, string.Empty);
        }

        private void Initialize(JoinType joinType, IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, string.Empty, string.Empty, selectors);
        }

        private void Initialize(JoinType joinType, string leftDataSourceAlias, string rightDataSourceAlias)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias, null);
        }

        /// <summary>
        /// Every constructor ends up here, so this is the one place that sets type, aliases and
        /// selectors.
        /// </summary>
        private void Initialize(JoinType joinType, string leftDataSourceAlias, string rightDataSourceAlias,
            IEnumerable<ColumnSelector> selectors)
        {
            JoinType = joinType;
            LeftDataSourceAlias = leftDataSourceAlias;
            RightDataSourceAlias = rightDataSourceAlias;
            Selectors = selectors;
        }

        /// <summary>
        /// Pairs left and right names by position: left ["Id", "Year"] and right ["CustomerId",
        /// "Year"] give (Id, CustomerId) and (Year, Year). The loop is driven by the left sequence.
        /// </summary>
        private void InitializeKeysOnLists(IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys)
        {
            var leftKeysEnumerator = joinLeftKeys.GetEnumerator();
            var rightKeysEnumerator = joinRightKeys.GetEnumerator();

            while (leftKeysEnumerator.MoveNext())
            {
                rightKeysEnumerator.MoveNext();
                // A null right name at the position of a left name raises ArgumentException, and
                // the message reports both sequences.
                if (rightKeysEnumerator.Current == null)
                {

                    throw new ArgumentException(string.Format("Count columns in right and left keys not equals. Left keys: {0}. Right keys: {1}", joinLeftKeys, joinRightKeys));
                }

                Keys.Add(new KeyValuePair<string, string>(leftKeysEnumerator.Current, rightKeysEnumerator.Current));
            }
        }

        /// <summary>
        /// Adds one pair, which is the only key for the single-name constructors.
        /// </summary>
        private void InitializeKeysOnPair(string joinLeftKey, string joinRightKey)
        {
            Keys.Add(new KeyValuePair<string, string>(joinLeftKey, joinRightKey));
        }
    }
}
