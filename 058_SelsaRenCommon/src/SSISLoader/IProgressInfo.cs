/*
 * Progress sink with a range, a position, a text and a settable stop flag.
 * GetPackageAttributesList sets its text once per package.
 */
namespace SelsaRen.Common.SsisLoader
{
    public interface IProgressInfo
    {
        bool StopNeeded { get; set; }

        void SetMin(int minValue);

        void SetMax(int maxValue);

        void SetTo(int value);

        void Inc();

        void SetText(string text);
    }
}
