/*
 * Keeps a sign-in token in an XML file and decides on each request whether to reuse it, refresh it
 * or ask for an interactive login. Age is judged from the file's last write time. After 5 minutes
 * the access token counts as expired, and after 30 days the whole token does. Login passes an
 * authorization URL to the ShowLogin handler and pulls the code out of the returned string.
 * TokenGenerator exchanges that code, or the stored refresh token, for a new token set, and
 * rewriting the file restarts both age clocks.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using SelsaRen.Common.Licensing;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.QuestID
{
    class QuestIDController
    {
        #region Constants
        /// <summary>
        /// Beyond this many days since the last file write, TokenExpired reports true and a new
        /// login is needed.
        /// </summary>
        private const int DAYS_BEFORE_EXPIRE = 30;

        private const int DAYS_BEFORE_REFRESH = 23;

        private const string LOGIN_URI = "{0}/auth?client_id={1}&redirect_uri={2}&state=empty&response_mode=fragment&response_type=code&scope=offline_access";

        private const string LOGOUT_URI = "{0}/logout?client_id={1}&redirect_uri={2}&state=empty&response_mode=fragment&response_type=code&scope=offline_access";

        /// <summary>
        /// Beyond this many minutes since the last write, the stored access token is not returned
        /// and a refresh is tried.
        /// </summary>
        private const int MINUTES_BEFORE_ACCESS_TOKEN_EXPIRE = 5;

        public const int NONCE_LENGTH = 16;

        private const string QUEST_ID_TOKEN_FILENAME = "QuestId.xml";
        #endregion Constants

        #region Public events
        /// <summary>
        /// Receives the login or logout URL and returns the resulting string. For login, a null or
        /// empty result makes Login return false, and with no handler attached Login always fails.
        /// </summary>
        public event Func<string, string> ShowLogin;
        #endregion Public events

        #region Constructors
        public QuestIDController()
        {
            // The path is fixed at construction, inside CommonSettings.CommonFolderPath.
            QuestIdTokenPath = Path.Combine(CommonSettings.CommonFolderPath, QUEST_ID_TOKEN_FILENAME);
        }
        #endregion Constructors

        #region Private properties
        private string QuestIdTokenPath { get; }
        #endregion Private properties

        #region Public methods
        /// <summary>
        /// Never starts an interactive login. A missing file or one older than 30 days throws at
        /// once. A file written within 5 minutes is read as-is. Otherwise the token is refreshed
        /// and the newly saved token is read back.
        /// </summary>
        public string GetAccessToken()
        {
            if (!TokenExist() || TokenExpired())
                throw new QuestIdNotValidException();

            if (!AccessTokenExpired())
                return LoadToken().AccessToken;
            if (RefreshToken())
                return LoadToken().AccessToken;

            throw new QuestIdNotValidException();
        }

        public string GetEmail()
        {
            return LoadToken()?.Email;
        }

        public bool GetQuestId()
        {
            if (!TokenExist() || TokenExpired())
                return Login();
            if (!AccessTokenExpired())
                return true;
            // If the refresh fails and the server is reachable, a full login follows. If it is
            // unreachable, a file under 30 days old is still accepted.
            if (!RefreshToken())
            {
                if (NetworkUtils.CheckConnection(TokenGenerator.Instance.OidcBaseUrl))
                    return Login();
            }

            return TokenExist() && !TokenExpired();
        }

        public void Logout()
        {
            // The local file goes first, so sign-out holds even offline. The server logout page is
            // shown only when the server can be reached.
            DeleteToken();

            if (!NetworkUtils.CheckConnection(TokenGenerator.Instance.OidcBaseUrl))
                return;
            
            string uri = string.Format(LOGOUT_URI, TokenGenerator.Instance.OidcBaseUrl, TokenGenerator.Instance.ClientId, LicenseManager.Instance.QuestIdRedirectUrl);
            ShowLogin?.Invoke(uri);
        }
        #endregion Public methods

        #region Private methods
        private bool AccessTokenExpired()
        {
            // A write time in the future counts as expired. File times are local, matching
            // DateTime.Now.
            DateTime writeTime = File.GetLastWriteTime(Path.Combine(QuestIdTokenPath));
            if (writeTime > DateTime.Now)
                return true;
            return DateTime.Now.Subtract(writeTime).TotalMinutes > MINUTES_BEFORE_ACCESS_TOKEN_EXPIRE;
        }

        private void DeleteToken()
        {
            try
            {
                File.Delete(Path.Combine(QuestIdTokenPath));
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        private string ExtractParamFromUrl(string url, string paramName)
        {
            // This matches paramName after '#' or '&', up to the next '&'. Example: for
            // "...#state=empty&code=abc&x=1" and "code", the match is "&code=abc" and "abc" is
            // returned. With no match, Substring on the empty value throws, and Login catches that
            // as a failure.
            Regex regex = new Regex("([#&])" + paramName + "=([^&]+)", RegexOptions.IgnoreCase);
            Match match = regex.Match(url);
            string paramToFind = paramName + "=";
            int paramIndex = match.Value.IndexOf(paramToFind);
            return match.Value.Substring(paramIndex + paramToFind.Length);
        }

        /// <summary>
        /// Any read or XML failure, including a missing file, is logged and yields null. GetEmail
        /// passes that null on.
        /// </summary>
        private QuestIDToken LoadToken()
        {
            try
            {
                using (StreamReader reader = new StreamReader(QuestIdTokenPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(QuestIDToken));
                    return serializer.Deserialize(reader) as QuestIDToken;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return null;
            }
        }

        private bool Login()
        {
            try
            {
                if (!NetworkUtils.CheckConnection(TokenGenerator.Instance.OidcBaseUrl))
                    return false;
                // An existing token is logged out first, which deletes the file and shows the
                // logout page before the login page.
                if (TokenExist())
                    Logout();
                string uri = string.Format(LOGIN_URI, TokenGenerator.Instance.OidcBaseUrl, TokenGenerator.Instance.ClientId, LicenseManager.Instance.QuestIdRedirectUrl);
                string accessToken = ShowLogin?.Invoke(uri);
                if (String.IsNullOrEmpty(accessToken))
                    return false;
                string authorizationCode = ExtractParamFromUrl(accessToken, "code");
                QuestIDToken token = TokenGenerator.Instance.GetAuthorizationCode(authorizationCode);
                return SaveToken(token);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        /// <summary>
        /// A null token from LoadToken and server errors both end in the catch block and yield
        /// false.
        /// </summary>
        private bool RefreshToken()
        {
            try
            {
                QuestIDToken oldToken = LoadToken();
                QuestIDToken tokenQuest = TokenGenerator.Instance.GetRefreshToken(oldToken.RefreshToken);
                return SaveToken(tokenQuest);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        private bool SaveToken(QuestIDToken token)
        {
            try
            {
                // Overwriting the file sets a new write time, which restarts every age check.
                using (StreamWriter writer = new StreamWriter(QuestIdTokenPath))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(QuestIDToken));
                    serializer.Serialize(writer, token);
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                return false;
            }
        }

        private bool ShouldRefreshToken()
        {
            DateTime writeTime = File.GetLastWriteTime(QuestIdTokenPath);
            if (writeTime > DateTime.Now)
                return true;
            return DateTime.Now.Subtract(writeTime).TotalDays >= DAYS_BEFORE_REFRESH;
        }

        private bool TokenExist()
        {
            return File.Exists(QuestIdTokenPath);
        }

        /// <summary>
        /// Example: a file written 31 days ago gives about 31 days, which is above 30, so the
        /// result is true. For a missing file, File.GetLastWriteTime returns a very old time, so it
        /// also counts as expired.
        /// </summary>
        private bool TokenExpired()
        {
            DateTime writeTime = File.GetLastWriteTime(QuestIdTokenPath);
            if (writeTime > DateTime.Now)
                return true;
            return DateTime.Now.Subtract(writeTime).TotalDays > DAYS_BEFORE_EXPIRE;
        }
        #endregion Private methods
    }
}
