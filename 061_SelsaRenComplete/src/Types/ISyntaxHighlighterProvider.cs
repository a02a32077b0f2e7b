/*
 * The host's control for syntax highlighting, with a settable wait interval, an activation flag,
 * on and off switches, and tab activation.
 */
namespace SelsaRen.Complete.Types
{
    public interface ISyntaxHighlighterProvider
    {
        int WaitInterval { get; set; }

        bool IsSyntaxHighlighterActivated { get; }

        void ActivateSyntaxHighlighter();

        void DeactivateSyntaxHighlighter();

        void ActivateSyntaxHighlighterTab();
    }
}
