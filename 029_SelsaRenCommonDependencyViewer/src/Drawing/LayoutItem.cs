/*
 * Holds one keyed layout entry with a visibility flag: either a single-point shape or a line from
 * a start point to an end point. The constructor used sets the shape flag, which tells readers
 * whether End is meaningful. Custom serialization writes five named entries and the protected
 * constructor reads the same names back, so a round trip restores every field.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace SelsaRen.Common.DependencyViewer.Drawing
{
    [Serializable]
    public class LayoutItem : ISerializable
    {
        /// <summary>
        /// These entry names are shared by GetObjectData and the serialization constructor;
        /// renaming one stops previously written data from being read.
        /// </summary>
        private const string KEY = "key";
        private const string VISIBLE = "visible";
        private const string SHAPE = "shape";
        private const string START = "start";
        private const string END = "end";

        private string _key;
        private bool _visible;
        private PointF _start;
        private PointF _end;
        private bool _shape;

        /// <summary>
        /// In the point form _end stays at its default (0,0), and that value is still serialized.
        /// </summary>
        public LayoutItem(string key, PointF location, bool visible)
        {
            _shape = true;
            _key = key;
            _start = location;
            _visible = visible;
        }

        public LayoutItem(string key, PointF start, PointF end, bool visible)
        {
            _shape = false;
            _key = key;
            _start = start;
            _end = end;
            _visible = visible;
        }

        public PointF End => _end;

        public PointF Start => _start;

        public bool IsShape => _shape;

        public bool Visible => _visible;

        public string Key => _key;

        protected LayoutItem(SerializationInfo info, StreamingContext context)
        {
            _key = info.GetString(KEY);
            _visible = info.GetBoolean(VISIBLE);
            _shape = info.GetBoolean(SHAPE);
            // GetValue returns an object, so the cast unboxes the stored PointF.
            _start = (PointF) info.GetValue(START, typeof (PointF));
            _end = (PointF)info.GetValue(END, typeof(PointF));
        }

        #region ISerializable Members

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue(KEY, _key);
            info.AddValue(VISIBLE, _visible);
            info.AddValue(SHAPE, _shape);
            info.AddValue(START, _start);
            info.AddValue(END, _end);
        }

        #endregion
    }
}
