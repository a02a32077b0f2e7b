/*
 * Carries one validation or repair message and the database it concerns.
 */
namespace SelsaRen.Audit.BeforeAfter.AppLogic.Validation
{
    public class ValidationError
    {
        public string DatabaseName
        {
            get;
            set;
        }

        public string ErrorDescription
        {
            get;
            set;
        }
    }
}
