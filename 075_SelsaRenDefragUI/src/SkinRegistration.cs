/*
 * A component whose constructor registers the custom skin assembly with the DevExpress skin
 * manager.
 */
using System.ComponentModel;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace SelsaRen.Defrag.UI
{
    public class SkinRegistration : Component
    {
        public SkinRegistration()
        {
            SkinManager.Default.RegisterAssembly(typeof(DevExpressCustom).Assembly);
        }
    }
}
