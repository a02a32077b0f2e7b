/*
 * UPDATE statement; UpdatedColumns lists the object names of each update_merge_set entry, so 'SET
 * a = 1, b = 2' gives a and b.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class UpdateStatement: AliasedChangeDataStatement
    {
        public UpdateStatement(StatementBuilder builder): base(builder) { }

        public string[] UpdatedColumns => Stick.TextArray(".//update_merge_set_list/update_merge_set/object_name_or_variable/object_name");
	} //class UpdateStatement
} //namespace SelsaRen.Enforce.SqlScript
