using SSRSLoader.DataOrigins.Soap;
using SSRSLoader.SoapSvc2006;

namespace SSRSLoader.DataOrigins.SoapSp;

/// <summary>
///     Represents a SOAP Sp 2006 data origin.
/// </summary>
internal class SoapSp2006DataOrigin : Soap2006DataOrigin
{
    /// <inheritdoc />
    public SoapSp2006DataOrigin(ReportingService2006SoapClient client) : base(client)
    {
    }
}
