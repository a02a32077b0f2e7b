using System.Collections.Generic;

namespace SelsaRen.Engine
{
    /// <summary>
    /// Provides utility functions.
    /// </summary>
    public sealed unsafe partial class EngineUtility : global::System.IDisposable
    {
        internal static string NA_STRING = "N/A", NULL_STRING = "NULL";

        /// <summary>
        /// Makes sure that script sources exist for every specified object.
        /// </summary>
        /// <param name="database">Database against which to perform the check.</param>
        /// <param name="sources">List of objects to check.</param>
        public static void CheckSources(Database database, IEnumerable<SourceProperties> sources)
        {
            // Sources are checked in enumeration order. A null sequence throws, and an exception
            // from one check stops the remaining checks.
            foreach (SourceProperties s in sources)
                CheckSource(database, s.Type, s.FileName);
        }

        #region Initialization

        /// <summary>
        /// Private, so other classes cannot create instances and must call the static members
        /// instead.
        /// </summary>
        EngineUtility() { }

        /// <summary>
        /// Releases the resources used by this object.
        /// </summary>
        protected void Dispose([global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
        }

        /// <summary>
        /// Releases the resources used by this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            global::System.GC.SuppressFinalize(this);
        }

        #endregion
    }
}
