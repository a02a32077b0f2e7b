namespace SelsaRen.Trigger.Core
{
    public enum RefPointType
    {
        Start
    }
}
