/*
 * Builds metadata objects from parsed statement trees. LoadObject picks a loader from the root
 * nonterminal's symbol index. Each loader creates a typed object, gives it a new id, and reads its
 * name and options by searching the tree for symbol indices. It then registers the object in the
 * store of the MetadataSource passed to the constructor. Child objects (predicates, pool affinity,
 * XML namespaces and paths) are linked to their parent and registered before the parent itself.
 * Option values are found either by recursing into nested nonterminals or by walking forward along
 * a token's Next chain with FindNextToken.
 */
using System.Linq;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    #region Sql2016Loader
    internal class Sql2016Loader : ILoader
    {
        #region Fields

        /// <summary>
        /// Supplies the DataObjectsStore that every loaded object and child object is added to, and
        /// the default schema name used when a policy name has no schema part.
        /// </summary>
        private readonly MetadataSource source;

        #endregion

        #region Constructor

        public Sql2016Loader(MetadataSource source)
        {
            this.source = source;
        }

        #endregion

        #region Public Methods

        public void LoadObject(NonterminalToken root)
        {
            // Root symbol indices other than the four listed fall through the switch, so such a
            // tree produces no object and no error.
            switch (root.Symbol.Index)
            {
                case 1986:
                    LoadCreateSec(root);
                    return;
                case 1938:
                    LoadCreateDbCredential(root);
                    return;
                case 1952:
                    LoadCreateExtResPool(root);
                    return;
                case 1988:
                    LoadCreateSelectiveXmlIndex(root);
                    return;
            }
        }
        #endregion

        #region Private Methods

        // ---------------------------------------------------------------------
        // Private methods
        // ---------------------------------------------------------------------
        #region LoadCreateDbCredential
        private void LoadCreateDbCredential(NonterminalToken root)
        {
            #region Create Object, set params
            Sql2016DatabaseScopedCredential obj = new Sql2016DatabaseScopedCredential();
            BaseScriptObject dataObject = new BaseScriptObject(source.DataObjectsStore, obj, 
                new Scripting.Metadata.DatabaseScopedCredential2016());
            #endregion
            #region Base params, set: Id, Name
            // Ids come from the shared Object sequence, so each loaded object takes the next
            // number in call order.
            obj.Id = GeneratingHelper.GetNextId(Enums.SqlTypes.Object);

            // The name is taken from the raw token text, not from ObjectName, so any quoting or
            // qualification in the script is kept as written.
            Token constraintName = ParsedTreeHelper.FindToken(root, 2398, false);
            obj.Name = constraintName.Text;

            #endregion
            #region IDENTITY
            Token credIdent = ParsedTreeHelper.FindToken(root, 830, true);
            
            // FindNextToken starts at the identity token itself and scans its following siblings,
            // so the first token with index 40 after it supplies the quoted value; if none
            // follows, CredentialIdentity stays unset.
            Token idenTok = FindNextToken(credIdent, 40);
            if (idenTok != null)
                obj.CredentialIdentity = ParsedTreeHelper.GetTextWithoutComment(idenTok).ExtractQuoteString();

            #endregion

            source.DataObjectsStore.AddDataObject(dataObject);
        }
        #endregion

        #region LoadCreateExtResPool
        private void LoadCreateExtResPool(NonterminalToken root)
        {
            #region Create Object, set params
            Sql2016ExternalResourcePool obj = new Sql2016ExternalResourcePool();
            BaseScriptObject dataObject = new BaseScriptObject(source.DataObjectsStore, obj,
                new Scripting.Metadata.ExternalResourcePool2016());
            #endregion
            #region Base params, set: Id, Name
            obj.Id = GeneratingHelper.GetNextId(Enums.SqlTypes.Object);
            // Unlike the credential loader, the name goes through ObjectName, so only its Name
            // part is stored.
            ObjectName connName = ObjectName.GetObjectName(ParsedTreeHelper.FindToken(root, 2399, false));
            obj.Name = connName.Name;

            #endregion
            #region POOL_PARAM
            // This lookup only decides whether any pool parameters exist; the variable is then
            // reused for each parameter's first child inside the loop.
            Token poolParam = ParsedTreeHelper.FindToken(root, 2222, false);
            if (poolParam != null)
            {
                // Each matching nonterminal holds one parameter; its first child starts the Next
                // chain that the checks below scan for the parameter's keyword.
                foreach (Token tok in ParsedTreeHelper.FindTokens(root, 2221, true))
                {
                    poolParam = tok.AsNonterminal.Tokens[0];

                    // Each numeric option is read by GetIntVal from the first number token after
                    // its keyword, so a parameter without a number stores 0.
                    Token mTok = FindNextToken(poolParam, 950);
                    if (mTok != null)
                        obj.MaxCpuPercent = GetIntVal(mTok);

                    mTok = FindNextToken(poolParam, 959);
                    if (mTok != null)
                        obj.MaxMemoryPercent = GetIntVal(mTok);

                    mTok = FindNextToken(poolParam, 962);
                    if (mTok != null)
                        obj.MaxProcesses = GetIntVal(mTok);

                    mTok = FindNextToken(poolParam, 63);
                    if (mTok != null)
                    {
                        // Affinity has two forms: when a 352 token follows, a CPU range builds a
                        // bit mask; otherwise a 1070 token gives a processor group number.
                        Token schTok = FindNextToken(mTok, 352);
                        if (schTok != null)
                        {
                            if (FindNextToken(schTok, 211) == null)
                            {
                                Token ranTok = FindNextToken(schTok, 1920);
                                if (ranTok != null)
                                {
                                    // The first number inside the range token is the lower bound;
                                    // the scan for a second number starts at posTok.Next so it
                                    // cannot return posTok again.
                                    Token posTok = ParsedTreeHelper.FindToken(ranTok.AsNonterminal, 863, true);
                                    Token secTok = FindNextToken(posTok.Next, 863);

                                    int min = int.Parse(posTok.Text);
                                    // A single number means a one-CPU range: for "3", min and max
                                    // are both 3.
                                    int max = min;
                                    if (secTok != null)
                                        max = int.Parse(secTok.Text);

                                    obj.Affinity = new Sql2016ExternalResourcePoolAffinity();
                                    obj.Affinity.CpuMask = 0;
                                    ulong cpuMask = 0;

                                    // Sets one bit per CPU in the inclusive range, e.g. min 2 and
                                    // max 4 set bits 2, 3 and 4, giving mask 28; a single CPU 3
                                    // gives 8.
                                    for (int r = min; r <= max; r++)
                                        cpuMask |= (0x1UL << r);

                                    // The unsigned mask is built first and then stored bit for bit
                                    // as a signed long.
                                    obj.Affinity.CpuMask = (long)cpuMask;
                                }
                            }
                        }
                        else
                        {
                            Token cgTok = FindNextToken(mTok, 1070);
                            if (cgTok != null)
                            {
                                obj.Affinity = new Sql2016ExternalResourcePoolAffinity();
                                obj.Affinity.ProcessorGroup = (short)GetIntVal(cgTok);
                            }
                        }
                    }
                }
            }

            // The affinity is only registered when one of the branches above created it; Parent
            // links it back to the pool so the two stay associated in the store.
            if (obj.Affinity != null)
            {
                obj.Affinity.Parent = obj;

                source.DataObjectsStore.AddDataObject(new BaseScriptObject(source.DataObjectsStore, obj.Affinity,
                    new Scripting.Metadata.ExternalResourcePoolAffinity2016()));
            }
            #endregion
            
            // The pool is added to the store after its affinity child.
            source.DataObjectsStore.AddDataObject(dataObject);
        }

        /// <summary>
        /// Returns the first number token at or after the given token along its Next chain, parsed
        /// as int; returns 0 when there is none, and int.Parse throws if the text is not numeric.
        /// </summary>
        private int GetIntVal(Token next)
        {
            Token it = FindNextToken(next, 863);
            if (it != null)
                return int.Parse(it.Text);
            return 0;
        }

        #endregion

        #region LoadCreateSec
        private void LoadCreateSec(NonterminalToken root)
        {
            #region Create Object, set params
            Sql2016SecurityPolicy obj = new Sql2016SecurityPolicy();

            BaseScriptObject dataObject = new BaseScriptObject(source.DataObjectsStore, obj,
                new Scripting.Metadata.SecurityPolicy2016());
            #endregion
            #region Base params, set: Id, Name
            obj.Id = GeneratingHelper.GetNextId(Enums.SqlTypes.Object);

            // Without a name token, Name and SchemaName both stay unset; with a one-part name, the
            // store's default schema fills SchemaName.
            Token schemaTok = ParsedTreeHelper.FindToken(root, 2398, false);

            if (schemaTok != null)
            {
                ObjectName sName = ObjectName.GetObjectName(schemaTok);
                obj.Name = sName.Name;

                obj.SchemaName = sName.SchemaName;
                if (string.IsNullOrEmpty(obj.SchemaName))
                    obj.SchemaName = source.DataObjectsStore.DefaultSchemaName;
            }

            #endregion

            // Predicates and flags are set, and predicates are registered, before the policy
            // itself is added to the store.
            SetSecurityParam(obj, root);

            source.DataObjectsStore.AddDataObject(dataObject);
        }

        /// <summary>
        /// Walks the children of one nonterminal, recursing into nested lists. curPred collects a
        /// predicate's fields from the tokens that follow its 51 token. It is flushed when the next
        /// nested list starts and again at the end, so each predicate is added exactly once.
        /// </summary>
        private void SetSecurityParam(Sql2016SecurityPolicy obj, NonterminalToken root)
        {
            Sql2016SecurityPolicyPredicate curPred = null;
            for (int ptr = 0; ptr < root.Tokens.Length; ptr++)
            {
                Token tok = root.Tokens[ptr];
                switch (tok.Symbol.Index)
                {
                    case 1639:
                    case 1640:
                    case 1985:
                    case 1987:
                        // A pending predicate is added before recursing, because the nested call
                        // uses its own curPred and would otherwise never see this one.
                        if (curPred != null)
                        {
                            AddPredicate(curPred, obj);
                            curPred = null;
                        }

                        SetSecurityParam(obj, tok.AsNonterminal);
                        break;
                    case 1259:
                        obj.NotForReplication = true;
                        break;
                    case 1326:
                        // GetOnOff returns false when no ON/OFF value is found, so a missing value
                        // clears the flag.
                        obj.IsSchemabindingEnabled = GetOnOff(tok);
                        break;
                    case 1435:
                        obj.IsEnabled = GetOnOff(tok);
                        break;
                    case 51:
                        // Each 51 token starts a new predicate with its own Object id; the fields
                        // below fill in this current predicate.
                        curPred = new Sql2016SecurityPolicyPredicate();
                        curPred.Id = GeneratingHelper.GetNextId(Enums.SqlTypes.Object);
                        break;
                    case 2240:
                        #region Predicate Type
                        Token resType = tok.AsNonterminal.Tokens[0];
                        // Only these two child indices set PredicateType; any other leaves it at
                        // its default.
                        if (resType.Symbol.Index == 744)
                            curPred.PredicateType = 0;
                        if (resType.Symbol.Index == 242)
                            curPred.PredicateType = 1;
                        break;
                        #endregion
                    case 1747:
                        // The predicate definition is stored as the token's text exactly as
                        // parsed.
                        curPred.PredicateDefinition = tok.Text;
                        break;
                    case 2670:
                        #region Parse Predicate On
                        Token resName = ParsedTreeHelper.FindToken(tok.AsNonterminal, 2398, false);
                        Token resOper = ParsedTreeHelper.FindToken(tok.AsNonterminal, 1815, false);

                        if (resOper != null)
                        {
                            // The operation code depends on the first two children of the
                            // operation token; pairs not listed leave Operation at its default.
                            Token oper0 = resOper.AsNonterminal.Tokens[0];
                            Token oper1 = resOper.AsNonterminal.Tokens[1];
                            switch (oper0.Symbol.Index)
                            {
                                case 64:
                                    switch (oper1.Symbol.Index)
                                    {
                                        case 861:
                                            curPred.Operation = 1;
                                            break;
                                        case 1543:
                                            curPred.Operation = 2;
                                            break;
                                    }
                                    break;
                                case 233:
                                    switch (oper1.Symbol.Index)
                                    {
                                        case 1543:
                                            curPred.Operation = 3;
                                            break;
                                        case 557:
                                            curPred.Operation = 4;
                                            break;
                                    }
                                    break;
                            }
                        }
                        // The target name is stored as raw token text, qualification included,
                        // whether or not an operation was found.
                        curPred.TargetObjectName = resName.Text;

                        break;
                        #endregion
                }
            }

            // Flushes the last predicate of this list, which has no later list token to trigger
            // the flush.
            if (curPred != null)
            {
                AddPredicate(curPred, obj);
                curPred = null;
            }
        }

        /// <summary>
        /// Links the predicate to its policy and registers it in the store as its own data object.
        /// </summary>
        private void AddPredicate(Sql2016SecurityPolicyPredicate curPred, Sql2016SecurityPolicy obj)
        {
            obj.AddPredicate(curPred);

            source.DataObjectsStore.AddDataObject(new BaseScriptObject(source.DataObjectsStore, curPred,
                new Scripting.Metadata.SecurityPolicyPredicate2016()));
        }

        #endregion

        #region SelectiveXmlIndex
        private void LoadCreateSelectiveXmlIndex(NonterminalToken root)
        {
            #region Create Object, set params
            // Defaults are set before parsing; options in the WITH clause may then override the
            // lock and duplicate-key flags.
            Sql2017XmlIndex obj = new Sql2017XmlIndex()
            {
                XmlIndexType = 2,
                AllowRowLocks = true,
                AllowPageLocks = true,
                IgnoreDupKeys = false,
            };

            BaseScriptObject dataObject = new BaseScriptObject(source.DataObjectsStore, obj,
                new Scripting.Metadata.XmlIndex2017());
            #endregion
            #region Base params, set: Id, Name, ParentName, ColumnName
            // XML indexes draw ids from the XmlIndex sequence rather than the Object sequence used
            // by the other loaders.
            obj.Id = GeneratingHelper.GetNextId(Enums.SqlTypes.XmlIndex);

            var xmlIdxName = ParsedTreeHelper.FindTokens(root, 2398, false);
            // The first three name tokens, in tree order, are read as index name, table name and
            // column name; with fewer than three, all three properties stay unset.
            if (xmlIdxName != null && xmlIdxName.Count >= 3)
            {
                ObjectName pName = ObjectName.GetObjectName(xmlIdxName[0]);
                obj.Name = pName.Name;

                ObjectName.GetObjectName(xmlIdxName[1]);
                // The parent name keeps the token's text, quotes included, trimmed of surrounding
                // whitespace; only the column name is unquoted.
                obj.ParentName = xmlIdxName[1].TextWithGarbage.Trim();

                string colName = xmlIdxName[2].TextWithGarbage.Trim();
                ObjectName.UnQuoteString(ref colName);
                obj.ColumnName = colName;
            }
            #endregion

            SetSelectiveXmlParams(obj, root);

            source.DataObjectsStore.AddDataObject(dataObject);
        }

        /// <summary>
        /// Recurses through nested list nonterminals and dispatches each namespace, path and option
        /// node to its handler. Each namespace and path is attached to the index and registered as
        /// soon as it is parsed.
        /// </summary>
        private void SetSelectiveXmlParams(Sql2017XmlIndex obj, NonterminalToken root)
        {
            for (int ptr = 0; ptr < root.Tokens.Length; ptr++)
            {
                Token tok = root.Tokens[ptr];
                switch (tok.Symbol.Index)
                {
                    case 2472:
                    case 2571:
                    case 2752:
                        SetSelectiveXmlParams(obj, tok.AsNonterminal);
                        break;
                    case 2751:
                        Token nspacVal = ParsedTreeHelper.FindToken(tok.AsNonterminal, 2750);
                        Token nspacName = ParsedTreeHelper.FindToken(tok.AsNonterminal, 2749);
                        // A namespace is only recorded when both its URI and prefix tokens exist;
                        // the URI is unquoted, the prefix is kept as trimmed text.
                        if (nspacVal != null && nspacName != null)
                        {
                            Sql2017XmlIndexNamespace nspace = new Sql2017XmlIndexNamespace();
                            nspace.Uri = ParsedTreeHelper.GetTextWithoutComment(nspacVal).ExtractQuoteString();
                            nspace.Prefix = nspacName.TextWithGarbage.Trim();

                            AddXmlNamespace(nspace, obj);
                        }
                        break;
                    case 2386:
                        // A fresh path object is filled by SetSelectiveXmlPath and registered even
                        // if none of its fields were found.
                        Sql2017XmlIndexPath path = new Sql2017XmlIndexPath();
                        SetSelectiveXmlPath(obj, tok.AsNonterminal, path);
                        AddXmlPath(path, obj);
                        break;
                    case 2570:
                        SetSelectiveXmlOption(obj, tok.AsNonterminal);
                        break;
                }
            }
        }

        /// <summary>
        /// Handles one WITH option. The first child, skipping comments, selects the option. The
        /// ON/OFF options and the fill factor are handled in separate switches, and one more case
        /// removes an earlier index with the same table and name.
        /// </summary>
        private void SetSelectiveXmlOption(Sql2017XmlIndex obj, NonterminalToken root)
        {
            NonterminalToken xmlIndexOpt = root;
            Token indexOptName = ParsedTreeHelper.GetFirstChildSkipComments(xmlIndexOpt);

            #region SqlIndexedConstraint opts

            // Every option that is parsed resets IsDisabled to false.
            obj.IsDisabled = false;
            switch (indexOptName.Symbol.Index)
            {
                case 1121:
                    NonterminalToken optOnOff = ParsedTreeHelper.FindToken(xmlIndexOpt,
                        2410, false).AsNonterminal;

                    if (optOnOff != null)
                        obj.IsPadIndex = optOnOff.GetValueFromOnOff();
                    break;
                case 836:
                    optOnOff = ParsedTreeHelper.FindToken(xmlIndexOpt,
                        2410, false).AsNonterminal;

                    if (optOnOff != null)
                        obj.IgnoreDupKeys = optOnOff.GetValueFromOnOff();
                    break;
                case 1441:
                    optOnOff = ParsedTreeHelper.FindToken(xmlIndexOpt,
                        2410, false).AsNonterminal;

                    if (optOnOff != null)
                        obj.NoRecompute = optOnOff.GetValueFromOnOff();
                    break;
                case 78:
                    optOnOff = ParsedTreeHelper.FindToken(xmlIndexOpt,
                        2410, false).AsNonterminal;

                    if (optOnOff != null)
                        obj.AllowRowLocks = optOnOff.GetValueFromOnOff();
                    break;
                case 77:
                    optOnOff = ParsedTreeHelper.FindToken(xmlIndexOpt,
                        2410, false).AsNonterminal;

                    if (optOnOff != null)
                        obj.AllowPageLocks = optOnOff.GetValueFromOnOff();
                    break;
            }
            #endregion
            switch (indexOptName.Symbol.Index)
            {
                #region SqlIndexedConstraint opts
                case 743:
                    Token fillFactor = ParsedTreeHelper.FindToken(xmlIndexOpt, 863, false);
                    if (fillFactor != null)
                        obj.FillFactor = byte.Parse(fillFactor.Text);
                    break;
                #endregion
                case 606:
                    // Update/delete previous index
                    var prevXmlIndex = (from DataObject xmlIndex in source.DataObjectsStore.XmlIndexes.First()
                                        let xmlSc = (xmlIndex as BaseScriptObject).Data as Sql2017XmlIndex
                                        where xmlSc?.ParentName.CompareTo(obj.ParentName) == 0 && xmlSc.Name.CompareTo(obj.Name) == 0
                                        select xmlIndex).FirstOrDefault();

                    if (prevXmlIndex != null)
                        source.DataObjectsStore.RemoveDataObject(prevXmlIndex);
                    break;
            }
        }

        /// <summary>
        /// Fills one path object by recursing through its nested nonterminals; all levels write
        /// into the same subObj, so later tokens overwrite earlier values of the same field.
        /// </summary>
        private void SetSelectiveXmlPath(Sql2017XmlIndex obj, NonterminalToken root, Sql2017XmlIndexPath subObj)
        {
            for (int ptr = 0; ptr < root.Tokens.Length; ptr++)
            {
                Token tok = root.Tokens[ptr];
                switch (tok.Symbol.Index)
                {
                    case 2471:
                    case 2619:
                    case 2753:
                    case 2755:
                        SetSelectiveXmlPath(obj, tok.AsNonterminal, subObj);
                        break;
                    case 2446:
                        subObj.Name = tok.TextWithGarbage.Trim();
                        break;
                    case 2390:
                        subObj.Path = ParsedTreeHelper.GetTextWithoutComment(tok).ExtractQuoteString();
                        break;
                    case 1395:
                        subObj.IsSingleton = true;
                        break;
                    case 1045:
                        subObj.IsNode = true;
                        break;
                    case 2754:
                        subObj.XqueryTypeDescription = ParsedTreeHelper.GetTextWithoutComment(tok).ExtractQuoteString();
                        // A type written as node(), in any letter case (e.g. NODE()), is stored as
                        // the IsNode flag and the type text is cleared.
                        if (subObj.XqueryTypeDescription.ToLower().CompareTo("node()") == 0)
                        {
                            subObj.IsNode = true;
                            subObj.XqueryTypeDescription = null;
                        }
                        break;
                    case 969:
                        Token maxLen = FindNextToken(tok, 863);
                        // A missing or non-numeric length token leaves XqueryMaxLength unchanged;
                        // continue moves straight to the next child token.
                        if (maxLen == null || !int.TryParse(maxLen.TextWithGarbage, out int xqTypeMaxLen))
                            continue;

                        subObj.XqueryMaxLength = xqTypeMaxLen;
                        break;
                    case 2616:
                        // A SQL type path sets PathType 1 and copies precision, scale and max
                        // length from the parsed type for column 0.
                        subObj.PathType = 1;

                        SqlDataType sqlType = SqlDataType.GetSqlDataType(tok, source);

                        subObj.Precision = (byte)sqlType.GetColumnPrecision(0);
                        subObj.Scale = (byte)sqlType.GetColumnScale(0);
                        subObj.MaxLength = (short)sqlType.GetColumnMaxLength(0);

                        string schemaName = sqlType.SchemaName;
                        string typeName = sqlType.Name;
                        // The type is looked up by schema and name with the default schema
                        // applied; when found, its Id is used for both system and user type id,
                        // otherwise both stay unset.
                        Objects.SqlType type = source.DataObjectsStore.FindObjectWithDefaultSchema(Enums.SqlTypes.DataType,
                            schemaName, typeName) as Objects.SqlType;
                        if (type != null)
                        {
                            subObj.SystemTypeId = (byte)type.Id;
                            subObj.UserTypeId = (byte)type.Id;
                        }

                        // The description is the type name in lower case, so it is stored the same
                        // way whatever case the script used.
                        subObj.SqlTypeDescription = sqlType.Name.ToLower();
                        break;
                }
            }
        }

        private void AddXmlNamespace(Sql2017XmlIndexNamespace subObj, Sql2017XmlIndex obj)
        {
            obj.AddXmlNamespace(subObj);

            // The namespace is registered in the store as its own data object after it is linked
            // to the index.
            source.DataObjectsStore.AddDataObject(new BaseScriptObject(source.DataObjectsStore, subObj,
                new Scripting.Metadata.XmlIndexNamespace2017()));
        }

        private void AddXmlPath(Sql2017XmlIndexPath subObj, Sql2017XmlIndex obj)
        {
            obj.AddXmlPath(subObj);

            source.DataObjectsStore.AddDataObject(new BaseScriptObject(source.DataObjectsStore, subObj,
                new Scripting.Metadata.XmlIndexPath2017()));
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Get bool ON\OFF
        /// </summary>
        private bool GetOnOff(Token t, bool defVal = false)
        {
            // For a terminal token, the ON/OFF nonterminal is found by scanning its following
            // siblings; for a nonterminal, by searching inside it.
            NonterminalToken val = t.AsNonterminal == null ? FindNextToken(t, 2410)
                as NonterminalToken : ParsedTreeHelper.FindToken(t.AsNonterminal,
                    2410, false) as NonterminalToken;

            // defVal is returned only when no ON/OFF node is found.
            if (val != null)
                return val.AsNonterminal.GetValueFromOnOff();

            return defVal;
        }

        /// <summary>
        /// Find the next token with the given symbol index
        /// </summary>
        private Token FindNextToken(Token root, int ids)
        {
            // The scan includes the starting token itself, so a token that already has the index
            // is returned unchanged; a null start returns null.
            for (Token ptr = root; ptr != null; ptr = ptr.Next)
            {
                if (ptr.Symbol.Index == ids)
                {
                    return ptr;
                }
            }

            return null;
        }
        #endregion

        #endregion
    }
    #endregion
}
