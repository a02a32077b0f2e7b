using System;

namespace SelsaRen.UnitTest.Ssms.SsmsLibrary
{
    /// <summary>
    /// Object Explorer command groups (the values 071's copy holds)
    /// </summary>
    internal static class SsmsObjectExplorerGuids
    {
        public static readonly Guid CmdSet = new Guid("90CE56CA-BCAF-4cd8-9FA9-E231BFBD5EAC");
        public static readonly Guid GuidGroup = new Guid("B574F3B6-89B8-4b45-9255-E393C072441B");
        public static readonly Guid StandardCommandSet97 = new Guid("{5efc7975-14bc-11cf-9b2b-00aa00573819}");
    }
}
