/*
 * Names the Windows hook kinds; the numbers match the Win32 WH_* hook identifiers, so a member can
 * be cast to int when a hook is installed.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    internal enum HookType
    {
        MessageFilter = -1,
        JournalRecord = 0,
        JournalPlayback = 1,
        Keyboard = 2,
        GetMessage = 3,
        CallWindowProcedure = 4,
        Cbt = 5,
        SystemMessageFilter = 6,
        Mouse = 7,
        Debug = 9,
        Shell = 10,
        ForegroundIdle = 11,
        CallWindowProcedureRet = 12,
        KeyboardLowLevel = 13,
        MouseLowLevel = 14
    }
}
