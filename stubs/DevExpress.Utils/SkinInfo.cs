// Stand-in for the DevExpress skin registration namespace: the Trigger painter names it; no member of it is called.
namespace DevExpress.Skins.Info
{
    public class SkinXmlCreator
    {
    }
}
