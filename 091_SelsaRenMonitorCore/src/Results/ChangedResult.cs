/*
 * A simple result that records whether its value differs from the previous result's value; with no
 * previous result it counts as unchanged.
 */
namespace SelsaRen.Monitor.Core.Results
{
    public class ChangedResult : SimpleResult
    {
        public bool ResultChanged { get; set; }

        public override bool CalculateChanged(ResultBase previousResult)
        {
            ResultChanged = false;
            if (previousResult != null)
            {
                SimpleResult previousSimple = previousResult as SimpleResult;
                ResultChanged = (Value.Value == previousSimple.Value.Value) ? false : true;
            }
            return ResultChanged;
        }
    }
}
