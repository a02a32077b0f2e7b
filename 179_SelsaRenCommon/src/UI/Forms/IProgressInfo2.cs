/*
 * Declares work that supplies its step names, then can be started and cancelled.
 */
namespace SelsaRen.Common.UI.Forms
{
	public interface IProgressInfo2
	{
		string[] InitializeSteps();

		void StartWork();

		void CancelWork();
	}
}
