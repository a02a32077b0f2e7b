/*
 * Names four report categories, with implicit values 0 to 3.
 */
namespace SelsaRen.Comply.Reports.Common.Enums
{
	public enum Category
	{
		General,
		ChangeAndActivityAuditing,
        Security,
        AuditingOverview
	}
}
