// Stand-in for DevExpress.XtraEditors format conditions and find modes (not served by NuGet): the rule a grid applies to colour the rows whose value matches
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum FindMode { Default, Always, FindClick }

    public enum FormatCondition { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public abstract class FormatConditionRuleBase
    {
        public abstract bool Matches(object value);
    }

    public class FormatConditionRuleValue : FormatConditionRuleBase
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public FormatCondition Condition { get; set; }
        public string Expression { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }

        /// <summary>True when the value meets the condition (compared as text for Equal and NotEqual).</summary>
        public override bool Matches(object value)
        {
            switch (Condition)
            {
                case FormatCondition.Equal:
                    return string.Equals(System.Convert.ToString(value), System.Convert.ToString(Value1), System.StringComparison.OrdinalIgnoreCase);
                case FormatCondition.NotEqual:
                    return !string.Equals(System.Convert.ToString(value), System.Convert.ToString(Value1), System.StringComparison.OrdinalIgnoreCase);
                default:
                    return false;
            }
        }
    }

    /// <summary>A rule over the row's value by expression; the form the callers use is IsNullOrEmpty([Column]).</summary>
    public class FormatConditionRuleExpression : FormatConditionRuleBase
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public string Expression { get; set; }

        public override bool Matches(object value)
        {
            if (Expression != null && Expression.StartsWith("IsNullOrEmpty(", System.StringComparison.OrdinalIgnoreCase))
                return value == null || value is System.DBNull || System.Convert.ToString(value).Length == 0;
            return false;
        }
    }
}
