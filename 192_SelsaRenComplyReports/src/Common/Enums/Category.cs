/*
 * Four report categories, numbered 0 to 3 in declaration order.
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
