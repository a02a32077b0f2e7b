using Newtonsoft.Json;

namespace SelsaRen.Common.QuestID
{
    /// <summary>
    /// Deserialized from the token endpoint's JSON and stored in the file as XML. Email is skipped
    /// from JSON only, so it is still written to the file.
    /// </summary>
    public class QuestIDToken
    {
        #region Public properties

        /// <summary>
        /// Quest ID access token
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Quest ID access expire
        /// </summary>
        [JsonProperty("expires_in")]
        public int ExpiresIn { get; set; }

        /// <summary>
        /// Quest ID refresh expire
        /// </summary>
        [JsonProperty("refresh_expires_in")]
        public int RefreshExpiresIn { get; set; }

        /// <summary>
        /// Quest ID refresh token
        /// </summary>
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Quest ID token type
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [JsonIgnore]
        public string Email { get; set; }

        #endregion Public properties
    }
}
