/*
 * Gives operation filters a CustomEditor whose GetItemsSource returns null and whose
 * ParseExpressionValue returns 0 for every input string, whatever its content.
 */
using System.Reflection;
using SelsaRen.Comply.Reports.Common;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Event;
using SelsaRen.Comply.Shared.Types.Entities;

namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
    [System.Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class OperationEditor : CustomEditor
    {
        public override object GetItemsSource()
        {
            return null;
        }

        public override int ParseExpressionValue(string expressionValue)
        {
            return 0;
        }
    }
}
