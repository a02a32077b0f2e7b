/*
 * Groups report definitions under one category for display, and derives the category's readable
 * title from CommonDefinition each time it is read.
 */
namespace SelsaRen.Comply.Reports.Common
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using System.Xml.Serialization;
    using SelsaRen.Comply.Shared;
    using SelsaRen.Comply.Shared.Types;
    using SelsaRen.Comply.Crd.Api;
    using SelsaRen.Comply.Reports.Common.Enums;
    using SelsaRen.Comply.Reports.Common.Resources;
    using SelsaRen.Comply.Reports.Shared;
    using SelsaRen.Comply.Reports.Shared.Columns;
    using SelsaRen.Comply.Shared.Types.Entities;

    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ReportGroup
    {
        public List<CommonDefinition> Reports { get; set; }
        public Category Category { get; set; }

        /// <summary>
        /// Computed, not stored: the title follows the current Category value on every read and is
        /// never kept on the object.
        /// </summary>
        public string CategoryTitle { get { return CommonDefinition.GetCategoryName(Category); } }
    }
}
