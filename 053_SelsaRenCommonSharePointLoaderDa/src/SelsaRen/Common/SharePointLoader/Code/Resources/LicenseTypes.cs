/*
 * Resolves a license identifier to a product edition name, covering SharePoint, Project Server,
 * search and Office web products. The whole lookup is one static Guid-keyed dictionary, filled
 * once when the type initializes.
 */
namespace SelsaRen.Common.SharePointLoader.Code.Resources
{
    /// <summary>
    /// Has no instance state: its only member is static, so creating an instance gives access to
    /// nothing more than the class name does.
    /// </summary>
    public class LicenseTypes
    {
        /// <summary>
        /// Keys are compared as Guid values, not text, and the Guid(string) constructor ignores
        /// letter case. An identifier parsed from lowercase text therefore finds the same entry as
        /// the uppercase literals here. A literal that fails to parse, or a repeated Guid, throws
        /// during type initialization, which makes the first access fail with
        /// TypeInitializationException. An unlisted identifier throws KeyNotFoundException through
        /// the indexer, while TryGetValue returns false. Trial and preview editions have their own
        /// keys, so the returned name tells them apart from the full editions.
        /// </summary>
        public static System.Collections.Generic.Dictionary<System.Guid, string> Licenses = new System.Collections.Generic.Dictionary<System.Guid, string>
        {
            { new System.Guid("435D4D60-F4CF-421D-ABC8-129E4B57F7A6"),"SharePoint Foundation 2016" },
            { new System.Guid("4F593424-7178-467A-B612-D02D85C56940"),"SharePoint Server 2016 with Standard Client Access License" },
            { new System.Guid("642FB36F-0459-4E42-B1E4-5D7AFDC900C3"),"SharePoint Server 2016 Trial with Standard Client Access License" },
            { new System.Guid("716578D2-2029-4FF2-8053-637391A7E683"),"SharePoint Server 2016 with Enterprise Client Access License" },
            { new System.Guid("5DB351B8-C548-4C3C-BFD1-82308C9A519B"),"SharePoint Server 2016 Trial with Enterprise Client Access License" },
            { new System.Guid("760115A6-CAC6-4332-A753-4FFCD48E55AC"),"SharePoint 2016 for Internet Sites, Standard" },
            { new System.Guid("AFE6DC2F-8CC3-4DD6-A041-9D61EF1A7552"),"SharePoint 2016 for Internet Sites Trial, Standard" },
            { new System.Guid("EC94B650-6455-46FC-BC70-293A6A3898A0"),"SharePoint 2016 for Internet Sites, Enterprise" },
            { new System.Guid("7F361AF8-17D5-4E98-B95C-31B50777F27F"),"SharePoint 2016 for Internet Sites Trial, Enterprise" },
            { new System.Guid("2A4BD395-D598-491C-803A-14F01FB8AFAB"),"Project Server 2016 Preview" },
            { new System.Guid("D18832CC-8F17-4E66-87FB-9252456BBA4C"),"Project Server 2016 Preview Trial" },
            { new System.Guid("35466B1A-B17B-4DFB-A703-F74E2A1F5F5E"),"Project Server 2013" },
            { new System.Guid("BC7BAF08-4D97-462C-8411-341052402E71"),"Project Server 2013 Preview" },
            { new System.Guid("C5D855EE-F32B-4A1C-97A8-F0A28CE02F9C"),"SharePoint Server 2013" },
            { new System.Guid("CBF97833-C73A-4BAF-9ED3-D47B3CFF51BE"),"SharePoint Server 2013 Preview" },
            { new System.Guid("B7D84C2B-0754-49E4-B7BE-7EE321DCE0A9"),"SharePoint Server 2013 Enterprise" },
            { new System.Guid("298A586A-E3C1-42F0-AFE0-4BCFDC2E7CD0"),"SharePoint Server 2013 Enterprise Preview" },
            { new System.Guid("D6B57A0D-AE69-4A3E-B031-1F993EE52EDC"),"Microsoft Office Online" },
            { new System.Guid("9FF54EBC-8C12-47D7-854F-3865D4BE8118"),"SharePoint Foundation 2013" },
            { new System.Guid("BEED1F75-C398-4447-AEF1-E66E1F0DF91E"),"SharePoint Foundation 2010" },
            { new System.Guid("1328E89E-7EC8-4F7E-809E-7E945796E511"),"Search Server Express 2010" },
            { new System.Guid("B2C0B444-3914-4ACB-A0B8-7CF50A8F7AA0"),"SharePoint Server 2010 Standard Trial" },
            { new System.Guid("3FDFBCC8-B3E4-4482-91FA-122C6432805C"),"SharePoint Server 2010 Standard" },
            { new System.Guid("88BED06D-8C6B-4E62-AB01-546D6005FE97"),"SharePoint Server 2010 Enterprise Trial" },
            { new System.Guid("D5595F62-449B-4061-B0B2-0CBAD410BB51"),"SharePoint Server 2010 Enterprise" },
            { new System.Guid("BC4C1C97-9013-4033-A0DD-9DC9E6D6C887"),"Search Server 2010 Trial" },
            { new System.Guid("08460AA2-A176-442C-BDCA-26928704D80B"),"Search Server 2010" },
            { new System.Guid("84902853-59F6-4B20-BC7C-DE4F419FEFAD"),"Project Server 2010 Trial" },
            { new System.Guid("ED21638F-97FF-4A65-AD9B-6889B93065E2"),"Project Server 2010" },
            { new System.Guid("926E4E17-087B-47D1-8BD7-91A394BC6196"),"Office Web Companions 2010" }
        };
    }
}
