/*
 * Three refiner kinds: Deep is 0, Latent is 1 and Shallow is 2.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration.Services.SearchService
{
    public enum RefinerType
    {
        Deep = 0,
        Latent = 1,
        Shallow = 2
    }
}
