/*
 * Holds an integer sequence, its length, and a Modified flag array two slots longer than the
 * sequence.
 */
namespace SelsaRen.SourceControl.Ssms
{
    internal class DiffData
    {
        internal int Length;
        internal int[] Data;

        internal bool[] Modified;

        internal DiffData(int[] initData)
        {
            Data = initData;
            Length = initData.Length;
            Modified = new bool[Length + 2];
        }
    }
}
