/*
 * A persisted form template record with category, status, quiesce state, version, workflow flag,
 * UTC modification time and a list of data connection file references. The constructor only calls
 * the base, so that list stays null until assigned inside this assembly.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService
{
    public class FormTemplate : PersistedBaseItem
    {
        #region Properties

        public string Category { get; internal set; }
        public List<string> DataConnectionFileReferences { get; internal set; }
        public FormTemplateState FormTemplateStatus { get; internal set; }
        public DateTime ModifiedTimeUtc { get; internal set; }
        public QuiesceMode QuiesceStatus { get; internal set; }
        public long Version { get; internal set; }
        public bool WorkflowEnabled { get; internal set; }

        #endregion

        #region Constructor

        public FormTemplate(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
