namespace SelsaRen.Common.Formatting.Formatting.Formatters
{
}
