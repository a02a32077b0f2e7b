/*
 * Mutable holder for a single value exposed through a settable Item1.
 */
namespace SelsaRen.Common.Util
{
    public class Tuple<T1>
    {
        public Tuple(T1 item1)
        {
            Item1 = item1;
        }

        public T1 Item1 { get; set; }
    }
}
