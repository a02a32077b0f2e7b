using System.Windows.Forms;
using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Forms;
using SelsaRen.Common.Documenter.Properties;
using SSASLoader;
using SelsaRen.Common.SsisLoader;
using SelsaRen.Common.TableauAPI.UI;

namespace SelsaRen.Common.Documenter.Classes.Options
{
}
