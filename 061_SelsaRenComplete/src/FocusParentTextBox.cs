/*
 * A parameterless void callback that hands focus back to the parent text box.
 */
namespace SelsaRen.Complete
{
    public delegate void FocusParentTextBox();
}
