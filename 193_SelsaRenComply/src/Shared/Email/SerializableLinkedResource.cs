/*
 * Snapshots a LinkedResource into serializable fields, buffering its content into a MemoryStream,
 * and rebuilds a new LinkedResource from that snapshot. The content type round-trips through
 * SerializableContentType.
 */
using System;
using System.IO;
using System.Net.Mail;

namespace SelsaRen.Comply.Shared.Email
{
    [Serializable]
    class SerializableLinkedResource
    {
        string ContentId;
        Uri ContentLink;
        Stream ContentStream;
        SerializableContentType ContentType;
        System.Net.Mime.TransferEncoding TransferEncoding;

        public SerializableLinkedResource(LinkedResource linkedResource)
        {
            ContentId = linkedResource.ContentId;
            ContentLink = linkedResource.ContentLink;
            ContentType = new SerializableContentType(linkedResource.ContentType);
            TransferEncoding = linkedResource.TransferEncoding;

            if (linkedResource.ContentStream != null)
            {
                // Reading starts at the beginning of a seekable stream.
                if (linkedResource.ContentStream.CanSeek)
                    linkedResource.ContentStream.Position = 0;
                // Buffering into memory keeps the snapshot usable after the source stream is
                // closed. A stream that cannot seek is copied from its current position onward.
                var copy = new MemoryStream();
                linkedResource.ContentStream.CopyTo(copy);
                // Rewinding after the copy lets the rebuilt resource read the content from its
                // first byte.
                copy.Position = 0;
                ContentStream = copy;
            }
        }

        public LinkedResource GetLinkedResource()
        {
            // Each call hands over the same buffered MemoryStream, so resources from repeated
            // calls share one stream and its position.
            return new LinkedResource(ContentStream)
                {
                    ContentId = ContentId,
                    ContentLink = ContentLink,
                    ContentType = ContentType.GetContentType(),
                    TransferEncoding = TransferEncoding
                };
        }
    }
}
