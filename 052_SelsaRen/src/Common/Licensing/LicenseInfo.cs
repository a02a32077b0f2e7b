namespace SelsaRen.Common.Licensing
{
    public class LicenseInfo
    {
    }
}
