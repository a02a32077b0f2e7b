using SSRSLoader.DataOrigins.Soap;

namespace SSRSLoader.DataOrigins.SoapSp;

/// <summary>
///     Represents a SOAP Sp 2010 data origin.
/// </summary>
internal class SoapSp2010DataOrigin : Soap2010DataOrigin
{
    /// <inheritdoc />
    public SoapSp2010DataOrigin(SoapSvc2010.ReportingService2010SoapClient client) : base(client)
    {
    }
}
