using SelsaRen.Common.Cli;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Common.UI;

namespace SelsaRen.Common.Documenter.Classes.Options
{
}
