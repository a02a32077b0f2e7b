using SSRSLoader.DataOrigins.Base;
using SSRSLoader.Interfaces;

namespace SSRSLoader
{
    /// <summary>
    /// Holds the data origin that the catalog items, definitions and details of one agent read
    /// through.
    /// </summary>
    public class Context
    {
        public Context(DataOriginBase dataOrigin)
        {
            DataOrigin = dataOrigin;
            dataOrigin.Init(this);
        }

        public IDataOrigin DataOrigin { get; }
    }
}
