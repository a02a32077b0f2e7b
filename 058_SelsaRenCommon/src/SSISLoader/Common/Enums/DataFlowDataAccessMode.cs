/*
 * Data access modes numbered 0 to 3: a table or view, or an SQL command, each given directly or
 * through a variable.
 */
namespace SelsaRen.Common.SsisLoader.Common.Enums
{
    public enum DataFlowDataAccessMode
    {
        TableOrView = 0,
        TableNameOrViewNameVariable = 1,
        SqlCommand = 2,
        SqlCommandFromVarible = 3
    }
}
