/*
 * Saves a document to a path even when its folders do not exist yet.
 */
using System.IO;
using System.Xml.Linq;

namespace SSRSLoader.Extensions
{
static class XDocumentExtensions
{
public static void SaveForcibly(this XDocument t, string filePath, SaveOptions saveOptions)
{
// Creates every missing directory on the path, and does nothing when they already exist.
Directory.CreateDirectory(Path.GetDirectoryName(filePath));

// FileMode.Create replaces any existing file, and FileShare.None blocks other access while the
// write is in progress.
using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None, 4096, FileOptions.None))
{
t.Save(fs, saveOptions);
}
}
}
}
