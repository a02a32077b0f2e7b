using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ComplyMappings = SelsaRen.Comply.Shared.Event.Mappings;

namespace SelsaRen.Audit.Shared.Event
{
	public static partial class Mappings
	{
		public static HashSet<OperationType> AllOperationTypes;
		public static HashSet<OperationType> ServerOperationTypes;
		public static HashSet<OperationType> DatabaseOperationTypes;
		public static HashSet<OperationType> DatabaseOperationTypesBA;
		public static Dictionary<OperationType, string> OperationTypeFriendlyName;
		public static Dictionary<OperationCategory, string> OperationCategoryFriendlyName;
		public static Dictionary<OperationSubCategory, string> OperationSubCategoryFriendlyName;
		public static Dictionary<OperationCategory, HashSet<OperationType>> OperationTypePerCategory;
		public static Dictionary<OperationSubCategory, HashSet<OperationType>> OperationTypePerSubCategory;
		public static Dictionary<OperationType, OperationSubCategory> SubCategoryPerOperationType;

		// The Audit operation, category and sub category enums hold the names of the Comply ones, so the
		// tables are taken over from the Comply operation map by name.
		static Mappings()
		{
			AllOperationTypes = ToAudit(ComplyMappings.AllOperationTypes);
			ServerOperationTypes = ToAudit(ComplyMappings.ServerOperationTypes);
			DatabaseOperationTypes = ToAudit(ComplyMappings.DatabaseOperationTypes);
			DatabaseOperationTypesBA = new HashSet<OperationType> { OperationType.Insert, OperationType.Update, OperationType.Delete };

			OperationTypePerCategory = new Dictionary<OperationCategory, HashSet<OperationType>>();
			foreach (var item in ComplyMappings.OperationTypePerCategory)
			{
				OperationTypePerCategory[ByName<OperationCategory>(item.Key)] = ToAudit(item.Value);
			}
			OperationTypePerSubCategory = new Dictionary<OperationSubCategory, HashSet<OperationType>>();
			SubCategoryPerOperationType = new Dictionary<OperationType, OperationSubCategory>();
			foreach (var item in ComplyMappings.OperationTypePerSubCategory)
			{
				var subCategory = ByName<OperationSubCategory>(item.Key);
				OperationTypePerSubCategory[subCategory] = ToAudit(item.Value);
				foreach (var operation in OperationTypePerSubCategory[subCategory])
				{
					SubCategoryPerOperationType[operation] = subCategory;
				}
			}

			OperationTypeFriendlyName = Enum.GetValues(typeof(OperationType)).Cast<OperationType>().Distinct()
				.ToDictionary(o => o, o => Words(o.ToString()));
			OperationCategoryFriendlyName = new Dictionary<OperationCategory, string>
			{
				{ OperationCategory.None, "None" },
				{ OperationCategory.Dml, "DML" },
				{ OperationCategory.Query, "Query" },
				{ OperationCategory.Execute, "Execute" },
				{ OperationCategory.Ddl, "DDL" },
				{ OperationCategory.Security, "Security" },
				{ OperationCategory.Error, "Error" },
				{ OperationCategory.Warning, "Warning" },
				{ OperationCategory.BackupRestore, "Backup/Restore" },
			};
			OperationSubCategoryFriendlyName = Enum.GetValues(typeof(OperationSubCategory)).Cast<OperationSubCategory>()
				.ToDictionary(s => s, s => s.ToString());
		}

		// Comply operations the Audit enum does not name are left out.
		private static HashSet<OperationType> ToAudit<T>(IEnumerable<T> operations) where T : struct
		{
			var audit = new HashSet<OperationType>();
			foreach (var operation in operations)
			{
				if (Enum.TryParse(operation.ToString(), out OperationType auditOperation))
				{
					audit.Add(auditOperation);
				}
			}
			return audit;
		}

		private static T ByName<T>(object value) where T : struct
		{
			return (T)Enum.Parse(typeof(T), value.ToString());
		}

		// "CreateTable" is shown as "Create Table"
		private static string Words(string name)
		{
			return Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
		}
	}
}
