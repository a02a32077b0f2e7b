/*
 * Scripts role membership changes for SQL Server 2012 or later as ALTER ROLE statements with ADD
 * MEMBER or DROP MEMBER. Lower compatibility settings fall back to the 2008 role's scripts.
 */
using System.Globalization;

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL Server 2012 role
    /// </summary>
    public class Sql2012Role : Sql2008Role, ISql2012Role
    {

        #region Construction
        /// <summary>
        /// Internal class constructor
        /// </summary>
        internal Sql2012Role()
        {

        }
        #endregion Construction

        #region Properties overrides

        #endregion Properties overrides

        #region Methods overrides

        /// <summary>
        /// Returns one statement as a string rather than writing to a stream.
        /// </summary>
        internal override string GenerateScriptAddMember(string roleMember)
        {
            // Sql2012 (110) is the threshold compared against ScriptCompatibility; any lower
            // setting falls back to the base script.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
            {
                // The role name and the member name each go through Formater.SquareQuoted, and the
                // statement ends with Formater.Cr, so consecutive statements land on separate
                // lines.
                return string.Format(CultureInfo.InvariantCulture, "ALTER ROLE {0} ADD MEMBER {1}{2}",
                  Formater.SquareQuoted(Name),
                  Formater.SquareQuoted(roleMember),
                  Formater.Cr
              );
            }
            else
            {
                return base.GenerateScriptAddMember(roleMember);
            }
        }

        /// <summary>
        /// Mirrors GenerateScriptAddMember with the same Sql2012 threshold, emitting DROP MEMBER
        /// instead of ADD MEMBER.
        /// </summary>
        internal override string GenerateScriptDropMember(string roleMember)
        {
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2012)
            {
                return string.Format(CultureInfo.InvariantCulture, "ALTER ROLE {0} DROP MEMBER {1}{2}",
                  Formater.SquareQuoted(Name),
                  Formater.SquareQuoted(roleMember),
                  Formater.Cr
              );
            }
            else
            {
                // The 2008 role decides the drop script for older targets.
                return base.GenerateScriptDropMember(roleMember);
            }
        }
        #endregion Methods overrides
    }
}
