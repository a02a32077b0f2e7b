using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// The custom reports' filter fields: the field filtered on, the name shown, the values offered and the member of a value
    /// that is stored (key, or keyLambda's member).
    /// </summary>
    public partial class ItemConditionProperty
    {
        public ItemConditionProperty(string propertyName, Type controlType, string name, IEnumerable values = null, string key = null,
            bool hasPreview = false, IEnumerable<MatchingOperation> matchingOperations = null, MainViewModel mainModel = null,
            bool autoComplete = false, Expression<Func<AuditEvent, object>> keyLambda = null)
            : this(propertyName, controlType, mainModel, name, values, null, keyLambda != null ? Meta.GetName(keyLambda) : key,
                false, matchingOperations)
        {
            HasPreview = hasPreview;
            IsAutoComplete = autoComplete;
        }

        public bool HasPreview { get; set; }

        public bool IsAutoComplete { get; set; }
    }
}
