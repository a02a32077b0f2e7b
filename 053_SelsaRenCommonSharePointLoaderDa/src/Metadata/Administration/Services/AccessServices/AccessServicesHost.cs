/*
 * Wraps a server object as metadata and copies its public instance property UseHttpsForWebServices
 * by reflection. Settings is not touched here and stays null until it is assigned through its
 * internal setter.
 */
using SelsaRen.Common.SharePointLoader.Code.Resources;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.AccessServices
{
    public class AccessServicesHost : BaseMetadata
    {
        public AccessServicesHost(object spObject)
            : base(spObject)
        {
            // A missing property, a non-bool value or a throwing getter ends up in the empty
            // catch, and the flag keeps its default of false.
            try
            {
                var prop = spObject.GetType().GetProperty("UseHttpsForWebServices", BindingFlags.Instance | BindingFlags.Public);
                this.UseHttpsForWebServices = (bool)prop.GetValue(spObject, null);
            }
            catch
            {
            }
        }

        public ExcelServerSettingsContainer Settings { get; internal set; }

        [ExcludeFromCodeCoverage]
        [Ignore]
        internal bool UseHttpsForWebServices { get; set; }
    }
}
