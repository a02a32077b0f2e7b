/*
 * A persisted item extended with a category string and a web-accessible flag; the constructor only
 * forwards its source object to PersistedBaseItem.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.FormsService
{
    public class DataConnectionFile : PersistedBaseItem
    {
        #region Properties

        public string Category { get; internal set; }
        public bool WebAccessible { get; internal set; }

        #endregion

        #region Constructor

        public DataConnectionFile(object spObject) : base(spObject)
        {
        }

        #endregion
    }
}
