using SelsaRen.Common.Dependency;

namespace SelsaRen.Common.Dependency{
	/// <summary>
	/// Interface for ProgressInfo
	/// </summary>
	public interface IProgressInfo{

		/// <summary>
		/// Set max value of range for progress info
		/// </summary>
		/// <param name="maxValue">Max value</param>
		void SetMax(int maxValue);

		/// <summary>
		/// Set Minimum value of range for progress info
		/// </summary>
		/// <param name="minValue">Min value</param>
		void SetMin(int minValue);

		/// <summary>
		/// Set to given value
		/// </summary>
		/// <param name="value">Value in [Minimum, Maximum] range</param>
		void SetTo(int value);

		/// <summary>
		/// Set text to progress info text
		/// </summary>
		/// <param name="text">Text</param>
		void SetText(string text);

		/// <summary>
		/// Increment progress info value
		/// </summary>
		void Inc();

		/// <summary>
		/// Stops any progress info operation flag
		/// </summary>
		bool StopNeeded{ get; set; }

	}
}
