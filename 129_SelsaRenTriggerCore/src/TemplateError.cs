namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Results of processing an audit template; zero means success.
    /// </summary>
    public enum TemplateError
    {
        TempalteErrorNoError = 0,
        TempalteError,
        TempalteErrorFileNotFound,
        TempalteCanceled
    }
}
