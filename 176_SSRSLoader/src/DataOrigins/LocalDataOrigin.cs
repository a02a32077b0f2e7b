/*
 * Exposes a folder tree on the local file system as a report catalog. Subfolders become Folder
 * items, and files whose extension appears in DefinitionHelper.FileExtension.ALL are built by
 * CatalogItemFactory. Items are read three ways: the whole tree, one folder's direct contents, or
 * the root's direct contents. In every case folders are listed before files. Parent and child
 * checks compare paths through CatalogItemLocalPathHelper. Data source references, parameters and
 * properties are always empty, because only the files themselves are read.
 */
using SSRSLoader.CatalogItems.Base;
using SSRSLoader.DataOrigins.Base;
using SSRSLoader.Helpers;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SSRSLoader.Interfaces.CatalogItemDetails.DataSource;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;
using IDefinition = SSRSLoader.Interfaces.CatalogItemDetails.DataSource.IDefinition;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SSRSLoader.DataOrigins
{
public class LocalDataOrigin : DataOriginBase
{
public LocalDataOrigin(string rootPath)
{
RootPath = rootPath;
}

/// <summary>
/// Backslash is returned whatever the host's own directory separator is.
/// </summary>
public override string PathSeparator => @"\";

public override string RootPath { get; }

public override IEnumerable<IDataSourceRef> GetDataSourceRefs(ICatalogItem catalogItem)
{
return new IDataSourceRef[] { };
}

public override IDefinition GetDefinition(IDataSource catalogItem)
{
return catalogItem.Definition;
}

/// <summary>
/// The item's Path is used directly as a file path, and the whole file is read into memory at once.
/// </summary>
public override byte[] GetDefinitionBytes(ICatalogItem catalogItem)
{
var ret = File.ReadAllBytes(catalogItem.Path);
return ret;
}

public override IEnumerable<IParameter> GetParameters(ICatalogItem catalogItem)
{
return new IParameter[] { };
}

public override IEnumerable<IProperty> GetProperties(ICatalogItem catalogItem)
{
return new IProperty[] { };
}

/// <summary>
/// Both relation checks call the same helper with the parent path first, so they differ only in
/// which argument is treated as the parent.
/// </summary>
public override bool IsDirectChildOf(ICatalogItem child, ICatalogItem possibleParent)
{
var ret = CatalogItemLocalPathHelper.AreDirectParentAndChild(possibleParent.Path, child.Path);
return ret;
}

public override bool IsDirectParentOf(ICatalogItem parent, ICatalogItem possibleChild)
{
var ret = CatalogItemLocalPathHelper.AreDirectParentAndChild(parent.Path, possibleChild.Path);
return ret;
}

public override bool IsRootItem(ICatalogItem item)
{
// Compares the parent's full path to the full form of RootPath by exact string, ignoring trailing
// separators on both.
var ret = Directory.GetParent(item.Path).FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
== Path.GetFullPath(RootPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
return ret;
}

/// <summary>
/// DirSearch walks the tree depth first, collecting every file and every subfolder below RootPath,
/// but not RootPath itself. Only the files are then filtered by extension, so each folder is kept
/// even when it holds no definition files.
/// </summary>
protected override IEnumerable<CatalogItemBase> ReadAllCatalogItems()
{
var filePaths = new List<string>();
var folderPaths = new List<string>();
DirSearch(RootPath, ref filePaths, ref folderPaths);
filePaths = GetOnlySsrsFilePaths(filePaths).ToList();

var ret = new List<CatalogItemBase>();
var folders = folderPaths.Select(p => new CatalogItems.Folder(p, Context));
ret.AddRange(folders);
var items = filePaths.Select(p => Factories.CatalogItemFactory.Construct(p, Context));
ret.AddRange(items);
return ret;
}

/// <summary>
/// Reads only one level below the parent, unlike ReadAllCatalogItems.
/// </summary>
protected override IEnumerable<CatalogItemBase> ReadChildren(ICatalogItem parent)
{
var filePaths = Directory.GetFiles(parent.Path);
filePaths = GetOnlySsrsFilePaths(filePaths).ToArray();
var folderPaths = Directory.GetDirectories(parent.Path);
var ret = new List<CatalogItemBase>();
var folders = folderPaths.Select(p => new CatalogItems.Folder(p, Context));
ret.AddRange(folders);
var items = filePaths.Select(p => Factories.CatalogItemFactory.Construct(p, Context));
ret.AddRange(items);
return ret;
}

/// <summary>
/// A new Folder is built from the parent directory's full path on each call.
/// </summary>
protected override CatalogItemBase ReadParent(ICatalogItem child)
{
var path = Directory.GetParent(child.Path).FullName;
var ret = new CatalogItems.Folder(path, Context);
return ret;
}

protected override IEnumerable<CatalogItemBase> ReadRootCatalogItems()
{
var filePaths = Directory.GetFiles(RootPath);
filePaths = GetOnlySsrsFilePaths(filePaths).ToArray();
var folderPaths = Directory.GetDirectories(RootPath);

var ret = new List<CatalogItemBase>();
// Root items receive an explicit null third argument, which the child and full-tree readers do not
// pass.
var folders = folderPaths.Select(p => new CatalogItems.Folder(p, Context, null));
ret.AddRange(folders);
var items = filePaths.Select(p => Factories.CatalogItemFactory.Construct(p, Context, null));
ret.AddRange(items);
return ret;
}

/// <summary>
/// Adds each folder before recursing into it, so a folder always comes before its descendants in
/// folderPaths. Recursion depth equals the folder nesting depth.
/// </summary>
private static void DirSearch(string path, ref List<string> filePaths, ref List<string> folderPaths)
{
filePaths.AddRange(Directory.GetFiles(path));

foreach (var folder in Directory.GetDirectories(path))
{
folderPaths.Add(folder);
DirSearch(folder, ref filePaths, ref folderPaths);
}
}

private IEnumerable<string> GetOnlySsrsFilePaths(IEnumerable<string> filePaths)
{
// Path.GetExtension keeps the leading dot, so entries in the list must be in that same form to
// match.
return filePaths.Where(p => DefinitionHelper.FileExtension.ALL.Contains(Path.GetExtension(p)));
}
}
}
