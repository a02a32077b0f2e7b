/*
 * Shows themed modal message boxes (exception, info, plain message, question, warning) through one
 * shared MetroMessageBase instance built with a unit-test product description. Every wrapper that
 * takes an owner first calls SetMessageThemeForNonDevXParent, which sets the DevExpress default
 * skin, and then forwards its arguments to the shared instance. The skin depends on three public
 * static flags, which callers set beforehand. When a flag is set, the skin follows a ColorTheme
 * value read from the current user's registry. ProductInfoInternal separately holds a settable
 * product name in a static field.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.UI.Forms;
using Microsoft.Win32;
using DevExpress.LookAndFeel;

namespace SelsaRen.UnitTest
{
    /// <summary>
    /// MetroMessage shows message in metro themed modal window
    /// </summary>
    public class MetroMessagesUnitTest
    {
        /// <summary>
        /// Created once when the class is first used and shared by every wrapper, so all dialogs
        /// report UnitTestInfo2 as their product.
        /// </summary>
        public readonly static MetroMessageBase s_instance = new MetroMessageBase(new UnitTestInfo2());

        /// <summary>
        /// These flags are read on every dialog call, so changing them takes effect on the next
        /// message shown; all three false selects the "VS2010" skin.
        /// </summary>
        public static bool IsSSMS2016 = false;
        public static bool IsSSMS2017 = false;
        public static bool IsSSMS2018 = false;

        #region  Exception
        /// <summary>
        /// Passes a null owner, so the dialog has no parent window.
        /// </summary>
        static public DialogResult Exception(Exception ex)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Exception(null, ex);
        }

        static public DialogResult Exception(IWin32Window owner, Exception ex)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Exception(owner, ex);
        }
        #endregion

        #region Info

        static public DialogResult Info(IWin32Window owner, string text)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Info(owner, text);
        }
        #endregion

        #region  Message
        /// <summary>
        /// Sets custom-themed message
        /// </summary>
        /// <param name="text">Message text</param>
        /// <param name="buttons">Buttons</param>
        /// <param name="icon">Icon</param>
        /// <returns>Returns results of the user response</returns>
        static public DialogResult Message(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // The owner overload does the theming, so it is not repeated here.
            return Message(null, text, buttons, icon);
        }

        /// <summary>
        /// Sets custom-themed message
        /// </summary>
        /// <param name="owner">Message box owner</param>
        /// <param name="text">Message text</param>
        /// <param name="buttons">Buttons</param>
        /// <param name="icon">Icon</param>
        /// <returns>Returns results of the user response</returns>
        static public DialogResult Message(IWin32Window owner, string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Message(owner, text, buttons, icon);
        }
        #endregion

        #region Question
        /// <summary>
        /// With no buttons given, the question offers OK and Cancel.
        /// </summary>
        static public DialogResult Question(string text, MessageBoxButtons buttons = MessageBoxButtons.OKCancel)
        {
            return Question(null, text, buttons);
        }

        static public DialogResult Question(IWin32Window owner, string text, MessageBoxButtons buttons = MessageBoxButtons.OKCancel)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Question(owner, text, buttons);
        }
        #endregion

        #region Warning
        /// <summary>
        /// With no buttons given, the warning shows only OK.
        /// </summary>
        static public DialogResult Warning(string text, MessageBoxButtons buttons = MessageBoxButtons.OK)
        {
            return Warning(null, text, buttons);
        }

        static public DialogResult Warning(IWin32Window owner, string text, MessageBoxButtons buttons= MessageBoxButtons.OK)
        {
            SetMessageThemeForNonDevXParent();
            return s_instance.Warning(owner, text, buttons);
        }
        #endregion

        /// <summary>
        /// SetMessageThemeForNonDevXParent - method used to set Theme for Message box created in parents as Excel library, Background workers
        /// methods that are not consumers of a DevExpress's product themes settings
        /// </summary>
        public static void SetMessageThemeForNonDevXParent()
        {
            // Precedence when several flags are set is 2016, then 2017, then 2018 for the version
            // string.
            if(IsSSMS2016 || IsSSMS2017 || IsSSMS2018)
            { 
                try
                {
                    string SSMSVersion = string.Empty;
                    string SSMSApplicationPath = string.Empty;
                    if (IsSSMS2016)
                    {
                        SSMSVersion = "13.0";
                    }
                    else if (IsSSMS2017)
                    {
                        SSMSVersion = "14.0";
                    }
                    else 
                    {
                        SSMSVersion = "15.0";
                    }
                    // Whenever IsSSMS2018 is set, the fixed 18.0_IsoShell path is used, whatever
                    // SSMSVersion was chosen above.
                    if(!IsSSMS2018)
                    { 
                        SSMSApplicationPath = "Software\\Microsoft\\SQL Server Management Studio\\" + SSMSVersion + "\\ApplicationPrivateSettings\\Microsoft\\VisualStudio";
                    }
                    else
                    { 
                        SSMSApplicationPath = "Software\\Microsoft\\SQL Server Management Studio\\18.0_IsoShell\\ApplicationPrivateSettings\\Microsoft\\VisualStudio";
                    }
                    // A missing key or value throws here, because of the null cast or the later
                    // Substring, and the catch below supplies the Blue skin.
                    string colorTheme = (string)Registry.CurrentUser.OpenSubKey(SSMSApplicationPath).GetValue("ColorTheme");
                    // The cut keeps the asterisk: for "abc*xyz", LastIndexOf returns 3 and the
                    // result is "*xyz". That is why the comparisons include a leading "*". A value
                    // with no "*" gives index -1, so Substring throws and falls to the catch.
                    string fullComponentOfColorTheme = colorTheme.Substring(colorTheme.LastIndexOf("*"));
                    // An identifier that matches none of the three branches leaves the current
                    // skin unchanged.
                    if (fullComponentOfColorTheme == "*de3dbbcd-f642-433c-8353-8f1df4370aba")
                    {
                        UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Light";
                    }
                    else if (fullComponentOfColorTheme == "*a4d6a176-b948-4b29-8c66-53c97a1ed7d0")
                    {
                        UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Blue";
                    }
                    else if (fullComponentOfColorTheme == "*1ded0138-47ce-435e-84ef-9ec1f439b749")
                    {
                        UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Dark";
                    }
                }
                catch
                {
                    // Any failure in the lookup falls back to the Blue skin rather than reaching
                    // the caller.
                    UserLookAndFeel.Default.SkinName = "Visual Studio 2013 Blue";
                };
            }
            else
            {
                UserLookAndFeel.Default.SkinName = "VS2010";
            }
        }
    }

    /// <summary>
    /// Product description handed to the shared message instance above.
    /// </summary>
    class UnitTestInfo2 : SelsaRen.Common.Misc.IProductInfo
    {
        /// <summary>
        /// Neither constant is read by the code in this class.
        /// </summary>
        public const string MANIFEST_LOCATION = "http://www.productmanifest.example/manifest/UnitTest/manifest.xml";
        public const string TEST_MANIFEST_FILE = "manifest.txt";
        public override string ProductName
        {
            get
            {
                return "SelsaRen Unit Test";
            }
        }
        public override Version Version
        {
            // Reports the version of the assembly running this code, not a fixed number.
            get { return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; }
        }

        /// <summary>
        /// This get-only auto-property is never assigned, so it stays null.
        /// </summary>
        public override string AdditionalInformation { get; }
    }
    /// <summary>
    /// Global information about SelsaRen product
    /// </summary>
    public static class ProductInfoInternal
    {
        /// <summary>
        /// Null until ProductName is set; nothing here sets it.
        /// </summary>
        private static string m_ProductName;

        /// <summary>
        /// Name of SelsaRen Product
        /// </summary>
        public static string ProductName
        {
            get { return m_ProductName; }
            set { m_ProductName = value; }
        }
    }
}
