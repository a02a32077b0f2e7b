namespace SelsaRen.UnitTest.Properties
{
    /// <summary>
    /// Messages of the unit test engine.
    /// </summary>
    internal static class Resources
    {
        internal static string Apostrophe_error { get { return "Name can not contain apostrophe"; } }
        internal static string Class_with_same_name_already_exists { get { return "Class with the same name already exists"; } }
        internal static string New_test_class_already_exists { get { return "New test class already exists"; } }
        internal static string New_test_name_should_start_with__test__prefix { get { return "New test name should start with 'test' prefix"; } }
        internal static string New_test_not_found { get { return "New test not found"; } }
        internal static string Object_name_can_not_be_null_or_empty { get { return "Object name can not be null or empty"; } }
        internal static string Old_test_class_not_found { get { return "Old test class not found"; } }
        internal static string Old_test_name_should_start_with__test__prefix { get { return "Old test name should start with 'test' prefix"; } }
        internal static string Old_test_not_found { get { return "Old test not found"; } }
        internal static string RightSquareBracket_error { get { return "Name can not contain right square bracket"; } }
        internal static string Servers_value_can_not_be_null { get { return "Servers value can not be null"; } }
        internal static string Test_class_not_found { get { return "Test class not found"; } }
        internal static string Test_name_should_start_with__test__prefix { get { return "Test name should start with 'test' prefix"; } }
        internal static string Test_not_found { get { return "Test not found"; } }
        internal static string Test_with_same_name_already_exists { get { return "Test with the same name already exists"; } }
        internal static string Testing_framework_not_found { get { return "Testing framework not found"; } }
        internal static string Unknown_error { get { return "Unknown error"; } }
    }
}
