/*
 * Batching choice for generated output, plus the row count for each batch.
 */
namespace SelsaRen.DataDiff.Engine.Model
{
    public enum BatchingType
    {
        NoBatches = 0,
        /// <summary>
        /// Explicit value 2; code that stores or casts this enum relies on 0 and 2.
        /// </summary>
        BatchAfterNRows = 2
    }

    public interface IBatchingOptions
    {
        BatchingType Batching { get; set; }
        int RowsPerBatch { get; set; }
    }
}
