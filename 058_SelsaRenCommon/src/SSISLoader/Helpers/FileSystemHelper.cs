/*
 * Collects file paths for loading by walking a queue of files and folders, expanding folders and
 * unpacking archives as it goes, and saves ISPAC bytes to a temporary file.
 * ExtractFilesAndPopulateList takes paths from the front of a StringCollection until it is empty.
 * It appends the entries of each folder to the end of that collection and lets a caller-supplied
 * validator accept, reject or ask to unzip each file. Files needing unzipping go through
 * UzipFiles, whose output folder is queued in turn, so archive contents are walked like any other
 * folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelsaRen.Common.SsisLoader.Common;
using System.IO.Compression;
using System.Collections.Specialized;
using SelsaRen.Common.SsisLoader.MetadataModels;
using System.Xml.Serialization;

namespace SelsaRen.Common.SsisLoader.Helpers
{/// <summary>
 /// Contains methods for manipulating ISPAC, SSISDEPLOYMENTMANIFESE and SSIS project files
 /// </summary>
    public class FileSystemHelper
    {
        /// <summary>
        /// Extracts files and populates list
        /// </summary>
        /// <param name="fileFolderNames"></param>
        /// <param name="validateFile"></param>
        /// <returns></returns>
        public static List<string> ExtractFilesAndPopulateList(string[] fileFolderNames, Func<string, FileValidationResult> validateFile)
        {
            // Accepted file paths, in the order they come off the queue.
            var result = new List<string>();
            // Work queue: index 0 is always the item being handled, and new paths go on the end,
            // so folders are walked level by level.
            var resultStringCollection = new StringCollection();
            resultStringCollection.AddRange(fileFolderNames);

            while (resultStringCollection.Count > 0)
            {
                var fileName = resultStringCollection[0];

                // Paths that no longer exist are dropped without error.
                if (File.Exists(fileName) || Directory.Exists(fileName))
                {

                    if ((File.GetAttributes(fileName) & FileAttributes.Directory) != FileAttributes.Directory)
                    {
                        // With no validator every file is accepted; with one, results other than
                        // Valid and RequireUnzipping drop the file.
                        if (validateFile != null)
                        {
                            var validationResult = validateFile(fileName);

                            if (validationResult == FileValidationResult.Valid)
                            {
                                result.Add(fileName);
                            }
                            else if (validationResult == FileValidationResult.RequireUnzipping)
                            {
                                // The folder with the unpacked files is queued, not the archive,
                                // so its files pass through the same validator on a later pass.
                                var unzippedFilesFolder = UzipFiles(fileName);
                                resultStringCollection.Add(unzippedFilesFolder);
                            }
                        }
                        else
                        {
                            result.Add(fileName);
                        }
                    }
                    else if ((File.GetAttributes(fileName) & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        // Both files and subfolders are queued, so the walk covers the whole tree.
                        resultStringCollection.AddRange(Directory.GetFileSystemEntries(fileName));
                    }
                }

                // Removal happens after any AddRange, so index 0 still refers to the current item.
                resultStringCollection.RemoveAt(0);
            }

            return result;
        }
        
        /// <summary>
        /// Saves ISPAC file
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string SaveIspacFile(byte[] data)
        {
            // Uses a 32-hex-digit GUID ("N" format, no hyphens) plus the ISPAC extension, so each
            // call gets a new file name in the temp folder. The caller owns the file.
            var tmpFile = Path.Combine(Path.GetTempPath(), String.Format("{0}{1}", Guid.NewGuid().ToString("N"), SsisFileExtensions.ISPAC));
            File.WriteAllBytes(tmpFile, data);
            return tmpFile;
        }
        
        /// <summary>
        /// Extracts files
        /// </summary>
        /// <param name="zipFilePath"></param>
        /// <returns></returns>
        public static string UzipFiles(string zipFilePath)
        {
            // The folder is named after the archive without its extension, so "C:\in\Proj.ispac"
            // unpacks to "%TEMP%\Proj". A second archive with the same name replaces the first
            // one's folder.
            var outputDirecotry = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(zipFilePath));
            if (Directory.Exists(outputDirecotry))
            {
                // Existing contents are removed recursively so files from an earlier run do not
                // mix with the new ones.
                Directory.Delete(outputDirecotry, true);
            }
            Directory.CreateDirectory(outputDirecotry);

            var outputRoot = Path.GetFullPath(outputDirecotry);
            // A trailing separator is added so the prefix test below cannot match a sibling
            // folder: "C:\Temp\Proj" would match "C:\Temp\Proj2\a.dtsx", but "C:\Temp\Proj\" does
            // not.
            if (!outputRoot.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                outputRoot += Path.DirectorySeparatorChar;
            }

            using (var archive = ZipFile.OpenRead(zipFilePath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    // Entry names are URL-unescaped before combining, so "My%20Package.dtsx" is
                    // written as "My Package.dtsx". GetFullPath resolves any "..", so the check
                    // below sees the final location.
                    string newFileName = Path.GetFullPath(Path.Combine(outputDirecotry, Uri.UnescapeDataString(entry.FullName)));
                    if (!newFileName.StartsWith(outputRoot, StringComparison.OrdinalIgnoreCase))
                    {
                        // One entry that resolves outside the output folder stops the extraction.
                        // Entries already written stay on disk.
                        throw new InvalidDataException(String.Format("Archive entry '{0}' lies outside the extraction folder.", entry.FullName));
                    }
                    // Directory-only entries only create their folder; parent folders are
                    // created before a file is extracted.
                    if (String.IsNullOrEmpty(entry.Name))
                    {
                        Directory.CreateDirectory(newFileName);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(newFileName));
                    // The true flag overwrites a file an earlier entry wrote to the same path.
                    entry.ExtractToFile(newFileName, true);
                }
            }

            return outputDirecotry;
        }
    }
}
