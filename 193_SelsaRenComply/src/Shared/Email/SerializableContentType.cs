/*
 * Captures a ContentType's fields into serializable fields and rebuilds an equivalent ContentType
 * on demand. Its Parameters dictionary round-trips through SerializableCollection.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net.Mime;

namespace SelsaRen.Comply.Shared.Email
{
    [Serializable]
    class SerializableContentType
    {
        string Boundary;
        string CharSet;
        string MediaType;
        string Name;
        SerializableCollection Parameters;

        public SerializableContentType(ContentType contentType)
        {
            Boundary = contentType.Boundary;
            CharSet = contentType.CharSet;
            MediaType = contentType.MediaType;
            Name = contentType.Name;
            Parameters = new SerializableCollection(contentType.Parameters);
        }

        public ContentType GetContentType()
        {
            ContentType contentType = new ContentType()
            {
                Boundary = Boundary,
                CharSet = CharSet,
                MediaType = MediaType,
                Name = Name
            };

            // Setting Boundary, CharSet or Name above may already have put those keys into
            // Parameters, and the StringDictionary overload of CopyTo overwrites such keys rather
            // than failing on duplicates.
            Parameters.CopyTo(contentType.Parameters);
            return contentType;
        }
    }
}
