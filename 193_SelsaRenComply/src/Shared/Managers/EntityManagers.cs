namespace SelsaRen.Comply.Shared.Managers
{
    // Named by the Entity attribute of PackageEntity and EventView.
    public class PackageManager
    {
    }

    public class EventManager
    {
    }
}
