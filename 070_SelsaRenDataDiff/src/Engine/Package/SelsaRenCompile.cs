using System;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Security.Permissions;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
namespace SelsaRen.DataDiff.Engine.Package
{
    /// <summary>
    /// Compile project to dll
    /// </summary>
    public class Compile
    {
        /// <summary>
        /// Compile assembly from files
        /// </summary>
        /// <param name="classFiles">Array of files to compile</param>
        /// <param name="resources">Array of resource files to compile</param>
        /// <param name="references">Array of references</param>
        /// <param name="mainClass">Main class</param>
        /// <param name="outputFile">Output file name</param>
        /// <param name="manifestFile">Path to manifest file</param>
        /// <param name="datFile">Path to data file</param>
        /// <param name="generateExecutable">True when it is EXE file else false</param>
        /// <param name="compilerOptions">Compiler options</param>
        public static void CompileAssembly(string[] classFiles, string[] resources, string[] references, string mainClass, string outputFile, string manifestFile, string datFile, bool generateExecutable, string compilerOptions)

        {
            // Builds an assembly with the in-process C# compiler. Every failure surfaces as a
            // CompileException, and the compiler's warnings are ignored.
            CSharpCodeProvider codeProvider = new CSharpCodeProvider();	
            CompilerParameters parameters = new CompilerParameters();

            parameters.GenerateExecutable = generateExecutable;
            parameters.OutputAssembly = outputFile;
            parameters.MainClass = mainClass;

            StringBuilder sbRes;

            foreach (string refe in references)
            {
                parameters.ReferencedAssemblies.Add(refe);
            }

            sbRes = new StringBuilder();

            // Each resource goes to csc as a quoted /res switch, so a "path,name" entry keeps its
            // logical name and survives spaces in the path. For example, "C:\a
            // b\x.resources,N.x.resources" becomes "/res:C:\a b\x.resources,N.x.resources" in
            // quotes.
            foreach (string res in resources)
            {
                sbRes.Append(string.Format(CultureInfo.CurrentCulture, "\"/res:{0}\"", res));
                sbRes.Append(" ");
            }

            // The dat file is embedded under its own file name as the manifest name. Solution
            // passes an empty string when the dat file ships beside the exe, which skips this
            // step.
            if (!string.IsNullOrEmpty(datFile))
            {
                parameters.EmbeddedResources.Add(datFile);
            }

            if (!string.IsNullOrEmpty(manifestFile))
            {
                sbRes.Append(string.Format(CultureInfo.CurrentCulture, "\"/win32manifest:{0}\"", manifestFile));
                sbRes.Append(" ");
            }

            // The /res switches come before the caller's options. A null compilerOptions still
            // leaves a trailing space, which csc tolerates.
            parameters.CompilerOptions = sbRes.ToString() + " " + (compilerOptions ?? string.Empty);

            CompilerResults results = codeProvider.CompileAssemblyFromFile(parameters, classFiles);
            if (results.Errors.HasErrors)
            {
                throw new CompileException(results);
            }
        }
    }

    /// <summary>
    /// Keeps the full CompilerResults so callers can list every compiler error and not just the
    /// generic message.
    /// </summary>
    [Serializable()]
    class CompileException : ApplicationException
    {
        private readonly CompilerResults m_results;

        // Constructor with CompilerResults as only parameter
        public CompileException(CompilerResults results)
            : base("An error occurred during the compilation.")
        {
            m_results = results;
        }

        // Gets detailed info about the error
        public string ErrorDetails
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(this.Message);
                foreach (CompilerError error in m_results.Errors)
                {
                    // Errors raised by the compiler infrastructure can have no error number; those
                    // rows show only the text.
                    if (!string.IsNullOrEmpty(error.ErrorNumber))
                    {
                        sb.Append(error.ErrorNumber);
                        sb.Append(": ");
                    }
                    sb.AppendLine(error.ErrorText);
                }

                return sb.ToString();
            }
        }
    }
}
