/*
 * Holds one package entry by name, with a checked flag and the password supplied with it; the
 * constructor sets all three, and each stays settable afterward.
 */
namespace SelsaRen.Common.Documenter.Classes.DataSources
{
    #region NameSpaces


    #endregion

    public class LoadedPackage
    {
        #region Constructors

        public LoadedPackage(string name,string pass, bool packageChecked)
        {
            Name = name;
            Password = pass;
            PackageChecked = packageChecked;
        }
        #endregion

        #region Properties

        public string Name { get; set; }
        public bool PackageChecked { get; set; }
        /// <summary>
        /// Provided in projects to log into ssis instances.
        /// </summary>
        public string Password { get; set; }

        #endregion
    }
}
