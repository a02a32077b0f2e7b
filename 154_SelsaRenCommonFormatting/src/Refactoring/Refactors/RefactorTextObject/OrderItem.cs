/*
 * Pairs an OrderInfo with an order level; its hash is the negated level, so level 3 hashes to -3.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorTextObject
{
	class OrderItem
	{
		internal readonly OrderInfo ObjectInfo;
		private readonly int m_orderLevel;

		public OrderItem(OrderInfo objectInfo, int orderLevel)
		{
			ObjectInfo = objectInfo;
			m_orderLevel = orderLevel;
		}

		public override int GetHashCode()
		{
			return -m_orderLevel;
		}
	}
}
