namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// The option group of the synchronization package; its settings are read by the package
    /// builder (Package/Solution), which is not part of this build.
    /// </summary>
    public class PackageOptions : OptionGroup
    {
        public override string Name => "PackageOptions";
    }
}
