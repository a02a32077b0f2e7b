/*
 * Casts the supplied object to the Visual Studio shell interface and returns a string resource
 * that it loads for a fixed package GUID and resource ID.
 */
namespace SelsaRen.SourceControl.WrapperLocalization
{
    public class LocalizationAddin
    {
        public string TestMethod(global::EnvDTE.DTE dte, object o)
        {
            // The cast throws InvalidCastException if o does not implement IVsShell.
            global::Microsoft.VisualStudio.Shell.Interop.IVsShell objVsShell =
                (global::Microsoft.VisualStudio.Shell.Interop.IVsShell)o;

            global::System.Guid packageGuid =
                new global::System.Guid("4A9B7E50-AA16-11d0-A8C5-00A0C921A4D2");

            string bstrResourceString;

            // The interop signature takes the GUID by ref and returns the text through the out
            // parameter.
            objVsShell.LoadPackageString(
                ref packageGuid,
                13018,
                out bstrResourceString);

            return bstrResourceString;
        }
    }
}
