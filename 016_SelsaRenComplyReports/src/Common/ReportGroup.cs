/*
 * Groups report definitions under a single category, and CategoryTitle works out the category's
 * display name through CommonDefinition on every read.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Reports.Common.Enums;

namespace SelsaRen.Comply.Reports.Common
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]    
    public class ReportGroup
    {
        public List<CommonDefinition> Reports { get; set; }
        public Category Category { get; set; }

        public string CategoryTitle
        {
            get { return CommonDefinition.GetCategoryName(Category); }
        }
    }
}
