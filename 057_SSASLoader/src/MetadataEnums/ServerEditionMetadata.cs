namespace SSASLoader.MetadataEnums
{
	/// <summary>
	/// Fourteen editions valued 0 to 13; each 64 variant comes right after its base, so Standard is
	/// 0, Standard64 is 1 and EnterpriseCore64 is 13.
	/// </summary>
	public enum ServerEditionMetadata
	{
		Standard,
		Standard64,
		Enterprise,
		Enterprise64,
		Developer,
		Developer64,
		Evaluation,
		Evaluation64,
		LocalCube,
		LocalCube64,
		BusinessIntelligence,
		BusinessIntelligence64,
		EnterpriseCore,
		EnterpriseCore64
	}
}
