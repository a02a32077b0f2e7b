/*
 * Requests and checks a product activation, either online or from a code the user types in, and
 * keeps the outcome of the last attempt in static fields. Automatically builds an
 * ActivationResponse, whose constructor sends an HTTP GET carrying the escaped product, key,
 * hardware and build data and parses the returned XML into its properties. A reason code of "0"
 * lets the received codes be written to the ActivationManager and checked; any other code is
 * thrown as ActivationErrorException. Manually skips the server and checks a given code directly.
 * Callers read LastActivationReasonCode, LastActivationReason and WebErrorOccured after either
 * call, and these static fields are shared by all callers.
 */
using System;
using System.IO;
using System.Management;
using System.Text;
using System.Xml;
using Microsoft.Win32;

namespace SelsaRen.Common.Activation
{
    /// <summary>
    /// Activation manager class.
    /// </summary>
    public static class Activate
    {
        /// <summary>
        /// Reason code from the latest server response. Only Automatically assigns it, so it keeps
        /// its earlier value when the request or parse fails before a response exists, and after
        /// Manually.
        /// </summary>
        private static string m_ReasonCode;

        /// <summary>
        /// Message about the last attempt: the server's reason text, an invalid-code message, a
        /// message built from a caught exception, or "OK" after a successful manual check.
        /// </summary>
        private static string m_Reason;

        /// <summary>
        /// True when the last automatic attempt failed with a network error or an unparsable
        /// response. It is reset to false at the start of each automatic attempt and after an
        /// unexpected exception.
        /// </summary>
        private static bool m_WebErrorOccured;

        /// <summary>
        /// Holds one server answer. It is filled only during construction, so each instance
        /// reflects exactly one request.
        /// </summary>
        public class ActivationResponse
        {
            #region Activation Process Constants
            /// <summary>
            /// Template for the automatic request. Placeholders 1 to 3 receive escaped strings,
            /// while 0 and 4 are integers inserted as they are.
            /// </summary>
            private const string ActivationResponseFormatString = "http://www.selsaren.com/activation/automatic/?productid={0}&unlockcode={1}&hdid={2}&majorbuild={3}&minorversion={4}";
            /// <summary>
            /// Element names the parser compares against exactly, case included; the root element
            /// must be ResponseInfo.
            /// </summary>
            private const string ResponseInfo = "ResponseInfo";
            private const string ProductIdTag = "ProductId";
            private const string UnlockCodeTag = "UnlockCode";
            private const string HardwareIdTag = "HardwareId";
            private const string ActivationCodeTag = "ActivationCode";
            private const string ReasonCodeTag = "ReasonCode";
            private const string ReasonTag = "Reason";
            private const string ReactivationTag = "Reactivation";
            private const string ExplanationTag = "Explanation";
            private const string ResolutionTag = "Resolution";
            #endregion

            /// <summary>
            /// Every parsed field starts as an empty string, so a tag missing from the response
            /// leaves its property empty rather than null.
            /// </summary>
            private string m_ProductId = string.Empty;

            private string m_UnlockCode = string.Empty;

            private string m_HardwareId = string.Empty;

            private string m_ActivationCode = string.Empty;

            private string m_ReasonCode = string.Empty;

            private string m_Reason = string.Empty;

            private string m_Reactivation = string.Empty;

            private string m_Explanation = string.Empty;

            private string m_Resolution = string.Empty;

            /// <summary>
            /// Raw response body with its line breaks removed, kept so callers can inspect what the
            /// server sent.
            /// </summary>
            private readonly string m_ResponseText;

            /// <summary>
            /// Network I/O and XML parsing both happen inside the constructor. A WebException or
            /// XmlException from either step leaves no instance, and Automatically turns these into
            /// a false result.
            /// </summary>
            public ActivationResponse(int productId, string unlockCode, string hardwareId, string majorBuild, int minorVersion)
            {
                m_ResponseText = GetServerResponse(productId, unlockCode, hardwareId, majorBuild, minorVersion);
                AddResponseToBuffer(m_ResponseText);
            }

            /// <summary>
            /// Creates a string for debugging purposes 
            /// </summary>
            public override string ToString()
            {
                // Joins the identity and result fields as name = value pairs separated by
                // semicolons, with the activation code in brackets. Explanation, Resolution and
                // the raw text are not included.
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("productId = {0};", ProductId);
                sb.AppendFormat("unlockCode = {0};", UnlockCode);
                sb.AppendFormat("hardwareId = {0};", HardwareId);
                sb.AppendFormat("activationCode = [{0}];", ActivationCode);
                sb.AppendFormat("reasonCode = {0};", ReasonCode);
                sb.AppendFormat("reason = {0};", Reason);
                sb.AppendFormat("reactivation = {0};", Reactivation);
                return sb.ToString();
            }

            public string ProductId
            {
                get { return m_ProductId; }
                private set { m_ProductId = value; }
            }

            public string UnlockCode
            {
                get { return m_UnlockCode; }
                private set { m_UnlockCode = value; }
            }

            public string HardwareId
            {
                get { return m_HardwareId; }
                private set { m_HardwareId = value; }
            }

            public string ActivationCode
            {
                get { return m_ActivationCode; }
                private set { m_ActivationCode = value; }
            }

            public string ReasonCode
            {
                get { return m_ReasonCode; }
                private set { m_ReasonCode = value; }
            }

            public string Reason
            {
                get { return m_Reason; }
                private set { m_Reason = value; }
            }

            public string Reactivation
            {
                get { return m_Reactivation; }
                private set { m_Reactivation = value; }
            }

            /// <summary>
            /// Explanation and Resolution have no setter; the parser writes their backing fields
            /// directly.
            /// </summary>
            public string Explanation
            {
                get { return m_Explanation; }
            }

            public string Resolution
            {
                get { return m_Resolution; }
            }

            public string ResponseText
            {
                get { return m_ResponseText; }
            }

            /// <summary>
            /// Gets the response from the activation server.
            /// </summary>
            private static string GetServerResponse(int productId, string unlockCode, string hardwareId, string majorBuild, int minorVersion)
            {
                // Escapes each string argument so that every character becomes a percent code; for
                // example, unlock code "AB" is sent as "%41%42".
                string activationResponseFormatStringUrl = string.Format(ActivationResponseFormatString, productId, EscapeUrlParam(unlockCode), EscapeUrlParam(hardwareId), EscapeUrlParam(majorBuild), minorVersion);

                System.Net.HttpWebRequest wr = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(activationResponseFormatStringUrl);
                // GetResponse throws WebException for connection failures and for error status
                // codes, and the exception propagates out through the constructor.
                using (System.Net.HttpWebResponse resp = (System.Net.HttpWebResponse)wr.GetResponse())
                using (Stream respStream = resp.GetResponseStream())
                {
                    Encoding enc = Encoding.GetEncoding("utf-8");
                    StreamReader sr = new StreamReader(respStream, enc);
                    // Reads line by line and appends without separators. A body of "<a>" and
                    // "</a>" on two lines becomes "<a></a>", and line breaks inside text content
                    // are lost too.
                    string result = sr.ReadLine();
                    StringBuilder sb = new StringBuilder();
                    while (result != null)
                    {
                        sb.Append(result);
                        result = sr.ReadLine();
                    }
                    sr.Close();
                    resp.Close();
                    return sb.ToString();
                }
            }

            private void AddResponseToBuffer(string response)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the response.
                doc.XmlResolver = null;
                doc.LoadXml(response);
                XmlElement element = doc.DocumentElement;

                // If the root is missing or is not ResponseInfo, every property stays empty.
                // Automatically then sees a reason code other than "0" and throws
                // ActivationErrorException.
                if (element != null && ResponseInfo == element.Name)
                {
                    // Only direct children are examined. Unknown names are ignored, a repeated tag
                    // keeps its last occurrence, and InnerText flattens any nested markup into
                    // text.
                    foreach (XmlNode node in element.ChildNodes)
                    {
                        if (ProductIdTag == node.Name)
                        {
                            this.ProductId = node.InnerText;
                        }
                        else if (UnlockCodeTag == node.Name)
                        {
                            this.UnlockCode = node.InnerText;
                        }
                        else if (HardwareIdTag == node.Name)
                        {
                            this.HardwareId = node.InnerText;
                        }
                        else if (ActivationCodeTag == node.Name)
                        {
                            this.ActivationCode = node.InnerText;
                        }
                        else if (ReasonCodeTag == node.Name)
                        {
                            this.ReasonCode = node.InnerText;
                        }
                        else if (ReasonTag == node.Name)
                        {
                            this.Reason = node.InnerText;
                        }
                        else if (ReactivationTag == node.Name)
                        {
                            this.m_Reactivation = node.InnerText;
                        }
                        else if (ExplanationTag == node.Name)
                        {
                            this.m_Explanation = node.InnerText;
                        }
                        else if (ResolutionTag == node.Name)
                        {
                            this.m_Resolution = node.InnerText;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the activation code from the activation server and 
        /// writes it to the registration part of the activation manager 
        /// if manager's activation machine's hardware id matches the hardware id received from the server.
        /// </summary>
        /// <param name="manager">Activation manager to get the hardware information and to write the received information to.</param>
        /// <exception cref="ActivationErrorException">When server returns an error. The ResponseCode will indicate the error type.</exception>
        public static bool Automatically(ActivationManager manager, string productKey, int minorVersion)
        {
            try
            {
                // Cleared first so that a flag from an earlier failed attempt does not carry over
                // to this one.
                m_WebErrorOccured = false;
                ActivationResponse response = new ActivationResponse(manager.ProductId, productKey, manager.HardwareId, manager.MajorBuildVersion, minorVersion);
                // Stored before the outcome is judged, so LastActivationReasonCode and
                // LastActivationReason describe this response even when an exception is thrown
                // below.
                m_ReasonCode = response.ReasonCode;
                m_Reason = response.Reason;

                bool result;

                // Only the exact string "0" means success. An empty code from a missing tag falls
                // to the exception branch.
                if (m_ReasonCode == "0")
                {
                    // Writes the unlock code echoed by the server, not the productKey argument,
                    // then relies on the manager's own validation of the stored code.
                    manager.WriteActivationInformation(response.UnlockCode, response.ActivationCode);
                    result = manager.ActivationCodeIsValid;

                    if (!result)
                    {
                        // Replaces the server's reason text so the caller learns that the code
                        // failed local validation, for example "Invalid activation code [XYZ]".
                        m_Reason = string.Format("Invalid activation code [{0}]", response.ActivationCode);
                    }
                }
                else
                {
                    throw new ActivationErrorException(manager, productKey, response);
                }

                return result;
            }
            catch (ActivationErrorException)
            {
                // This catch must stay ahead of the general Exception handler. Without it, the
                // server error would be swallowed and turned into a false result.
                throw;
            }
            catch (System.Net.WebException ex)
            {
                // Covers connection failures and error status codes. The stored message appends
                // the exception text after a blank line.
                m_WebErrorOccured = true;
                m_Reason = string.Format("Network error occurred during activation.\n\n{0}", ex.Message);
                return false;
            }
            catch (XmlException ex)
            {
                // An unparsable body is also flagged as a web error, since the problem lies in
                // what the server returned.
                m_WebErrorOccured = true;
                m_Reason = string.Format("Invalid response received from the server.\n\n{0}", ex.Message);
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure, such as a manager property throwing, is reported as false
                // without the web error flag.
                m_WebErrorOccured = false;
                m_Reason = string.Format("An unknown exception occurred when trying to contact the server.\n\n{0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks whether the supplied activation code corresponds to the supplied key on the manager's hardware.
        /// </summary>
        /// <param name="manager">The activation manager to use for checking.</param>
        /// <param name="productKey">The product's specific key.</param>
        /// <param name="activationCode">The activation code to check.</param>
        /// <returns><b>True</b> if it does correspond, <b>false</b> otherwise.</returns>
        public static bool Manually(ActivationManager manager, string productKey, string activationCode)
        {
            // Writes the given key and code into the manager before asking it for validity, so an
            // invalid code is still stored. LastActivationReasonCode and WebErrorOccured are left
            // as they were.
            manager.WriteActivationInformation(productKey, activationCode);
            bool result = manager.ActivationCodeIsValid;
            if (!result)
            {
                m_Reason = string.Format("Invalid activation code [{0}]", activationCode);
            }
            else
            {
                m_Reason = "OK";
            }
            return result;
        }

        /// <summary>
        /// Gets the reason code of the last performed activation.
        /// </summary>
        /// <value>The reason code of the last performed activation.</value>
        public static string LastActivationReasonCode
        {
            get { return m_ReasonCode; }
        }

        /// <summary>
        /// Gets the reason of the last performed activation.
        /// </summary>
        /// <value>The reason of the last performed activation.</value>
        public static string LastActivationReason
        {
            get { return m_Reason; }
        }

        /// <summary>
        /// Builds a link for activating by hand with the same values as the automatic request, but
        /// under activationkey instead of unlockcode. productId and minorVersion are inserted
        /// unescaped.
        /// </summary>
        public static string GenerateManualActivationUrl(ActivationManager manager, string productKey, int minorVersion)
        {
            const string format =
                "http://www.selsaren.com/activation/?productid={0}&activationkey={1}&hdid={2}&majorbuild={3}&minorversion={4}";

            return string.Format(format, manager.ProductId, EscapeUrlParam(productKey), EscapeUrlParam(manager.HardwareId), EscapeUrlParam(manager.MajorBuildVersion), minorVersion);
        }

        /// <summary>
        /// Percent-encodes every character, letters and digits included, as % followed by its
        /// UTF-16 code in lowercase hex; for example, "a-1" becomes "%61%2d%31". A null value
        /// throws NullReferenceException in the loop.
        /// </summary>
        private static string EscapeUrlParam(string value)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                sb.AppendFormat("%{0:x}", (int)c);
            }
            return sb.ToString();
        }

        public static bool WebErrorOccured
        {
            get { return m_WebErrorOccured; }
        }
    }
}
