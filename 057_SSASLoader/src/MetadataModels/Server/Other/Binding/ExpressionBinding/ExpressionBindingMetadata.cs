/*
 * Binding whose source is given as a single expression string.
 */
namespace SSASLoader.MetadataModels.Server.Other.Binding.ExpressionBinding
{
    public class ExpressionBindingMetadata : BindingMetadata
    {
        public string Expression { get; set; }
    }
}
