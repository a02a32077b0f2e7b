using System.Text;

namespace SelsaRen.Manage.Shared.ViewModels
{
    /// <summary>
    /// A single row in the inventory grid. Checker holds only the selection state and is not
    /// exported.
    /// </summary>
    public class  InventoryridDS 
    {
        public bool Checker { get; set; }

        public string Server { get; set; }

        public string Type { get; set; }

        public string Version { get; set; }

        public string Edition { get; set; }

        public string Ip { get; set; }

        public string Port { get; set; }

        public string VersionNumber { get; set; }

        public string LatestUpdate { get; set; }

        public string FQDN { get; set; }

        public string Status { get; set; }

        public string Maintenance { get; set; }

        /// <summary>
        /// Writes the fields in a fixed order, each followed by a comma, so the line ends with a
        /// trailing comma. Values are neither quoted nor escaped, so a value that contains a comma
        /// shifts the columns after it. Any null field is written as an empty column.
        /// </summary>
        public string ToCsv()
        {
            var csvBuilder = new StringBuilder();

            csvBuilder.AppendFormat("{0},", Server?.ToString());
            csvBuilder.AppendFormat("{0},", Type?.ToString());
            csvBuilder.AppendFormat("{0},", Version?.ToString());
            csvBuilder.AppendFormat("{0},", Edition?.ToString());
            csvBuilder.AppendFormat("{0},", Ip?.ToString());
            csvBuilder.AppendFormat("{0},", Port?.ToString());
            csvBuilder.AppendFormat("{0},", VersionNumber?.ToString());
            csvBuilder.AppendFormat("{0},", LatestUpdate?.ToString());
            csvBuilder.AppendFormat("{0},", FQDN?.ToString());
            csvBuilder.AppendFormat("{0},", Status?.ToString());
            csvBuilder.AppendFormat("{0},", Maintenance?.ToString());

            return csvBuilder.ToString();
        }
    }

    /// <summary>
    /// A name/value row for the instance grid, with Checker holding the selection state.
    /// </summary>
    public class InstanceGridDS
    {
        public bool Checker { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
