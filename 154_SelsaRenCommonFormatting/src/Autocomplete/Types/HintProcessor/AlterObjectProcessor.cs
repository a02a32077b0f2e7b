/*
 * Turns a chosen object hint into ALTER DDL text and inserts it at the hint location. ProcessHint
 * checks that the hint qualifies and has a script. CreateAlterDdlScript then parses the script and
 * writes the object name. ProcessAlterObject walks the token tree and copies the body up to the
 * end symbol. The partial name is removed before insertion, and the cursor is set from the
 * inserted text.
 */
using System.Text;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Scripting;
using Location = SelsaRen.Common.Formatting.SyntaxHighlighting.Location;


namespace SelsaRen.Common.Formatting.Autocomplete.Types.HintProcessor
{
    internal class AlterObjectProcessor : BaseHintProcessor
    {
        /// <summary>
        /// Grammar symbol indexes compared with Symbol.Index during the walk. The first switches
        /// copying on and is not copied itself; the second is copied and then ends the walk.
        /// </summary>
        private const int AsSectionSymbolIndex = 2398;
        private const int EndOfObjectSymbolIndex = 792;

        /// <summary>
        /// Holds one bit per HintType value; only object hints whose type bit is set are turned
        /// into ALTER text.
        /// </summary>
        private readonly BitSet m_hintTypes;

        public AlterObjectProcessor(HintCollection hintCollection, BitSet hintTypes)
            : base(hintCollection) {
            m_hintTypes = hintTypes;
        }

        public override bool CheckHint(IHint hint) {
            return false;
        }

        public override bool ProcessHint(IHint hint) {
            var objectHint = hint as ObjectHint;
            if (objectHint != null && m_hintTypes.GetBit((int)objectHint.HintType) && objectHint.Object != null) {
                string script;
                var commentedObject = objectHint.Object as SqlCommentedObject;
                if (commentedObject != null) {
                    var scriptingDataSource = objectHint.DataSource as ScriptingHintDataSource;
                    if (scriptingDataSource != null) {
                        // A commented object's script may need loading on demand before Body is
                        // read, and that load happens only when the data source is a scripting
                        // one.
                        ReloadOnDemandHelper.LoadObjectScript(objectHint.Object, scriptingDataSource.Scripting as SelsaRen.Common.Scripting.Scripting);
                    }
                    script = commentedObject.Body == null ? null : commentedObject.Body.Body;
                } else
                {
                    script = objectHint.ObjectScript;
                }
                if (!string.IsNullOrEmpty(script)) {
                    // CreateAlterDdlScript parses the hint's ObjectScript itself; if that gives no
                    // tree, control falls through to the ScriptObjectHint check below.
                    if (CreateAlterDdlScript(objectHint)) return true;
                }
            }

            var scriptObjHint = hint as ScriptObjectHint;
            if (scriptObjHint != null && !string.IsNullOrEmpty(scriptObjHint.ObjectScript)) {
                if (CreateAlterDdlScript(scriptObjHint)) return true;
            }

            return false;
        }

        public override bool UnCheckHint(IHint hint) {
            return false;
        }

        private bool CreateAlterDdlScript(BaseHint scriptObjHint) {
            var tokenTree = GrammarParserHelper.ParseWholeText(scriptObjHint.ObjectScript, true);
            if (tokenTree != null) {
                var text = new StringBuilder(scriptObjHint.ObjectScript.Length);
                text.Append(GenerateObjectName(scriptObjHint));

                // generate ALTER DDL text
                ProcessAlterObject(tokenTree, text, ParseState.Started);

                DeletePartialName();
                //add text (body of object) into query window
                HintCollection.InsertTextRange(HintCollection.HintLocation, text.ToString());
                Location cursorLocation = null;
                // A Location copied from HintLocation is run through ProcessText over the same
                // inserted text and then set as the cursor.
                cursorLocation = new Location(HintCollection.HintLocation);
                char c = '\0';
                cursorLocation.ProcessText(text.ToString(), ref c);
                HintCollection.SetCursor(cursorLocation);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Recursive walk that returns its state so the caller resumes where the child stopped.
        /// Take children A, S, B, E, C, where S has AsSectionSymbolIndex and E has
        /// EndOfObjectSymbolIndex. A is skipped; S sets Copying and is skipped with its whole
        /// subtree; B and E are appended; E returns Finished; C is never visited.
        /// </summary>
        private static ParseState ProcessAlterObject(NonterminalToken token, StringBuilder text,
            ParseState parseState) {
            for (int i = 0; i < token.Tokens.Length; i++) {
                var childToken = token.Tokens[i];

                if (parseState == ParseState.Started && childToken.Symbol.Index == AsSectionSymbolIndex) {
                    parseState = ParseState.Copying;

                    continue;
                }

                // Nonterminals are descended into even while Started, so the section marker is
                // found at any depth.
                if (childToken.IsNonterminal)
                {
                    // go deeper into the token tree
                    parseState = ProcessAlterObject(childToken.AsNonterminal, text, parseState);
                    // Finished returned from any depth unwinds every level at once.
                    if (parseState == ParseState.Finished) {
                        return ParseState.Finished;
                    }
                } else if (parseState != ParseState.Started) {
                    text.Append(childToken.TextWithGarbage);
                    if (childToken.Symbol.Index == EndOfObjectSymbolIndex) // end of all!
                        return ParseState.Finished;
                }
            }
            return parseState;
        }

        private enum ParseState {
            Started,
            Copying,
            Finished
        }
    }
}
