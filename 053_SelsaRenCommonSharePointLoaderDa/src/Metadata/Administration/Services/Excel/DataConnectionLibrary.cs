/*
 * Wraps a data connection library entry, reading its description and location by reflection from
 * public or non-public instance properties. Any failure is logged through Logger and leaves the
 * rest unset.
 */
using System;
using System.Reflection;
using SelsaRen.Common.Logging;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.Excel
{
    public class DataConnectionLibrary : BaseMetadata
    {
        #region Properties

        public string Description { get; internal set; }
        public Uri Location { get; internal set; }

        #endregion

        #region Constructor

        public DataConnectionLibrary(object spObject) : base(spObject)
        {
            Type metadataType = spObject.GetType();

            try
            {
                // Both reads share one try, so if the Description read throws, Location is never
                // read. A Location value that is not a Uri fails the cast.
                this.Description = (string)metadataType.GetProperty("Description", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
                this.Location = (System.Uri)metadataType.GetProperty("Location", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(spObject, null);
            }
            catch (Exception ex)
            {
                Logger.Info("Failed get properties for DataConnectionLibrary");
                Logger.Exception(ex);
            }
        }

        #endregion
    }
}
