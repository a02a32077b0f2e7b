/*
 * Holds one annotation's text, font information, parent id, its own Guid, and its position and
 * size as floating-point values.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
	public class AnnotationElement
	{		
		public string ParentId { get;set; }
		public string FontInfo { get; set; }
		public Guid Id { get; set; }
		public string Text { get; set; }
		public float PosX { get; set; }
		public float PosY { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
	}
}
