/*
 * Categories of engine exceptions; package loading errors use LoadingFault or
 * InsufficientPrivileges.
 */
namespace SelsaRen.Common.SsisLoader
{
    public enum ExceptionType
    {
        GeneralFault,

        InitializationFault,

        InsufficientPrivileges,

        BadDataFormat,

        LoadingFault
    }
}
