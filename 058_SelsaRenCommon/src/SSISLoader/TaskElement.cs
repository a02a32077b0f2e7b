/*
 * Plain data holder describing one task element as drawn: its position (PosX, PosY), size (Width,
 * Height), title and element type, the identifier of its parent, a display level, and visibility
 * and disabled flags. Nothing here checks the values or relates them to each other.
 */
namespace SelsaRen.Common.SsisLoader
{
    public class TaskElement
    {
        #region Properties

        public int DisplayLevel
        {
            get;
            set;
        }

        public string ElementType
        {
            get;
            set;
        }

        public float Height
        {
            get;
            set;
        }

        public bool IsDisabled
        {
            get;
            set;
        }

        public bool IsVisible
        {
            get;
            set;
        }

        public string ParentId
        {
            get;
            set;
        }

        public float PosX
        {
            get;
            set;
        }

        public float PosY
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public float Width
        {
            get;
            set;
        }

        #endregion
    }
}
