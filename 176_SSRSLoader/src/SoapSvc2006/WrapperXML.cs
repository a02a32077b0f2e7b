using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ServiceModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace SSRSLoader.SoapSvc2006
{
	[MessageContract(WrapperName = "GenerateModelResponse", WrapperNamespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	internal class GenerateModelResponse
	{
		[MessageHeader(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices")]
		public ServerInfoHeader ServerInfoHeader;

		[MessageBodyMember(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", Order = 0)]
		public CatalogItem ItemInfo;

		[MessageBodyMember(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", Order = 1)]
		public Warning[] Warnings;

		public GenerateModelResponse()
		{
		}

		public GenerateModelResponse(ServerInfoHeader ServerInfoHeader, CatalogItem ItemInfo, Warning[] Warnings)
		{
			this.ServerInfoHeader = ServerInfoHeader;
			this.ItemInfo = ItemInfo;
			this.Warnings = Warnings;
		}
	}
	[MessageContract(WrapperName = "RegenerateModel", WrapperNamespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal class RegenerateModelRequest
	{
		[MessageHeader(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices")]
		public TrustedUserHeader TrustedUserHeader;

		[MessageBodyMember(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", Order = 0)]
		public string Model;

		public RegenerateModelRequest()
		{
		}

		public RegenerateModelRequest(TrustedUserHeader TrustedUserHeader, string Model)
		{
			this.TrustedUserHeader = TrustedUserHeader;
			this.Model = Model;
		}
	}
	[MessageContract(WrapperName = "RegenerateModelResponse", WrapperNamespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", IsWrapped = true)]
	[GeneratedCode("System.ServiceModel", "4.0.0.0")]
	[DebuggerStepThrough]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal class RegenerateModelResponse
	{
		[MessageHeader(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices")]
		public ServerInfoHeader ServerInfoHeader;

		[MessageBodyMember(Namespace = "http://schemas.microsoft.com/sqlserver/2006/03/15/reporting/reportingservices", Order = 0)]
		public Warning[] Warnings;

		public RegenerateModelResponse()
		{
		}

		public RegenerateModelResponse(ServerInfoHeader ServerInfoHeader, Warning[] Warnings)
		{
			this.ServerInfoHeader = ServerInfoHeader;
			this.Warnings = Warnings;
		}
	}
}
