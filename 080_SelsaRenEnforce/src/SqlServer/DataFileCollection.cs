using SelsaRen.Enforce.SqlServer;

namespace SelsaRen.Enforce.SqlServer
{
    /*
     * status:
     *  + Smo
     */
    /// <summary>
    /// Provides indexed and enumerated access to a collection of SelsaRen.Enforce.SqlServer.DataFile objects.
    /// </summary>
    public sealed class DataFileCollection : SqlObjectsBase<DataFile>
    {
        /// <summary>
        /// Builds one wrapper per SMO file in the file group, in SMO enumeration order. Every
        /// wrapper shares the same file group and database.
        /// </summary>
        internal DataFileCollection(Database aDatabase, FileGroup aFileGroup)
        {
            Parent = aFileGroup;
            //fill self collection from smo colletion
            foreach (Microsoft.SqlServer.Management.Smo.DataFile df in aFileGroup.SmoFileGroup.Files)
            {
                DataFile dataFile = new DataFile(df, aFileGroup, aDatabase);
                Add(dataFile);
            }
        }

        public FileGroup Parent { get; }
    }
}
