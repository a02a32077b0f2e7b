// The add-in's product description, used for the link wizard's title, the log mail's subject and the exception reporter.
using System;
using System.Reflection;
using SelsaRen.Common.Misc;

namespace SelsaRen.SourceControl.Ssms
{
    public class SourceControlInfo : IProductInfo
    {
        public override string ProductName => "SelsaRen Source Control";

        public override Version Version => Assembly.GetExecutingAssembly().GetName().Version;

        public override string AdditionalInformation { get; }
    }
}
