namespace SelsaRen.Common.Shared
{
}
