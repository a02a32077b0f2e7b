/*
 * Mixes a value's hash into a running seed in place as seed ^= hash + constant + (seed << 6) +
 * (seed >> 2), so the final seed depends on the order of calls.
 */
namespace SelsaRen.Common
{
  public static class Hasher
  {
    public static void Combine(ref int seed, object value)
    {
      seed ^= value.GetHashCode() + (unchecked((int) 0x9E3779B9) + (seed << 6) + (seed >> 2));
    }

    public static void Combine(ref int seed, int value)
    {
      seed ^= value.GetHashCode() + (unchecked((int) 0x9E3779B9) + (seed << 6) + (seed >> 2));
    }

    public static void Combine(ref int seed, uint value)
    {
      seed ^= value.GetHashCode() + (unchecked((int) 0x9E3779B9) + (seed << 6) + (seed >> 2));
    }

    public static void Combine(ref int seed, byte value)
    {
      Combine(ref seed, (uint) value);
    }
  }
}
