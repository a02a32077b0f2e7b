namespace SelsaRen.Comply.Gui
{
    /// <summary>
    /// Condition values that are operations (OperationType), picked from the property's list of
    /// server or database operations.
    /// </summary>
    public class OperationFilterValueControl : ConditionValueListBox
    {
    }
}
