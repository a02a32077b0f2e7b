/*
 * Describes the metadata of one backup set: its source, media, position and length, type,
 * originating server, database and user, dates, LSN range and identifiers. IBackupSource
 * enumerates such backups and reports when it has none, and BackupType lists the backup kinds.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SelsaRen.Engine
{
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public interface IBackup
  {
    IBackup Clone();
    IBackupSource       Source            { get; }

    /// <summary>
    /// BackupId's constructor reads ServerName, DatabaseName, UserName, Position, FirstLsn and
    /// LastLsn, so backups that agree on these six values get equal ids.
    /// </summary>
    BackupId Id                           { get; }

    string   BackupName                   { get; }

    string   FileName                     { get; }

    string   MediaName                    { get; }

    Guid     MediaSetId                   { get; }

    int      MediaFamilyCount             { get; }

    int      MediaFamilySequenceNumber    { get; }

    DateTime MediaDate                    { get; }

    UInt32   Position                     { get; }

    UInt64   Length                       { get; }
    
    BackupType Type                       { get; }

    String   ServerName                   { get; }

    String   DatabaseName                 { get; }

    String   UserName                     { get; }

    DateTime StartDate                    { get; }

    DateTime EndDate                      { get; }

    Log.Lsn  FirstLsn                     { get; }

    Log.Lsn  LastLsn                      { get; }

    Log.Lsn  CheckPointLsn                { get; }

    Guid     BackupSetGuid                { get; }

    Int16    DatabaseVersion              { get; }
  }

  public interface IBackupSource : IEnumerable<IBackup>
  {
    bool Empty { get; }
  }

  /// <summary>
  /// No member has the value 3; casting 3 gives an unnamed BackupType rather than Unknown.
  /// </summary>
  [Obfuscation(Exclude = true, ApplyToMembers = true)]
  public enum BackupType
  {
    Unknown                                                   = 0,
    Database                                                  = 1,
    TransactionLog                                            = 2,
    File                                                      = 4,
    DifferentialDatabase                                      = 5,
    DifferentialFile                                          = 6,
    Partial                                                   = 7,
    DifferentialPartial                                       = 8,
  }
}
