/*
 * Holds a set of enum members as bits, with one bit per value of the enum. The set is filled by
 * name through Parse, tested through FitsMask and printed through ToString. A member's bit index
 * is its numeric value, so the enum is expected to number its members from 0 to count-1.
 */
using System;
using System.Collections;
using System.Text;

namespace SelsaRen.Enforce.SqlServer
{
    /// <summary>
    /// A base class providing functionality to hold a collection
    /// of events.
    /// </summary>
    /// <remarks>
    /// This class is used internally.
    /// </remarks>
    public abstract class EventSetBase
    {
        readonly Type baseEnum;

        internal EventSetBase(Type enumType)
        {
            // A non-enum type throws an ArgumentException with no message.
            if (!enumType.IsEnum)
            {
                throw new ArgumentException();
            }
            this.baseEnum = enumType;

            this.Storage = new BitArray(Enum.GetValues(enumType).Length);
        }

        internal int NumberOfElements
        {
            get { return Storage.Length; }
        }

        internal BitArray Storage { get; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append(this.GetType().Name + ": ");
            bool first = true;
            // Set bits are printed as names separated by commas, for example "X: A, B"; when no
            // bits are set, only "X: " remains.
            for (int i = 0; i < Storage.Count; i++)
            {
                if (Storage[i])
                {
                    if (first)
                    {
                        first = false;
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                    sb.Append(Enum.GetName(baseEnum, i));
                }
            }
            return sb.ToString();
        }


        /// <summary>
        /// Returns true when every bit set in mask is also set here. For example, a mask of {A,C}
        /// fits {A,B,C} but not {A}, and an empty mask always fits. Sets of different sizes throw
        /// ArgumentException.
        /// </summary>
        internal bool FitsMask(EventSetBase mask)
        {
            if (mask.NumberOfElements != this.NumberOfElements)
                throw new ArgumentException();

            for (int i = 0; i < mask.NumberOfElements; i++)
            {
                if (mask.Storage[i] && !this.Storage[i])
                {
                    return false;
                }
            }
            return true;
        }


        internal void Parse(string eventName)
        {
            try
            {
                // The name is matched case-insensitively. An unknown name throws
                // ArgumentException, and an index past the BitArray throws
                // ArgumentOutOfRangeException, which derives from ArgumentException; both are
                // caught below and leave the set unchanged.
                int i = (int)Enum.Parse(this.baseEnum, eventName, true);
                this.Storage[i] = true;
            }
            catch (ArgumentException)
            {
                //this is likely to happen for some types -
                //e.g. for OPENROWSET or OPENQUERY actions
            }
        }
    }
}
