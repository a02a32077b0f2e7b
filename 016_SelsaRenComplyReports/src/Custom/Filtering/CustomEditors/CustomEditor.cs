/*
 * Defines the contract for filter value editors: supply a source of selectable items and turn an
 * expression string into an integer.
 */
using System;
using System.Reflection;

namespace SelsaRen.Comply.Reports.Custom.Filtering.CustomEditors
{
    [Serializable, Obfuscation(Exclude = true, ApplyToMembers = true)]
    public abstract class CustomEditor
    {
        public abstract object GetItemsSource();
        public abstract int ParseExpressionValue(string expressionValue);
    }
}
