/*
 * Holds the Tableau metadata loaded for one server in a static field and hands it to the
 * generators. TableauServerConection must run before GetTableauServerMetadata returns anything but
 * null. Each call replaces both the stored loader and the static sign-in settings.
 */
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauLoader.AppLogic;
using System;

namespace SelsaRen.Common.Documenter.TableauGenerators
{
    public class TableauServerConnection
    {
        private static TableauMetadataLoader TableauServerMetadata;
        public static TableauMetadataLoader GetTableauServerMetadata()
        {
            return TableauServerMetadata;
        }
        public static void TableauServerConection(Tuple<string, string, string, string> m_server)
        {
            // The tuple's second, third and first items are passed to the loader in that order.
            TableauMetadataLoader metadataLoader = new TableauMetadataLoader(m_server.Item2, m_server.Item3, m_server.Item1);
            // An empty fourth item selects HTTP with a version from CheckVersion. Any other value,
            // null included, selects HTTPS and V3_5.
            if (m_server.Item4 == "")
            {
                TableauLoaderSignIn.VERSION = CheckServerVersion.CheckVersion();
                TableauLoaderSignIn.PROTOCOL = ServerProtocol.HTTP;
            }
            else
            {
                TableauLoaderSignIn.VERSION = ServerVersion.V3_5;
                TableauLoaderSignIn.PROTOCOL = ServerProtocol.HTTPS;
            }
            TableauLoaderSignIn.CONTENTURL = m_server.Item4;
            metadataLoader.ReloadAllMetadata();
            // The loader is stored only after ReloadAllMetadata returns, so a reload that throws
            // leaves the previous loader in place.
            TableauServerMetadata = metadataLoader;
        }
    }
}
