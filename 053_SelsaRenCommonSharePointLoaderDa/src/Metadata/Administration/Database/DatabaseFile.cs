namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Database
{
    /// <summary>
    /// One SQL Server file of a database, filled by DatabaseHelper.GetDatabaseFiles. The numeric
    /// codes are kept next to their text descriptions.
    /// </summary>
    public class DatabaseFile
    {
        //
        // Gets or sets growth.
        public int Growth
        {
            // Setters are internal, so only this assembly fills these values.
            get;
            internal set;
        }

        //
        // Gets or sets growth type.
        public string GrowthType
        {
            get;
            internal set;
        }

        //
        // Gets or sets max size.
        public int MaxSize
        {
            get;
            internal set;
        }

        //
        // Gets or sets name.
        public string Name
        {
            get;
            internal set;
        }

        //
        // Gets or sets physical name.
        public string PhysicalName
        {
            get;
            internal set;
        }

        //
        // Gets or sets size.
        public int Size
        {
            get;
            internal set;
        }

        //
        // Gets or sets state.
        public int State
        {
            get;
            internal set;
        }

        //
        // Gets or sets state description.
        public string StateDesc
        {
            get;
            internal set;
        }

        //
        // Gets or sets type.
        public int Type
        {
            get;
            internal set;
        }

        //
        // Gets or sets type description.
        public string TypeDesc
        {
            get;
            internal set;
        }
    }
}
