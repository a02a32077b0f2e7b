/*
 * Defines alert rules that test a parsed SQL script and report the line that triggered them. A
 * Rule first filters on the session's server and database through its connection patterns, then
 * requires every one of its BasicRules to fire. Each BasicRule uses its AlertType to pick one
 * check: statement token ids searched in the tree, clause token ids searched inside chosen
 * statements, a leading '#' on an object name, or a plain substring of the SQL text. The result is
 * then inverted for the negative conditions, and a line is reported as the token's Location.Line
 * plus one, in text form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using System.ComponentModel.DataAnnotations;
using SelsaRen.Common.Formatting.Autocomplete;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.Formatting.Alerts
{
    public enum AlretRuleStatement
    {
        Select,
        Update,
        Delete,
        Create,
        Drop,
        Insert,
        Truncate,
        Alter
    }

    public enum AlretRuleClause
    {
        Where,
        OnPrimary
    }

    public enum AlretRuleDataType
    {
        TemporaryTable,
    }

    /// <summary>
    /// Is and Contains keep a check's result, while IsNot and DoesntContains invert it in
    /// IsFiredCondition, so the two members of each pair differ only in their display names.
    /// </summary>
    public enum AlertRuleCondition
    {
        [Display(Name = "Is")]
        Is,
        [Display(Name = "Is not")]
        IsNot,
        [Display(Name = "Contains")]
        Contains,
        [Display(Name = "Doesn't contains")]
        DoesntContains,
    };

    /// <summary>
    /// Chooses which single check BasicRule.IsFired runs; a value outside these four runs no check,
    /// so the raw result stays false before negation.
    /// </summary>
    public enum AlertType
    {
        [Display(Name = "Statement context")]
        StatementContext,
        [Display(Name = "Specific clause")]
        SpecificClause,

        [Display(Name = "Data type")]
        Datatype,

        [Display(Name = "Custom text")]
        CustomText
    }

    [Serializable()]
    public class BasicRule
    {
        #region members

        /// <summary>
        /// Maps each statement kind to parse-tree token ids. IsFiredContext fires on the first id
        /// it finds, so Alter fires if any of its four ids occurs. Every enum member has an entry,
        /// so the indexer lookup cannot miss for a defined value.
        /// </summary>
        static Dictionary<AlretRuleStatement, List<int>> m_StatementDictionary = new Dictionary<AlretRuleStatement, List<int>>
        {
            { AlretRuleStatement.Create, new List<int> { 2002 } },
            { AlretRuleStatement.Delete, new List<int> { 2131 } },
            { AlretRuleStatement.Drop, new List<int> { 2153 } },
            { AlretRuleStatement.Insert, new List<int> { 2330 } },
            { AlretRuleStatement.Select, new List<int> { 2568 } },
            { AlretRuleStatement.Truncate, new List<int> { 2702 } },
            { AlretRuleStatement.Update, new List<int> { 2713 } },
            {
                AlretRuleStatement.Alter,
                new List<int>
                {
                    1739,
                    1695,
                    1704,
                    1743
                }
            }
        };

        static Dictionary<AlretRuleStatement, List<Type>> m_StatementTypeDict = new Dictionary<AlretRuleStatement, List<Type>>
        {
            { AlretRuleStatement.Create, new List<Type> { typeof(CreateAlterFunctionStatement), typeof(CreateAlterProcedureStatement) } },
            { AlretRuleStatement.Delete, new List<Type> { typeof(DeleteStatement) } },
            { AlretRuleStatement.Drop, new List<Type>() },
            { AlretRuleStatement.Insert, new List<Type> { typeof(InsertStatement), typeof(InsertBulkStatement) } },
            { AlretRuleStatement.Select, new List<Type> { typeof(SelectStatement) } },
            { AlretRuleStatement.Truncate, new List<Type>() },
            { AlretRuleStatement.Update, new List<Type> { typeof(UpdateStatement) } },
            { AlretRuleStatement.Alter, new List<Type> { typeof(CreateAlterFunctionStatement), typeof(CreateAlterProcedureStatement) } }
        };

        static Dictionary<AlretRuleStatement, string> m_StatementDict = new Dictionary<AlretRuleStatement, string>
        {
            { AlretRuleStatement.Create, "create" },
            { AlretRuleStatement.Delete, "delete" },
            { AlretRuleStatement.Drop, "drop" },
            { AlretRuleStatement.Insert, "insert" },
            { AlretRuleStatement.Select, "select" },
            { AlretRuleStatement.Truncate, "truncate" },
            { AlretRuleStatement.Update, "update" },
            { AlretRuleStatement.Alter, "alter" }
        };

        /// <summary>
        /// For each clause, Item1 lists the statement token ids searched from the root, Item2 the
        /// clause token ids looked for inside each such statement, and Item3 an optional upper-case
        /// text the clause token must contain, where null means any found clause fires. OnPrimary
        /// reuses the id mapped to Create and the first Alter id, and Where reuses the Delete and
        /// Update ids.
        /// </summary>
        static Dictionary<AlretRuleClause, Tuple<List<int>, List<int>, string>> m_clauseDictionary = new Dictionary<AlretRuleClause, Tuple<List<int>, List<int>, string>>
        {
            { 
                AlretRuleClause.OnPrimary, 
                new Tuple<List<int>, List<int>, string>(
                    new List<int> { 2002, 1739 },
                    new List<int> { 2409 },
                    "[PRIMARY]")
            },
            {
                AlretRuleClause.Where,
                new Tuple<List<int>, List<int>, string>(
                    new List<int> {2131, 2713},
                    new List<int> {2709},
                    null)
           }
        };

        #endregion

        #region properties

        /// <summary>
        /// Type of statement 
        /// </summary>
        public AlertType Type
        {
            get { return m_type; }
            set
            {
                if (m_type != value)
                {
                    m_type = value;
                }
            }
        }

        /// <summary>
        /// Condition of [Type] for fire rule
        /// </summary>
        public AlertRuleCondition RuleCondition { get; set; }

        /// <summary>
        /// Type of specific statement for [Condition of [Type] for fire rule]
        /// </summary>
        public AlretRuleStatement Statement { get; set; }

        /// <summary>
        /// Type of specific clause for [Condition of [Type] for fire rule]
        /// </summary>
        public AlretRuleClause SpecificClause { get; set; }

        /// <summary>
        /// Object type for [Condition of [Type] for fire rule]
        /// </summary>
        public AlretRuleDataType DataType { get; set; }

        //SQL text for [Condition of [Type] for fire rule], for: [SpecificClause, CustomText]
        public string CustomText { get; set; }

        //Database object name for [Condition of [Type] for fire rule], for: [DataType]
        public string Value { get; set; }
        #endregion

        #region private methods

        private AlertType m_type;

        /// <summary>
        /// Check if the rule is fired
        /// </summary>
        /// <returns>True if the rule is fired</returns>
        internal bool IsFired(Session session, string sqlText, NonterminalToken root, out string line)
        {
            bool res = false;
            line = "";
            // With a null root no check runs and res stays false, but IsFiredCondition still runs,
            // so an IsNot or DoesntContains rule fires on a null root with an empty line.
            if (root != null)
            {
                switch (Type)
                {
                    case AlertType.StatementContext:
                        res = IsFiredContext(session, sqlText, root, out line);
                        break;

                    case AlertType.SpecificClause:
                        res = IsFiredSpecificClause(session, sqlText, root, out line);
                        break;

                    case AlertType.Datatype:
                        res = IsFiredDatatype(session, sqlText, root, out line);
                        break;

                    case AlertType.CustomText:
                        res = IsFiredCustomText(session, sqlText, root, out line);
                        break;
                }
            }

            // Every check sets line only just before it returns true. Because negation comes after
            // the check, a negated rule that fires always reports an empty line.
            res = IsFiredCondition(res);
            return res;
        }

        private bool IsFiredCondition(bool res)
        {
            if (this.RuleCondition == AlertRuleCondition.DoesntContains || this.RuleCondition == AlertRuleCondition.IsNot)
                return !res;
            return res;
        }

        private bool IsFiredContext(Session session, string sqlText, NonterminalToken root, out string line)
        {
            line = "";
            foreach (int ctxId in m_StatementDictionary[(AlretRuleStatement)this.Statement])
            {
                Token token = ParsedTreeHelper.FindToken(root, ctxId, true);
                if (token != null)
                {
                    line = (token.Location.Line + 1).ToString();
                    return true;
                }
            }
            return false;
        }

        private bool IsFiredCustomText(Session session, string sqlText, NonterminalToken tokenTree, out string line)
        {
            line = "";
            // A case-insensitive substring test on the raw text that ignores the token tree, so
            // any occurrence anywhere in sqlText counts; no line is reported.
            return sqlText.IndexOf(CustomText, StringComparison.InvariantCultureIgnoreCase) >= 0;
        }

        private bool IsFiredDatatype(Session session, string sqlText, NonterminalToken root, out string line)
        {
            line = "";
            // Gathers every token with the ids that m_StatementDictionary maps to Delete and
            // Update, then looks inside each for a token with id 2328 and tests its text; the
            // first temporary-table name found reports its line.
            List<Token> statements = ParsedTreeHelper.FindTokens(root, 2131, true);
            statements.AddRange(ParsedTreeHelper.FindTokens(root, 2713, true));
            foreach (Token statement in statements)
            {
                Token tokenObject = ParsedTreeHelper.FindToken(statement.AsNonterminal, 2328);
                if (IsTemporaryTableName(tokenObject.Text))
                {
                    line = (tokenObject.Location.Line + 1).ToString();
                    return true;
                }
            }
            return false;
        }

        private bool IsFiredSpecificClause(Session session, string sqlText, NonterminalToken root, out string line)
        {
            line = "";
            // Both defined clauses have entries, so this throws only for a value cast from outside
            // the enum.
            if (!m_clauseDictionary.ContainsKey((AlretRuleClause)this.SpecificClause))
                throw new NotSupportedException(string.Format("Not supported specific clause: {0}", this.SpecificClause));

            Tuple<List<int>, List<int>, string> clause = m_clauseDictionary[(AlretRuleClause) this.SpecificClause];
            List<Token> statements = new List<Token>();
            // Collects statement tokens for every Item1 id, so all matching statements are
            // searched, not just the first.
            clause.Item1.ForEach(id => statements.AddRange(ParsedTreeHelper.FindTokens(root, id, true)));
            if (statements.Count > 0)
            {
                foreach (Token statement in statements)
                {
                    foreach (int clauseId in clause.Item2)
                    {
                        Token clauseToken = ParsedTreeHelper.FindToken(statement.AsNonterminal, clauseId);
                        if (clauseToken != null)
                        {
                            // Without Item3, any found clause token fires. With Item3, the clause
                            // text is upper-cased before the ordinal Contains, so for example 'on
                            // [primary]' becomes 'ON [PRIMARY]' and matches.
                            if (clause.Item3 == null)
                            {
                                line = (clauseToken.Location.Line + 1).ToString();
                                return true;
                            }
                            else
                            {
                                if (clauseToken.Text.ToUpper().Contains(clause.Item3))
                                {
                                    line = (clauseToken.Location.Line + 1).ToString();
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }

        static bool IsTemporaryTableName(string tableName)
        {
            // An ordinal check on the first character: '#t' and '##t' pass, while 'dbo.#t' and '
            // #t' do not.
            return tableName.StartsWith("#", StringComparison.Ordinal);
        }
        #endregion

        public BasicRule() { }

        /// <summary>
        /// Copies all seven properties, so the copy evaluates exactly like the source.
        /// </summary>
        public BasicRule(BasicRule copy)
        {
            Type = copy.Type;
            RuleCondition = copy.RuleCondition;
            Statement = copy.Statement;
            SpecificClause = copy.SpecificClause;
            DataType = copy.DataType;
            CustomText = copy.CustomText;
            Value = copy.Value;
        }
    }

    /// <summary>
    /// A named rule that can be switched off, combining connection patterns with an AND of its
    /// BasicRules.
    /// </summary>
    [Serializable()]
    public class Rule
    {
        /// <summary>
        /// Use for enable/disable rule
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Name of rule
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Description of rule
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Rule can be dependent of connection: Instance name, Database name, user
        /// </summary>
        public List<string> RuleConnectionPart { get; } = new List<string>();

        /// <summary>
        /// List of parts that need to be satisfied to give the desired result of the rule
        /// </summary>
        public ObservableCollection<BasicRule> BasicRules { get; } = new ObservableCollection<BasicRule>();

        /// <summary>
        /// New rules start enabled and hold the '*' pattern, which matches every connection in
        /// IsFired.
        /// </summary>
        public Rule()
        {
            Enabled = true;
            RuleConnectionPart.Add("*");
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so RuleConnectionPart starts
        /// empty and receives only the source's patterns. BasicRules are cloned one by one, so
        /// editing the copy's parts leaves the source untouched.
        /// </summary>
        public Rule(Rule copy)
        {
            Enabled = copy.Enabled;
            Name = copy.Name;
            Description = copy.Description;
            RuleConnectionPart.Clear();
            RuleConnectionPart.AddRange(copy.RuleConnectionPart);
            BasicRules.Clear();
            foreach (BasicRule ar in copy.BasicRules)
            {
                BasicRules.Add(new BasicRule(ar));
            }
        }

        /// <summary>
        /// Check if the rule is fired
        /// </summary>
        /// <returns>If all conditions are fired and rule should be displayed</returns>
        internal bool IsFired(Session session, string sqlText, NonterminalToken tokenTree, out string line)
        {
            line = "";
            if (!Enabled)
                return false;

            //First is searched rule connection
            //If there is no rule connection part SAGfS is connected with rule
            //Or check the existence of connection rule
            bool isConnectionFound = false;
            // An empty pattern list skips filtering but leaves isConnectionFound false. A rule
            // with no patterns and no basic rules therefore never fires, while one with basic
            // rules depends on them alone.
            if (RuleConnectionPart.Count > 0)
            {
                var items = new List<string>();

                // The database name is the only candidate for a pattern's second part, so with an
                // empty one every 'server,db' pattern fails unless db is '*'.
                if (!string.IsNullOrEmpty(session.DatabaseName))
                    items.Add(session.DatabaseName);

                foreach (string connectionPart in RuleConnectionPart)
                {
                    // Split without trimming, so "srv, db" compares " db" and fails. An entry with
                    // a server but no comma matches no connection.
                    string[] cParts = connectionPart.ToLower().Split(',');
                    // A '*' first part accepts any server and database and ends the search.
                    if (cParts[0] == "*")
                    {
                        isConnectionFound = true;
                        break;
                    }

                    // Names compare after ToLower; for example, 'SRV1,Sales' becomes 'srv1' and
                    // 'sales' and matches server 'Srv1' with database 'SALES'.
                    if (cParts.Length > 1 && cParts[0].CompareTo(session.ServerName.ToLower()) == 0)
                    {
                        if (cParts[1] == "*")
                        {
                            isConnectionFound = true;
                            break;
                        }

                        if (items.Find(s => s.ToLower().Equals(cParts[1])) != null)
                        {
                            isConnectionFound = true;
                        }
                    }
                }
                if (!isConnectionFound)
                {
                    return false;
                }
            }

            //If connection is found, continue with basic rules
            if (BasicRules.Count == 0)
            {
                return isConnectionFound;
            }

            var lineText = "";
            // Basic rules combine with AND, and the first one that does not fire stops evaluation.
            // The reported line is the last non-empty one; for example, lines '3', '', '7' give
            // '7'.
            foreach (BasicRule br in BasicRules)
            {
                // line is the out target of every call and is overwritten each time, which is why
                // lineText keeps the last non-empty value. A failing rule returns with whatever
                // line that rule left.
                if (!br.IsFired(session, sqlText, tokenTree, out line))
                    return false;

                if (line != "")
                    lineText = line;
            }

            line = lineText;
            return true;
        }
    }
}
