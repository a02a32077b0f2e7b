using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.QueryExecutionPlan.ViewModel;

namespace SelsaRen.QueryExecutionPlan.ExecutionPlanModel.Model
{
    /// <summary>
    /// The files opened last, newest first, kept in RecentFiles.xml beside the options file.
    /// </summary>
    public sealed class RecentFilesList
    {
        private const string FILE_NAME = "RecentFiles.xml";
        private const int MAX_FILES = 20;

        private static readonly Lazy<RecentFilesList> s_instance = new Lazy<RecentFilesList>(() => new RecentFilesList());

        private RecentFilesList()
        {
            foreach (RecentFileViewModel file in Load().OrderByDescending(f => f.LastUsedDate).Take(MAX_FILES))
            {
                FilesList.Add(file);
            }
        }

        public static RecentFilesList Instance => s_instance.Value;

        public ObservableCollection<RecentFileViewModel> FilesList { get; } = new ObservableCollection<RecentFileViewModel>();

        public bool FilesListEmpty => FilesList.Count == 0;

        /// <summary>
        /// Puts the file first (once), drops the oldest beyond the limit and saves the list.
        /// </summary>
        public void Add(string fullPath)
        {
            RecentFileViewModel existing = FilesList.FirstOrDefault(f => string.Equals(f.FilePath, fullPath, StringComparison.OrdinalIgnoreCase));
            if (existing != null)
            {
                FilesList.Remove(existing);
            }

            FilesList.Insert(0, new RecentFileViewModel { FilePath = fullPath, LastUsedDate = DateTime.Now });
            while (FilesList.Count > MAX_FILES)
            {
                FilesList.RemoveAt(FilesList.Count - 1);
            }

            Save();
        }

        private static string StorePath => Path.Combine(ApplicationOptions.OptionsFilePath, FILE_NAME);

        private static List<RecentFileViewModel> Load()
        {
            try
            {
                if (File.Exists(StorePath))
                {
                    using (var stream = File.OpenRead(StorePath))
                    {
                        return (List<RecentFileViewModel>)new XmlSerializer(typeof(List<RecentFileViewModel>)).Deserialize(stream);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }

            return new List<RecentFileViewModel>();
        }

        private void Save()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(StorePath));
                using (var stream = File.Create(StorePath))
                {
                    new XmlSerializer(typeof(List<RecentFileViewModel>)).Serialize(stream, FilesList.ToList());
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }
    }
}

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    /// <summary>
    /// A recent file: its path, when it was last used and that time as the group it is listed
    /// under (Today, Yesterday, This week, Older).
    /// </summary>
    public class RecentFileViewModel
    {
        public string FilePath { get; set; }

        [XmlIgnore]
        public string FileName => System.IO.Path.GetFileName(FilePath);

        public DateTime LastUsedDate { get; set; }

        [XmlIgnore]
        public string RelativeUsedTime
        {
            get
            {
                double days = (DateTime.Today - LastUsedDate.Date).TotalDays;
                return days < 1 ? "Today" : days < 2 ? "Yesterday" : days < 7 ? "This week" : "Older";
            }
        }
    }
}
