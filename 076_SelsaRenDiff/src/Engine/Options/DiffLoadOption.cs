namespace SelsaRen.Diff.Engine.Options
{
    using SelsaRen.Common.Scripting;
    using System;

    /// <summary>
    /// Summary description for DiffLoadOption.
    /// </summary>
    public class DiffLoadOption : LoadOption
    {
        /// <summary>
        /// Each SqlObjClass value is held in this group as a boolean option named by the enum's
        /// ToString().
        /// </summary>
        private OptionGroup optionGroup;

        /// <summary>
        /// Summary description for DiffLoadOption.
        /// </summary>
        /// <param name="optionGroup"></param>
        public DiffLoadOption(OptionGroup optionGroup)
        {
            this.optionGroup = optionGroup;
        }

        /// <summary>
        /// Get / set the xml string that represents these options
        /// </summary>
        public override string AsXml
        {
            get
            {
                return optionGroup.AsXml;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // Only ids already present in the group are updated; unknown ids in the XML are
                // ignored.
                optionGroup.AsXml = value;
            }
        }

        /// <summary>
        /// Get / Set the specified object boolean
        /// </summary>
        /// <param name="objectClass"></param>
        /// <returns></returns>
        public override bool this[SqlObjClass objectClass]
        {
            get
            {
                // A class with no option reads as false instead of throwing.
                if (!optionGroup.OptionExists(objectClass.ToString()))
                {
                    return false;
                }

                return optionGroup.GetOptionAsBoolean(objectClass.ToString());
            }
            set
            {
                if (!optionGroup.OptionExists(objectClass.ToString()))
                {
                    // A missing option is created with this value as its default, so a later reset
                    // restores this value.
                    Add(objectClass, value);
                }
                else
                {
                    optionGroup.SetOption(objectClass.ToString(), value);
                }
            }
        }

        /// <summary>
        /// Adds the specified object class to list of objects to be included in DB script
        /// </summary>
        /// <param name="objectClass"></param>
        public override void Add(SqlObjClass objectClass)
        {
            // The group stores options in a Hashtable, so adding a class that is already present
            // throws ArgumentException.
            optionGroup.CreateBooleanOption(objectClass.ToString(), true);
        }

        /// <summary>
        /// Specified object with initial include / exclude value
        /// </summary>
        /// <param name="objectClass"></param>
        /// <param name="initialValue"></param>
        public override void Add(SqlObjClass objectClass, bool initialValue)
        {
            optionGroup.CreateBooleanOption(objectClass.ToString(), initialValue);
        }

        /// <summary>
        /// Checks all objects for inclusion
        /// </summary>
        public override void CheckAll()
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                // None is never stored as an option.
                if (objClass == SqlObjClass.Unknown)
                {
                    continue;
                }

                // Classes without an option get one through the indexer setter.
                this[objClass] = true;
            }
        }

        /// <summary>
        /// Clear the list of objects to be included in DB script
        /// </summary>
        public override void Clear()
        {
            optionGroup.Clear();
        }

        /// <summary>
        ///  Copy values from given LoadOption to this LoadOption.
        /// </summary>
        /// <param name="destination">The LoadOption from which values are copied to this LoadOption</param>
        public override void CopyFrom(LoadOption destination)
        {
            // The parameter named destination is the one read here; each class in this object
            // takes its value from it.
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                {
                    continue;
                }

                this[objClass] = destination[objClass];
            }
        }

        /// <summary>
        /// Copy values from this LoadOption to the given LoadOption.
        /// </summary>
        /// <param name="destination"></param>
        public override void CopyTo(LoadOption destination)
        {
            // The destination is emptied first so that every class is then added fresh; on a
            // DiffLoadOption destination, Add with an existing name would throw.
            destination.Clear();

            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                {
                    continue;
                }
                // Each value becomes the default of the new option in the destination.
                destination.Add(objClass, this[objClass]);
            }
        }

        /// <summary>
        /// Removes a specified object from the list of object to be included in DB script
        /// </summary>
        /// <param name="objectClass"></param>
        public override void Remove(SqlObjClass objectClass)
        {
        }

        /// <summary>
        /// Unchecks all objects for inclusion
        /// </summary>
        public override void UncheckAll()
        {
            foreach (SqlObjClass objClass in Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objClass == SqlObjClass.Unknown)
                {
                    continue;
                }

                this[objClass] = false;
            }
        }
    }
}
