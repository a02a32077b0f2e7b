/*
 * Turns an object's script into text inserted at the hint location. The script is parsed, and a
 * generated object name is written first. The parse tree is then walked, and terminal text is
 * copied from the token after the TableNameSymbolIndex marker through the first token with
 * SemicolonSymbolIndex. ProcessHint picks the script source, either a commented object's reloaded
 * body or the hint's ObjectScript, and only checks that it is non-empty. CreateAlterDdlScript
 * always parses the hint's own ObjectScript and leaves the cursor right after the inserted text.
 * Checking and unchecking return false.
 */
using System;
using System.Text;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.WhiteSpaces;
using SelsaRen.Common.Shared.Enums;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    class AlterObjectProcessor : BaseHintProcessor
    {
        #region Private nested enum

        /// <summary>
        /// States of the tree walk: Started skips terminals until the marker symbol, Copying
        /// appends terminal text, and Finished stops the walk at every recursion level.
        /// </summary>
        private enum ParseState : int
        {
            Started,
            Copying,
            Finished
        }

        #endregion

        #region Private member

        private const int TableNameSymbolIndex = 2398;

        private const int SemicolonSymbolIndex = 792;

        /// <summary>
        /// Indexed by the integer value of HintType; an ObjectHint is handled here only when the
        /// bit for its type is set.
        /// </summary>
        private readonly BitSet m_hintTypes;

        #endregion

        #region Constructor

        public AlterObjectProcessor(HintCollection hintCollection, BitSet hintTypes) : base(hintCollection) 
        {
            m_hintTypes = hintTypes;
        }

        #endregion
        
        #region Implements of BaseHintProcessor class

        public override bool ProcessHint(IHint hint)
        {
            ObjectHint objectHint = hint as ObjectHint;
            if (objectHint != null && m_hintTypes.GetBit((int)objectHint.HintType) && objectHint.Object != null)
            {
                string objectScript;
                SqlCommentedObject sqlCommentedObject = objectHint.Object as SqlCommentedObject;
                if (sqlCommentedObject != null)
                {
                    // For SQL2000 and 2005 server classes reload script
                    ScriptingHintDataSource dataSource = objectHint.DataSource as ScriptingHintDataSource;
                    if (dataSource != null)
                    {
                        // The reload runs before Body is read so the body reflects the loaded
                        // script; the as cast passes null when the data source's Scripting is of
                        // another type.
                        Helpers.ReloadOnDemandHelper.LoadObjectScript(objectHint.Object, dataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
                    }
                        
                    if (sqlCommentedObject.Body == null)
                    {
                        objectScript = null;
                    }
                    else
                    {
                        objectScript = sqlCommentedObject.Body.Body;
                    }
                }
                else
                {
                    objectScript = objectHint.ObjectScript;
                }

                // objectScript only decides whether to try; when generation fails because parsing
                // returns null, control falls through to the ScriptObjectHint check below.
                if (!string.IsNullOrEmpty(objectScript) && CreateAlterDdlScript(objectHint))
                    return true;
            }

            ScriptObjectHint scriptObjectHint = hint as ScriptObjectHint;
            if (scriptObjectHint == null || string.IsNullOrEmpty(scriptObjectHint.ObjectScript))
                return false;
            if (CreateAlterDdlScript(scriptObjectHint))
                return true;

            return false;
        }

        public override bool CheckHint(IHint hint)
        {
            return false;
        }

        public override bool UnCheckHint(IHint hint)
        {
            return false;
        }

        #endregion

        #region Private members

        /// <summary>
        /// Depth-first walk that threads parseState through the recursion and returns it. Example:
        /// children [terminal A, marker T, B, ';', C] from Started: A is skipped, T switches to
        /// Copying without being appended or descended into, and B and ';' are appended. The
        /// semicolon returns Finished, so C is never visited, and each caller returns at once on a
        /// Finished result from a nested call.
        /// </summary>
        private static ParseState ProcessAlterObject(NonterminalToken token, StringBuilder text, ParseState parseState)
        {
            for (int i = 0; i < token.Tokens.Length; ++i)
            {
                Token childToken = token.Tokens[i];
                if (parseState == ParseState.Started && childToken.Symbol.Index == TableNameSymbolIndex)
                {
                    parseState = ParseState.Copying;
                }
                else if (childToken.IsNonterminal)
                {
                    parseState = ProcessAlterObject(childToken.AsNonterminal, text, parseState);
                    if (parseState == ParseState.Finished)
                        return ParseState.Finished;
                }
                else if (parseState != ParseState.Started)
                {
                    text.Append(childToken.TextWithGarbage);
                    if (childToken.Symbol.Index == SemicolonSymbolIndex)
                        return ParseState.Finished;
                }
            }

            return parseState;
        }

        private bool CreateAlterDdlScript(BaseHint scriptObjHint)
        {
            // A null parse result leaves no tree to walk, so nothing is inserted and false lets
            // ProcessHint try its other path.
            NonterminalToken token = GrammarParserHelper.ParseWholeText(scriptObjHint.ObjectScript, true);
            if (token != null)
            {
                StringBuilder result = new StringBuilder(scriptObjHint.ObjectScript.Length);

                result.Append(GenerateObjectName(scriptObjHint));
                ProcessAlterObject(token, result, ParseState.Started);

                // The returned walk state is ignored, so a script without the marker symbol yields
                // only the generated name. The partial name is deleted before the text is inserted
                // at HintLocation.
                DeletePartialName();
                HintCollection.InsertTextRange(HintCollection.HintLocation, result.ToString());

                Location location = null;
                // The cursor target starts at HintLocation, and ProcessText advances it over the
                // inserted text, so the cursor ends right after that text. prevChar starts at '\0'
                // because no character precedes it.
                location = new Location(HintCollection.HintLocation);
                char prevChar = '\0';
                location.ProcessText(result.ToString(), ref prevChar);
                HintCollection.SetCursor(location);

                return true;
            }
            return false;
        }

        #endregion
    }
}
