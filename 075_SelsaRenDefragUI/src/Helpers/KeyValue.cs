namespace SelsaRen.Defrag.UI.Helpers
{
	/// <summary>
	/// A value with its display text, for look-up editors: the editor shows Value and hands back Key.
	/// </summary>
	public class KeyValue<TKey, TValue>
	{
		public KeyValue(TKey key, TValue value)
		{
			Key = key;
			Value = value;
		}

		public TKey Key { get; }

		public TValue Value { get; }

		public override string ToString()
		{
			return Value?.ToString() ?? string.Empty;
		}
	}
}
