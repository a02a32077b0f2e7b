/*
 * Flattens one engine ResultsetItem into a data-contract object of strings, numbers and flags.
 * Enum and rule values are turned into text, so readers need no engine types. The class passes
 * itself as the type argument of EncryptedSerializer. The parameterless constructor leaves every
 * member at its default; the other copies from an item.
 */
using System.Runtime.Serialization;
using SelsaRen.Enforce.Engine.Model;
using SelsaRen.Manage.Shared.Classes;

namespace SelsaRen.Manage.Shared.ViewModels
{
    /// <summary>
    /// With EmitDefaultValue false, null strings, false flags and zero numbers are left out of the
    /// output and read back as those same defaults. A missing member and a default one therefore
    /// look alike.
    /// </summary>
    [DataContract]
    public class ResultSetItemViewModel : EncryptedSerializer<ResultSetItemViewModel>
    {
        public ResultSetItemViewModel() { }

        /// <summary>
        /// Reads resultsetItem and its Rule without null checks, so both must be non-null.
        /// </summary>
        public ResultSetItemViewModel(ResultsetItem resultsetItem)
        {
            MatchedView = resultsetItem.Matched;
            GridDisplayNameView = resultsetItem.GridDisplayName;
            GetPositionForItemView = resultsetItem.GetPositionForItem;
            DatabaseNameView = resultsetItem.DatabaseName;
            OwnerView = resultsetItem.Owner;
            NotesView = resultsetItem.Notes;
            LogInfoView = resultsetItem.LogInfo;
            IsCheckedView = resultsetItem.IsChecked;
            FixSQLView = resultsetItem.FixSQL;
            ErrorMessageView = resultsetItem.ErrorMessage;
            ContextNameView = resultsetItem.ContextName;
            ContextIndexView = resultsetItem.ContextIndex;
            AdviceView = resultsetItem.Advice;
            RuleIDView = resultsetItem.RuleID;
            // Result, Severity, Category and ObjectType hold the ToString text of their sources,
            // so comparisons against them are by text.
            Result = resultsetItem.EvalResult.ToString();
            Severity = resultsetItem.Severity.ToString();
            Category = resultsetItem.Category.ToString();
            // RuleName is the rule's ToString text, while Description is read from the rule's
            // Description member.
            RuleName = resultsetItem.Rule.ToString();
            // The database name is stored twice, in DatabaseNameView and in DatabaseName.
            DatabaseName = resultsetItem.DatabaseName;
            ObjectType = resultsetItem.ObjectType.ToString();
            Description = resultsetItem.Rule.Description;
            TimeElapsed = resultsetItem.TimeElapsed;
            ObjectName = resultsetItem.SqlObjectName;
            // New items start as not ignored; because the flag is false, it is also left out when
            // serialized.
            IsIgnored = false;
            // A missing error becomes an empty string rather than null, so Error is still written;
            // otherwise the error's Message text is kept.
            Error = resultsetItem.Error != null ? resultsetItem.Error.Message : "";
        }

        [DataMember(EmitDefaultValue = false)]
        public string ObjectName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool MatchedView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string GridDisplayNameView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string GetPositionForItemView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DatabaseNameView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string OwnerView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string NotesView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string LogInfoView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsCheckedView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string FixSQLView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ErrorMessageView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ContextNameView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int ContextIndexView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string AdviceView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public int RuleIDView { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Result { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Severity { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Category { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string RuleName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string DatabaseName { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ObjectType { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public ulong TimeElapsed { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsIgnored { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Error { get; set; }
    }
}
