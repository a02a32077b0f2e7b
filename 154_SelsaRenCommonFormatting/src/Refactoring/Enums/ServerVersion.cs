/*
 * Known server versions, including two Azure entries, with Unknown as the last value.
 */
namespace SelsaRen.Common.Formatting.Refactoring.Enums
{
  internal enum ServerVersion
  {
    Sql2000,
    Sql2005,
    Sql2008,
    Sql2012,
    Sql2014,
    Sql2016,
    Sql2017,
    Sql2019,
    Azure11,
    Azure12,
    Unknown
  }
}
