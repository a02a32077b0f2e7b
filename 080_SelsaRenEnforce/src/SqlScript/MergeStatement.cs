using System.Xml;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class MergeStatement: ChangeDataStatement
    {
        public MergeStatement(StatementBuilder builder): base(builder) { }

        /// <summary>
        /// A target written without an alias is passed with the name as its alias and no separate
        /// table name.
        /// </summary>
        protected override TableSource LazyLoadedTargetTable()
        {
            /*
                Sample:

            merge_statement: 'MERGE q661c AS DESTINATION USING q661t AS SOURCE ON ( DESTINATION . KEY = SOURCE . KEY ) WHEN MATCHED THEN UPDATE SET DESTINATION . DATA = SOURCE . DATA ;'

            ·  merge_body: 'MERGE q661c AS DESTINATION USING q661t AS SOURCE ON ( DESTINATION . KEY = SOURCE . KEY ) WHEN MATCHED THEN UPDATE SET DESTINATION . DATA = SOURCE . DATA '

            ·  ·  merge_table_destination: 'MERGE q661c AS DESTINATION USING'

            ·  ·  ·  object_name_or_variable: 'q661c'

            ·  ·  ·  table_alias: 'DESTINATION'

             */

            XmlElement merge_table_destination_el = Stick.SingleStick(".//merge_table_destination");
			string first_name = merge_table_destination_el.Text("object_name_or_variable");
			string alias = merge_table_destination_el.Text("table_alias");

			// Equal texts mean no distinct alias was given.
			return first_name == alias 
				? new TableSource(this, merge_table_destination_el.SingleStick("object_name_or_variable"), null, first_name, null) 
				: new TableSource(this, merge_table_destination_el.SingleStick("object_name_or_variable"), null, alias, first_name);
		} //LazyLoadedTargetTable()
	} //class MergeStatement
} //namespace SelsaRen.Enforce.SqlScript
