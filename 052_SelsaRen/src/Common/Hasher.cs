/*
 * Folds one value's hash into a running int seed using XOR, a fixed constant and shifted copies of
 * the seed, so repeated calls build one hash code from several fields.
 */
namespace SelsaRen.Common
{
	public static class Hasher
	{
		public static void Combine(ref int seed, object value)
		{
			seed = seed ^ (value.GetHashCode() + unchecked((int)(0x9e3779b9) + (seed << 6) + (seed >> 2)));
		}


		public static void Combine(ref int seed, int value)
		{
			seed = seed ^ (value.GetHashCode() + unchecked((int)(0x9e3779b9) + (seed << 6) + (seed >> 2)));
		}


		public static void Combine(ref int seed, uint value)
		{
			seed = seed ^ (value.GetHashCode() + unchecked((int)(0x9e3779b9) + (seed << 6) + (seed >> 2)));
		}


		/// <summary>
		/// Widens the byte to uint so it goes through the uint overload.
		/// </summary>
		public static void Combine(ref int seed, byte value)
		{
			Combine(ref seed, (uint)value);
		}
	}
}
