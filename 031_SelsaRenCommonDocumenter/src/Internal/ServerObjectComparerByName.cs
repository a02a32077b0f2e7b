/*
 * Orders server objects by display name using invariant-culture comparison, and rejects null
 * arguments with ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class ServerObjectComparerByName : IComparer<ServerObject>
    {
        public int Compare(ServerObject x, ServerObject y)
        {
            if (x == null)
            {
                throw new ArgumentNullException("x");
            }
            if (y == null)
            {
                throw new ArgumentNullException("y");
            }

            // Server role names include their brackets, so roles sort by the bracketed form.
            return String.Compare(x.Name, y.Name, StringComparison.InvariantCulture);
        }
    }
}
