/*
 * Declares the editor services a snippet relies on: selected and clipboard text, prompting for
 * variable values, the connection string, inserting or loading a snippet at a caret location, and
 * showing object hints through a callback, with an event raised when the hints form is hidden.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.Snippets
{
  public interface ISnippetSource
  {
    string ConnectionString { get; }

    string GetSelectedText();
    string GetSnippetVariableValue(string variableName, string promptText, string defaultValue, string title);
    string GetTextFromClipboard();

    void InsertSnippet(String name, String text, Boolean isSelectionSnippet, Boolean isCaretSnippet, Location caretLocation);
    void LoadSnippet(Snippet snippet);

    event EventHandler OnHiddenHintsForm;

    bool ShowSnippetObjectsHints(ProcessSnippetObjectHandler processSnippetObjectHandler);
  }
}
