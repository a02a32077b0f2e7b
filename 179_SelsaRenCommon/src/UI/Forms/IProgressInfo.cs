/*
 * Receives progress reports: a text, a min–max range with a position or step, and a readable,
 * settable StopNeeded flag.
 */
namespace SelsaRen.Common.UI.Forms
{
    /// <summary>
    /// Progress reporting.
    /// </summary>
    public interface IProgressInfo
    {
        void SetText(string text);

        void SetMin(int minValue);

        void SetMax(int maxValue);

        void SetTo(int value);

        void Inc();

        bool StopNeeded { get; set; }
    }
}
