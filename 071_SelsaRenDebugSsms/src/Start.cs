/*
 * Provides process-wide helpers: settings kept in an XML file beside the executable, optional
 * TripleDES encryption of setting values keyed on the machine name, a log file, a shared
 * connection table, and lookups for SQL object types, encodings and colours. Every settings access
 * goes through the Settings property, which loads the file once and caches the document.
 * getSetting writes a missing value's default into that cached document, and setSetting edits it
 * in place. Loading and decryption failures are logged and answered with defaults or empty values
 * rather than exceptions.
 */
using System;

using System.Collections;
using System.IO;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Drawing;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace SelsaRen.Debug.Ssms{
    public  static class Start
    {
        /// <summary>
        /// This flag is set while Settings reads the file, so a concurrent first read waits instead
        /// of loading in parallel. It is a plain field with no lock.
        /// </summary>
        private static bool isAccessing = false;
        #region "Connections"
        /// <summary>
        /// Connections returns this same instance, so callers add and remove entries on it
        /// directly.
        /// </summary>
        private static Hashtable connList = new Hashtable();
        #endregion
        #region "logging"
        /// <summary>
        /// This public lock serializes log writes. Any other code that locks on it also blocks
        /// logging.
        /// </summary>
        public static object logObj = new object();
        #endregion
        #region "System"

        /// <summary>
        /// Gets the current culture
        /// </summary>
        /// <remarks></remarks>
        public static CultureInfo Culture
        {
            get { return CultureInfo.CurrentCulture; }
        }
        /// <summary>
        /// Gets the connection list
        /// </summary>
        /// <remarks></remarks>
        public static Hashtable Connections
        {
            get { return connList; }
        }
        #endregion
        /// <summary>
        /// Gets the specified setting
        /// </summary>
        /// <param name="setting">The name including xpath</param>
        /// <param name="def">The default value if unset</param>
        /// <returns></returns>
        /// <remarks></remarks>
        ///
        public static string getSetting(bool encrypt, string setting, object def)
        {
            // With encrypt false this is a plain read. With encrypt true, a stored value starting
            // with ENCRYPT is decrypted. Any other value, including a default just written, is
            // returned as read and rewritten encrypted, so later reads find the prefixed form.
            // Example: a default "" encrypts to "", is stored as "ENCRYPT", and reads back as "".
            if (!encrypt)
                return getSetting(setting, def);

            string retVal = getSetting(setting, def);

            if (retVal.StartsWith("ENCRYPT"))
                retVal = Decrypt(retVal.Replace("ENCRYPT", ""));
            else// encrypt for the next time.
                setSetting(encrypt, setting, retVal);
            
            return retVal;
        }

        /// <summary>
        /// An encrypted value is stored as the text ENCRYPT followed by the Base64 ciphertext. The
        /// encrypting getSetting recognizes it by that prefix.
        /// </summary>
        public static void setSetting(bool encrypt, string setting, object value)
        {
            if (!encrypt)
            {
                setSetting(setting, value);
                return;
            }

            setSetting(setting, "ENCRYPT" + Encrypt(value.ToString()));
        }
        /// <summary>
        /// Sets the specified setting
        /// </summary>
        /// <param name="Setting">the name of the setting including xpath</param>
        /// <param name="Value">The value to set the setting to</param>
        /// <remarks>Will create the setting if it does not exist already</remarks>
        public static void setSetting(string Setting, object Value, params string[] Attributes)
        {
            // Works on the cached document from Settings. The final assignment back to Settings
            // reaches an empty setter, so edits exist only in that cached document and are not
            // written to Settings.xml.
            XmlDocument xmldoc = Settings;

            string strAtt = "";
            XmlNode settings;
            XmlNode settingsNode;
            XmlAttribute att;

            // Attributes is read as name/value pairs and turned into an XPath predicate. For
            // example, "name","a","type","b" appended to Conn selects Conn[@name = 'a' and @type =
            // 'b']. An odd count throws IndexOutOfRangeException on the missing value.
            for (int x = 0; x < Attributes.Length; x += 2)
                strAtt += (strAtt != "" ? " and " : "") + String.Format("@{0} = '{1}'", Attributes[x], Attributes[x + 1]);
            if (strAtt != "")
                strAtt = "[" + strAtt + "]";

            // If the Settings node is absent, for example in an empty document left by a failed
            // load, the lookup below throws.
            settings = xmldoc.SelectSingleNode("/msSQLed/Settings");
            //get the setting
            try
            {
                settingsNode = settings.SelectSingleNode(Setting + strAtt);
            }
            catch(Exception ex)
            {
                throw ex;
            }
            // A missing node is created from the Setting text alone, so Setting must be a plain
            // element name on this path. The attributes are added further down.
            if (settingsNode == null)
            {
                //create it
                settingsNode = xmldoc.CreateElement(Setting);
                settings.AppendChild(settingsNode);
            }

            // handle env variables and leading/trailing spaces
            if (Value.ToString().Length != Value.ToString().Trim().Length)
            {
                // A value with leading or trailing whitespace is stored as CDATA so the spaces
                // survive. InnerText is cleared first to drop the previous content.
                XmlCDataSection cdata = xmldoc.CreateCDataSection(Value.ToString());
                settingsNode.InnerText = "";
                settingsNode.AppendChild(cdata);
            }
            else
                settingsNode.InnerText = Value.ToString();

            // Each attribute pair is set on the node, creating the attribute when needed. This
            // gives a newly created node the same attributes the lookup filtered on.
            for (int x = 0; x < Attributes.Length; x += 2)
            {
                att = (XmlAttribute)settingsNode.SelectSingleNode("@" + Attributes[x]);
                if (att == null)
                {
                    att = xmldoc.CreateAttribute(Attributes[x]);
                    settingsNode.Attributes.Append(att);
                }

                att.InnerText = Attributes[x + 1];
            }

            Settings = xmldoc;
        }

        #region Encryption
        /// <summary>
        /// Returns null or empty input unchanged. Otherwise it encrypts the UTF-8 bytes with
        /// TripleDES in its default mode and padding (CBC, PKCS7) and returns Base64. It uses a
        /// fixed IV shared with Decrypt and a 16-byte key built from encryptKey.
        /// </summary>
        internal static string Encrypt(string data, string encryptKey)
        {
            if (data == null || data.Length == 0)
                return data;
            
            System.IO.MemoryStream inStream = new System.IO.MemoryStream();
            
            // Create a new TripleDES service provider
            TripleDES TDESalg = TripleDES.Create();
            
            // Check for a key. If none is supplied use
            // the default key
            if (encryptKey == null || encryptKey.Length == 0)
                encryptKey = "ENCRYPTION_KEY_PLACEHOLDER";

            // An arbitrary IV that must be shared with the decryption code
            byte[] IV = {101, 112, 86, 120, 131, 84, 85, 129};

            // Convert the encryption key to binary code
            byte[] myArray = new byte[16];
            // Each key byte is the low 8 bits of one character, skipping the last character, with
            // zero padding to 16 bytes. For example, "PC01" gives the bytes for 'P', 'C' and '0'
            // followed by 13 zeros. Characters beyond the 16th are dropped.
            for (int count = 0; count < 16; count++)
            {
                if (count < encryptKey.Length - 1)
                    myArray[count] = (byte) encryptKey[count];
                else
                    myArray[count] = 0;
            }
            TDESalg.Key = myArray;
            TDESalg.IV = IV;
            byte[] toEncrypt = Encoding.UTF8.GetBytes(data);

            // Create the crypto stream that transforms a stream using the TripleDES 
            CryptoStream cryptStream = new CryptoStream(inStream, TDESalg.CreateEncryptor(), CryptoStreamMode.Write);
            
            //write the encrypted information out
            cryptStream.Write(toEncrypt, 0, toEncrypt.Length);
            // Closing the CryptoStream flushes the final padded block into inStream. Reading
            // inStream before this point would miss that block.
            cryptStream.Close();

            // return the encrypted string as base64
            string encryptedOutput = Convert.ToBase64String(inStream.ToArray()); 

            return encryptedOutput;
        }

        /// <summary>
        /// Keys on the machine name, so the ciphertext decrypts only where the same name feeds the
        /// key derivation.
        /// </summary>
        internal static string Encrypt(string data)
        {
            return Encrypt(data, Environment.MachineName);
        }

        /// <summary>
        /// Mirrors Encrypt, using the same key derivation and IV: Base64 decode, TripleDES decrypt,
        /// then UTF-8 decode. Any failure is logged as an error and yields an empty string.
        /// Failures include text that is not Base64 and a wrong key that breaks the padding check.
        /// </summary>
        internal static string Decrypt(string data, string decryptKey)
        {
            if (data == null || data.Length == 0)
                return data;

            try
            {
                System.IO.MemoryStream outStream = new System.IO.MemoryStream();
                TripleDES TDESalg = System.Security.Cryptography.TripleDES.Create();
                
                if (decryptKey == null || decryptKey.Length == 0)
                    decryptKey = "ENCRYPTION_KEY_PLACEHOLDER";

                // An arbitrary IV that must be shared between the encrypt
                // and decrypt code
                byte[] IV = { 101, 112, 86, 120, 131, 84, 85, 129 };

                // Convert the encryptedKey to binary code
                byte[] myArray = new byte[16];
                for (int count = 0; count < 16; count++)
                {
                    if (count < decryptKey.Length - 1)
                        myArray[count] = (byte)decryptKey[count];
                    else
                        myArray[count] = 0;
                }
                TDESalg.Key = myArray;
                TDESalg.IV = IV;

                byte[] toDecrypt = Convert.FromBase64String(data); 
                CryptoStream cryptStream = new CryptoStream(outStream, TDESalg.CreateDecryptor(), CryptoStreamMode.Write);
               //write the encrypted information out
                cryptStream.Write(toDecrypt, 0, toDecrypt.Length); 
                // Closing the stream finishes decryption and strips the padding. A padding
                // mismatch throws here.
                cryptStream.Close();
                byte[] output = outStream.ToArray();
                string decrypt = Encoding.UTF8.GetString(output);
                return decrypt;
            }
            catch (Exception ex)
            {
                logMessage("Error decrypting data : " + ex.Message +"\r\n" + ex.StackTrace, true);
            }
            return "";
        }

        /// <summary>
        /// The text must have been encrypted under the same machine name. Otherwise the failure
        /// path returns an empty string.
        /// </summary>
        internal static string Decrypt(string data)
        {
            return Decrypt(data, Environment.MachineName);
        }
        #endregion

        /// <summary>
        /// Gets the specified setting
        /// </summary>
        /// <param name="Setting">Setting to get</param>
        /// <param name="Default">Default value if it is not set</param>
        /// <returns>The value of the setting</returns>
        public static string getSetting(string Setting, object Default, params string[] Attributes)
        {
            // Returns the inner text of the node under the Settings element that matches Setting
            // and any attribute pairs. A missing node is created with Default through setSetting
            // and Default is returned, so each first read records its default in the cached
            // document. Any exception is logged and answered with Default.
            XmlDocument xmldoc = Settings;
            XmlNode settings, setting;

            string strAtt = "";

            try
            {
                // A null or blank name returns Default without touching the document.
                if (Setting == null || Setting.Trim().Length == 0)
                    return Default.ToString();

                for (int x = 0; x < Attributes.Length; x += 2)
                    strAtt += (strAtt != "" ? " and " : "") + String.Format("@{0} = '{1}'", Attributes[x], Attributes[x + 1]);
                if (strAtt != "")
                    strAtt = "[" + strAtt + "]";

                // Each indexer takes the first child element with that name. An absent root makes
                // the second indexer throw, and the catch turns that into Default.
                settings = xmldoc["msSQLed"]["Settings"];
                if (settings == null)
                {
                    logMessage("Error getting /msSQLed/Settings node in settings file. \r\n" + xmldoc.OuterXml, true);
                    return Default.ToString();
                }

                if (strAtt != "")
                    setting = settings.SelectSingleNode(Setting + strAtt);
                else
                    setting = settings.SelectSingleNode(Setting);


                if (setting == null)
                {
                    setSetting(Setting, Default, Attributes);
                    return Default.ToString();
                }

                return setting.InnerText;
            }
            catch (Exception ex)
            {
                logMessage("Error in get setting : (" + Setting + ") " + ex.Message + "\r\n" + ex.StackTrace, true);
                return Default.ToString();
            }
        }

        /// <summary>
        /// Writes an entry when Error is true, or for any message when a command-line argument
        /// equals "log" in any case. The program path, which is the first argument, is checked too.
        /// Each entry appends a timestamp, the message, a dashed separator and a blank line to the
        /// log file in AppPath.
        /// </summary>
        public static void logMessage(string Message, bool Error)
        {
            string[] CommandLine = Environment.GetCommandLineArgs();
            bool Log = false;

            FileStream file = null;
            StreamWriter writer = null;

            // Get the commandline object to see if logging was enabled
            foreach (string str in CommandLine)
            {
                if (str.ToLower(CultureInfo.CurrentCulture) == "log")
                {
                    Log = true;
                    break;
                }
            }                

            if (Error == true || Log == true)
            {
                // The lock serializes writers within this process only. File errors are swallowed,
                // so logging never throws to the caller.
                lock (logObj)
                {
                    try
                    {
                        file = new FileStream(AppPath + "\\apexsqledit.log", FileMode.Append, FileAccess.Write);
                        writer = new StreamWriter(file);

                        writer.WriteLine(DateTime.Now.ToString());
                        writer.WriteLine(Message);
                        writer.WriteLine("-----------------------------------------------------------");
                        writer.WriteLine("");
                    }
                    catch (Exception)
                    {
                        // Dont do anything
                    }
                    // Just to make sure that the stream is closed
                    finally
                    {
                        if (writer != null)
                            writer.Close();

                        if (file != null)
                            file.Close();

                        writer = null;
                        file = null;
                    }
                }
            }
        }
        /// <summary>
        /// This is the folder of the running Windows Forms executable. Settings.xml and the log
        /// file both live there.
        /// </summary>
        public static string AppPath
        {
            get { return Path.GetDirectoryName(Application.ExecutablePath); }
        }
        /// <summary>
        /// Maps SQL Server object type codes, as in sys.objects.type, to readable names after
        /// trimming, so the padded code "U " gives "User Table". Any code not listed gives "Unknown
        /// Type". A null code throws.
        /// </summary>
        public static string getSQLType(string objType)
        {
            switch (objType.Trim())
            {
                case "AF":
                    return "Aggregate Function";
                case "C":
                    return "Check Constraint";
                case "D":
                    return "Default";
                case "F":
                    return "Foreign Key";
                case "PK":
                    return "Primary Key";
                case "PC":
                    return "Assembly Procedure";
                case "FS":
                    return "Assembly Scalar Function";
                case "FT":
                    return "Assembly Table Function";
                case "R":
                    return "Rule";
                case "RF":
                    return "Replication Filter Procedure";
                case "SQ":
                    return "Service Queue";
                case "TA":
                    return "Assembly DML Trigger";
                case "UQ":
                    return "Unique Constraint";
                case "X":
                    return "Extended Procedure";
                case "IT":
                    return "Internal Table";
                case "SN":
                    return "Synonym";
                case "P":
                    return "Stored Procedure";
                case "S":
                    return "System Table";
                case "U":
                    return "User Table";
                case "V":
                    return "View";
                case "FN":
                    return "User Defined Function";
                case "IF":
                    return "Inline-Table Function";
                case "TF":
                    return "Table Function";
                case "TR":
                    return "Trigger";
                default:
                    return "Unknown Type";
            }
        }

        /// <summary>
        /// Compares the stored value with compare, ignoring case, so a stored "TRUE" against "true"
        /// gives true. A missing setting is first written as def, so def is what gets compared.
        /// </summary>
        public static bool getBoolSetting(string setting, object def, string compare, params string[] attributes)
        {
            return String.Compare(getSetting(setting, def, attributes), compare, true) == 0;
        }

        /// <summary>
        /// Holds the cached settings document. It is null until the first Settings read and then
        /// reused for the rest of the process.
        /// </summary>
        private static XmlDocument xmlDoc = null;

        /// <summary>
        /// Reads FileEncoding, defaulting to "Default" and recording that default if the setting is
        /// missing, and maps it to an Encoding. The values "1250" to "1258" select those Windows
        /// code pages. Any unlisted name falls back to Encoding.Default.
        /// </summary>
        public static Encoding getEncoding()
        {
            Encoding enc;
            string encName = getSetting("FileEncoding", "Default");

            switch (encName)
            {
                case "Default":
                    enc = Encoding.Default;
                    if (enc == null)
                        enc = new UTF8Encoding();
                    break;
                case "UTF7":
                    enc = Encoding.UTF7;
                    break;
                case "ASCII":
                    enc = Encoding.ASCII;
                    break;
                case "Unicode":
                    enc = Encoding.Unicode;
                    break;
                case "UTF8":
                    enc = new UTF8Encoding();
                    break;
                case "1250":
                    enc = Encoding.GetEncoding(1250);
                    break;
                case "1251":
                    enc = Encoding.GetEncoding(1251);
                    break;
                case "1252":
                    enc = Encoding.GetEncoding(1252);
                    break;
                case "1253":
                    enc = Encoding.GetEncoding(1253);
                    break;
                case "1254":
                    enc = Encoding.GetEncoding(1254);
                    break;
                case "1255":
                    enc = Encoding.GetEncoding(1255);
                    break;
                case "1256":
                    enc = Encoding.GetEncoding(1256);
                    break;
                case "1257":
                    enc = Encoding.GetEncoding(1257);
                    break;
                case "1258":
                    enc = Encoding.GetEncoding(1258);
                    break;
                default:
                    enc = Encoding.Default;
                    break;
            }

            return enc;
        }

        #region Miscelaneous Settings

        /// <summary>
        /// The getter loads Settings.xml from AppPath once and caches it in xmlDoc. Every path
        /// through the try, including failures, caches its result in the finally. A failed load
        /// therefore leaves a fallback or empty document for the rest of the process.
        /// </summary>
        public static XmlDocument Settings
        {
            get
            {
                XmlDocument retDoc = new XmlDocument();
                retDoc.XmlResolver = null;

                FileStream fs = null;
                StreamReader sr = null;
                string xmlString = "";
                
                int iSec = 0;

                if (xmlDoc != null)
                    return xmlDoc;

                try
                {
                    // While another caller is loading, this polls every 100 ms. After 21 polls,
                    // about 2.1 seconds, it gives up and returns a document built from the last
                    // loaded text, or an empty one if there is none.
                    while (isAccessing)
                    {
                        System.Threading.Thread.Sleep(100);
                        iSec++;
                        // wait till the file is finished loading up to 2 seconds.
                        if (iSec > 20)
                        {
                            if (XmlName.Length != 0)
                                retDoc.LoadXml(XmlName);
                            return retDoc;
                        }
                    }

                    isAccessing = true;

                    try
                    {
                        // FileShare.ReadWrite allows reading even while another process has the
                        // file open for writing.
                        fs = new FileStream(AppPath + "\\Settings.xml", FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                        sr = new StreamReader(fs);

                        xmlString = sr.ReadToEnd();

                        retDoc.LoadXml(xmlString);
                        // Keeps the raw text as a fallback for later loads that fail or time out.
                        XmlName = xmlString;
                    }
                    catch (Exception ex)
                    {
                        logMessage("Error loading settings on first try : " + ex.Message, true);
                        if (XmlName.Length != 0)
                            retDoc.LoadXml(XmlName);
                        return retDoc;
                    }
                    finally
                    {
                        if (sr != null)
                            sr.Close();
                        if (fs != null)
                            fs.Close();
                    }

                }
                // If there is an invalidoperation exception then return an empty document
                catch (InvalidOperationException)
                {
                    if (XmlName.Length != 0)
                        retDoc.LoadXml(XmlName);
                    return retDoc;
                }
                catch (XmlException exml)
                {
                    logMessage("Error in getting settings XmlException : " + exml.Message, true);
                    if (XmlName.Length != 0)
                        retDoc.LoadXml(XmlName);
                    return retDoc;
                }
                catch (Exception ex)
                {
                    logMessage("Error in getting settings Exception : " + ex.Message, true);
                    if (XmlName.Length != 0)
                        retDoc.LoadXml(XmlName);
                    return retDoc;
                }
                finally
                {
                    // This runs for every return inside the try, including the timeout path. The
                    // flag is cleared and whatever document was built becomes the cache.
                    isAccessing = false;
                    xmlDoc = retDoc;
                }

                 return retDoc;
            }

            // Assignments have no effect. setSetting depends on having already edited the cached
            // instance directly.
            set
            {
            }
        }

        /// <summary>
        /// Holds the text of the last successfully loaded settings file, used to rebuild a document
        /// when a later load fails.
        /// </summary>
        private static string XmlName = "";

        #endregion

        #region "Colors and Fonts"
        /// <summary>
        /// Get a saved font or the passed in default
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <param name="defaultFont"></param>
        /// <returns></returns>
        public static Font getFont(string ObjectName, Font defaultFont)
        {
                // No saved font is read: ObjectName is ignored and the default is always returned.
                return defaultFont;
        }

        /// <summary>
        /// Get a saved color or the passed in default
        /// </summary>
        /// <param name="ObjectName"></param>
        /// <param name="WhichColor"></param>
        /// <param name="defaultColor"></param>
        /// <returns></returns>
        public static Color getColor(string ObjectName, ColorType WhichColor, Color defaultColor)
        {
            // Old Settings Format
            string colorString;

            // Reads ObjectName_FORECOLOR or ObjectName_BACKCOLOR with an empty default, which
            // getSetting records when the key is missing.
            if (WhichColor == ColorType.ForeColor)
                colorString = getSetting(ObjectName + "_FORECOLOR", "");
            else
                colorString = getSetting(ObjectName + "_BACKCOLOR", "");

            if (colorString.Length == 0)
                return defaultColor;

            // "EMPTY", in any case, means no colour rather than the default colour.
            if (String.Compare(colorString, "EMPTY", true) == 0)
                return Color.Empty;

            try
            {
                // FromName accepts known colour names such as "Red". An unrecognized name yields a
                // colour whose ARGB value is zero rather than the default, so the catch is seldom
                // reached.
                return Color.FromName(colorString);
            }
            catch (Exception)
            {
                return defaultColor;
            }
        }
        #endregion
    }


    /// <summary>
    /// Chooses which of the two setting keys getColor reads.
    /// </summary>
    public enum ColorType
    {
        ForeColor,
        BackColor
    }
}
