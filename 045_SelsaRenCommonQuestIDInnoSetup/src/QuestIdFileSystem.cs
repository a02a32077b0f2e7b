/*
 * Builds the installer's log locations from the product name, computing each path once on first
 * access and caching it in a static field. LogFolder goes through InstallerAppDataFolder and
 * DefaultInstallerFolder, creating both directories, so ProductInfo must be initialized before any
 * property is read; a name set later is not picked up.
 */
using System.Globalization;
using System.IO;

using SelsaRen.Common.Misc;

namespace SelsaRen.Common.QuestIDInnoSetup
{
  public class QuestIdFileSystem
  {
    #region members
    private static string s_defaultInstallerFolder;
    private static string s_installerAppDataFolder;
    private static string s_installerLogFile;
    private static string s_logFolder;
    #endregion
    #region properties
    private static string DefaultInstallerFolder
    {
      get
      {
        if (string.IsNullOrEmpty(s_defaultInstallerFolder))
        {
          s_defaultInstallerFolder = "SelsaRen\\" + ProductInfo.Instance.ProductName;
        }
        return s_defaultInstallerFolder;
      }
    }
    private static string InstallerAppDataFolder
    {
      get
      {
        if (string.IsNullOrEmpty(s_installerAppDataFolder))
        {
          // This gives the product folder under local application data, such as
          // ...\AppData\Local\SelsaRen\<ProductName>.
          s_installerAppDataFolder = System.IO.Path.Combine(System.Environment.GetFolderPath
            (System.Environment.SpecialFolder.LocalApplicationData), DefaultInstallerFolder);

          // Creating it here means callers can write beneath it without checking; CreateDirectory
          // does nothing if it already exists.
          Directory.CreateDirectory(s_installerAppDataFolder);
        }

        return s_installerAppDataFolder;
      }
    }
    public static string InstallerLogFile
    {
      get
      {
        // Spaces are dropped from the product name, so a name like "Quest ID" yields
        // "QuestID.log".
        return s_installerLogFile ?? (s_installerLogFile = string.Format(CultureInfo.InvariantCulture,
          "{0}.log", Misc.ProductInfo.Instance.ProductName.Replace(" ", "")));
      }
    }
    public static string LogFolder
    {
      get
      {
        if (string.IsNullOrEmpty(s_logFolder))
        {
          s_logFolder = Path.Combine(InstallerAppDataFolder, "Log");

          if (!Directory.Exists(s_logFolder))
          {
            Directory.CreateDirectory(s_logFolder);
          }
        }

        return s_logFolder;
      }
    }
    #endregion
  }
}
