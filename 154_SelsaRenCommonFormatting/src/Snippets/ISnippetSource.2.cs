using System;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Snippets
{
    /// <summary>
    /// Represents an interface for obtaining a snippet data
    /// </summary>
    public interface ISnippetSource
    {
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        string ConnectionString { get; }

        /// <summary>
        /// Occurs when [on hidden hints form].
        /// </summary>
        event EventHandler OnHiddenHintsForm;

        /// <summary>
        /// Inserts the snippet.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="text">The text.</param>
        /// <param name="isSelectionSnippet">if set to <c>true</c> [is selection snippet].</param>
        /// <param name="isCaretSnippet">if set to <c>true</c> [is caret snippet].</param>
        /// <param name="caretLocation">The caret location.</param>
        void InsertSnippet(string name, string text,
            bool isSelectionSnippet, bool isCaretSnippet, Location caretLocation);

        /// <summary>
        /// Shows the snippet objects hints.
        /// </summary>
        /// <param name="processSnippetObjectHandler">The process snippet object handler.</param>
        /// <returns></returns>
        bool ShowSnippetObjectsHints(
            ProcessSnippetObjectHandler processSnippetObjectHandler);

        /// <summary>
        /// Gets the snippet variable value.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <param name="promptText">The prompt text.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="title">The title.</param>
        /// <returns></returns>
        string GetSnippetVariableValue(string variableName, string promptText, 
            string defaultValue, string title);

        /// <summary>
        /// Loads the snippet.
        /// </summary>
        /// <param name="snippet">The snippet.</param>
        void LoadSnippet(Snippet snippet);

        /// <summary>
        /// Gets the selected text.
        /// </summary>
        /// <returns></returns>
        string GetSelectedText();

        /// <summary>
        /// Gets the text from clipboard.
        /// </summary>
        /// <returns></returns>
        string GetTextFromClipboard();
    }
}
