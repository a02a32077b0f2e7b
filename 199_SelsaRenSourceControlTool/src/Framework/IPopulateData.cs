/*
 * Fills data for a filtered collection of objects into framework objects.
 */
using SelsaRen.Common.SC;

namespace SelsaRen.SourceControlTool.Framework
{
    public interface IPopulateData
    {
        void PopulateData(GenericObjectsCollection dataFilteredObjects);
    }
}
