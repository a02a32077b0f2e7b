namespace SelsaRen.UnitTest.Ssms.Properties
{
    /// <summary>
    /// The add-in's messages and window titles (its resx is not in the sources: the texts are written from their names)
    /// </summary>
    internal static class GuiStrings
    {
        internal static string Connect_To_Server => "Connect to a server in a query window first.";
        internal static string Failed_to_install_framework => "Failed to install the tSQLt framework.";
        internal static string SQLCOP_FAILED_TO_INSTALLED => "Failed to install the SQLCop tests.";
        internal static string SQLCOP_INSTALLED_SUCCESS => "The SQLCop tests are installed.";
        internal static string Select_unit_test_object => "Select a database, test class or test to run.";
        internal static string Tests_runner_is_busy => "The tests runner is busy.";
        internal static string UNIT_TEST_EXPLORER => "Unit Test Explorer";
        internal static string tSQLt_successfully_installed => "The tSQLt framework is installed.";
        internal static string tSQLt_successfully_uninstalled => "The tSQLt framework is uninstalled.";
    }
}
