using System.Drawing;

namespace SelsaRen.Complete
{
    /// <summary>
    /// Class that holds information that is used for showing popup window
    /// </summary>
    internal class ShowPopupInformation
    {
        #region .ctor

        /// <summary>
        /// The delay keeps its field default of 10 when this constructor is used.
        /// </summary>
        public ShowPopupInformation(Point location, int maxWidth)
        {
            this.location = location;
            this.maxWidth = maxWidth;
        }

        /// <summary>
        /// The value is stored directly, bypassing the DelayTime setter, so zero or a negative
        /// value is kept here and is not replaced with 10.
        /// </summary>
        public ShowPopupInformation(Point location, int maxWidth, int delayTime) : this(location, maxWidth)
        {
            m_delayTime = delayTime;
        }

        #endregion //.ctor

        #region Props

        /// <summary>
        /// Gets a location where window needs to be displayed
        /// </summary>
        public Point Location
        {
            get { return location; }
        }

        /// <summary>
        /// Gets a maximum width that is allowed
        /// </summary>
        public int MaxWidth
        {
            get { return maxWidth; }
        }


        /// <summary>
        /// Gets or sets a delay time after which the window should be shown
        /// </summary>
        public int DelayTime
        {
            get
            {
                return m_delayTime;
            }
            // Zero and negative values become 10, so after any set the delay is positive; for
            // example both 0 and -5 are stored as 10.
            set
            {
                int delayTime = value;
                if (delayTime <= 0)
                {
                    delayTime = 10;
                }
                m_delayTime = delayTime;
            }
        }

        #endregion //Props

        #region Private fields

        //Delay Time
        private int m_delayTime = 10;

        //A location where popup window will be shown
        private readonly Point location;

        //Maximum width that popup window can occupy
        private readonly int maxWidth;

        #endregion //Private fields
    }
}
