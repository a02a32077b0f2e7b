/*
 * Wraps mail addresses, linked resources, content types, content dispositions and their parameter
 * collections in [Serializable] classes. Each wrapper's constructor copies the values it needs
 * into private fields, and a Get method or CopyTo later rebuilds a framework object or fills an
 * existing one. The content-type and disposition wrappers pass their parameters through
 * SerializableCollection. SmtpSettings is a data contract of SMTP connection values with
 * constructor defaults, a composed sender string and a password held as EncryptedPassword, and two
 * subclasses preset the host values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Runtime.Serialization;
using SelsaRen.Comply.Shared.Helpers;

namespace SelsaRen.Comply.Shared.Email
{
    [Serializable]
    internal class SerializableMailAddress
    {
        // copied locally from original class so that we don't have to deal with [NonSerialized] attributes
        private string User;
        private string Host;
        private string Address;
        private string DisplayName;

        public SerializableMailAddress(MailAddress address)
        {
            User = address.User;
            Host = address.Host;
            Address = address.Address;
            DisplayName = address.DisplayName;
        }

        /// <summary>
        /// Only Address and DisplayName are passed on, because MailAddress parses User and Host out
        /// of Address again.
        /// </summary>
        public MailAddress GetMailAddress()
        {
            return new MailAddress(Address, DisplayName);
        }
    }

    [Serializable]
    internal class SerializableLinkedResource
    {
        // copied locally from original class so that we don't have to deal with [NonSerialized] attributes
        private string ContentId;
        private Uri ContentLink;
        private Stream ContentStream;
        private SerializableContentType ContentType;
        private TransferEncoding TransferEncoding;

        public SerializableLinkedResource(LinkedResource linkedResource)
        {
            ContentId = linkedResource.ContentId;
            ContentLink = linkedResource.ContentLink;
            ContentType = new SerializableContentType(linkedResource.ContentType);
            TransferEncoding = linkedResource.TransferEncoding;

            if (linkedResource.ContentStream != null)
            {
                // The content is copied into a MemoryStream so that a source stream that is not
                // serializable is not kept. Reading starts at the beginning of a seekable
                // source stream.
                if (linkedResource.ContentStream.CanSeek)
                    linkedResource.ContentStream.Position = 0;
                var copy = new MemoryStream();
                linkedResource.ContentStream.CopyTo(copy);
                copy.Position = 0;
                ContentStream = copy;
            }
        }

        /// <summary>
        /// The field stream was rewound to position 0 when it was copied, so the new resource reads
        /// the content from its start.
        /// </summary>
        public LinkedResource GetLinkedResource()
        {
            return new LinkedResource(ContentStream)
            {
                ContentId = ContentId,
                ContentLink = ContentLink,
                ContentType = ContentType.GetContentType(),
                TransferEncoding = TransferEncoding
            };
        }
    }

    [Serializable]
    internal class SerializableContentType
    {
        // copied locally from original class so that we don't have to deal with [NonSerialized] attributes
        private string Boundary;
        private string CharSet;
        private string MediaType;
        private string Name;
        private SerializableCollection Parameters;

        public SerializableContentType(ContentType contentType)
        {
            Boundary = contentType.Boundary;
            CharSet = contentType.CharSet;
            MediaType = contentType.MediaType;
            Name = contentType.Name;
            Parameters = new SerializableCollection(contentType.Parameters);
        }

        /// <summary>
        /// ContentType stores Boundary, CharSet and Name as entries in its Parameters, so the
        /// initializer has already written those keys before the copy below. That is why the copy
        /// goes through the StringDictionary overload, which overwrites existing keys instead of
        /// adding them twice.
        /// </summary>
        public ContentType GetContentType()
        {
            var ct = new ContentType
            {
                Boundary = Boundary,
                CharSet = CharSet,
                MediaType = MediaType,
                Name = Name
            };

            Parameters.CopyTo(ct.Parameters);
            return ct;
        }
    }

    [Serializable]
    public class SerializableContentDisposition
    {
        // copied locally from original class so that we don't have to deal with [NonSerialized] attributes
        private DateTime CreationDate;
        private string DispositionType;
        private string FileName;
        private bool Inline;
        private DateTime ModificationDate;
        private SerializableCollection Parameters;
        private DateTime ReadDate;
        private long Size;

        public SerializableContentDisposition(ContentDisposition contentDisposition)
        {
            CreationDate = contentDisposition.CreationDate;
            DispositionType = contentDisposition.DispositionType;
            FileName = contentDisposition.FileName;
            Inline = contentDisposition.Inline;
            ModificationDate = contentDisposition.ModificationDate;
            Parameters = new SerializableCollection(contentDisposition.Parameters);
            ReadDate = contentDisposition.ReadDate;
            Size = contentDisposition.Size;
        }

        /// <summary>
        /// Fills an existing ContentDisposition rather than building a new one. The parameters are
        /// copied last, after the setters above have written their own entries, and the overwrite
        /// path in SerializableCollection.CopyTo keeps those keys from being added again.
        /// </summary>
        public void CopyTo(ContentDisposition contentDisposition)
        {
            contentDisposition.CreationDate = CreationDate;
            contentDisposition.DispositionType = DispositionType;
            contentDisposition.FileName = FileName;
            contentDisposition.Inline = Inline;
            contentDisposition.ModificationDate = ModificationDate;
            contentDisposition.ReadDate = ReadDate;
            contentDisposition.Size = Size;
            Parameters.CopyTo(contentDisposition.Parameters);
        }
    }

    [Serializable]
    public class SerializableCollection
    {
        // copied locally from original class so that we don't have to deal with the IsReadOnly property when .Keys
        // property is being iterated
        private IDictionary<string, string> Collection = new Dictionary<string, string>();

        public SerializableCollection()
        {
        }

        /// <summary>
        /// For a key with several values, the NameValueCollection indexer returns them joined by
        /// commas, so they are stored as one string.
        /// </summary>
        public SerializableCollection(System.Collections.Specialized.NameValueCollection coll)
        {
            foreach (var key in coll.Keys)
            {
                Collection.Add((string) key, coll[(string) key]);
            }
        }

        /// <summary>
        /// StringDictionary keeps its keys in lowercase, so keys copied from it are lowercase here
        /// too.
        /// </summary>
        public SerializableCollection(System.Collections.Specialized.StringDictionary coll)
        {
            foreach (string key in coll.Keys)
            {
                Collection.Add(key, coll[key]);
            }
        }

        /// <summary>
        /// NameValueCollection.Add appends to a key that already exists instead of replacing it.
        /// For example, existing "x" plus added "y" reads back as "x,y".
        /// </summary>
        public void CopyTo(System.Collections.Specialized.NameValueCollection scol)
        {
            foreach (string key in Collection.Keys)
            {
                scol.Add(key, Collection[key]);
            }
        }

        /// <summary>
        /// StringDictionary.Add throws on a duplicate key, so a key that is already present is
        /// overwritten instead.
        /// </summary>
        public void CopyTo(System.Collections.Specialized.StringDictionary scol)
        {
            foreach (string key in Collection.Keys)
            {
                if (scol.ContainsKey(key))
                    scol[key] = Collection[key];
                else
                    scol.Add(key, Collection[key]);
            }
        }
    }
        [DataContract]
    public class SmtpSettings
    {
        /// <summary>
        /// Data contract deserialization does not run this constructor, so these defaults and the
        /// new Id apply only to objects created in code. Deserialized objects keep their stored
        /// values.
        /// </summary>
        public SmtpSettings()
        {
            PickupDirectoryLocation = null;
            EnableSSL = false;
            Timeout = 100000;
            DeliveryMethod = SmtpDeliveryMethod.Network;
            Password = null;
            UseDefaultCredentials = false;
            Port = 25;
            UserName = null;
            Id = Guid.NewGuid();
        }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        private string m_emailFrom;
        
        [DataMember]
        public string EmailFrom
        {
            get { return m_emailFrom; }
            set { m_emailFrom = value; }
        }
        
        [DataMember]
        private string m_from;
        /// <summary>
        /// EmailFrom is rebuilt from both parts on every assignment to From or Email, so it is only
        /// complete after both have been set. The value must not be null, or Trim throws.
        /// </summary>
        public string From
        {
            get { return m_from; }
            set
            {
                m_from = value.Trim();
                // If Email has not been set yet, m_email is null and formats as empty. From =
                // "Desk" alone therefore gives "Desk <>".
                EmailFrom = string.Format("{0} <{1}>", m_from, m_email);
            }
        }

        [DataMember]
        private string m_email;
        public string Email
        {
            get { return m_email; }
            set
            {
                m_email = value.TrimStart(new char[2] { '<', ' ' }).TrimEnd(new char[2] { '>', ' ' });
                EmailFrom = string.Format("{0} <{1}>", m_from, m_email);
            }
        }

        [DataMember]
        public SmtpDeliveryMethod DeliveryMethod { get; set; }

        [DataMember]
        public bool EnableSSL { get; set; }

        /// <summary>
        /// Not a data member. The password is serialized only through EncryptedPassword, and each
        /// get or set goes through CryptoHelper.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Password
        {
            get { return CryptoHelper.Decrypt(EncryptedPassword); }
            set { EncryptedPassword = CryptoHelper.Encrypt(value); }
        }

        [DataMember]
        public string EncryptedPassword { get; set; }

        [DataMember]
        public string Host { get; set; }

        [DataMember]
        public string PickupDirectoryLocation { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public int Timeout { get; set; }

        [DataMember]
        public bool UseDefaultCredentials { get; set; }

        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// A shallow copy. The copy keeps the same Id, and since all members are strings, value
        /// types or a Guid, it shares no mutable state with the original.
        /// </summary>
        public SmtpSettings Clone()
        {
            return this.MemberwiseClone() as SmtpSettings;
        }
    }

    [Serializable]
    public class SmtpSettingsGoogle : SmtpSettings
    {
        /// <summary>
        /// The password goes through the Password setter, so only its encrypted form is stored.
        /// DeliveryMethod and Timeout keep the base defaults.
        /// </summary>
        public SmtpSettingsGoogle(string fromAddress, string password) : base()
        {
            UserName = fromAddress;
            Password = password;
            Port = 587;
            Host = "smtp.gmail.com";
            EnableSSL = true;
        }
    }

    [Serializable]
    [DataContract]
    public class SmtpSettingsLocalhost : SmtpSettings
    {
        /// <summary>
        /// Only Host changes, so Port stays 25 and EnableSSL stays false, as set in the base
        /// constructor.
        /// </summary>
        public SmtpSettingsLocalhost() : base()
        {
            Host = "localhost";
        }
    }
}
