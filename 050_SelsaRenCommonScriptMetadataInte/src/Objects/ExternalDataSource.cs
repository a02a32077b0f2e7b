/*
 * Holds the settings of an external data source, including location, type, resource manager
 * location, credential, database name and shard map name, all set through plain properties.
 * SaveData writes them as one row of the externalDataSources set in ten slots, index 0 to 9, and
 * returns false for any other set.
 */
using SelsaRen.Common.ScriptMetadata.Internal.Enums;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects
{
    internal class ExternalDataSource : DataObject
    {

        public ExternalDataSource(DataObjectsStore dataObjectsStore)
            : base(dataObjectsStore, SqlTypes.ExternalDataSource)
        {
        }
        private string location;

        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        private string typeName;

        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        private string resourceManagerLocation;

        public string ResourceManagerLocation
        {
            get { return resourceManagerLocation; }
            set { resourceManagerLocation = value; }
        }
        private string databaseName;

        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }
        private string shardMapName;

        public string ShardMapName
        {
            get { return shardMapName; }
            set { shardMapName = value; }
        }
        private string credentialName;

        public string CredentialName
        {
            get { return credentialName; }
            set { credentialName = value; }
        }

        /// <summary>
        /// Slot order differs from property order: the credential name goes to slot 7, ahead of the
        /// database name and shard map name in slots 8 and 9.
        /// </summary>
        internal override bool SaveData(object[] values, SaveDataEnum saveDataEnum)
        {
            if (saveDataEnum == SaveDataEnum.externalDataSources)
            {
                values[0] = Id;
                values[1] = Name;
                values[2] = location;
                values[3] = typeName;
                values[4] = typeName;
                values[5] = resourceManagerLocation;
                values[6] = 0;
                values[7] = credentialName;
                values[8] = databaseName;
                values[9] = shardMapName;

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
