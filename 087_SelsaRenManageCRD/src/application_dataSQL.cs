using System.Data.Entity.Spatial;

namespace SelsaRen.Manage.CRD
{
    // This is a class that holds all elements in a row from the ApplicationDataSQL table of the 
    // CRD database
    public class application_dataSQL
    {
        // This is the unique Id of a row
        public int Id { get; set; }

        // This value holds the type of an object which is serialized into the database. Usually it
        // is a type of a source class i.e. Settings, users, groups, links, folders …
        public string type { get; set; }

        // This is a value of an object serialized to array of bytes
        public byte[] @object { get; set; }
    }
}
