/*
 * Presents activity view models to a DevExpress grid as master-detail data, where each row has one
 * detail relation holding its ChildActivities.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Defrag.UI.ViewModels;
using DevExpress.Data;

namespace SelsaRen.Defrag.UI.Helpers
{
	public class ActivityViewModelRelation : List<ActivityViewModel>, IRelationList
	{
		private List<ActivityViewModel> m_collection = new List<ActivityViewModel>();

		public ActivityViewModelRelation(IEnumerable<ActivityViewModel> collection) : base(collection)
		{
			m_collection = collection.ToList();
		}

		public string GetRelationName(int index, int relationIndex)
		{
			return "";
		}

		public bool IsMasterRowEmpty(int index, int relationIndex)
		{
			// An activity with no children reports an empty master row, so there is no detail to
			// expand.
			if (this[index].ChildActivities.Length == 0)
			{
				return true;
			}

			return false;
		}

		public IList GetDetailList(int index, int relationIndex)
		{
			return this[index].ChildActivities;
		}

		public int RelationCount => 1;
	}
}
