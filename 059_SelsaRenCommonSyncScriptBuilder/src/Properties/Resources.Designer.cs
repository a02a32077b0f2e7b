namespace SelsaRen.Common.SyncScriptBuilder.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SelsaRen.Common.SyncScriptBuilder.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string ___0___endpoint_state_does_not_matches {
            get {
                return ResourceManager.GetString("___0___endpoint_state_does_not_matches", resourceCulture);
            }
        }
        
        internal static string ACTIVE_FOR_BEGIN_DIALOG_does_not_matches_expected_value_for_certificate___0__ {
            get {
                return ResourceManager.GetString("ACTIVE_FOR_BEGIN_DIALOG_does_not_matches_expected_value_for_certificate___0__", resourceCulture);
            }
        }
        
        internal static string Actual_column___0___must_be_sparse {
            get {
                return ResourceManager.GetString("Actual_column___0___must_be_sparse", resourceCulture);
            }
        }
        
        internal static string Actual_column___0___must_have_NOT_FOR_REPLICATION {
            get {
                return ResourceManager.GetString("Actual_column___0___must_have_NOT_FOR_REPLICATION", resourceCulture);
            }
        }
        
        internal static string ALGORITHM_values_must_be_equal {
            get {
                return ResourceManager.GetString("ALGORITHM_values_must_be_equal", resourceCulture);
            }
        }
        
        internal static string All_FirstExpression_values_must_have_ALTER_type {
            get {
                return ResourceManager.GetString("All_FirstExpression_values_must_have_ALTER_type", resourceCulture);
            }
        }
        
        internal static string All_SecondExpression_values_must_have_ALTER_type {
            get {
                return ResourceManager.GetString("All_SecondExpression_values_must_have_ALTER_type", resourceCulture);
            }
        }
        
        internal static string Alter_conversion_not_supported_for_UnknownExpression {
            get {
                return ResourceManager.GetString("Alter_conversion_not_supported_for_UnknownExpression", resourceCulture);
            }
        }
        
        internal static string Alter_script_creation_for_the__0__not_supported {
            get {
                return ResourceManager.GetString("Alter_script_creation_for_the__0__not_supported", resourceCulture);
            }
        }
        
        internal static string Alter_script_creation_not_supported_for_the {
            get {
                return ResourceManager.GetString("Alter_script_creation_not_supported_for_the", resourceCulture);
            }
        }
        
        internal static string BaseTest_Expected_dependencies_count_not_matches {
            get {
                return ResourceManager.GetString("BaseTest_Expected_dependencies_count_not_matches", resourceCulture);
            }
        }
        
        internal static string BaseTest_Expected_expressions_count_not_matches {
            get {
                return ResourceManager.GetString("BaseTest_Expected_expressions_count_not_matches", resourceCulture);
            }
        }
        
        internal static string Can_not_create_alter_script_for_object {
            get {
                return ResourceManager.GetString("Can_not_create_alter_script_for_object", resourceCulture);
            }
        }
        
        internal static string Can_not_create_ALTER_script_for_the_certificates_with_different_source {
            get {
                return ResourceManager.GetString("Can_not_create_ALTER_script_for_the_certificates_with_different_source", resourceCulture);
            }
        }
        
        internal static string Can_not_create_ALTER_script_for_the_certificates_with_different_source__Object___0_ {
            get {
                return ResourceManager.GetString("Can_not_create_ALTER_script_for_the_certificates_with_different_source__Object___0_" +
                        "", resourceCulture);
            }
        }
        
        internal static string Can_not_create_alter_script_for_the_null_statement {
            get {
                return ResourceManager.GetString("Can_not_create_alter_script_for_the_null_statement", resourceCulture);
            }
        }
        
        internal static string Can_not_create_drop_script_for_the_null_statement {
            get {
                return ResourceManager.GetString("Can_not_create_drop_script_for_the_null_statement", resourceCulture);
            }
        }
        
        internal static string Collection_can_not_contain_more_than_two_sequences {
            get {
                return ResourceManager.GetString("Collection_can_not_contain_more_than_two_sequences", resourceCulture);
            }
        }
        
        internal static string Collection_elements_not_matches__Expected____0___Actual____1_ {
            get {
                return ResourceManager.GetString("Collection_elements_not_matches__Expected____0___Actual____1_", resourceCulture);
            }
        }
        
        internal static string Collection_must_have_dependency__0___Current_dependencies___1_ {
            get {
                return ResourceManager.GetString("Collection_must_have_dependency__0___Current_dependencies___1_", resourceCulture);
            }
        }
        
        internal static string Column___0___can_not_be_altered_Ignored {
            get {
                return ResourceManager.GetString("Column___0___can_not_be_altered_Ignored", resourceCulture);
            }
        }
        
        internal static string Column___0___data_type_does_not_matches {
            get {
                return ResourceManager.GetString("Column___0___data_type_does_not_matches", resourceCulture);
            }
        }
        
        internal static string Column___0___description_does_not_has_same_check_clause___1__ {
            get {
                return ResourceManager.GetString("Column___0___description_does_not_has_same_check_clause___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___description_does_not_has_same_default_value___1__ {
            get {
                return ResourceManager.GetString("Column___0___description_does_not_has_same_default_value___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___description_not_marked_as_sparse {
            get {
                return ResourceManager.GetString("Column___0___description_not_marked_as_sparse", resourceCulture);
            }
        }
        
        internal static string Column___0___does_not_has_expected_check_clause___1__ {
            get {
                return ResourceManager.GetString("Column___0___does_not_has_expected_check_clause___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___does_not_has_expected_defult_value___1__ {
            get {
                return ResourceManager.GetString("Column___0___does_not_has_expected_defult_value___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___does_not_has_ROWGUIDCOL {
            get {
                return ResourceManager.GetString("Column___0___does_not_has_ROWGUIDCOL", resourceCulture);
            }
        }
        
        internal static string Column___0___must_have___1___constraint {
            get {
                return ResourceManager.GetString("Column___0___must_have___1___constraint", resourceCulture);
            }
        }
        
        internal static string Column___0___must_have_collation___1__ {
            get {
                return ResourceManager.GetString("Column___0___must_have_collation___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___must_have_computed_expression___1___in_database {
            get {
                return ResourceManager.GetString("Column___0___must_have_computed_expression___1___in_database", resourceCulture);
            }
        }
        
        internal static string Column___0___must_have_ROWGUIDCOL {
            get {
                return ResourceManager.GetString("Column___0___must_have_ROWGUIDCOL", resourceCulture);
            }
        }
        
        internal static string Column___0___not_expected_after_column___1__ {
            get {
                return ResourceManager.GetString("Column___0___not_expected_after_column___1__", resourceCulture);
            }
        }
        
        internal static string Column___0___not_expected_as_first {
            get {
                return ResourceManager.GetString("Column___0___not_expected_as_first", resourceCulture);
            }
        }
        
        internal static string Column___0___nullable_not_matches {
            get {
                return ResourceManager.GetString("Column___0___nullable_not_matches", resourceCulture);
            }
        }
        
        internal static string Column___0___PERSISTED_values_not_equal {
            get {
                return ResourceManager.GetString("Column___0___PERSISTED_values_not_equal", resourceCulture);
            }
        }
        
        internal static string Column_must___0___have_PERSISTED {
            get {
                return ResourceManager.GetString("Column_must___0___have_PERSISTED", resourceCulture);
            }
        }
        
        internal static string Computed_column___0___must_have_computed_expression___1__ {
            get {
                return ResourceManager.GetString("Computed_column___0___must_have_computed_expression___1__", resourceCulture);
            }
        }
        
        internal static string Connection_String_Not_Found {
            get {
                return ResourceManager.GetString("Connection_String_Not_Found", resourceCulture);
            }
        }
        
        internal static string Connection_string_with_expected_server_version___0___not_found {
            get {
                return ResourceManager.GetString("Connection_string_with_expected_server_version___0___not_found", resourceCulture);
            }
        }
        
        internal static string Constraint_s__without_name_s__can_not_be_dropped {
            get {
                return ResourceManager.GetString("Constraint_s__without_name_s__can_not_be_dropped", resourceCulture);
            }
        }
        
        internal static string Content_can_not_be_null {
            get {
                return ResourceManager.GetString("Content_can_not_be_null", resourceCulture);
            }
        }
        
        internal static string ConvertToAlter_value_must_be_false {
            get {
                return ResourceManager.GetString("ConvertToAlter_value_must_be_false", resourceCulture);
            }
        }
        
        internal static string ConvertToAlter_value_must_be_true {
            get {
                return ResourceManager.GetString("ConvertToAlter_value_must_be_true", resourceCulture);
            }
        }
        
        internal static string Cyclic_dependency_found_on__0_ {
            get {
                return ResourceManager.GetString("Cyclic_dependency_found_on__0_", resourceCulture);
            }
        }
        
        internal static string DEFAULT_SCHEMA_name_does_not_matches {
            get {
                return ResourceManager.GetString("DEFAULT_SCHEMA_name_does_not_matches", resourceCulture);
            }
        }
        
        internal static string DEFAULT_SCHEMA_name_not_found {
            get {
                return ResourceManager.GetString("DEFAULT_SCHEMA_name_not_found", resourceCulture);
            }
        }
        
        internal static string Default_value_for_ConvertToAlter_must_be_false {
            get {
                return ResourceManager.GetString("Default_value_for_ConvertToAlter_must_be_false", resourceCulture);
            }
        }
        
        internal static string Dependencies_count_not_matches_expected {
            get {
                return ResourceManager.GetString("Dependencies_count_not_matches_expected", resourceCulture);
            }
        }
        
        internal static string Dependency__0__must_absent_in_collection____1_ {
            get {
                return ResourceManager.GetString("Dependency__0__must_absent_in_collection____1_", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string Expected_and_real_columns_count_not_matches {
            get {
                return ResourceManager.GetString("Expected_and_real_columns_count_not_matches", resourceCulture);
            }
        }
        
        internal static string Expected_column___0___does_not_has_NOT_FOR_REPLICATION {
            get {
                return ResourceManager.GetString("Expected_column___0___does_not_has_NOT_FOR_REPLICATION", resourceCulture);
            }
        }
        
        internal static string Expected_constraints_count_not_matches {
            get {
                return ResourceManager.GetString("Expected_constraints_count_not_matches", resourceCulture);
            }
        }
        
        internal static string Expected_contract___0___not_found {
            get {
                return ResourceManager.GetString("Expected_contract___0___not_found", resourceCulture);
            }
        }
        
        internal static string Expected_contracts_cound_does_not_matches {
            get {
                return ResourceManager.GetString("Expected_contracts_cound_does_not_matches", resourceCulture);
            }
        }
        
        internal static string Expected_dependency_not_found {
            get {
                return ResourceManager.GetString("Expected_dependency_not_found", resourceCulture);
            }
        }
        
        internal static string Expected_filegroup___0___for_the_table___1___not_found_ {
            get {
                return ResourceManager.GetString("Expected_filegroup___0___for_the_table___1___not_found_", resourceCulture);
            }
        }
        
        internal static string Expected_table_values_count_not_matches_actual {
            get {
                return ResourceManager.GetString("Expected_table_values_count_not_matches_actual", resourceCulture);
            }
        }
        
        internal static string Expected_value___0___not_found__Actual_values____1__ {
            get {
                return ResourceManager.GetString("Expected_value___0___not_found__Actual_values____1__", resourceCulture);
            }
        }
        
        internal static string Expresion_can_not_be_null {
            get {
                return ResourceManager.GetString("Expresion_can_not_be_null", resourceCulture);
            }
        }
        
        internal static string Expressions_can_not_contain_null_values {
            get {
                return ResourceManager.GetString("Expressions_can_not_contain_null_values", resourceCulture);
            }
        }
        
        internal static string Expressions_must_have_same_type {
            get {
                return ResourceManager.GetString("Expressions_must_have_same_type", resourceCulture);
            }
        }
        
        internal static string Failed_to_create_assembly_with_increased_version {
            get {
                return ResourceManager.GetString("Failed_to_create_assembly_with_increased_version", resourceCulture);
            }
        }
        
        internal static string File_source {
            get {
                return ResourceManager.GetString("File_source", resourceCulture);
            }
        }
        
        internal static string Filegroup_must_be_null_for_the_table___0___ {
            get {
                return ResourceManager.GetString("Filegroup_must_be_null_for_the_table___0___", resourceCulture);
            }
        }
        
        internal static string Filter_SQL_Files____sql____txt____sql____txt {
            get {
                return ResourceManager.GetString("Filter_SQL_Files____sql____txt____sql____txt", resourceCulture);
            }
        }
        
        internal static string First_and_second_script_can_not_contain_inequal_count_of_expressions {
            get {
                return ResourceManager.GetString("First_and_second_script_can_not_contain_inequal_count_of_expressions", resourceCulture);
            }
        }
        
        internal static string FirstScript_must_contain_script_value {
            get {
                return ResourceManager.GetString("FirstScript_must_contain_script_value", resourceCulture);
            }
        }
        
        internal static string FullText_index_for_the_table {
            get {
                return ResourceManager.GetString("FullText_index_for_the_table", resourceCulture);
            }
        }
        
        internal static string Identity_value_does_not_matches_for___0__ {
            get {
                return ResourceManager.GetString("Identity_value_does_not_matches_for___0__", resourceCulture);
            }
        }
        
        internal static string Ignored_alter_script_creation_for_object {
            get {
                return ResourceManager.GetString("Ignored_alter_script_creation_for_object", resourceCulture);
            }
        }
        
        internal static string ILMerge_required_for_this_test__Not_found {
            get {
                return ResourceManager.GetString("ILMerge_required_for_this_test__Not_found", resourceCulture);
            }
        }
        
        internal static string Index_columns_not_matches__Expected____0___Actual____1_ {
            get {
                return ResourceManager.GetString("Index_columns_not_matches__Expected____0___Actual____1_", resourceCulture);
            }
        }
        
        internal static string Index_expected_columns_count_not_matches {
            get {
                return ResourceManager.GetString("Index_expected_columns_count_not_matches", resourceCulture);
            }
        }
        
        internal static string Integration_tests_classes__0__not_found {
            get {
                return ResourceManager.GetString("Integration_tests_classes__0__not_found", resourceCulture);
            }
        }
        
        internal static string Key_sources_must_have_equal_values {
            get {
                return ResourceManager.GetString("Key_sources_must_have_equal_values", resourceCulture);
            }
        }
        
        internal static string Locations_can_not_be_null_or_empty {
            get {
                return ResourceManager.GetString("Locations_can_not_be_null_or_empty", resourceCulture);
            }
        }
        
        internal static string Multiple_schemas_not_supported_for_this_moment {
            get {
                return ResourceManager.GetString("Multiple_schemas_not_supported_for_this_moment", resourceCulture);
            }
        }
        
        internal static string Name_must_have_ALTER_statement_type {
            get {
                return ResourceManager.GetString("Name_must_have_ALTER_statement_type", resourceCulture);
            }
        }
        
        internal static string Name_object_type_and_expected_object_type_must_be_equal {
            get {
                return ResourceManager.GetString("Name_object_type_and_expected_object_type_must_be_equal", resourceCulture);
            }
        }
        
        internal static string Not_supported_table_reference_type {
            get {
                return ResourceManager.GetString("Not_supported_table_reference_type", resourceCulture);
            }
        }
        
        internal static string OriginalScriptFileNotFound {
            get {
                return ResourceManager.GetString("OriginalScriptFileNotFound", resourceCulture);
            }
        }
        
        internal static string Parse_result_can_not_be_null {
            get {
                return ResourceManager.GetString("Parse_result_can_not_be_null", resourceCulture);
            }
        }
        
        internal static string Parse_result_count_not_matches_expected {
            get {
                return ResourceManager.GetString("Parse_result_count_not_matches_expected", resourceCulture);
            }
        }
        
        internal static string Parse_result_does_not_returns_statements {
            get {
                return ResourceManager.GetString("Parse_result_does_not_returns_statements", resourceCulture);
            }
        }
        
        internal static string ParseException_Column_Number {
            get {
                return ResourceManager.GetString("ParseException_Column_Number", resourceCulture);
            }
        }
        
        internal static string ParseException_Line_Number {
            get {
                return ResourceManager.GetString("ParseException_Line_Number", resourceCulture);
            }
        }
        
        internal static string Partition_file_groups_not_matches__Expected____0___Actual____1_ {
            get {
                return ResourceManager.GetString("Partition_file_groups_not_matches__Expected____0___Actual____1_", resourceCulture);
            }
        }
        
        internal static string Password_or_application_role_name_does_not_matches {
            get {
                return ResourceManager.GetString("Password_or_application_role_name_does_not_matches", resourceCulture);
            }
        }
        
        internal static string Remaining_names_can_not_contain_values_with_schema_name_equal {
            get {
                return ResourceManager.GetString("Remaining_names_can_not_contain_values_with_schema_name_equal", resourceCulture);
            }
        }
        
        internal static string Script_can_contain_only_one_create_statement_for_same_object {
            get {
                return ResourceManager.GetString("Script_can_contain_only_one_create_statement_for_same_object", resourceCulture);
            }
        }
        
        internal static string SecondScript_must_contain_null {
            get {
                return ResourceManager.GetString("SecondScript_must_contain_null", resourceCulture);
            }
        }
        
        internal static string SecondScript_must_contain_script_value {
            get {
                return ResourceManager.GetString("SecondScript_must_contain_script_value", resourceCulture);
            }
        }
        
        internal static string Single_script_conversion_to_ALTER_script_not_suported_for_the_object_ {
            get {
                return ResourceManager.GetString("Single_script_conversion_to_ALTER_script_not_suported_for_the_object_", resourceCulture);
            }
        }
        
        internal static string Sources_can_not_contain_null_values {
            get {
                return ResourceManager.GetString("Sources_can_not_contain_null_values", resourceCulture);
            }
        }
        
        internal static string Stopwords_not_matches__Expected____0___Actual____1_ {
            get {
                return ResourceManager.GetString("Stopwords_not_matches__Expected____0___Actual____1_", resourceCulture);
            }
        }
        
        internal static string String_source {
            get {
                return ResourceManager.GetString("String_source", resourceCulture);
            }
        }
        
        internal static string Table___0___does_not_contains_expected_constraint___1__ {
            get {
                return ResourceManager.GetString("Table___0___does_not_contains_expected_constraint___1__", resourceCulture);
            }
        }
        
        internal static string The_corresponding_expressions_in_first_and_second_scripts_must_have_same_name {
            get {
                return ResourceManager.GetString("The_corresponding_expressions_in_first_and_second_scripts_must_have_same_name", resourceCulture);
            }
        }
        
        internal static string The_corresponding_expressions_in_first_and_second_scripts_must_represent_same_statement {
            get {
                return ResourceManager.GetString("The_corresponding_expressions_in_first_and_second_scripts_must_represent_same_statemen" +
                        "t", resourceCulture);
            }
        }
        
        internal static string This_columns_cannot_be_dropped {
            get {
                return ResourceManager.GetString("This_columns_cannot_be_dropped", resourceCulture);
            }
        }
        
        internal static string This_kind_of_execute_statement_not_supported {
            get {
                return ResourceManager.GetString("This_kind_of_execute_statement_not_supported", resourceCulture);
            }
        }
        
        internal static string This_kind_of_security_object_not_supported {
            get {
                return ResourceManager.GetString("This_kind_of_security_object_not_supported", resourceCulture);
            }
        }
        
        internal static string This_type_of_object_can_not_have_database_level_name {
            get {
                return ResourceManager.GetString("This_type_of_object_can_not_have_database_level_name", resourceCulture);
            }
        }
        
        internal static string This_type_of_object_can_not_have_schema_level_name {
            get {
                return ResourceManager.GetString("This_type_of_object_can_not_have_schema_level_name", resourceCulture);
            }
        }
        
        internal static string This_type_of_object_can_not_have_server_level_name {
            get {
                return ResourceManager.GetString("This_type_of_object_can_not_have_server_level_name", resourceCulture);
            }
        }
        
        internal static string This_type_of_object_can_not_have_table_level_name {
            get {
                return ResourceManager.GetString("This_type_of_object_can_not_have_table_level_name", resourceCulture);
            }
        }
        
        internal static string This_type_of_object_cannot_be_created_from_current {
            get {
                return ResourceManager.GetString("This_type_of_object_cannot_be_created_from_current", resourceCulture);
            }
        }
        
        internal static string Unexpected___1___constraint_for_column___0__ {
            get {
                return ResourceManager.GetString("Unexpected___1___constraint_for_column___0__", resourceCulture);
            }
        }
    }
}
