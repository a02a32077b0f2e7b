/*
 * Probes a Tableau server by sending a sign-in request built for the V10 REST layout, and reports
 * V10 if the whole exchange succeeds and V9 otherwise. CheckVersion builds a private instance from
 * the credentials in TableauMetadataLoader's static properties, so those must be set first.
 * ExecuteRequest fills the XML template, posts it, reads the response and parses it as XML. It
 * logs the stage that failed before rethrowing, so CheckVersion can fall back to V9.
 */
using System;
using System.Net;
using System.IO;
using System.Security;
using SelsaRen.Common.TableauLoader.Properties;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.TableauLoader.AppLogic
{
    public class CheckServerVersion : TableauServerRequestBase
    {
        /// <summary>
        /// Each double-brace placeholder is replaced in ExecuteRequest after its value is
        /// XML-escaped, so quotes, ampersands or angle brackets in a password stay inside the
        /// attribute.
        /// </summary>
        private const string xmlLogIn =
            "<tsRequest>" +
            "  <credentials name=\"{{iwsUserName}}\"" +
            "    password=\"{{iwsPassword}}\" >" +
            "  <site contentUrl=\"{{iwsSiteUrl}}\" />" +
            " </credentials></tsRequest>";

        private readonly TableauServerUrls m_onlineUrls;
        private readonly string m_password;
        private readonly string m_userName;
        private readonly string m_siteUrlSegment;

        private CheckServerVersion(TableauServerUrls url, string username, string password)
        {
            m_onlineUrls = url;
            m_userName = username;
            m_password = password;
            m_siteUrlSegment = url.SiteUrlSegement;
        }

        /// <summary>
        /// Check the current server version
        /// </summary>
        /// <returns>Server version V9 or V10</returns>
        public static ServerVersion CheckVersion()
        {
            try
            {
                // The site segment is empty and the version is fixed at V10, so the request goes
                // to the V10 check URL for the default site.
                var tsl = new CheckServerVersion(
                                new TableauServerUrls(ServerProtocol.OnlineTableau, TableauMetadataLoader.Url, "", 1000, ServerVersion.V10),
                                    TableauMetadataLoader.Username, TableauMetadataLoader.Password);
                tsl.ExecuteRequest();
                Logger.Info("Server version is V10"); 
                return ServerVersion.V10;
            }
            catch
            {
                // Any exception from any stage, such as an unreachable server or rejected
                // credentials, yields V9; there is no separate error result.
                Logger.Info("Server version is V9");
                return ServerVersion.V9;
            }

        }

        private void ExecuteRequest()
        {
            var webRequest = WebRequest.Create(m_onlineUrls.UrlCheckVersion);

            string xml = xmlLogIn;
            xml = xml.Replace("{{iwsUserName}}", SecurityElement.Escape(m_userName));
            xml = xml.Replace("{{iwsPassword}}", SecurityElement.Escape(m_password));
            xml = xml.Replace("{{iwsSiteUrl}}", SecurityElement.Escape(m_siteUrlSegment));
            AssertTemplateFullyReplaced(xml);

            WebResponse webResponse;
            try
            {
                SendPostContents(webRequest, xml);
            }
            catch (System.Exception e)
            {
                Logger.Error("CheckVersion failed at sign in request: " + e.Message); 
                // A bare throw keeps the original stack trace, and the same log-then-rethrow
                // pattern at each stage shows which step failed.
                throw;
            }
            try
            {
                webResponse = webRequest.GetResponse();
            }
            catch (System.Exception e)
            {
                Logger.Error("CheckVersion failed at webRequest: " + e.Message); 
                throw;
            }
            try
            {
                GetWebResponseAsXml(webResponse);
            }
            catch (System.Exception e)
            {
                Logger.Error("CheckVersion failed at XML Parsing: " + e.Message); 
                throw;
            }
        }
    }
}
