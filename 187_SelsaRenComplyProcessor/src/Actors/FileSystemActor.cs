/*
 * Base for actors that work with the file system, with empty lifecycle handlers and a helper that
 * zips every .log file under a folder into memory.
 */
using System.IO;
using SelsaRen.Comply.Processor.Messages;
using ICSharpCode.SharpZipLib.Zip;

namespace SelsaRen.Comply.Processor.Actors
{
    internal abstract class FileSystemActor : ManagedActor
    {
        protected FileSystemActor(ComplyProcessor processor, ActorType type, ActorCategory category, SelsaRen.Comply.Shared.Configuration config)
            : base(processor, type, category, config)
        {
        }

        /// <summary>
        /// Searches all subdirectories and stores each entry under the file's full path at
        /// compression level 5.
        /// </summary>
        internal static MemoryStream ZipLogFiles(DirectoryInfo complyDir)
        {
            FileInfo[] logFiles = complyDir.GetFiles("*.log", SearchOption.AllDirectories);
            MemoryStream pkgStream = new MemoryStream();
            ZipOutputStream zipStream = new ZipOutputStream(pkgStream);
            // Stops Close from also closing pkgStream, which the method still returns.
            zipStream.IsStreamOwner = false;
            try
            {
                zipStream.SetLevel(5);
                foreach (FileInfo logFile in logFiles)
                {
                    zipStream.PutNextEntry(new ZipEntry(logFile.FullName));
                    byte[] buffer = File.ReadAllBytes(logFile.FullName);
                    zipStream.Write(buffer, 0, buffer.Length);
                    zipStream.CloseEntry();
                }
            }
            finally
            {
                // Finish writes the zip directory even if an entry failed. The returned stream is
                // left positioned at its end, so a reader must rewind it first.
                zipStream.Finish();
                zipStream.Close();
            }

            return pkgStream;
        }

        protected override void ActorHeartbeatMessageReceived(ActorHeartbeatMessage message)
        {
        }

        protected override void ExceptionMessageReceived(ExceptionMessage message)
        {
        }

        protected override void StartActorMessageReceived(StartActorMessage message)
        {
        }

        protected override void StopActorMessageReceived(StopActorMessage message)
        {
        }
    }
}
