// The native wrapper's object kinds the apply step compares commit-page objects' classes with; the values are 049's SqlObjClass values, as the callers compare them numerically.
namespace SelsaRen.SourceControlInterfacesNativeWrapper
{
    public enum SqlObjectType : ulong
    {
        None = 0,
        StaticData = 0x4000000000000000L
    }
}
