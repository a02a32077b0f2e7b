/*
 * Generates object names that do not clash with existing names. GetName builds candidates from a
 * prefix, a seed name and a random hex number, and retries until every subscribed uniqueness check
 * accepts one. The constructor subscribes a default check that compares the candidate, through the
 * metadata helper, with the name of each scripting object and with the check, default, foreign
 * key, primary key and unique constraint names of each table. Callers can add more checks through
 * the CheckIfNameIsUnique event. One random generator is shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal partial class UniqueSqlObjectNameGenerator
    {
        #region delegates

        public delegate bool CheckIfNameIsUniqueDelegate(string name);

        #endregion

        #region private static fields

        /// <summary>
        /// The tick count is reduced modulo int.MaxValue, so the cast to int always fits.
        /// </summary>
        private static readonly Random random = new Random((int)(DateTime.Now.Ticks % int.MaxValue));

        #endregion

        #region private fields

        #region delegates

        /// <summary>
        /// A multicast delegate that may hold several handlers, so IsObjectNameUnique calls them
        /// one by one; invoking it directly would return only the last handler's result.
        /// </summary>
        private event CheckIfNameIsUniqueDelegate checkIfNameIsUnique;

        #endregion

        private readonly MetadataHelper metadataHelper;

        #endregion

        #region events

        #region delegates

        public event CheckIfNameIsUniqueDelegate CheckIfNameIsUnique
        {
            add { this.checkIfNameIsUnique += value; }
            remove { this.checkIfNameIsUnique -= value; }
        }

        #endregion

        #endregion
        #region ctor

        public UniqueSqlObjectNameGenerator(MetadataHelper metadataHelper)
        {
            this.metadataHelper = metadataHelper;

            // Subscribed by default; extra handlers added through CheckIfNameIsUnique run too, and
            // any handler's false rejects the name.
            checkIfNameIsUnique = this.DefaultIsObjectNameUnique;
        }

        #endregion

        #region public methods

        /// <summary>
        /// For example, prefix "DF", seed "Orders" and random number 255 give "DF_Orders_FF"; if
        /// the result is longer than 128 characters the seed is dropped, giving "DF_FF".
        /// </summary>
        public string GetName(string namePrefix, string seedName)
        {
            string name;
            do
            {
                int randomNumber = Math.Abs(random.Next(0, int.MaxValue));

                // The format X writes the number as uppercase hexadecimal without leading zeros.
                name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2:X}", namePrefix, seedName, randomNumber);

                if (name.Length > 128)
                {
                    name = string.Format(CultureInfo.InvariantCulture, "{0}_{1:X}", namePrefix, randomNumber);
                }
            } while (!this.IsObjectNameUnique(name));

            return name;
        }

        #endregion

        #region private methods

        private bool IsObjectNameUnique(string name)
        {
            // Once every handler has been removed, any name is accepted, so GetName returns its
            // first candidate.
            if (this.checkIfNameIsUnique == null)
            {
                return true;
            }

            // Checking stops at the first handler that rejects the name.
            foreach (CheckIfNameIsUniqueDelegate handler in this.checkIfNameIsUnique.GetInvocationList())
            {
                if (!handler(name))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region default implementcations

        /// <summary>
        /// The collections whose object names share one name space with the generated names
        /// </summary>
        private IEnumerable<IObjectsCollection> GetObjectsWithUniqueNames(Scripting.Scripting scripting)
        {
            // Only the scripting object collection is yielded.
            yield return scripting.Objects;
        }

        /// <summary>
        /// Runs a linear scan on each call, so the cost grows with the number of objects and
        /// constraints.
        /// </summary>
        private bool DefaultIsObjectNameUnique(string name)
        {
            foreach (IObjectsCollection container in this.GetObjectsWithUniqueNames(this.metadataHelper.Scripting))
            {
                foreach (SqlObject sqlObject in container)
                {
                    if (this.metadataHelper.EqualsString(sqlObject.Name, name))
                    {
                        return false;
                    }

                    // Constraint names are checked too, because generated names must not match
                    // them either.
                    if (sqlObject is SqlTable table)
                    {
                        foreach (SubObjectsCollection subObjectCollection in new SubObjectsCollection[] { table.Checks, table.Defaults, table.ForeignKeys, table.PrimaryKeys, table.Uniques })
                        {
                            foreach (SqlSubObject sqlSubObject in subObjectCollection)
                            {
                                if (this.metadataHelper.EqualsString(sqlSubObject.Name, name))
                                {
                                    return false;
                                }
                            }
                        }
                    }
                }
            }

            return true;
        }

        #endregion
    }
}
