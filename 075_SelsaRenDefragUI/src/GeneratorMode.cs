/*
 * Selects which backup field a generator edits: name, description, destination or filename, or
 * adding a destination.
 */
namespace SelsaRen.Defrag.UI
{
	public enum GeneratorMode
	{
		EditBackupName,
		EditBackupDescription,
		EditBackupDestination,
		EditBackupFilename,
		AddBackupDestination
	}
}
