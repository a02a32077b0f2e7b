/*
 * Generates object names of the form prefix_seed_HEX that no checked name uses, drawing random
 * suffixes until every registered uniqueness check accepts one. The constructor registers a
 * default check against metadata objects and table sub-objects. Callers add further checks through
 * the public CheckIfNameIsUnique event, which forwards to a private event. GetName loops with no
 * retry limit and returns only a name that all handlers agree on.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal partial class UniqueSqlObjectNameGenerator
    {
        public delegate bool CheckIfNameIsUniqueDelegate(string name);

        public UniqueSqlObjectNameGenerator(MetadataHelper metadataHelper)
        {
            this.metadataHelper = metadataHelper;
            checkIfNameIsUnique += DefaultIsObjectNameUnique;
        }

        public event CheckIfNameIsUniqueDelegate CheckIfNameIsUnique
        {
            add
            {
                checkIfNameIsUnique += value;
            }
            remove
            {
                checkIfNameIsUnique -= value;
            }
        }

        public string GetName(string namePrefix, string seedName)
        {
            string nextName;
            do
            {
                // Next(0, int.MaxValue) yields 0 to int.MaxValue - 1, so the suffix is never
                // negative.
                int next = Math.Abs(random.Next(0, int.MaxValue));

                // Example: prefix "PK", seed "Orders" and next = 255 give "PK_Orders_FF".
                nextName = string.Format(CultureInfo.InvariantCulture, "{0}_{1}_{2:X}", namePrefix, seedName, next);

                // Past 128 characters the seed is dropped, so the same example becomes "PK_FF".
                if (nextName.Length > 128)
                {
                    nextName = string.Format(CultureInfo.InvariantCulture, "{0}_{1:X}", namePrefix, next);
                }
            } while (!IsObjectNameUnique(nextName));

            return nextName;
        }

        /// <summary>
        /// One generator is shared by all instances and seeded from the current tick count reduced
        /// modulo int.MaxValue to fit an int.
        /// </summary>
        private static readonly Random random = new Random((int)(DateTime.Now.Ticks % int.MaxValue));
        private readonly MetadataHelper metadataHelper;

        private event CheckIfNameIsUniqueDelegate checkIfNameIsUnique;

        /// <summary>
        /// Rejects a name that equals, under metadataHelper.EqualsString, the name of any object
        /// from GetObjectsWithUniqueNames. For tables, it also rejects the name of any check,
        /// default, foreign key, primary key or unique sub-object.
        /// </summary>
        private bool DefaultIsObjectNameUnique(string name)
        {
            foreach (var objectCollection in GetObjectsWithUniqueNames(metadataHelper.Scripting))
            {
                foreach (SqlObject item in objectCollection)
                {
                    if (metadataHelper.EqualsString(item.Name, name))
                    {
                        return false;
                    }

                    if (item is SqlTable table)
                    {
                        SubObjectsCollection[] subObjectsCollections = {table.Checks, table.Defaults, table.ForeignKeys, table.PrimaryKeys, table.Uniques};
                        foreach (ObjectsCollection subObjectsCol in subObjectsCollections)
                        {
                            foreach (SqlSubObject subObjItem in subObjectsCol)
                            {
                                if (metadataHelper.EqualsString(subObjItem.Name, name))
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

        private bool IsObjectNameUnique(string name)
        {
            // Handlers are asked in turn, and the first false result rejects the name.
            if (checkIfNameIsUnique == null)
            {
                // Reached only if every handler, the default one included, has been removed; any
                // name is then accepted.
                return true;
            }

            // Each handler is called separately because invoking a multicast delegate directly
            // returns only the last handler's result.
            foreach (CheckIfNameIsUniqueDelegate handler in checkIfNameIsUnique.GetInvocationList())
            {
                if (!handler(name))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
