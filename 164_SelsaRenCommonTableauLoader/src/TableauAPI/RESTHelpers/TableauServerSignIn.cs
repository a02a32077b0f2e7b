using System.Net;
using System.Security;
using System.Xml;

namespace SelsaRen.Common.TableauAPI.RESTHelpers
{
    /// <summary>
    /// Signs in to one site and keeps the session token the later requests send.
    /// </summary>
    public class TableauServerSignIn : TableauServerRequestBase
    {
        private const string xmlLogIn =
            "<tsRequest>" +
            "  <credentials name=\"{{iwsUserName}}\"" +
            "    password=\"{{iwsPassword}}\" >" +
            "  <site contentUrl=\"{{iwsSiteUrl}}\" />" +
            " </credentials></tsRequest>";

        private readonly string m_password;
        private readonly string m_userName;

        public TableauServerSignIn(TableauServerUrls urls, string userName, string password)
        {
            ServerUrls = urls;
            m_userName = userName;
            m_password = password;
        }

        public string LogInAuthToken { get; private set; }

        public TableauServerUrls ServerUrls { get; }

        public string SiteId { get; private set; }

        public string UserId { get; private set; }

        public void ExecuteRequest()
        {
            var webRequest = WebRequest.Create(ServerUrls.UrlLogin);
            string xml = xmlLogIn
                .Replace("{{iwsUserName}}", SecurityElement.Escape(m_userName ?? string.Empty))
                .Replace("{{iwsPassword}}", SecurityElement.Escape(m_password ?? string.Empty))
                .Replace("{{iwsSiteUrl}}", SecurityElement.Escape(ServerUrls.SiteUrlSegement));
            AssertTemplateFullyReplaced(xml);
            SendPostContents(webRequest, xml);

            XmlDocument document = GetWebResponseAsXml(webRequest.GetResponse());
            XmlNamespaceManager manager = CreateNamespaceManager(document);
            var credentials = (XmlElement)document.SelectSingleNode("//iwsOnline:credentials", manager);
            LogInAuthToken = Attribute(credentials, "token");
            SiteId = Attribute((XmlElement)document.SelectSingleNode("//iwsOnline:credentials/iwsOnline:site", manager), "id");
            UserId = Attribute((XmlElement)document.SelectSingleNode("//iwsOnline:credentials/iwsOnline:user", manager), "id");
        }
    }
}
