using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Event
{
	public static partial class Mappings
	{
		/// <summary>
		/// The type codes of sys.objects (without their padding) and the object types they stand for.
		/// </summary>
		public static Dictionary<string, SqlObjectType> SysObjectTypeToObjectType = new Dictionary<string, SqlObjectType>
		{
			{"AF", SqlObjectType.CLRAggregateFunction},
			{"C", SqlObjectType.CheckConstraint},
			{"D", SqlObjectType.Default},
			{"F", SqlObjectType.ForeignKeyConstraint},
			{"FN", SqlObjectType.ScalarFunction},
			{"FS", SqlObjectType.CLRScalarFunction},
			{"FT", SqlObjectType.CLRTableValuedFunction},
			{"IF", SqlObjectType.InlineTableValuedFunction},
			{"IT", SqlObjectType.InternalTable},
			{"P", SqlObjectType.StoredProcedure},
			{"PC", SqlObjectType.CLRStoredProcedure},
			{"PG", SqlObjectType.PlanGuide},
			{"PK", SqlObjectType.PrimaryKeyConstraint},
			{"R", SqlObjectType.Rule},
			{"RF", SqlObjectType.ReplicationFilterProcedure},
			{"S", SqlObjectType.SystemTable},
			{"SN", SqlObjectType.Synonym},
			{"SO", SqlObjectType.Sequence},
			{"SQ", SqlObjectType.ServiceBrokerServiceQueue},
			{"TA", SqlObjectType.CLRTrigger},
			{"TF", SqlObjectType.TableValuedFunction},
			{"TR", SqlObjectType.Trigger},
			{"U", SqlObjectType.Table},
			{"UQ", SqlObjectType.UniqueConstraint},
			{"V", SqlObjectType.View},
			{"X", SqlObjectType.ExtendedStoredProcedure},
		};
	}
}
