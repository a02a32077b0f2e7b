/*
 * Holds the settings for a join: the join type, an ordered list of left/right key-name pairs,
 * optional aliases for the two data sources and optional column selectors. Every constructor first
 * sets type, aliases and selectors through the Initialize chain, then fills the key list, either
 * with one pair or by pairing two name sequences position by position. Overloads without aliases
 * leave both aliases empty, and overloads without selectors leave the selectors null. The settings
 * are read back only through internal properties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.OfflineMetadata.Internal.Enums;
using SelsaRen.Common.OfflineMetadata.Properties;

namespace SelsaRen.Common.OfflineMetadata.Evaluators
{
    public class JoinConfigurator
    {
        #region Fields

        /// <summary>
        /// Each pair holds the left key name as Key and the right key name as Value, in the order
        /// the names were given.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> m_keys = new List<KeyValuePair<string, string>>();
        private JoinType m_joinType;
        private string m_leftDataSourceAlias = string.Empty;
        private string m_rightDataSourceAlias = string.Empty;
        private IEnumerable<ColumnSelector> m_selectors;

        #endregion

        #region Properties

        internal string LeftDataSourceAlias => m_leftDataSourceAlias;

        internal string RightDataSourceAlias => m_rightDataSourceAlias;

        /// <summary>
        /// Returns the field's own list rather than a copy, so internal callers that change it
        /// change this configurator's keys.
        /// </summary>
        internal List<KeyValuePair<string, string>> Keys => m_keys;

        internal JoinType JoinType => m_joinType;

        internal IEnumerable<ColumnSelector> Selectors => m_selectors;
        #endregion

        #region Methods

        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey,
            string leftDataSourceAlias, string rightDataSourceAlias)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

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

        /// <summary>
        /// Passes the alias fields themselves, which still hold their empty-string initial values
        /// at this point, so both aliases end up empty.
        /// </summary>
        public JoinConfigurator(JoinType joinType, IEnumerable<string> joinLeftKeys,
            IEnumerable<string> joinRightKeys)
        {
            Initialize(joinType, m_leftDataSourceAlias, m_rightDataSourceAlias);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey,
            string leftDataSourceAlias, string rightDataSourceAlias, IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias, selectors);
            InitializeKeysOnPair(joinLeftKey, joinRightKey);
        }

        public JoinConfigurator(JoinType joinType, string joinLeftKey, string joinRightKey, IEnumerable<ColumnSelector> selectors)
        {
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
            Initialize(joinType, m_leftDataSourceAlias, m_rightDataSourceAlias, selectors);
            InitializeKeysOnLists(joinLeftKeys, joinRightKeys);
        }

        /// <summary>
        /// The shorter Initialize overloads all lead into the four-argument one, supplying empty
        /// aliases, null selectors or both.
        /// </summary>
        private void Initialize(JoinType joinType)
        {
            Initialize(joinType, string.Empty, string.Empty);
        }

        private void Initialize(JoinType joinType, IEnumerable<ColumnSelector> selectors)
        {
            Initialize(joinType, string.Empty, string.Empty, selectors);
        }

        private void Initialize(JoinType joinType, string leftDataSourceAlias,
            string rightDataSourceAlias)
        {
            Initialize(joinType, leftDataSourceAlias, rightDataSourceAlias, null);
        }


        /// <summary>
        /// Assigns all four settings together; selectors stays null whenever the chosen overload
        /// supplies none.
        /// </summary>
        private void Initialize(JoinType joinType, string leftDataSourceAlias,
            string rightDataSourceAlias, IEnumerable<ColumnSelector> selectors)
        {
            m_joinType = joinType;
            m_leftDataSourceAlias = leftDataSourceAlias;
            m_rightDataSourceAlias = rightDataSourceAlias;
            m_selectors = selectors;
        }

        /// <summary>
        /// Adds exactly one pair; the names are stored as given, with no check for null or empty.
        /// </summary>
        private void InitializeKeysOnPair(string joinLeftKey, string joinRightKey)
        {
            m_keys.Add(new KeyValuePair<string, string>(joinLeftKey, joinRightKey));
        }

        /// <summary>
        /// Walks both sequences in step: for left ["Id", "Code"] and right ["RefId", "RefCode"] it
        /// adds (Id, RefId) and then (Code, RefCode). The left sequence drives the loop, so right
        /// names past its length are never read.
        /// </summary>
        private void InitializeKeysOnLists(IEnumerable<string> joinLeftKeys, IEnumerable<string> joinRightKeys)
        {
            var leftEnumerator = joinLeftKeys.GetEnumerator();
            var rightEnumerator = joinRightKeys.GetEnumerator();

            while (leftEnumerator.MoveNext())
            {
                // The result of MoveNext is not checked; instead a null Current, which a List
                // enumerator yields once it has run out, and which a null right name also gives,
                // stops construction with an ArgumentException.
                rightEnumerator.MoveNext();
                if (rightEnumerator.Current == null)
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture,
                        Resources.CountColumnInJoinKeysNotEquals, joinLeftKeys, joinRightKeys));

                m_keys.Add(new KeyValuePair<string, string>(leftEnumerator.Current, rightEnumerator.Current));
            }
        }
        #endregion
    }
}
