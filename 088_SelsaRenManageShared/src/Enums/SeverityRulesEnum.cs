/*
 * Severity levels numbered Low 0, Medium 1, High 2, rising with the names.
 */
namespace SelsaRen.Manage.Shared.Enums
{
    public enum SeverityRulesEnum
    {
        Low,
        Medium,
        High        
    }
}
