/*
 * NativeWindow subclass with only an empty constructor, adding no behavior.
 */
using System.Windows.Forms;

namespace SelsaRen.UnitTest.Ssms.WrapperClasses
{
    public class MainWindowSubClass : NativeWindow
    {
        public MainWindowSubClass()
        {  }
    }
}
