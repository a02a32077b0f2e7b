using System;
using System.Data;
using System.Globalization;
using System.IO;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.ServerScripting
{
	/// <summary>
	/// Operator object
	/// </summary>
	public class Operator : SqlObject
	{
		private bool enabled;
		private string email_address = string.Empty;
		private DateTime last_email_datetime = new DateTime(1900, 1, 1);
		private string pager_address = string.Empty;
		private DateTime last_pager_datetime = new DateTime(1900, 1, 1);
		private DateTime weekday_pager_start_time = new DateTime(1900, 1, 1);
		private DateTime weekday_pager_end_time = new DateTime(1900, 1, 1);
		private DateTime Saturday_pager_start_time = new DateTime(1900, 1, 1);
		private DateTime Saturday_pager_end_time = new DateTime(1900, 1, 1);
		private DateTime Sunday_pager_start_time = new DateTime(1900, 1, 1);
		private DateTime Sunday_pager_end_time = new DateTime(1900, 1, 1);
		private WeekDayFrequencyInterval pager_days = WeekDayFrequencyInterval.Sunday;
		private string netsend_address = string.Empty;
		private DateTime last_netsend_datetime = new DateTime(1900, 1, 1);
		private string category_name = string.Empty;

		/// <summary>
		/// Operator class constructor
		/// </summary>
		public Operator()
		{
			objectClass = SqlObjClass.Operator;

			InitOrder();

		}

		/// <summary>
		/// Get operator name
		/// </summary>
		public override string ObjectClassName { get { return "Operator"; } }

		/// <summary>
		/// Get Object class
		/// </summary>
		public override SqlObjClass ObjectClass { get { return SqlObjClass.Operator; } }

		/// <summary>
		/// Operator cannot exist in server
		/// </summary>
		public override string ExistsStatement { get { return string.Empty; } }

		/// <summary>
		/// Scripts generation is not valid for this object
		/// </summary>
		/// <returns>Always true</returns>
		public override bool ScriptCreate(StreamWriter script)
		{
			// no creation support
			return true;
		}

		/// <summary>
		/// Scripts generation is not valid for this object
		/// </summary>
		/// <returns>Always true</returns>
		public override bool ScriptDrop(StreamWriter script)
		{
			// no drop support
			return true;
		}

		/// <summary>
		/// Operator row id
		/// </summary>
		public int OperatorId { get { return Id; } }

		/// <summary>
		/// True if operator is enabled
		/// </summary>
		public bool Enabled { get { return enabled; } }

		/// <summary>
		/// Email address to which DB Authority can send a message when a message to this operator is triggered
		/// </summary>
		public string EmailAddress { get { return email_address; } }

		/// <summary>
		/// Last time of email sent to this operator
		/// </summary>
		public DateTime LastEmailDatetime { get { return last_email_datetime; } }

		/// <summary>
		/// Pager destination to which DB Authority can send an alert when an alert to this operator is triggered
		/// </summary>
		public string PagerAddress { get { return pager_address; } }

		/// <summary>
		/// Last time that this operator was paged
		/// </summary>
		public DateTime LastPagerDatetime { get { return last_pager_datetime; } }

		/// <summary>
		/// Time after midnight when DB Authority can start sending alerts to this operator on a work day
		/// </summary>
		public DateTime WeekdayPagerStartTime { get { return weekday_pager_start_time; } }

		/// <summary>
		/// Time after midnight when DB Authority can finish sending alerts to this operator on a work day
		/// </summary>
		public DateTime WeekdayPagerEndTime { get { return weekday_pager_end_time; } }

		/// <summary>
		/// Time after midnight when DB Authority can start sending alerts to this operator on a Saturday
		/// </summary>
		public DateTime SaturdayPagerStartTime { get { return Saturday_pager_start_time; } }

		/// <summary>
		/// Time after midnight when DB Authority can finish sending alerts to this operator on a Saturday
		/// </summary>
		public DateTime SaturdayPagerEndTime { get { return Saturday_pager_end_time; } }

		/// <summary>
		/// Time after midnight when DB Authority can start sending alerts to this operator on a Sunday
		/// </summary>
		public DateTime SundayPagerStartTime { get { return Sunday_pager_start_time; } }

		/// <summary>
		/// Time after midnight when DB Authority can finish sending alerts to this operator on a Sunday
		/// </summary>
		public DateTime SundayPagerEndTime { get { return Sunday_pager_end_time; } }

		/// <summary>
		/// The days of the week on which DB Authority can pages this operator
		/// </summary>
		public WeekDayFrequencyInterval PagerDays { get { return pager_days; } }

		/// <summary>
		/// The network name of the computer that the operator is connected to
		/// </summary>
		public string NetsendAddress { get { return netsend_address; } }

		/// <summary>
		/// The last time that this operator was sent a network messagen
		/// </summary>
		public DateTime LastNetsendDatetime { get { return last_netsend_datetime; } }

		/// <summary>
		/// Category name
		/// </summary>
		public string CategoryName { get { return category_name; } }

		/// <summary>
		/// Rebuild the key
		/// </summary>
		public override void RebuildKey()
		{
			// The invariant culture keeps the key the same on every locale; for Id 5 it reads
			// "Operator.5".
			objectKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", ObjectClass, Id);
		}

		#region Init/fill routines

		/// <summary>
		/// Initiates operator object from <see cref="DataRow"/> object
		/// </summary>
		/// <param name="row">DataRow from sysoperators table</param>
		/// <param name="fullReload">False if just full object's name is asked</param>
		/// <returns>True if succesfull</returns>
		internal bool Init(DataRow row, bool fullReload)
		{
			// A failure on any column returns false but keeps every field assigned before it, so a
			// partly filled operator can remain; nothing is rolled back.
			try
			{
				// Both load modes read id and name, so the list query must return these columns
				// too. The unboxing cast needs an int column; any other type throws
				// InvalidCastException.
				Id = (int)row["id"];

				Name = row["name"].ToString();

				// When only names are loaded, the remaining fields keep their defaults: empty
				// strings, 1900-01-01 dates, and Sunday for pager days.
				if (fullReload)
				{
					// The column must arrive boxed as a byte, since unboxing to byte fails for any
					// other type, including DBNull.
					enabled = (byte)row["enabled"] != 0;
					email_address = row["email_address"].ToString();
					// Date and time come from separate columns and are merged into one DateTime.
					last_email_datetime = MetadataLoader.GetDateTime(row["last_email_date"].ToString(), row["last_email_time"].ToString());
					pager_address = row["pager_address"].ToString();
					last_pager_datetime = MetadataLoader.GetDateTime(row["last_pager_date"].ToString(), row["last_pager_time"].ToString());
					// The pager window fields are times of day only, so a fixed date is paired
					// with each stored time.
					weekday_pager_start_time = MetadataLoader.GetDateTime("00010101", row["weekday_pager_start_time"].ToString());
					weekday_pager_end_time = MetadataLoader.GetDateTime("00010101", row["weekday_pager_end_time"].ToString());
					Saturday_pager_start_time = MetadataLoader.GetDateTime("00010101", row["Saturday_pager_start_time"].ToString());
					Saturday_pager_end_time = MetadataLoader.GetDateTime("00010101", row["Saturday_pager_end_time"].ToString());
					Sunday_pager_start_time = MetadataLoader.GetDateTime("00010101", row["Sunday_pager_start_time"].ToString());
					Sunday_pager_end_time = MetadataLoader.GetDateTime("00010101", row["Sunday_pager_end_time"].ToString());
					// The raw byte is cast to the enum with no range check, so values without a
					// named member pass through unchanged.
					pager_days = (WeekDayFrequencyInterval)(byte)row["pager_days"];
					netsend_address = row["netsend_address"].ToString();
					last_netsend_datetime = MetadataLoader.GetDateTime(row["last_netsend_date"].ToString(), row["last_netsend_time"].ToString());
					category_name = row["category_name"].ToString();
				}

				// This runs after Id is assigned because the key is built from Id.
				RebuildKey();
				return true;
				
			}
			catch (NullReferenceException)
			{
				return false;
			}
			catch (InvalidCastException)
			{
				return false;
			}
			catch (ArgumentException)
			{
				return false;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (OverflowException)
			{
				return false;
			}
		}

		#endregion
	}
}
