/*
 * A parameterless void callback that records a tab that has just been opened.
 */
namespace SelsaRen.Complete.TabNavigation
{
    public delegate void SaveNewlyOpenedTab();
}
