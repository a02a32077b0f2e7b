using System;
using System.Runtime.Serialization;

namespace SelsaRen.Common.CommonLib.Schedule
{
    /// <summary>
    /// Class depicting a time
    /// </summary>
    [DataContract]
    public class Time
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="hour">Time hour</param>
        /// <param name="minute">Time minute</param>
        /// <param name="second">Time second</param>
        public Time(int hour, int minute, int second)
        {
            // Each part is checked, so a Time always fits within one day.
            if ((hour < 0) || (hour > 23))
                throw new ArgumentOutOfRangeException("hour", "Hours must be between 0 and 23 inclusive");
            if ((minute < 0) || (minute > 59))
                throw new ArgumentOutOfRangeException("minute", "Minutes must be between 0 and 59 inclusive");
            if ((second < 0) || (second > 59))
                throw new ArgumentOutOfRangeException("second", "Seconds must be between 0 and 59 inclusive");

            Hour = hour;
            Minute = minute;
            Second = second;
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="time">Another <see cref="Time"/> instance</param>
        public Time(Time time)
            : this(time.Hour, time.Minute, time.Second)
        {
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="time"><see cref="TimeSpan"/> instance</param>
        public Time(TimeSpan time)
            : this(time.Hours, time.Minutes, time.Seconds)
        {
        }

        #region Properties
        /// <summary>
        /// Hour
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "a")]
        public int Hour { get; private set; }

        /// <summary>
        /// Minute
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "b")]
        public int Minute { get; private set; }

        /// <summary>
        /// Second
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "c")]
        public int Second { get; private set; }
        #endregion Properties

        /// <summary>
        /// Indicates whether this instance and a specified object are equal
        /// </summary>
        /// <param name="obj">The object to compare with the current instance</param>
        /// <returns>true if obj and this instance are the same type and represent the equivalent value; otherwise, false</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            // Requires the exact type, so a derived instance never equals a Time.
            if (obj.GetType() != typeof(Time))
                return false;

            return Equals((Time)obj);
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal
        /// </summary>
        /// <param name="other">The object to compare with the current instance</param>
        /// <returns>true if obj and this instance are the same type and represent the equivalent value; otherwise, false</returns>
        public bool Equals(Time other)
        {
            // A null other throws here.
            return other.Hour == Hour && other.Minute == Minute && other.Second == Second;
        }

        /// <summary>
        /// Returns the hash code for this instance
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance</returns>
        public override int GetHashCode()
        {
            // Unchecked lets the multiply wrap instead of throwing.
            unchecked
            {
                int result = Hour;
                result = (result * 397) ^ Minute;
                result = (result * 397) ^ Second;
                return result;
            }
        }

        /// <summary>
        /// Converts the value of the current System.DateTime object to its equivalent long time string representation
        /// </summary>
        public string ToLongTimeString()
        {
            // The date part is only a carrier for formatting the time.
            DateTime dateTime = new DateTime(1, 1, 1, Hour, Minute, Second);

            return dateTime.ToLongTimeString();
        }

        /// <summary>
        /// Used in danamic scripts that feed text to users
        /// </summary>
        public string ToSentenceTimeString()
        {
            string description = string.Empty;

            // A zero time gives an empty string. Example: 1 hour 30 minutes gives "every 1 hour(s)
            // 30 minute(s)".
            if (Hour != 0 || Minute != 0 || Second != 0)
            {
                description += "every";
            }

            if (Hour != 0)
            {
                description += string.Format(" {0} hour(s)", Hour);
            }

            if (Minute != 0)
            {
                description += string.Format(" {0} minute(s)", Minute);
            }

            if (Second != 0)
            {
                description += string.Format(" {0} second(s)", Second);
            }

            return description;
        }

        /// <summary>
        /// Converts the value of the current System.DateTime object to its equivalent short time string representation
        /// </summary>
        public string ToShortTimeString()
        {
            DateTime dateTime = new DateTime(1, 1, 1, Hour, Minute, Second);

            return dateTime.ToShortTimeString();
        }

        /// <summary>
        /// Eg: 02:24:12
        /// </summary>
        public override string ToString()
        {
            // Two digits per part, e.g. 2:24:12 becomes "02:24:12".
            return string.Format("{0:00}:{1:00}:{2:00}", Hour, Minute, Second);
        }

        /// <summary>
        /// Convert the current <see cref="Time"/> to a <see cref="TimeSpan"/> object
        /// </summary>
        public TimeSpan ToTimeSpan()
        {
            return new TimeSpan(Hour, Minute, Second);
        }
    }
}
