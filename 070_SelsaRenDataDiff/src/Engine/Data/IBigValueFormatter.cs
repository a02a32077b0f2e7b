/*
 * Declares two contracts: reading a large value in slices given by an offset and a length, and
 * writing an object to a binary stream along with its type id.
 */
namespace SelsaRen.DataDiff.Engine.Data
{
    public interface IBigValueFormatter
    {
        int Length { get; }
        string GetFormattedValue(int offset, int length);
        string GetValueWithoutQuotes();
    }

    public interface IBinarySerializable
    {
        int TypeId { get;}
        void Save(System.IO.BinaryWriter writer);		
    }
}
