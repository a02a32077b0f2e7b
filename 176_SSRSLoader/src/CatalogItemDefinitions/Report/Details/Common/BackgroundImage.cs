using SSRSLoader.CatalogItemDetails.Base;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2005;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2008;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2010;
using SSRSLoader.CatalogItemDefinitions.Report.Details.v2016;
using SSRSLoader.Interfaces.CatalogItems.Base;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Details.Common;

namespace SSRSLoader.CatalogItemDefinitions.Report.Details.Common
{
    /// <summary>
    /// A version-neutral background image built from any of the schema-specific types; all values
    /// are fixed at construction.
    /// </summary>
    public class BackgroundImage : DetailBase, IBackgroundImage
    {
        /// <summary>
        /// For API use
        /// </summary>
        protected BackgroundImage(Context context, ICatalogItem host) : base(context, host)
        {
        }
        
        /// <summary>
        /// Full constructor based on the type and for internal use only
        /// </summary>
        /// <param name="context"></param>
        /// <param name="host"></param>
        /// <param name="data"></param>
        public BackgroundImage(Context context, ICatalogItem host, v2005.BackgroundImageType data) : base(context, host)
        {
            // A null Source becomes External, so consumers always receive a value.
            Source = data.Source ?? DefaultSource;
            // Value and MIMEType have no fallback and may be null.
            Value = data.Value;
            MIMEType = data.MIMEType;
            // A null BackgroundRepeat becomes Default.
            BackgroundRepeat = data.BackgroundRepeat ?? DefaultBackgroundRepeat;
        }

        /// <summary>
        /// Full constructor based on the type and for internal use only
        /// </summary>
        /// <param name="context"></param>
        /// <param name="host"></param>
        /// <param name="data"></param>
        public BackgroundImage(Context context, ICatalogItem host, v2008.BackgroundImageType data) : base(context, host)
        {
            // Same mapping as the 2005 overload; the defaults apply in the same way.
            Source = data.Source ?? DefaultSource;
            Value = data.Value;
            MIMEType = data.MIMEType;
            BackgroundRepeat = data.BackgroundRepeat ?? DefaultBackgroundRepeat;
        }
        
        /// <summary>
        /// Full constructor based on the type and for internal use only
        /// </summary>
        /// <param name="context"></param>
        /// <param name="host"></param>
        /// <param name="data"></param>
        public BackgroundImage(Context context, ICatalogItem host, v2010.BackgroundImageType data) : base(context, host)
        {
            // Same mapping and the same defaults as the other overloads.
            Source = data.Source ?? DefaultSource;
            Value = data.Value;
            MIMEType = data.MIMEType;
            BackgroundRepeat = data.BackgroundRepeat ?? DefaultBackgroundRepeat;
        }
        
        /// <summary>
        /// Full constructor based on the type and for internal use only
        /// </summary>
        /// <param name="context"></param>
        /// <param name="host"></param>
        /// <param name="data"></param>
        public BackgroundImage(Context context, ICatalogItem host, v2016.BackgroundImageType data) : base(context, host)
        {
            // Same mapping and the same defaults as the other overloads; all four overloads must
            // be changed together.
            Source = data.Source ?? DefaultSource;
            Value = data.Value;
            MIMEType = data.MIMEType;
            BackgroundRepeat = data.BackgroundRepeat ?? DefaultBackgroundRepeat;
        }

        /// <summary>
        /// Default value for setting <see cref="BackgroundRepeat"/>
        /// </summary>
        private string DefaultBackgroundRepeat => "Default";
        /// <summary>
        /// Default value for setting <see cref="Source"/>
        /// </summary>
        private string DefaultSource => "External";
        /// <summary>
        /// [<see cref="IBackgroundImage" />] See interface definition
        /// </summary>
        public string BackgroundRepeat { get; }
        /// <summary>
        /// [<see cref="IBackgroundImage" />] See interface definition
        /// </summary>
        public string MIMEType { get; }
        /// <summary>
        /// [<see cref="IBackgroundImage" />] See interface definition
        /// </summary>
        public string Source { get; }
        /// <summary>
        /// [<see cref="IBackgroundImage" />] See interface definition
        /// </summary>
        public string Value { get; }
    }
}
