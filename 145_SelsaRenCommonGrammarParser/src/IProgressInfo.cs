/*
 * Progress reporting contract: range, position, text and a caller-settable stop request flag.
 */
namespace SelsaRen.Common.GrammarParser
{
    public interface IProgressInfo
    {
        bool StopNeeded { get; set; }

        void Inc();
        void SetMax(int maxValue);
        void SetMin(int minValue);
        void SetText(string text);
        void SetTo(int value);
    }
}
