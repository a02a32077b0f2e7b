/*
 * Plain record of a column or parameter row with its type ids and names, plus two flags derived
 * from Name and Id.
 */
namespace SelsaRen.Common.Documenter.Internal
{
	using System.Diagnostics.CodeAnalysis;

	[SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
	internal class ColumnedSubObject
	{
		public ColumnedSubObject()
		{
		}

		public int Id { get; set; }

		public bool IsParameter => Name.Substring(0, 1) == "@";

		public bool IsReturnParameter => Id == 0;

		public int Length { get; set; }
		public string Name { get; set; }
		public int NativeTypeId { get; set; }
		public string NativeTypeName { get; set; }
		public int ParentId { get; set; }
		public int UserTypeId { get; set; }
		public string UserTypeName { get; set; }
	}
}
