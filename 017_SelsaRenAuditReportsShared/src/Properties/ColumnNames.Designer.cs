namespace SelsaRen.Audit.Reports.Shared.Properties
{
    using System.Resources;

    /// <summary>
    /// The report names of the columns (ColumnNames.resx), keyed by column type.
    /// </summary>
    public class ColumnNames
    {
        private static ResourceManager resourceMan;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new ResourceManager("SelsaRen.Audit.Reports.Shared.Properties.ColumnNames", typeof(ColumnNames).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
