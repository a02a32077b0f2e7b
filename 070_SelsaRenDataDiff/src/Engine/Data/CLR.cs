/*
 * Wraps byte data from a provider together with an optional string, where null means no string is
 * attached. Saving writes the base binary content, then a presence flag, then the string only when
 * one exists.
 */
using System.IO;
using SelsaRen.DataDiff.Engine.Data.DataStores;

namespace SelsaRen.DataDiff.Engine.Data
{
    [System.Serializable]
    public class CLR : BigBinaryData
    {
        /// <summary>
        /// Null means no string; HasText, the string cast and ToString all check this field against
        /// null.
        /// </summary>
        private string text;

        public CLR(BigDataProvider<byte> b)
            : base(b)
        {
            text = null;
        }

        public CLR(BigDataProvider<byte> b, string textual)
            : base(b)
        {
            text = textual;
        }

        public bool HasText
        {
            get 
            { 
                return text != null; 
            }
        }

        public string Text
        {
            get 
            { 
                return text; 
            }
            internal set
            {
                text = value;
            }
        }

        public override int TypeId
        {
            get
            {
                return SerializationMap.CLR;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no text, so an absent string and an empty string
        /// give the same result.
        /// </summary>
        public static explicit operator string(CLR clr)
        {
            if (clr.text != null)
	        {
                return clr.text;
	        }

            return string.Empty;
        }

        public override void Save(BinaryWriter writer)
        {
            base.Save(writer);
            // The flag goes before the string so a reader knows whether a string follows; when it
            // is false, nothing more is written.
            writer.Write(HasText);

            if (HasText)
                writer.Write(Text);
        }

        public override string ToString()
        {
            if (text != null)
                return text;
            else
                return string.Empty;
        }
    }
}
