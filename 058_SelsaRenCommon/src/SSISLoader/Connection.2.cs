using SelsaRen.Common.SsisLoader.Common;
using System;

namespace SelsaRen.Common.SsisLoader
{
	#region Delegates

	/// <summary>
	/// Delegate of an event which is called to notify about the end of package(s) loading
	/// </summary>
	/// <param name="sender">Event sender (raiser).</param>
	/// <param name="e">Event parameter.</param>
	public delegate void LoadingCompletedHandler(object sender, LoadingEventArgs e);

	#endregion

	#region Nested types

	/// <summary>
	/// Interface which provides a method which should return actual password for given package
	/// </summary>
	public interface IPackagePasswordProvider
	{
		/// <summary>
		/// Should return actual password for given package (searched by path as a key) which is neede for packages load
		/// </summary>
		/// <param name="packageConnection">Connection object reference which tries to load package</param>
		/// <param name="storageType">Load type (storage type)</param>
		/// <param name="path">Path to package on corresponding storage</param>
		/// <returns>Actual password for required package to start loading</returns>
		string GetPassword(Connection packageConnection, StorageType storageType, string path);
	}

	/// <summary>
	/// Interface which provides the way to cancel connection if some long progress (like package loading)
	/// is running in progress info object
	/// </summary>
	public interface ICancelStateProvider
	{
		/// <summary>
		/// Should return true if long operation is canceled
		/// </summary>
		/// <returns>True if operation is cancelled.</returns>
		bool GetLoadingState();
	}

	/// <summary>
	/// Interface which represents object which is capable of providing information about progress and long tasks
	/// runing inside within connection
	/// </summary>
	public interface IProgressInfo
	{
		/// <summary>
		/// Could be setted to indicate than long operation should be cancelled
		/// </summary>
		bool StopNeeded { get; set; }

		/// <summary>
		/// Set minimum value of progress bar
		/// </summary>
		/// <param name="minValue">Minimum value</param>
		void SetMin(int minValue);

		/// <summary>
		/// Set maximum value of progress bar
		/// </summary>
		/// <param name="maxValue">Maximum value</param>
		void SetMax(int maxValue);

		/// <summary>
		/// Set message in progress bar text box
		/// </summary>
		/// <param name="text">Text to show.</param>
		void SetText(string text);

		/// <summary>
		/// Increment one step in progress bar
		/// </summary>
		void Inc();

		/// <summary>
		/// Set progress bar value to the specified one
		/// </summary>
		/// <param name="value">Progress value</param>
		void SetTo(int value);
	}

	/// <summary>
	/// Interface allowing to check / interrupt loading of packages by clients
	/// <remarks>
	/// This interface allows clients of <see cref="Connection"/> class to control package loading in a fine-grained way
	/// </remarks>
	/// </summary>
	internal interface ILoadBreakProvider
	{
		/// <summary>
		/// Provide check / interruption of currently running package loading
		/// </summary>
		/// <param name="e">Exception.</param>
		/// <returns>True in not exception should be raised.</returns>
		bool BreakLoad(SsisPackageComparisonEngineException e);
	}

	/// <summary>
	/// Interface allowing clients of <see cref="Connection"/> class to specify which
	/// packages should be loaded
	/// </summary>
	public interface IFilterProvider
	{
		/// <summary>
		/// Return filter object
		/// </summary>
		ElementFilter Filter { get; }
	}

	#endregion

}
