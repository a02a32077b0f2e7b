/*
 * Holds process-wide sign-in state. SignIn rebuilds URL and SIGNIN from PROTOCOL, VERSION,
 * CONTENTURL and TableauMetadataLoader's credentials, then runs the sign-in request. Callers set
 * CONTENTURL before calling, and other code reads URL and SIGNIN afterwards.
 */
using SelsaRen.Common.TableauLoader.Properties;
using SelsaRen.Common.TableauAPI.RESTHelpers;
using SelsaRen.Common.TableauAPI.RESTRequests;
using SelsaRen.Common.TableauAPI.ServerData;

namespace SelsaRen.Common.TableauLoader.AppLogic
{
    public static class TableauLoaderSignIn
    {
        public static string CONTENTURL = string.Empty;

        public static ServerProtocol PROTOCOL;
        public static TableauServerSignIn SIGNIN;
        public static TableauServerUrls URL;
        public static ServerVersion VERSION;

        public static void SignIn()
        {
            URL = new TableauServerUrls(PROTOCOL, TableauMetadataLoader.Url, CONTENTURL, 1000, VERSION);
            SIGNIN = new TableauServerSignIn(URL, TableauMetadataLoader.Username, TableauMetadataLoader.Password);
            SIGNIN.ExecuteRequest();
        }
    }
}
