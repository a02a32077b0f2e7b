/*
 * Lists the three row change kinds with fixed values 0, 1 and 2.
 */
using System.Data.SqlClient;

namespace SelsaRen.Audit.BeforeAfter.AppLogic.Installation
{
    public enum TableChangeType
    {
        Insert = 0,
        Update = 1,
        Delete = 2
    }
}
