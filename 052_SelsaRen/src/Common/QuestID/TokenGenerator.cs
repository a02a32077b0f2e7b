/*
 * Lazily created singleton that exchanges an authorization code or a refresh token for a token set
 * at the OIDC token endpoint. The constructor picks the client id, secret and base URL by whether
 * ProductInfo reports a development machine. Both public methods share one routine. It
 * form-encodes and posts the request, deserializes the JSON reply into a QuestIDToken and fills
 * Email from the access token's email claim. HTTP failures become ApplicationException.
 */
using System;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Licensing;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using Newtonsoft.Json;

namespace SelsaRen.Common.QuestID
{
    public class TokenGenerator
    {
        #region Constants
        /// <summary>
        /// This text fills the grant_type slot of POST_DATA. Example: code "abc" yields a body
        /// starting "grant_type=authorization_code&amp;code=abc&amp;client_id=".
        /// </summary>
        private const string AUTHORIZATION_DATA = "authorization_code&code={0}";
        /// <summary>
        /// The slots are {0} the grant part, {1} the client id, {2} the escaped redirect URL and
        /// {3} the client secret.
        /// </summary>
        private const string POST_DATA = "grant_type={0}&client_id={1}&redirect_uri={2}&client_secret={3}";
        /// <summary>
        /// Like AUTHORIZATION_DATA, but it carries the refresh token.
        /// </summary>
        private const string REFRESH_DATA = "refresh_token&refresh_token={0}";
        #endregion Constants

        #region Private fields
        private string m_secretCode;
        #endregion Private fields

        #region Public properties
        public string ClientId { get; }
        #endregion Public properties

        #region Constructors
        /// <summary>
        /// The constructor is private, so Instance is the only source of an object, and its values
        /// stay fixed for the process.
        /// </summary>
        private TokenGenerator()
        {
            if (ProductInfo.Instance.IsDevelopmentMachine)
            {
                ClientId = "YOUR_DEV_CLIENT_ID";
                m_secretCode = "YOUR_DEV_CLIENT_SECRET";
                OidcBaseUrl = "https://id-qa.sso.example/auth/realms/main/protocol/openid-connect";
            }
            else
            {
                ClientId = "YOUR_CLIENT_ID";
                m_secretCode = "YOUR_CLIENT_SECRET";
                OidcBaseUrl = "https://id.sso.example/auth/realms/main/protocol/openid-connect";
            }
        }

        /// <summary>
        /// Get singleton instance of TokenGenerator
        /// </summary>
        public static TokenGenerator Instance => s_instance.Value;

        /// <summary>
        /// With the default thread-safe mode, Lazy runs the constructor once, on first access to
        /// Instance.
        /// </summary>
        private static readonly Lazy<TokenGenerator> s_instance = new Lazy<TokenGenerator>(() => new TokenGenerator());
        #endregion Constructors

        #region Public properties
        public string OidcBaseUrl { get; }
        #endregion Public properties

        #region Private methods
        /// <summary>
        /// ReadJwtToken only decodes the token. First throws InvalidOperationException when there
        /// is no email claim, and that exception is not caught by GetAccessToken.
        /// </summary>
        private void ExtractEmail(QuestIDToken token)
        {
            var tokenHandler = new JwtSecurityTokenHandler();
            var securityToken = tokenHandler.ReadJwtToken(token.AccessToken);
            var email = securityToken.Claims.First(s => s.Type == "email");
            token.Email = email.Value;
        }

        private QuestIDToken GetAccessToken(bool isAuthorizationToken, string token)
        {
            try
            {
                WebRequest request = WebRequest.Create(OidcBaseUrl + "/token");
                string data = String.Format(isAuthorizationToken ? AUTHORIZATION_DATA : REFRESH_DATA, token);
                string postData = String.Format(POST_DATA, data, ClientId, Uri.EscapeDataString(LicenseManager.Instance.QuestIdRedirectUrl), m_secretCode);

                // ContentLength must equal the byte count written to the request stream below.
                byte[] byteArray = Encoding.ASCII.GetBytes(postData);          
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = byteArray.Length;
                // On timeout, the WebException has no Response, so the caller gets only the
                // message.
                request.Timeout = 10000;
                using (Stream dataStream = request.GetRequestStream())
                    dataStream.Write(byteArray, 0, byteArray.Length);            

                // GetResponse throws WebException for error status codes, which sends server
                // errors to the catch block.
                var response = request.GetResponse() as HttpWebResponse;
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    var json = reader.ReadToEnd();
                    QuestIDToken questIdToken = JsonConvert.DeserializeObject<QuestIDToken>(json);
                    ExtractEmail(questIdToken);
                    return questIdToken;
                }
            }
            catch (WebException ex)
            {
                if (ex.Response == null)
                    throw new ApplicationException(ex.Message);
                // When the server replied, its response body becomes the exception message.
                throw new ApplicationException(new StreamReader(ex.Response.GetResponseStream()).ReadToEnd());
            }
        }
        #endregion Private methods

        #region Public methods
        /// <summary>
        /// Get authentication token from authorization response
        /// </summary>
        /// <param name="token">token reterived from authentication response</param>
        public QuestIDToken GetAuthorizationCode(string token)
        {
            return GetAccessToken(true, token);
        }

        /// <summary>
        /// Refresh authentication token
        /// </summary>
        /// <param name="token">token reterived from authentication response</param>
        public QuestIDToken GetRefreshToken(string token)
        {
            return GetAccessToken(false, token);
        }
        #endregion Public methods
    }
}
