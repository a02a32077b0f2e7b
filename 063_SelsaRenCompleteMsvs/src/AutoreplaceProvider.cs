using System.Xml;
using EnvDTE;
using EnvDTE80;
using SelsaRen.Complete.Types;

namespace SelsaRen.Complete.Msvs
{
    /// <summary>
    /// Auto-replacement in Visual Studio's query documents. On and off go
    /// through 061's options as 061's integrator does; the replacements are 061's (AutoReplacement's file).
    /// </summary>
    public sealed class AutoreplaceProvider
    {
        private const string SPACE = " ";

        private readonly DTE2 m_dte;

        public AutoreplaceProvider(DTE2 dte)
        {
            m_dte = dte;
        }

        public bool IsAutoreplacementActivated()
        {
            return CompleteOptions.Instance.IsEnableReplacement;
        }

        public void ActivateAutocomplete()
        {
            CompleteOptions.Instance.IsEnableReplacement = true;
            CompleteOptions.Instance.SaveLastOptions();
        }

        /// <summary>
        /// Turns auto-replacement off; a disconnect leaves the saved options as they are.
        /// </summary>
        public void DeactivateAutocomplete(bool disconnect)
        {
            CompleteOptions.Instance.IsEnableReplacement = false;
            if (!disconnect)
                CompleteOptions.Instance.SaveLastOptions();
        }

        /// <summary>
        /// After a space, the word typed before it is swapped for its replacement, if it has one.
        /// </summary>
        public void ProcessPress(Document document, string keyPress)
        {
            if (!IsAutoreplacementActivated() || keyPress != SPACE)
                return;

            TextDocument textDocument = document.Object("TextDocument") as TextDocument;
            if (textDocument == null)
                return;

            // The space just typed is left of the caret; the word is the text between it and the space or line start before.
            EditPoint wordEnd = textDocument.Selection.ActivePoint.CreateEditPoint();
            wordEnd.CharLeft(1);
            EditPoint lineStart = wordEnd.CreateEditPoint();
            lineStart.StartOfLine();
            string textBefore = lineStart.GetText(wordEnd).Replace('\t', ' ');
            string word = textBefore.Substring(textBefore.LastIndexOf(' ') + 1);
            if (word.Length == 0)
                return;

            string replacement = FindReplacement(word);
            if (replacement.Length == 0)
                return;

            EditPoint wordStart = wordEnd.CreateEditPoint();
            wordStart.CharLeft(word.Length);
            wordStart.Delete(wordEnd);
            wordStart.Insert(replacement);
        }

        /// <summary>
        /// The replacement of the first entry whose Find is the word, with case; empty when there is none.
        /// </summary>
        internal static string FindReplacement(string word)
        {
            XmlDocument replacements = SelsaRen.Complete.AutoReplacement.AutoReplacement.ReplacementDoc;
            if (replacements == null)
                return string.Empty;

            foreach (XmlNode node in replacements.SelectNodes("//Replacement"))
            {
                if (node.SelectSingleNode("@Find").InnerText == word)
                {
                    // Older files keep the text in a Replace attribute, newer ones inside the node.
                    XmlNode replace = node.SelectSingleNode("@Replace");
                    return replace != null ? replace.InnerText : node.InnerText;
                }
            }

            return string.Empty;
        }
    }
}
