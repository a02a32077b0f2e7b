using System;
using System.Windows.Forms;


using SelsaRen.Common;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Console.CliProcess
{
    /// <summary>
    /// Shared between SqlApp and SqlModeller command line processor.
    /// </summary>
    internal abstract class DocSharedCliProcess
    {
        /// <summary>
        /// The doc project.
        /// </summary>
        protected DocProject m_project;

        /// <summary>
        /// This is called to determine whether the project contain some failed sources.
        /// </summary>
        public abstract void CheckFailedSource();

        /// <summary>
        /// Invokes the source specific processing.
        /// </summary>
        public abstract void ProcessSourceSpecific();

        /// <summary>
        /// Initializes a new instance of the <see cref="DocSharedCliProcess"/> class.
        /// </summary>
        /// <param name="project">The project.</param>
        protected DocSharedCliProcess( DocProject project )
        {
            // The project is stored as given and is not checked for null. Derived processors read
            // it through m_project in CheckFailedSource and ProcessSourceSpecific.
            m_project = project;
        }
    }
}
