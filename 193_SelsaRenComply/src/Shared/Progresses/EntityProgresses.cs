namespace SelsaRen.Comply.Shared.Progresses
{
    // Named by the Entity attribute of PackageEntity and EventView.
    public class PackageProgress
    {
    }

    public class EventViewProgressDetail
    {
    }
}
