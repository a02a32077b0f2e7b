/*
 * A serializable container that holds the array of report definitions.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Reports.Common
{
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]    
    public class ReportDefinitions
    {
        public CommonDefinition[] Reports { get; set; }
    }
}
