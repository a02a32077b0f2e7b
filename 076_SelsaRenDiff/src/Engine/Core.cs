using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Db;
using SelsaRen.Diff.Engine.Db.CatalogObjects;
using SelsaRen.Diff.Engine.Helper;
using SelsaRen.Diff.Engine.Options;
using SelsaRen.Diff.Properties;
using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SelsaRen.Diff.Engine
{
	/// <summary>
	/// Class that represents common ammounts or functions required
	/// for Structure Comparison (or Structure Synchronization) operations.
	/// </summary>
	public abstract class Core : DiffBaseClass
	{
		/// <summary>
		/// This is the single shared project that the static progress helpers report to. NewProject
		/// replaces it, and null means progress calls do nothing.
		/// </summary>
		public static CoreProject StructureProject { get; set; }
        public static string TemporaryPath
        {
            get
            {
                // LocalApplicationData is the fallback return value. If a folder can't be built or
                // created, callers still get this base path.
                string applicationDataFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

                // Any failure to create the folder is swallowed. Callers must not assume the
                // returned folder exists.
                try
                {
                    applicationDataFolder = Path.Combine(applicationDataFolder, "SelsaRen");
                    applicationDataFolder = Path.Combine(applicationDataFolder, "SelsaRen Diff");

                    if (!Directory.Exists(applicationDataFolder))
                    {
                        Directory.CreateDirectory(applicationDataFolder);
                    }
                }
                catch
                {

                }
                return applicationDataFolder;
            }
        }
        /// <summary>
        /// Temporary project, needed when changing ADO<->SMO in Structure mode
        /// </summary>
        public static CoreProject TempProject { get; set; }

		/// <summary>
		/// Creates and inits new Structure Comparison Core Project
		/// </summary>
		public static CoreProject NewProject()
		{
			// This replaces the shared project, so progress from any earlier project stops
			// reaching its handlers.
			StructureProject = CoreProject.NewProject();
			return StructureProject;
		}

		public static void IncrementProgressSnapshot(string text)
		{
		}

		/// <summary>
		/// Initializes new stage of snapshot-builder progress in Structure Comparison Core Project
		/// </summary>
		/// <param name="text">New stage title</param>
		/// <param name="step">Distance from previous progress position to new progress position</param>
		/// <param name="max">Number of ticks performed when complete this progress stage</param>
		/// <param name="useLoop">Will show a different style progress (we have no idea - is a progress completed or not)</param>
		public static void InitProgressSnapshot(string text, int step, int max, bool useLoop)
		{
			// The project is updated here and again inside UpdateSnapshotProgress, so a non-null
			// project gets the same text twice. The step, max and useLoop parameters are ignored.
			if (StructureProject != null) StructureProject.UpdateProgress(text);

			UpdateSnapshotProgress(text);
		}

		/// <summary>
		/// Updates Structure Comparison Core Project's snapshot-builder progress bar
		/// when applying compare and sync engines
		/// </summary>
		/// <param name="progressText">Text written to user interface when updating the progress</param>
		public static void UpdateSnapshotProgress(string progressText)
		{
			if (StructureProject != null) StructureProject.UpdateProgress(progressText);
		}
	}

	/// <summary>
	/// Exception thrown when a switch statement is called with incorrect control variable
	/// </summary>
	[Serializable]
	public sealed class ECaseException : System.ApplicationException
	{
		/// <summary>
		/// The offending value is appended straight after the resource text, so its ToString form
		/// appears in the message.
		/// </summary>
		public ECaseException(object switchParameter)
			: base(SelsaRen.Diff.Properties.strings.IncorrectSwitchCase + switchParameter) { }
	}

	/// <summary>
	/// Exception thrown when an error occurs during opening file.
	/// </summary>
	[Serializable]
	public sealed class EOpenFileStreamException : System.ApplicationException
	{
		public EOpenFileStreamException(string fileName, System.Exception innerException)
			: base(string.Format(System.Globalization.CultureInfo.CurrentCulture, SelsaRen.Diff.Properties.strings.ErrorDuringOpenFile, fileName), innerException) { }
	}
}
