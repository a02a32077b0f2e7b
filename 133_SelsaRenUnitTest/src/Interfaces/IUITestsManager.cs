/*
 * Exposes the current object and an event raised when it changes, plus test class creation, delete
 * confirmations shown against an owner window, and state saving.
 */
using SelsaRen.UnitTest.Data;
using SelsaRen.UnitTest.Objects;
using System;
using System.Windows.Forms;

namespace SelsaRen.UnitTest.Interfaces
{
    public interface IUITestsManager : IBaseTestsManager
    {
        IObject GetCurrentObject();

        event EventHandler<ObjectChangedArgs> CurrentObjectChanged;

        TestClassObject NewTestClass(DatabaseObject database);
        bool ConfirmDelete(IWin32Window owner, string objectName);
        bool ConfirmDeleteNotEmptyClass(IWin32Window owner, TestClassObject testClass);
        void SaveState();
    }
}
