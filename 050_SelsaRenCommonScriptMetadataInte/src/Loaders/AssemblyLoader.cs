/*
 * Turns parsed CREATE ASSEMBLY and ALTER ASSEMBLY statements into a ScriptAssembly object and its
 * AssemblyFile children in the shared DataObjectsStore. A create statement builds one assembly and
 * one file from its FROM, AUTHORIZATION and WITH PERMISSION clauses. An alter statement looks up
 * an existing assembly by name and applies its clauses in order, replacing, adding or dropping
 * child files or changing the permission set. Files are tied to their assembly by ParentId, and
 * the assembly's AssemblyFileName marks the main file, which both drop paths keep. Problems are
 * recorded through SaveError, not thrown.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class AssemblyLoader : ObjectLoader
    {
        public AssemblyLoader(MetadataSource source) : base(source) { }

        /// <summary>
        /// The two checks are independent, and a root with any other symbol is ignored without
        /// storing anything.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            if (root.Symbol.Index == SymbolTable.NonterminalIndex.ADD_CREATE)
                LoadCreateObject(root);

            if (root.Symbol.Index == SymbolTable.NonterminalIndex.ADD_ALTER)
                LoadAlterObject(root);
        }

        private void LoadCreateObject(NonterminalToken root)
        {
            // Both objects are built first and stored only after every clause has been read, so
            // the file's content and name come from the FROM clause when one is present.
            ScriptAssembly scriptAssembly = new ScriptAssembly(Source.DataObjectsStore);
            AssemblyFile assemblyFile = new AssemblyFile(Source.DataObjectsStore);
            // The file gets its own id and points to the assembly through ParentId, which is how
            // FindAllSubObjects finds it during later alters.
            scriptAssembly.Id = GeneratingHelper.GetNextId(SqlTypes.Assembly);
            assemblyFile.ParentId = scriptAssembly.Id;
            assemblyFile.Id = GeneratingHelper.GetNextId(SqlTypes.AssemblyFile);

            // The assembly name is the Name part of the first Entity token found; if none is found
            // the name stays unset.
            var assemblyNameToken = ParsedTreeHelper.FindToken(root, SymbolTable.TerminalIndex.Entity, false);
            if (assemblyNameToken != null)
            {
                scriptAssembly.Name = ObjectName.GetObjectName(assemblyNameToken).Name;
            }

            // Only the direct children of the statement node are examined, and each clause kind is
            // dispatched by its symbol index; keywords and other children fall through the switch.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                switch (root.Tokens[i].Symbol.Index)
                {
                    case SymbolTable.TerminalIndex.AUTHORIZATION:
                        // The principal is the first non-comment token after the AUTHORIZATION
                        // keyword, reduced to its Name part.
                        scriptAssembly.PrincipalName = ObjectName.GetObjectName(root.Tokens[i].NextNonComment()).Name;
                        break;
                    case SymbolTable.NonterminalIndex.ADD_CLAUSE_FROM:
                        ParseFromStatement(root.Tokens[i].AsNonterminal, scriptAssembly, assemblyFile);
                        break;
                    case SymbolTable.NonterminalIndex.ADD_CLAUSE_WITH_PERMISSION:
                        ParsePermissionSet(root.Tokens[i].AsNonterminal, scriptAssembly);
                        break;
                }
            }

            Source.DataObjectsStore.AddDataObject(scriptAssembly);
            Source.DataObjectsStore.AddDataObject(assemblyFile);
        }

        /// <summary>
        /// Applies an ALTER ASSEMBLY statement to an assembly already in the store; when the named
        /// assembly is missing, an error is saved and nothing changes.
        /// </summary>
        private void LoadAlterObject(NonterminalToken root)
        {
            ScriptAssembly scriptAssembly = null;
            // Every direct Entity child is looked up by name, so when several occur the last
            // lookup decides which assembly, if any, is altered.
            for (int i = 0; i < root.Tokens.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index == SymbolTable.TerminalIndex.Entity)
                {
                    ObjectName name = ObjectName.GetObjectName(root.Tokens[i]);
                    scriptAssembly = Source.DataObjectsStore.FindObject(SqlTypes.Assembly, name.Name) as ScriptAssembly;
                    if (scriptAssembly == null)
                    {
                        Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’",SqlTypes.Assembly,name.SchemaName,name.Name));
                    }
                }
            }

            if (scriptAssembly != null)
            {
                List<int> ignoreAddAlterDrop = new List<int>();
                ignoreAddAlterDrop.Add(SymbolTable.NonterminalIndex.ADD_ALTER_DROP_OPERATOR);
                // Collects the ADD_ALTER_OPERATOR nodes of the statement, with
                // ADD_ALTER_DROP_OPERATOR passed as the helper's third argument, and treats each
                // node as a separate clause.
                List<NonterminalToken> tokens = ParsedTreeHelper.FindTokens(root, SymbolTable.NonterminalIndex.ADD_ALTER_OPERATOR, ignoreAddAlterDrop, null).ConvertAll(t => t.AsNonterminal);
                
                foreach (NonterminalToken token in tokens)
                {
                    // The clause kind is read from its first child after comments: FROM, WITH, ADD
                    // or DROP.
                    Token action = ParsedTreeHelper.GetFirstChildSkipComments(token);

                    // Replace the assembly file
                    if (action.Symbol.Index == SymbolTable.TerminalIndex.FROM)
                    {
                        List<DataObject> oldFiles = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.AssemblyFile, scriptAssembly.Id);
                        // Replacing needs a single existing file to swap out; with several files
                        // an error is saved and the return ends the whole alter, so later clauses
                        // are not applied.
                        if (oldFiles.Count > 1)
                        {
                            Source.DataObjectsStore.SaveError(string.Format("Assembly {0} has more than one file associated with it", scriptAssembly));
                            return;
                        } 
                        if (oldFiles.Count == 1)
                        {
                            // The old file is removed before the new one is built, and the new
                            // file is added only when a token follows FROM; with no existing file
                            // the clause changes nothing.
                            Source.DataObjectsStore.RemoveDataObject(oldFiles[0]);

                            if (ParsedTreeHelper.GetNextToken(action) != null)
                            {
                                AddNewFile(scriptAssembly, ParsedTreeHelper.GetNextToken(action));
                            }
                        }
                    }

                    // Set Permissions
                    if (action.Symbol.Index == SymbolTable.TerminalIndex.WITH)
                    {
                        ParsePermissionSet(token, scriptAssembly);
                    }
                    // Add files
                    if (action.Symbol.Index == SymbolTable.TerminalIndex.ADD)
                    {
                        // The files listed after ADD are found inside the
                        // ADD_ALTER_CLAUSE_FROM_EXISTING node, and each one becomes a new
                        // AssemblyFile.
                        Token fromToken = ParsedTreeHelper.FindToken(token, SymbolTable.NonterminalIndex.ADD_ALTER_CLAUSE_FROM_EXISTING, false);
                        List<int> tokensFromHelpers = new List<int>();
                        tokensFromHelpers.Add(SymbolTable.NonterminalIndex.ADD_ALTER_CLAUSE_FROM_EXISTING);
                        var tmpTokens = ParsedTreeHelper.FindTokens(fromToken.AsNonterminal, SymbolTable.NonterminalIndex.ADD_FILE, tokensFromHelpers, null);
                        // Saved before the loop because every AddNewFile call overwrites
                        // AssemblyFileName with the name of the file it adds.
                        string mainFileName = scriptAssembly.AssemblyFileName;
                        foreach (Token helpToken in tmpTokens)
                        {
                            AddNewFile(scriptAssembly, helpToken);
                        }
                        scriptAssembly.AssemblyFileName = mainFileName;
                    }
                    // Drop 
                    if (action.Symbol.Index == SymbolTable.TerminalIndex.DROP)
                    {
                        Token analyseToken = ParsedTreeHelper.GetNextToken(action, 2);       // the 3rd child will define the next step
                        if (analyseToken.Symbol.Index == SymbolTable.TerminalIndex.ALL) // Drop all state
                        {
                            ParseDropAllState(scriptAssembly);
                        }
                        else
                        {
                            // Any other third child leaves the files unchanged; for a file list,
                            // each quoted string literal in it names one file to drop.
                            if (analyseToken.Symbol.Index == SymbolTable.NonterminalIndex.DROP_OPTIONS_LIST_OF_FILES)
                            {
                                List<int> except = new List<int>();
                                except.Add(SymbolTable.NonterminalIndex.DROP_OPTIONS_LIST_OF_FILES);
                                ParseDropSelectively(scriptAssembly, ParsedTreeHelper.FindTokens(analyseToken.AsNonterminal, SymbolTable.TerminalIndex.QUOTED_STRING_LITERAL, except, null));
                            }
                        }
                    }
                }


            }
        }

        /// <summary>
        /// Builds one AssemblyFile under the given assembly from a file clause token and stores it,
        /// or saves an error and stores nothing when the name is missing or binary content comes
        /// without a name.
        /// </summary>
        private void AddNewFile(ScriptAssembly assembly, Token token)
        {
            AssemblyFile assemblyFile = new AssemblyFile(Source.DataObjectsStore);
            assemblyFile.ParentId = assembly.Id;
            assemblyFile.Id = GeneratingHelper.GetNextId(SqlTypes.AssemblyFile);

            // Null unless a binary literal is the first non-comment terminal of the clause.
            var param = GetValidParam(token.AsNonterminal, SymbolTable.TerminalIndex.BINARY_LITERAL);

            // File given with an explicit file name
            if (ParsedTreeHelper.FindToken(token.AsNonterminal, SymbolTable.TerminalIndex.AS, false) != null)
            {
                // With AS present, a quoted string literal must also be present; otherwise an
                // error is saved and no file is created.
                Token file = ParsedTreeHelper.FindToken(token.AsNonterminal, SymbolTable.TerminalIndex.QUOTED_STRING_LITERAL, false);
                if (file == null)
                {
                    Source.DataObjectsStore.SaveError("Parameter FileName is missing");
                    return;
                }
                // Without binary content the file is empty, and its name comes from the clause's
                // leftmost non-comment terminal with quotes removed, not from the literal found
                // above.
                if (param == null)
                {
                    assemblyFile.SetContent(new byte[0]);
                    assemblyFile.Name = StringHelper.ExtractQuoteString(token.AsNonterminal.LeftmostTerminalNonComment.Text);
                }
                else
                {
                    // With binary content the name is the quoted literal and the content is the
                    // hex text decoded to bytes.
                    assemblyFile.Name = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(file));
                    assemblyFile.SetContent(StringHelper.Hex2Byte(param));
                }
            }
            else
            {
                // Binary content without AS has no name to attach to, so it is rejected before
                // anything is stored.
                if (param != null)
                {
                    Source.DataObjectsStore.SaveError("Adding binary values for assembly ‘" + assembly.Name +"’ failed: file name not specified.");
                    return;
                }
                // A name-only clause: the whole clause text, without comments and quotes, is the
                // file name, and the content is empty.
                assemblyFile.Name = StringHelper.ExtractQuoteString(ParsedTreeHelper.GetTextWithoutComment(token));
                assemblyFile.SetContent(new byte[0]);
            }

            // The most recently added file becomes the main file (the ADD FILE path restores the
            // previous main name afterwards), and ParseDropAllState and
            // ParseDropSelectively then protect it.
            assembly.AssemblyFileName = assemblyFile.Name;
            Source.DataObjectsStore.AddDataObject(assemblyFile);
        }

        /// <summary>
        /// Returns the text of the first non-comment terminal under the node when that terminal has
        /// the given symbol index, and null otherwise. For example, a clause that starts with a
        /// quoted file name returns null at once, even if a binary literal follows later.
        /// </summary>
        private static string GetValidParam(NonterminalToken nonterminalToken, int id)
        {
            List<TerminalToken> terminals = ParsedTreeHelper.FindAllTerminals(nonterminalToken, null, null);
            string rez = null;
            foreach (TerminalToken terminal in terminals)
            {
                if (terminal.Symbol.Index == id)
                {
                    return terminal.Text;
                }
                if (!terminal.IsComment)
                {
                    return null;
                }
            }
            // Reached only when the node has no terminals or only comment terminals.
            return rez;
        }

        private void ParseDropAllState(ScriptAssembly assembly)
        {  // Drop all files of Assembly except the main assembly file
            List<DataObject> files = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.AssemblyFile, assembly.Id);
            foreach (DataObject file in files)
            {
                // Names are compared with Source.EqualsString, so the main file survives under
                // whatever comparison that method applies.
                if (!Source.EqualsString(file.Name,assembly.AssemblyFileName))
                {
                    Source.DataObjectsStore.RemoveDataObject(file);
                }
            }
        }
        
        /// <summary>
        /// Drops the listed files of the assembly, matching each listed name against the stored
        /// file names with quotes stripped from both sides.
        /// </summary>
        private void ParseDropSelectively(ScriptAssembly assembly, IEnumerable<Token> tokens)
        {
            // The child files are read once before the loop, and for each listed name only the
            // first matching file is removed.
            List<DataObject> files = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.AssemblyFile, assembly.Id);
            
            foreach (Token tokenFile in tokens)
            {
                string name = StringHelper.ExtractQuoteString(tokenFile.Text);
                
            	foreach (DataObject folder in files)
            	{
            		if (Source.EqualsString(StringHelper.ExtractQuoteString(folder.Name),name)) // match strings 
            		{
                        // Naming the main file saves an error and returns, so that file and every
                        // name after it in the list are kept, while files matched earlier are
                        // already removed.
                        if(Source.EqualsString(name,StringHelper.ExtractQuoteString(assembly.AssemblyFileName)))
                        {
                            Source.DataObjectsStore.SaveError("Object ‘" +name+ "’ cannot be removed because it’s used by another object.");
                            return;
                        }
            			Source.DataObjectsStore.RemoveDataObject(folder);
            			break;
            		}
            	}
                
            }
        }

        /// <summary>
        /// Fills the new assembly file from the FROM clause of a CREATE ASSEMBLY statement and sets
        /// the assembly's main file name in the same step.
        /// </summary>
        private void ParseFromStatement(NonterminalToken fromToken, ScriptAssembly assembly, AssemblyFile assemblyFile)
        {
            // Any clause text containing 0x is taken as binary content: it is decoded from hex,
            // and both names are set to the empty string.
            if (fromToken.Text.Contains("0x"))
            {
                assemblyFile.SetContent(StringHelper.Hex2Byte(fromToken.Text));
                assembly.AssemblyFileName = assemblyFile.Name = String.Empty;
                return;
            }

            // Otherwise the clause is a file path: the content is empty, and the unquoted text
            // becomes both the file name and the main file name.
            assemblyFile.SetContent(new byte[0]);
            assembly.AssemblyFileName = assemblyFile.Name = StringHelper.ExtractQuoteString(fromToken.Text);
        }

        /// <summary>
        /// Sets the permission set from the last keyword of a WITH PERMISSION_SET clause.
        /// </summary>
        private void ParsePermissionSet(NonterminalToken withToken, ScriptAssembly assembly)
        {
            // Walks back from the rightmost terminal past trailing comments, so a comment after
            // the keyword does not hide it.
            Token nonCommentRightmostTerminal = withToken.RightmostTerminal;
            while (nonCommentRightmostTerminal is CommentToken)
                nonCommentRightmostTerminal = nonCommentRightmostTerminal.Previous;

            // Any keyword other than SAFE, EXTERNAL_ACCESS or UNSAFE leaves the permission set
            // unchanged.
            switch (nonCommentRightmostTerminal.Symbol.Index)
            {
                case SymbolTable.TerminalIndex.SAFE:
                    assembly.PermissionSet = ScriptAssembly.PermissionSetType.SafeAccess;
                    break;
                case SymbolTable.TerminalIndex.EXTERNAL_ACCESS:
                    assembly.PermissionSet = ScriptAssembly.PermissionSetType.ExternalAccess;
                    break;
                case SymbolTable.TerminalIndex.UNSAFE:
                    assembly.PermissionSet = ScriptAssembly.PermissionSetType.UnsafeAccess;
                    break;
            }
        }

      
    }
}
