// Namespaces the files import that hold no type of their own.
namespace SelsaRen.Common.Shared.Extensions { }
namespace SSASLoader.MetadataModels.Server.Database.Cube.MeasureGroup.MeasureGroupDimension { }
namespace SSASLoader.MetadataModels.Server.Database.Dimension.DimensionBinding { }
namespace SSASLoader.MetadataModels.Server.Other.ErrorConfiguration { }
