using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model;
using SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Props;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Providers
{
    /// <summary>
    /// Tooltip of one plan item: the properties read from its showplan object (an operator or a
    /// statement), matched against the tooltip catalogue by the operator's physical operation or
    /// the statement type.
    /// </summary>
    public class ToolTipViewModel : TooltipAdapter
    {
        public ToolTipViewModel(object model, ExecutionPlanMode mode)
            : base(GetTypeName(model), ReadProperties(model), mode)
        {
        }

        private static string GetTypeName(object model)
        {
            var relOp = model as RelOpType;
            if (relOp != null)
            {
                return relOp.PhysicalOp.ToString();
            }
            return (model as BaseStmtInfoType)?.StatementType ?? model?.GetType().Name;
        }

        /// <summary>
        /// Every readable public property with a value, by name; an operator also gives the
        /// properties of its operation element (such as the object it reads). Enum values are
        /// shown with their showplan names.
        /// </summary>
        private static List<PropItem> ReadProperties(object model)
        {
            var result = new List<PropItem>();
            AddProperties(result, model);
            var relOp = model as RelOpType;
            if (relOp?.Item != null)
            {
                AddProperties(result, relOp.Item);
            }
            return result;
        }

        private static void AddProperties(List<PropItem> result, object model)
        {
            if (model == null)
            {
                return;
            }

            foreach (PropertyInfo property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || property.GetIndexParameters().Length > 0 || result.Any(p => p.Name == property.Name))
                {
                    continue;
                }

                var specified = model.GetType().GetProperty(property.Name + "Specified");
                if (specified != null && specified.PropertyType == typeof(bool) && !(bool)specified.GetValue(model, null))
                {
                    continue;
                }

                object value = FormatValue(property.GetValue(model, null));
                if (value != null)
                {
                    result.Add(new PropItem { Name = property.Name, Value = value });
                }
            }
        }

        private static object FormatValue(object value)
        {
            if (value == null || value is string)
            {
                return value;
            }
            if (value is Enum)
            {
                var field = value.GetType().GetField(value.ToString());
                var xmlEnum = field?.GetCustomAttributes(typeof(XmlEnumAttribute), false).OfType<XmlEnumAttribute>().FirstOrDefault();
                return xmlEnum?.Name ?? value.ToString();
            }
            if (value is ObjectType[] objects)
            {
                return string.Join(", ", objects.Select(o => JoinNames(o.Database, o.Schema, o.Table, o.Index)));
            }
            if (value is ColumnReferenceType[] columns)
            {
                return string.Join(", ", columns.Select(c => JoinNames(c.Database, c.Schema, c.Table, c.Column)));
            }
            return value.GetType().IsPrimitive || value is decimal ? value : null;
        }

        private static string JoinNames(params string[] names)
        {
            return string.Join(".", names.Where(n => !string.IsNullOrEmpty(n)));
        }
    }
}
