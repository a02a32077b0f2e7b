/*
 * Metadata record for a trusted data provider. The numeric provider type is turned into a readable
 * name each time DataProviderTypeName is read.
 */
using Microsoft.SharePoint.Administration;
using System;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Visio
{
    public class TrustedDataProvider : BaseMetadata
    {
        public TrustedDataProvider(object spObject)
            : base(spObject)
        {
        }
        public Guid Id { get; internal set; }

        public string DataProviderId { get; internal set; }

        public int DataProviderType { get; internal set; }

        public string DataProviderTypeDescription { get; internal set; }

        public string DataProviderTypeName 
        {
            get
            {
                // Codes 1 to 6 map to fixed labels; for example, 2 gives SQL and 5 gives
                // SharePoint Lists. Any other value, such as 0 or 7, is returned as its decimal
                // text, "0" or "7".
                switch (this.DataProviderType)
                {
                    case 1 : { return "OLEDB"; }
                    case 2 : { return "SQL"; }
                    case 3 : { return "ODBC"; }
                    case 4 : { return "ODBC with DSN"; }
                    case 5 : { return "SharePoint Lists"; }
                    case 6 : { return "Visio Custom Data Providers"; }
                    default :
                        return this.DataProviderType.ToString();
                }
            }
        }        
    }
}
