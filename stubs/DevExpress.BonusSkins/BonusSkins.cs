// Stand-in for the DevExpress bonus skins (not served by NuGet): registers its assembly with the skin manager; it
// holds no skins, so the forms keep the look the skin stand-ins give them.
namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        public static void Register()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(BonusSkins).Assembly);
        }
    }
}
