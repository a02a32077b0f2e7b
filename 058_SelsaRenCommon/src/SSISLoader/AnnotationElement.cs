/*
 * Holds the position, size, text and font description of one annotation, together with its own
 * Guid identifier and the string identifier of its parent element.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    public class AnnotationElement
    {
        #region Properties

        public string FontInfo { get; set; }

        public float Height { get; set; }

        public Guid Id { get; set; }

        public string ParentId { get; set; }

        public float PosX { get; set; }

        public float PosY { get; set; }

        public string Text { get; set; }

        public float Width { get; set; }
        #endregion
    }
}
