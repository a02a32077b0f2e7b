namespace SelsaRen.SourceControl.Domain.Options.Models
{
    /// <summary>
    /// Validate option on tab open
    /// </summary>
    public interface IValidateOnTabOpen
    {
        /// <summary>
        /// Validate options on tab open
        /// </summary>
        /// <returns>Result of operation</returns>
        bool ValidateOnTabOpen();
    }
}
