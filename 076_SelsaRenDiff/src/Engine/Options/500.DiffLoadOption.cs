using SelsaRen.Common.Scripting;

namespace SelsaRen.Diff.Engine.Options
{
    /// <summary>
    /// Stores one boolean option per object class in the wrapped group, keyed by the enum name, so
    /// load choices are saved with the rest of the option XML.
    /// </summary>
    public class DiffLoadOption : LoadOption
    {
        private OptionGroup optionGroup;

        /// <summary>
        /// Create new DiffLoadOption based on optionGroup
        /// </summary>
        /// <param name="optionGroup">OptionGroup.</param>
        public DiffLoadOption(OptionGroup optionGroup)
        {
            this.optionGroup = optionGroup;
        }

        /// <summary>
        /// Adds an object class in the options
        /// </summary>
        /// <param name="objectClass">Object class to be added</param>
        public override void Add(SqlObjClass objectClass)
        {
            optionGroup.CreateBooleanOption(objectClass.ToString(), true);
        }

        /// <summary>
        /// Adds an object class with initial value in the options
        /// </summary>
        /// <param name="objectClass">Object class to be added</param>
        /// <param name="initialValue">Set the intial value for the object class</param>
        public override void Add(SqlObjClass objectClass, bool initialValue)
        {
            optionGroup.CreateBooleanOption(objectClass.ToString(), initialValue);
        }

        /// <summary>
        /// Removes an object class from the options
        /// </summary>
        /// <param name="objectClass">Object class to be removed</param>
        public override void Remove(SqlObjClass objectClass)
        {
            //We can not remove something from option group
        }

        /// <summary>
        /// Clears all of the options
        /// </summary>
        public override void Clear()
        {
            optionGroup.Clear();
        }

        /// <summary>
        /// Get or sets whether an object class is selected for loading
        /// </summary>
        public override bool this[SqlObjClass objectClass]
        {
            // A class that was never added reads as not selected instead of throwing.
            get 
            {
                if(!optionGroup.OptionExists(objectClass.ToString()))
                {
                    return false;
                }
                else
                {
                    return optionGroup.GetOptionAsBoolean(objectClass.ToString());
                }
            }
            set
            {
                if (!optionGroup.OptionExists(objectClass.ToString()))
                {
                    Add(objectClass, value);
                }
                else
                {
                    optionGroup.SetOption(objectClass.ToString(), value);
                }
            }
        }

        /// <summary>
        /// Copy this to destination
        /// </summary>
        /// <param name="destination">LoadOption where this will be copied</param>
        public override void CopyTo(LoadOption destination)
        {
            // The destination is cleared first because Add would throw on names it already holds.
            destination.Clear();
            foreach (SqlObjClass objectClass in System.Enum.GetValues(typeof(SqlObjClass)))
            {
                // Undefined is skipped in every loop, so it is never stored as an option.
                if (objectClass != SqlObjClass.Undefined)
                {
                    destination.Add(objectClass, this[objectClass]);
                }
            }
        }

        /// <summary>
        /// Copy destination to this
        /// </summary>
        /// <param name="destination">LoadOption from where this will be copied to</param>
        public override void CopyFrom(LoadOption destination)
        {
            foreach (SqlObjClass objectClass in System.Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objectClass != SqlObjClass.Undefined)
                {
                    this[objectClass] = destination[objectClass];
                }
            }
        }

        /// <summary>
        /// Check all for loading
        /// </summary>
        public override void CheckAll()
        {
            foreach (SqlObjClass objectClass in System.Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objectClass != SqlObjClass.Undefined)
                {
                    this[objectClass] = true;
                }
            }
        }

        /// <summary>
        /// Uncheck all for loading
        /// </summary>
        public override void UncheckAll()
        {
            foreach (SqlObjClass objectClass in System.Enum.GetValues(typeof(SqlObjClass)))
            {
                if (objectClass != SqlObjClass.Undefined)
                {
                    this[objectClass] = false;
                }
            }
        }

        /// <summary>
        /// Gets or sets the load option  as XML
        /// </summary>
        public override string AsXml
        {
            get
            {
                return optionGroup.AsXml;
            }
            set
            {
                // Null or empty XML leaves the current selections unchanged.
                if(string.IsNullOrEmpty(value))
                {
                    return;
                }
                optionGroup.AsXml = value;
            }
        }
    }
}
