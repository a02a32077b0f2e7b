/*
 * Exposes one read-only flag that tells whether selecting is allowed.
 */
namespace SelsaRen.Common.DependencyExplorer.View.Controls.EditProject
{
    public interface ISwitchControl
    {
        bool IsSelectAllowed { get;}
    }
}
