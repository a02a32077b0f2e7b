/*
 * Type checks and filters for catalog items from three SOAP service versions. The 2010 items are
 * matched on a TypeName string against constants in CatalogItemSoapKernelHelper. The 2006 and 2005
 * items are matched on their ItemTypeEnum. These checks let other code treat the three versions
 * the same way. Not every check exists for every version: IsDirectParentOf has no 2005 form and
 * IsSharedDataSet has only a 2010 form.
 */
using SSRSLoader.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace SSRSLoader.Extensions
{
static class CatalogItemSoapKernelExtensions
{
/// <summary>
/// A null or empty input gives a new empty array. Otherwise the result is a lazy Where, so
/// filtering happens only when the caller enumerates it.
/// </summary>
public static IEnumerable<SoapSvc2010.CatalogItem> GetRequiredCatalogItemKernels(this IEnumerable<SoapSvc2010.CatalogItem> t)
{
if (!t.AnySafe())
{
return new SoapSvc2010.CatalogItem[0];
}

return t.Where(i => CatalogItemSoapKernelHelper.RequiredTypeNames2010.Contains(i.TypeName));
}

public static IEnumerable<SoapSvc2006.CatalogItem> GetRequiredCatalogItemKernels(this IEnumerable<SoapSvc2006.CatalogItem> t)
{
if (!t.AnySafe())
{
return new SoapSvc2006.CatalogItem[0];
}

return t.Where(i => CatalogItemSoapKernelHelper.RequiredTypes2006.Contains(i.Type));
}

public static IEnumerable<SoapSvc2005.CatalogItem> GetRequiredCatalogItemKernels(this IEnumerable<SoapSvc2005.CatalogItem> t)
{
if (!t.AnySafe())
{
return new SoapSvc2005.CatalogItem[0];
}

return t.Where(i => CatalogItemSoapKernelHelper.RequiredTypes2005.Contains(i.Type));
}

public static bool IsDataSource(this SoapSvc2010.CatalogItem t)
{
return t.TypeName == CatalogItemSoapKernelHelper.TypeName2010.DATA_SOURCE;
}

public static bool IsDataSource(this SoapSvc2006.CatalogItem t)
{
return t.Type == SoapSvc2006.ItemTypeEnum.DataSource;
}

public static bool IsDataSource(this SoapSvc2005.CatalogItem t)
{
return t.Type == SoapSvc2005.ItemTypeEnum.DataSource;
}

/// <summary>
/// Compares SOAP-style paths through CatalogItemSoapPathHelper, with this item as the parent and
/// the given item as the child.
/// </summary>
public static bool IsDirectParentOf(this SoapSvc2010.CatalogItem t, Interfaces.CatalogItems.Base.ICatalogItem possibleChild)
{
return CatalogItemSoapPathHelper.AreDirectParentAndChild(t.Path, possibleChild.Path);
}

public static bool IsDirectParentOf(this SoapSvc2006.CatalogItem t, Interfaces.CatalogItems.Base.ICatalogItem possibleChild)
{
return CatalogItemSoapPathHelper.AreDirectParentAndChild(t.Path, possibleChild.Path);
}

/// <summary>
/// A Site counts as a folder in 2010, as it does in the 2006 overload below.
/// </summary>
public static bool IsFolder(this SoapSvc2010.CatalogItem t)
{
return t.TypeName == CatalogItemSoapKernelHelper.TypeName2010.FOLDER || t.TypeName == CatalogItemSoapKernelHelper.TypeName2010.SITE;
}

public static bool IsFolder(this SoapSvc2006.CatalogItem t)
{
return t.Type == SoapSvc2006.ItemTypeEnum.Folder || t.Type == SoapSvc2006.ItemTypeEnum.Site;
}

/// <summary>
/// The 2005 check accepts only Folder, so no Site case is tested here.
/// </summary>
public static bool IsFolder(this SoapSvc2005.CatalogItem t)
{
return t.Type == SoapSvc2005.ItemTypeEnum.Folder;
}

public static bool IsReport(this SoapSvc2010.CatalogItem t)
{
return t.TypeName == CatalogItemSoapKernelHelper.TypeName2010.REPORT;
}

public static bool IsReport(this SoapSvc2006.CatalogItem t)
{
return t.Type == SoapSvc2006.ItemTypeEnum.Report;
}

public static bool IsReport(this SoapSvc2005.CatalogItem t)
{
return t.Type == SoapSvc2005.ItemTypeEnum.Report;
}

public static bool IsSharedDataSet(this SoapSvc2010.CatalogItem t)
{
return t.TypeName == CatalogItemSoapKernelHelper.TypeName2010.SHARED_DATA_SET;
}
}
}
