// The console's resources are not in the sources: written from their use (strings in plain wording of ours, images as
// blank placeholders of the size used).
namespace SelsaRen.Manage.UI.Properties
{
    internal static class Resources
    {
        public static string AuthorDefault => "Author";
        public static string CompanyDefault => "Company";
        public static string LinkDefault => "https://";
        public static string TextDefault => "Text";
        public static string NoMyDefaults => "No defaults of your own are saved yet.";
        public static string NoNeedUpdate => "The SQL Server version list is up to date.";
        public static string NotPossibleToVerify => "It was not possible to check for a newer SQL Server version list.";
        public static string UpdateComplete => "The SQL Server version list is updated.";
    }
}
