/*
 * Declares an internal class with only a parameterless constructor that does nothing.
 */
namespace SelsaRen.Comply.Gui
{
    class ImageToBitmapConverter
    {
        public ImageToBitmapConverter()
        {
            
        }
    }
}
