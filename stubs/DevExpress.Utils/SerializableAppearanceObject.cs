// Stand-in for the DevExpress appearance object kept with a header button: a plain appearance.
namespace DevExpress.Utils
{
    public class SerializableAppearanceObject : AppearanceObject
    {
    }
}
