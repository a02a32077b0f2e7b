/*
 * Parameterless delegate types for option-change and simple event notifications.
 */
namespace SelsaRen.Manage.UI.Classes
{
    public delegate void OptionsChangedEvent();

    public delegate void SimpleEvent();
}
