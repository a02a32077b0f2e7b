// Stand-in for the DevExpress object extensions (Utils, not served by NuGet): a cast written as a call
namespace DevExpress.Utils.Extensions
{
    public static class ObjectExtensions
    {
        public static T CastTo<T>(this object value) => (T)value;
    }
}
