/*
 * Declares, inside a nested Autocomplete namespace, enums and delegate types for autocomplete
 * code. The enums cover casing, hint ordering and the kind of autocomplete request. The delegates
 * are callback signatures for editor text ranges, credential prompts, status and error reporting,
 * database loading progress and creating a scripter. Nothing here holds state or logic. Most text
 * callbacks take an untyped tabKey object beside Location values and leave the meaning of that key
 * to the handler.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Host;
using SelsaRen.Common.Formatting.Controls;
using SelsaRen.Common.Formatting.Controls.ErrorListControl;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.SyntaxHighlighting;
using SelsaRen.Common.GrammarParser.Serialization;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Helpers.CrossGridHelper;
using SelsaRen.Common.MsSQL;
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Info;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer;
using SelsaRen.Common.Formatting.Autocomplete.Completion;
using System.Runtime.CompilerServices;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Scripting;
using Microsoft.Data.SqlClient;
using SelsaRen.Common.Formatting.Alerts;
using SelsaRen.Common.Formatting.Autocomplete;

namespace SelsaRen.Common.Formatting
{
    namespace Autocomplete
    {
        /// <summary>
        /// Three casing options; the enum only names them and applies no casing itself.
        /// </summary>
        public enum CaseType
        {
            Lower,
            Proper,
            Upper
        }

        public enum HintsOrder
        {
            WithoutSorting,
            ScriptObjectsAtFirst,
            ScriptObjectsAtLast
        }

        public enum AutocompleteType
        {
            Manual,
            Auto,
            AfterKeyword,
            OnlyParameters,
            AllTypes,
            AllSystemProcedures,
            OnlyKeywords,
            OnlyVariables,
            OnlyObjects,
            OnlySnippets,
            GotoStatement,
        }

        /// <summary>
        /// Every editor callback here except SelectTextRangeHandler takes tabKey first. Only
        /// GetTextRangeHandler returns a value, the text between its two locations.
        /// </summary>
        public delegate void InsertTextRangeHandler(object tabKey, Location location, string text);
        public delegate void SelectTextRangeHandler(Location beginLocation, Location endLocation);
        public delegate void DeleteTextRangeHandler(object tabKey, Location beginLocation, Location endLocation);
        public delegate string GetTextRangeHandler(object tabKey, Location beginLocation, Location endLocation);
        public delegate void HighlightTextHandler(object tabKey, Location beginLocation, Location endLocation);
        public delegate void ClearMarkersHandler(object tabKey);
        public delegate void SetCursorHandler(object tabKey, Location location);
        public delegate void DismissHostIntelliSense();
        public delegate void ClearCredentialsForLinkedServerHandler();
        public delegate void PromptForUserCredentialsHandler(Autocomplete autocomplete, string connection);
        /// <summary>
        /// Reports success through the bool return and hands the entered values back as a
        /// string-to-string dictionary through the out parameter.
        /// </summary>
        public delegate bool NewCredentialsEnteredHandler(out Dictionary<string, string> credentials);
        public delegate void ProcessSnippetObjectHandler(string objectName);
        public delegate void ProcessError(string errorMessage);
        public delegate void SetStatus(string status);
        public delegate void ProcessLoadedDatabaseHandler(string server, string database, int objectsCount);
        public delegate void ShowSplashScreen(bool visible, string status, Action<object> stopLoadingHandler, int progresSplashCounter);        
        /// <summary>
        /// CLSCompliant(false) exempts this delegate from CLS compliance checks.
        /// </summary>
        [CLSCompliant(false)]
        public delegate IScripting GetScripterObjectHandler(string connectionString);        

        #region AutocompleteHintCollection

        /// <summary>
        /// Internal, so only code in this assembly can name these nine action kinds; loading has
        /// separate start and stop actions.
        /// </summary>
        internal enum HintCollectionActionType
        {
            UpdateEvent,
            UpdatePartialName,
            GenerateHints,
            AddDataSource,
            RemoveDataSource,
            UpdateFilter,
            ChangeDbDescription,
            StartLoadingAction,
            StopLoadingAction
        }
        #endregion
    }
}
