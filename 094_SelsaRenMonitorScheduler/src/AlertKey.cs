namespace SelsaRen.Monitor.Scheduler
{
	using SelsaRen.Monitor.Core.Results;

	/// <summary>
	/// A class used to store active alerts and avoid duplicates
	/// </summary>
	public sealed class AlertKey
	{
		/// <summary>
		/// Hash key
		/// </summary>
		internal string Key
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the result
		/// </summary>
		internal ResultBase Result
		{
			get;
			set;
		}

		/// <summary>
		/// Equal only when both sides carry a Result with a Config and the Config ids match; an
		/// alert lacking either never equals anything, not even itself.
		/// </summary>
		public override bool Equals(object obj)
		{
			AlertKey akey = obj as AlertKey;
			if (akey == null || akey.Result == null || this.Result == null)
				return false;
			if (akey.Result.Config == null || this.Result.Config == null)
				return false;
			return akey.Result.Config.Id == this.Result.Config.Id &&
				((akey.Key == null && this.Key == null) || akey.Key == this.Key);
		}

		public override int GetHashCode()
		{
			// A null Key and an empty Key both add 0 here, but Equals treats them as different
			// keys.
			return (this.Result != null && this.Result.Config != null ? this.Result.Config.Id.GetHashCode() : 0) +
				(string.IsNullOrEmpty(this.Key) ? 0 : this.Key.GetHashCode());
		}
	}
}
