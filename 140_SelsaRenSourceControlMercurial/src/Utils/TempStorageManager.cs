/*
 * Picks a folder for temporary clone files. By default it is the system temp folder plus the
 * assembly's company and product attributes as two nested folders; the second constructor takes a
 * path as given. The path is fixed at construction and only read afterwards.
 */
using System.IO;
using System.Reflection;

namespace SelsaRen.SourceControl.Mercurial.Utils
{
    /// <summary>
    /// this class is implemented to temporary keep clone files
    /// </summary>
    internal class TempStorageManager
    {
        private readonly string m_tempStoragePath;

        public TempStorageManager()
        {
            // GetTempPath ends with a separator, so a temp folder C:\Temp\ with company Co and
            // product Pr gives C:\Temp\Co\Pr.
            m_tempStoragePath = Path.GetTempPath()   +  CompanyName + "\\"
                                                          +  ProductName;

        }

        public TempStorageManager(string tempStoragePath)
        {
            m_tempStoragePath = tempStoragePath;
        }

        public string TempStoragePath
        {
            get { return m_tempStoragePath; }
        }

        private string CompanyName
        {
            // Reads the AssemblyCompany attribute of this assembly each time it is accessed.
            get { return ((AssemblyCompanyAttribute)typeof(TempStorageManager).Assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true)[0]).Company; }
        }


        private string ProductName
        {
            get { return ((AssemblyProductAttribute)typeof(TempStorageManager).Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), true)[0]).Product; }
        }
    }
}
