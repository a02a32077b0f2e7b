/*
 * Prediction alert levels, plus the two prediction kinds, fragmentation and size.
 */
namespace SelsaRen.Defrag.Shared
{
	public enum PredictionAlert
	{
		Fragmentation100,
		Fragmentation75,
		Fragmentation50,
		Fragmentation30,
		SizeDouble
	}

	public enum PredictionType
	{
		Fragmentation,
		Size
	}
}
