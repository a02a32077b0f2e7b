namespace SelsaRen.UnitTest.Properties
{
    /// <summary>
    /// Messages of the unit test engine.
    /// </summary>
    public static class Resources
    {
        public static string Apostrophe_error { get { return "Name can not contain apostrophe"; } }
        public static string Class_with_same_name_already_exists { get { return "Class with the same name already exists"; } }
        public static string New_test_class_already_exists { get { return "New test class already exists"; } }
        public static string New_test_name_should_start_with__test__prefix { get { return "New test name should start with 'test' prefix"; } }
        public static string New_test_not_found { get { return "New test not found"; } }
        public static string Object_name_can_not_be_null_or_empty { get { return "Object name can not be null or empty"; } }
        public static string Old_test_class_not_found { get { return "Old test class not found"; } }
        public static string Old_test_name_should_start_with__test__prefix { get { return "Old test name should start with 'test' prefix"; } }
        public static string Old_test_not_found { get { return "Old test not found"; } }
        public static string RightSquareBracket_error { get { return "Name can not contain right square bracket"; } }
        public static string Servers_value_can_not_be_null { get { return "Servers value can not be null"; } }
        public static string Test_class_not_found { get { return "Test class not found"; } }
        public static string Test_name_should_start_with__test__prefix { get { return "Test name should start with 'test' prefix"; } }
        public static string Test_not_found { get { return "Test not found"; } }
        public static string Test_with_same_name_already_exists { get { return "Test with the same name already exists"; } }
        public static string Testing_framework_not_found { get { return "Testing framework not found"; } }
        public static string Unknown_error { get { return "Unknown error"; } }
    }
}
