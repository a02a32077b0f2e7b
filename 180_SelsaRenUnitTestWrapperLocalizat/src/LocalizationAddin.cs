/*
 * Loads one localized string resource from a package through the shell service passed in as an
 * object.
 */
using EnvDTE;
using Microsoft.VisualStudio.Shell.Interop;
using System;


namespace SelsaRen.UnitTest.WrapperLocalization
{
    public class LocalizationAddin
    {
        public string TestMethod(DTE dte, object o)
        {
            // Throws InvalidCastException if the object is not an IVsShell.
            var service = (IVsShell)o;

            var uiGuid = new Guid("DA9FB551-C724-11d0-AE1F-00A0C90FFFC3");
            string text;
            service.LoadPackageString(ref uiGuid, 13018u, out text);
            return text;
        }
    }
}
