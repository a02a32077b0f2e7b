namespace SelsaRen.Trigger.Core
{
    public delegate void TemplateChangedEventHandler();
}
