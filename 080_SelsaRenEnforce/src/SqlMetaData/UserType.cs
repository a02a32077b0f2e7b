/*
 * Names what a database user is mapped to; SqlLogin is zero, the default value.
 */
namespace SelsaRen.Enforce.SqlMetaData
{
    public enum UserType
    {
        AsymmetricKey = 2,
        Certificate = 1,
        NoLogin = 3,
        SqlLogin = 0
    }


}
