/*
 * Provides one entry point for each documentation output format: CHM, DOC, DOCX, HTML and PDF. All
 * five methods take the same parameters. Each method first passes the selected servers, the
 * filters, a fixed format tag and the initialization type to
 * XController.Repository.LogDocumentationActivity. It then passes the same servers, filters,
 * output settings and optional parent form to the matching DocumentationUtils method and returns
 * that method's string result. Callers reach the class through the lazily created Instance, and it
 * holds no state beyond a computed file name.
 */
using SelsaRen.Manage.Shared.Info;
using SelsaRen.Manage.Shared.Info.Utils;
using SelsaRen.Manage.UI.Classes.Controller;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelsaRen.Manage.Shared.Activities;
using static SelsaRen.Manage.Shared.ManageOptions;


namespace SelsaRen.Manage.UI.Classes.Documentation
{
    internal class Generate
    {
        /// <summary>
        /// Read from the shared options on every access, so it always reflects the current
        /// documentation output setting.
        /// </summary>
        private string fileName => Shared.ManageOptions.Instance.DocumentationOutput.fileName;

        /// <summary>
        /// Lazy creates the shared object the first time Instance is read and returns that same
        /// object on every later read.
        /// </summary>
        private static readonly Lazy<Generate> m_instance = new Lazy<Generate>(() => new Generate());
        public static Generate Instance { get { return m_instance.Value; } }
        /// <summary>
        /// The logging call runs before generation, so an activity is recorded even if generation
        /// then throws. initializationType goes only to the log call, and parentForm goes only to
        /// generation.
        /// </summary>
        public string GenerateChm(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel outputSettings, Form parentForm = null, InitializationType initializationType = InitializationType.Manual)
        {
            // The tag is a literal for each method, so changing one affects what is logged for
            // that format only.
            XController.Repository.LogDocumentationActivity(checkedServers, checkedFilters, "Chm", initializationType); 
            return DocumentationUtils.Instance.GenerateDocumentationChm(checkedServers, checkedFilters, outputSettings, parentForm);
        }

        public string GenerateDoc(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel outputSettings, Form parentForm = null, InitializationType initializationType = InitializationType.Manual)
        {
            XController.Repository.LogDocumentationActivity(checkedServers, checkedFilters, "Doc", initializationType);
            return DocumentationUtils.Instance.GenerateDocumentationDoc(checkedServers, checkedFilters, outputSettings, parentForm);
        }

        public string GenerateDocx(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel outputSettings, Form parentForm = null, InitializationType initializationType = InitializationType.Manual)
        {
            XController.Repository.LogDocumentationActivity(checkedServers, checkedFilters, "Docx", initializationType);
            return DocumentationUtils.Instance.GenerateDocumentationDocx(checkedServers, checkedFilters, outputSettings, parentForm);
        }

        public string GenerateHtml(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel outputSettings, Form parentForm = null, InitializationType initializationType = InitializationType.Manual)
        {
            XController.Repository.LogDocumentationActivity(checkedServers, checkedFilters, "Html", initializationType);
            return DocumentationUtils.Instance.GenerateDocumentationHtml(checkedServers, checkedFilters, outputSettings, parentForm);
        }

        public string GeneratePdf(List<SqlServerInfo> checkedServers, DocumentationFilters checkedFilters, Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel outputSettings, Form parentForm = null, InitializationType initializationType = InitializationType.Manual)
        {
            XController.Repository.LogDocumentationActivity(checkedServers, checkedFilters, "Pdf", initializationType);
            return DocumentationUtils.Instance.GenerateDocumentationPdf(checkedServers, checkedFilters, outputSettings, parentForm);
        }
    }
}
