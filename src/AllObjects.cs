using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using CytaTro.Utils;


namespace TaltaBex
{
    #region DisplayRow

    /// <summary>
    /// Contains data for a row in the object dashboard - wrapped in a class so we can get it from the plugin APIs
    /// </summary>
    /// 
    public class DisplayRow
    {
        /// <summary>
        /// All dashboard fields are strings, including flags, so plugins can show them without
        /// conversion; only dates and tunnel figures are typed.
        /// </summary>
        public string ID { get; set; }
        public string Name { get; set; }
        public string URI { get; set; }
        public string Port { get; set; }
        public string PhysicalAddress { get; set; }
        public string Description { get; set; }
        public string ObjectType { get; set; }
        public string IsConnected { get; set; }
        public string ParentFolder { get; set; }
        public string Path { get; set; }
        public string UserName { get; set; }
        public string HasPassword { get; set; }
        public string HasPrivateKeyFile { get; set; }
        public string UseCredentialFromParent { get; set; }
        public string AutomaticLogon { get; set; }
        public string UseConnectTaskFromParent { get; set; }
        public string ConnectTaskName { get; set; }
        public string UseDisconnectTaskFromParent { get; set; }
        public string DisconnectTaskName { get; set; }
        public string UseKeySequenceFromParent { get; set; }
        public string HasKeySequenceTask { get; set; }
        public string KeySequenceTaskName { get; set; }
        public string HasManagementEndpoint { get; set; }
        public string ManagementEndpointName { get; set; }

        public string HasSecureGateway { get; set; }
        public string SecureGatewayName { get; set; }
        public string SecureGatewayUsage { get; set; }

        public string HasRemoteDesktopGateway { get; set; }
        public string RemoteDesktopGatewayHostName { get; set; }
        public string RemoteDesktopGatewayUsage { get; set; }

        public string IsDefault { get; set; }
        public string IsTemplate { get; set; }
        public string HasCustomIcon { get; set; }
        public string HasAutoFill { get; set; }
        public string Plugin { get; set; }

        public string ConnectionWindowMode { get; set; }
        public string CustomField1 { get; set; }
        public string CustomField2 { get; set; }
        public string CustomField3 { get; set; }
        public string CustomField4 { get; set; }
        public string CustomField5 { get; set; }
        public string CustomField6 { get; set; }
        public string CustomField7 { get; set; }
        public string CustomField8 { get; set; }
        public string CustomField9 { get; set; }
        public string CustomField10 { get; set; }

        public string CreatedBy { get; set; }
        public DateTime Created { get; set; }
        public string ModifiedBy { get; set; }
        public DateTime Modified { get; set; }
        public string IsFavorite { get; set; }
        public string UsePluginDashboardSettings { get; set; }

        public string ConnectionType { get; set; }
        public string TunnelSecureGatewayID { get; set; }
        public string TunnelSecureGatewayName { get; set; }
        public string TunnelSecureGatewayHost { get; set; }
        /// <summary>
        /// Tunnel numbers stay numeric so they can be sorted and summed.
        /// </summary>
        public int TunnelSecureGatewayPort { get; set; }
        public string TunnelSecureGatewayUsername { get; set; }
        public int TunnelForwardedPort { get; set; }
        public long TunnelDataReceived { get; set; }
        public long TunnelDataSent { get; set; }
    }

    #endregion DisplayRow





    #region RoyalCustomImage

    /// <summary>
    /// XML serializable class representing a custom image added to the document (<see cref="DallaRex.CustomImages"/>)
    /// </summary>
    public class RoyalCustomImage
    {
        /// <summary>
        /// Serialized image text; never null when built through the constructors here.
        /// </summary>
        public string ImageData { get; set; }
        public int Size { get; set; }

        public RoyalCustomImage()
        {
            ImageData = string.Empty;
            Size = 0;
        }

        /// <summary>
        /// Creates a new instance using the supplied data
        /// </summary>
        public RoyalCustomImage(string imageData, int size)
        {
            // Null is normalized to empty so Serialize and the blank check in
            // CustomImageListToStringArray need no null test.
            ImageData = imageData != null ? imageData : string.Empty;
            Size = size;
        }

        /// <summary>
        /// Deserializes an instance from the specified XML string.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static RoyalCustomImage Deserialize(string str)
        {
            return RUSerialization.Deserialize<RoyalCustomImage>(str);
        }

        /// <summary>
        /// Serializes this instance to an XML string.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            return RUSerialization.Serialize<RoyalCustomImage>(this);
        }

        /// <summary>
        /// Static helper method for use by external applications for converting an array of serialization strings from a .rtsz document to a list of usable <see cref="RoyalCustomImage"/> instances.
        /// </summary>
        /// <param name="strArr"></param>
        /// <returns></returns>
        public static List<RoyalCustomImage> CustomImageListFromStringArray(string[] strArr)
        {
            // Null or empty input yields an empty list, never null.
            List<RoyalCustomImage> retval = new List<RoyalCustomImage>();
            if (strArr != null && strArr.Length > 0)
            {
                foreach (string str in strArr)
                {
                    // convert the HTML-encoded XML strings back to RoyalCustomImage objects
                    RoyalCustomImage deserialized = null;
                    if (!string.IsNullOrEmpty(str))
                    {
                        // Unparseable entries are silently dropped, so the output can be shorter
                        // than the input array.
                        try
                        {
                            deserialized = RoyalCustomImage.Deserialize(str);
                        }
                        catch
                        {
                        }
                    }
                    if (deserialized != null)
                    {
                        retval.Add(deserialized);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Static helper method for use by external applications for converting a list of <see cref="RoyalCustomImage"/> to an array of serialization strings that can be placed in <see cref="DallaRex.CustomImages"/>.
        /// </summary>
        /// <param name="imageList"></param>
        /// <returns></returns>
        public static string[] CustomImageListToStringArray(IEnumerable<RoyalCustomImage> imageList)
        {
            List<string> retval = new List<string>();

            if (imageList != null)
            {
                foreach (RoyalCustomImage item in imageList)
                {
                    // Images without data are not written; a null item in the sequence would throw
                    // here.
                    if (!string.IsNullOrWhiteSpace(item.ImageData))
                    {
                        retval.Add(item.Serialize());
                    }
                }
            }

            return retval.ToArray();
        }
    }
    #endregion RoyalCustomImage



    #region DallaRexHelper

    /// <summary>
    /// Contains static methods to support <see cref="DallaRex"/>
    /// </summary>
    internal static class DallaRexHelper
    {
        /// <summary>
        /// Shared static buffer reused by ProcessObjectElement and cleared before and after each
        /// object, so parsing two documents at once on different threads would mix their pairs.
        /// </summary>
        private static List<DocumentKeyValuePair> m_tempContent = new List<DocumentKeyValuePair>();

        private static XmlReaderSettings m_readerSettings;
        /// <summary>
        /// Created lazily and shared; CheckCharacters is off so names with characters outside the
        /// XML range still load.
        /// </summary>
        private static XmlReaderSettings ReaderSettings
        {
            get
            {
                if (m_readerSettings == null)
                    m_readerSettings = new XmlReaderSettings { CheckCharacters = false };
                return m_readerSettings;
            }
        }

        private static XmlWriterSettings m_writerSettings;
        private static XmlWriterSettings WriterSettings
        {
            get
            {
                // UTF-8, two-space indent, and no character checks, matching the reader so saved
                // text reads back the same.
                if (m_writerSettings == null)
                    m_writerSettings = new XmlWriterSettings { CheckCharacters = false, Encoding = System.Text.Encoding.UTF8, Indent = true, IndentChars = "  ", ConformanceLevel = ConformanceLevel.Document };
                return m_writerSettings;
            }
        }

        private const string NEWDATASET = "NewDataSet";
        private const string RTSZDOCUMENT = "RTSZDocument";

        // elements
        private const string KEYVALUEPAIRS = "KeyValuePairs";
        private const string OBJECTID = "ObjectID";
        private const string KEY = "Key";
        private const string VALUE = "Value";

        // ignored elements
        private const string ISADHOC = "IsAdHoc";

        /// <summary>
        /// This value specifies whether or not to check for illegal XML characters when processing raw XML data in documents.  This is especially important when sometimes certain Unicode symbols that are off of the normal QWERTY keyboard are entered when creating object names and/or descriptions.  It is not part of C#.  If we're going to keep encountering a variety of Unicode typing into our apps and if we want to keep the ability to use these types of characters, it's probably best to just always bypass this flag.
        /// </summary>
        private const bool CHECK_XML_CHARACTERS = false;

        /// <summary>
        /// Provides the opening supplied file.  Two different formats are supported: the legacy .RTS XML-only format that contains encrypted passwords and related fields that are associated with Royal TS and RD Manager's variable encryption feature.  The other format is a new zipped format that is still XML based.  But it has properties such as password hash and connection meta data that needs to be retrieved from a controlled area.  Without unzipping, that data is not readily available or easy to change if necessary for expandability.  Therefore, this file-specific method determines the encryption format of the opened document, retrieves the pertinent data and returns it for further parsing.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static ParsedDocumentContent GetDocumentKeyValuePairsFromFile(RoyalEventArgs e)
        {
            try
            {
                // Try plain XML first; the root element name picks the format.
                using (System.IO.MemoryStream stream = new System.IO.MemoryStream(e.FileContent))
                {
                    using (XmlReader reader = XmlReader.Create(stream, ReaderSettings))
                    {
                        // move to the document root element
                        reader.MoveToContent();
                        // check root element name
                        if (reader.Name == NEWDATASET)
                        {
                            // A NewDataSet root is the flat legacy key/value layout.
                            e.DocumentEncryptionMode = DocumentEncryptionModes.Legacy;
                            return GetDocumentKeyValuePairsFromXml(reader);
                        }
                        else if (reader.Name == RTSZDOCUMENT)
                        {
                            // An RTSZDocument root is unzipped rtsz XML stored as plain text.
                            e.DocumentEncryptionMode = DocumentEncryptionModes.Xml;
                            return GetDocumentKeyValuePairsFromRtszXml(reader);
                        }
                        else
                        {
                            throw new NotSupportedException("Not a supported file format");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure above, including a non-XML file or unknown root, falls back to
                // treating the bytes as an encrypted container.
                try
                {
                    e.DocumentEncryptionMode = DocumentEncryptionModes.Rtsz;
                    return GetDocumentKeyValuePairsFromRtszZip(e);
                }
                catch (DallaRexPasswordMismatchException)
                {
                    // Rethrown unwrapped so callers can tell a wrong password apart from a damaged
                    // file.
                    throw;
                }
                catch (Exception ex1)
                {
                    // Other failures are wrapped; the original error from the XML attempt is lost.
                    throw new Exception("An error occurred while parsing a file", ex1);
                }
            }

        }

        /// <summary>
        /// The unzipped version of a .rtsz file is XML
        /// </summary>
        /// <param name="reader">an <see cref="XmlReader"/> on the RDM .rtsz document</param>
        /// <returns>the expanded <see cref="ParsedDocumentContent"/></returns>
        public static ParsedDocumentContent GetDocumentKeyValuePairsFromRtszXml(XmlReader reader)
        {
            ParsedDocumentContent content = new ParsedDocumentContent();

            // Every top-level element is read as one object; ProcessObjectElement consumes it up
            // to its end tag.
            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    ProcessObjectElement(reader, content);
                }
            }

            return content;
        }

        /// <summary>
        /// This is used to open .rtsz documents to acceess the zipped contents.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public static ParsedDocumentContent GetDocumentKeyValuePairsFromRtszZip(RoyalEventArgs e)
        {
            SecureContainerConfiguration sc = null;

            // Password is checked before any event is raised; an empty password skips the check
            // entirely.
            if ((!string.IsNullOrEmpty(e.SelectedPassword)) && (!e.VerifyPassword(e.SelectedPassword)))
            {
                throw new DallaRexPasswordMismatchException();
            }

            // Handlers may cancel, and fill e.ContainerConfig through e.VerifyPassword.
            e.RoyalStore.RaiseDocumentLoading(e);
            if (e.Cancel)
            {
                // Null, not an exception, signals a cancelled load.
                return null;
            }
            // Nobody proved a password: a container saved without one opens with the empty
            // password; a protected one is a password mismatch, anything else is not a container.
            if (e.ContainerConfig == null && !e.VerifyPassword(string.Empty))
            {
                throw e.LastException is System.Security.Cryptography.CryptographicException ? new DallaRexPasswordMismatchException() : e.LastException;
            }
            sc = e.ContainerConfig;
            byte[] ZipData = null;
            // If several Document items exist the last one wins; if none exists ZipData stays
            // null.
            foreach (SecureContainerItem containerItem in sc.ContainerItems)
            {
                if (containerItem.ItemType == SecureContainerItemTypes.Document)
                    ZipData = containerItem.ItemContent;
            }

            //open the actual contents of the container
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream(ZipData))
            {
                using (XmlReader reader = XmlReader.Create(stream, ReaderSettings))
                {
                    // move to the document root element
                    reader.MoveToContent();

                    return GetDocumentKeyValuePairsFromRtszXml(reader);
                }
            }
        }

        /// <summary>
        /// This code saves time and XML document space.  Instead of building a Dictionary and then 
        /// populating it into a XML doc, we simply build our XML doc immediately
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="content"></param>
        private static void ProcessObjectElement(XmlReader reader, ParsedDocumentContent content)
        {
            // The element name is also the end tag that stops the loop below.
            string objectType = reader.Name; // RoyalObjectType may be root element
            string objectID = string.Empty;
            string localName = string.Empty;

            // Save the object type first to simplify parsing later
            m_tempContent.Clear();
            m_tempContent.Add(new DocumentKeyValuePair() { Key = "RoyalObjectType", Value = reader.Name });

            bool end = false;
            // end is tested before the Read in the condition, so the reader stops on the object's
            // end tag.
            while (!end && reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        {
                            localName = reader.Name;
                            // An empty element is a value saved as "": it has no Text node.
                            if (reader.IsEmptyElement && !IsRemovedSecurityProperty(localName))
                            {
                                m_tempContent.Add(new DocumentKeyValuePair() { Key = localName, Value = string.Empty });
                            }
                            break;
                        }
                    case XmlNodeType.Text:
                        {
                            // skip removed security properties
                            if (IsRemovedSecurityProperty(localName)) break;

                            // set object ID... will always be the first node inside the element
                            if (localName == "ID")
                            {
                                objectID = reader.Value;
                            }

                            m_tempContent.Add(new DocumentKeyValuePair() { Key = localName, Value = reader.Value });
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // Stops at the first end tag with the object's own name, so a nested
                            // element with that name would end the object early.
                            if (reader.Name == objectType)
                            {
                                end = true;
                            }
                            break;
                        }
                }
            }

            // set the object ID for these key values
            foreach (DocumentKeyValuePair keyValuePair in m_tempContent)
            {
                keyValuePair.ObjectID = objectID;
            }

            // check if there is an existing key
            if (content.TempIDs.Contains(objectID))
            {
                content.Duplicates.AddRange(m_tempContent);
            }
            else
            {
                content.Content.AddRange(m_tempContent);
            }

            // add the id to the ids table
            content.TempIDs.Add(objectID);

            // clear temp content
            m_tempContent.Clear();
        }

        /// <summary>
        /// This is different than the normal unzipped .rtsz xml document in that the <see cref="DallaRex"/> is serialized using a different set of properties
        /// </summary>
        /// <param name="reader">an <see cref="XmlReader"/> on a legacy .rtsz document</param>
        /// <returns></returns>
        public static ParsedDocumentContent GetDocumentKeyValuePairsFromXml(XmlReader reader)
        {
            ParsedDocumentContent result = new ParsedDocumentContent();
            string objectID = string.Empty;
            string key = string.Empty;
            string val = string.Empty;
            string lastID = string.Empty;
            bool isDuplicateID = false;

            // Each KeyValuePairs element holds one ObjectID, Key and Value, in that order.
            while (reader.ReadToFollowing(KEYVALUEPAIRS))
            {
                // ObjectID
                reader.ReadToDescendant(OBJECTID);
                objectID = reader.ReadElementContentAsString();

                // Verify same object
                if (lastID != objectID)
                {
                    lastID = objectID;
                    // need to set the isDuplicateID flag here
                    isDuplicateID = result.Content.FirstOrDefault(v => v.ObjectID == objectID) != null;
                }

                // Property 
                if (reader.NodeType == XmlNodeType.Whitespace) reader.ReadToNextSibling(KEY);
                key = reader.ReadElementContentAsString();

                // Value
                if (reader.NodeType == XmlNodeType.Whitespace) reader.ReadToNextSibling(VALUE);
                val = reader.ReadElementContentAsString();

                // ignore adhoc info and removed security properties
                if ((key != ISADHOC) && (!IsRemovedSecurityProperty(key)))
                {
                    // Add to duplicates or to content
                    if (isDuplicateID)  // This object already exists in Content
                    {
                        result.Duplicates.Add(new DocumentKeyValuePair { ObjectID = objectID, Key = key, Value = val });
                    }
                    else
                    {
                        result.Content.Add(new DocumentKeyValuePair { ObjectID = objectID, Key = key, Value = val });
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// These properties have been removed from .rtsz documents and cause an exception if present in an encrypted Master database
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private static bool IsRemovedSecurityProperty(string key)
        {
            return ((key == "CustomSecurityInterface") ||
                    (key == "CustomSecurityInterfaceLibrary"));
        }

        /// <summary>
        /// Returns a byte array representing the XML value of the specified keyvalue pair list
        /// </summary>
        /// <param name="kvpList"></param>
        /// <param name="store"></param>
        /// <param name="progressType"></param>
        /// <param name="noProgress"></param>
        /// <returns></returns>
        public static byte[] GetXmlFromDocumentKeyValuePairs(List<DocumentKeyValuePair> kvpList, RoyalStore store, ProgressTypes progressType, bool noProgress = false)
        {
            byte[] retval = null;

            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, WriterSettings))
                {
                    // Standalone declaration; the root is NewDataSet so the result reads back as
                    // the legacy format.
                    writer.WriteStartDocument(true);
                    // write the root element
                    writer.WriteStartElement(NEWDATASET);

                    // write the keyvalue pairs as XML data
                    RoyalEventArgs eventArgs = new RoyalEventArgs(null);
                    int progress = 0;
                    int count = kvpList.Count;

                    foreach (DocumentKeyValuePair item in kvpList)
                    {
                        progress++;

                        writer.WriteStartElement(KEYVALUEPAIRS);

                        writer.WriteElementString(OBJECTID, item.ObjectID);
                        writer.WriteElementString(KEY, item.Key);
                        writer.WriteElementString(VALUE, item.Value);

                        writer.WriteEndElement();

                        // One event per pair, which can be many for large documents.
                        if (!noProgress)
                        {
                            eventArgs.RoyalObject = null;
                            eventArgs.ObjectCount = count;
                            eventArgs.Progress = progress;
                            eventArgs.ProgressType = progressType;
                            eventArgs.ProgressState = ProgressStates.Progress;
                            store.RaiseDocumentProgress(eventArgs);
                        }
                    }

                    writer.WriteEndElement();
                    writer.WriteEndDocument();

                    // make sure everything is written before the stream content is read
                    writer.Flush();
                }
                retval = stream.ToArray();
            }

            return retval;
        }

        /// <summary>
        /// This is the xml to insert into the RTSZDocument element of the not-yet unzipped container
        /// </summary>
        /// <returns></returns>
        public static byte[] GetRtszXmlFromDocument(DallaRex document, ProgressTypes progressType, bool noProgress = false)
        {
            // noProgress is accepted but not used in this method.
            byte[] xmlToReturn = null;
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, WriterSettings))
                {
                    // Create the root element
                    writer.WriteStartElement(RTSZDOCUMENT);
                    // write the document content
                    document.SaveRtsz(writer, new RoyalEventArgs(null) { ProgressType = progressType });

                    // end the root element
                    writer.WriteEndElement();

                    writer.Flush();
                    // The array is taken after Flush but inside the writer's using, before the
                    // writer is disposed.
                    xmlToReturn = stream.ToArray();
                }
            }
            return xmlToReturn;
        }

        /// <summary>
        /// The plain rtsz XML is packed as the single Document item of a container protected with
        /// document.Password.
        /// </summary>
        public static byte[] GetZippedRtszXmlFromDocument(DallaRex document, ProgressTypes progressType, bool noProgress = false)
        {
            byte[] result = DallaRexHelper.GetRtszXmlFromDocument(document, progressType, noProgress);

            // need to encrypt
            IRoyalSecurityInterface security = document.SecurityInterface;

            byte[] zipData = security.GetSecureContainerContent(
                new SecureContainerConfiguration()
                {
                    Password = document.Password,
                    ContainerItems = new List<SecureContainerItem>
						{
							new SecureContainerItem
							{
								ItemType = SecureContainerItemTypes.Document,
								ItemContent = result
							}
						}
                });

            return zipData;
        }
        #endregion DallaRexHelper






        #region XmlHelpers

        /// <summary>
        /// Deserializes into an expected type from XMl
        /// </summary>
        /// <typeparam name="T">the expected type</typeparam>
        /// <param name="xml">the XML string</param>
        /// <returns></returns>
        public static T Deserialize<T>(string xml)
        {
            // Character checks are off, matching the document reader.
            XmlReaderSettings rs = new XmlReaderSettings() { CheckCharacters = false };
            using (System.IO.StringReader strReader = new System.IO.StringReader(xml))
            {
                using (XmlReader reader = XmlReader.Create(strReader, rs))
                {
                    XmlSerializer s = new XmlSerializer(typeof(T));
                    return (T)s.Deserialize(reader);
                }
            }
        }

        /// <summary>
        /// Serializes an object of any type into XML
        /// </summary>
        /// <typeparam name="T">the type of the input object</typeparam>
        /// <param name="obj">the intstance of the object to serialize</param>
        /// <returns></returns>
        public static string Serialize<T>(T obj)
        {
            string resStr = string.Empty;

            // No indent or newline handling, so the result fits on one line inside a document
            // value.
            XmlWriterSettings s = new XmlWriterSettings() { CheckCharacters = false, Indent = false, NewLineHandling = NewLineHandling.None };
            XmlSerializer xs = new XmlSerializer(typeof(T));
            using (System.IO.StringWriter strWriter = new System.IO.StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(strWriter, s))
                {
                    xs.Serialize(writer, obj);
                    // Read inside the writer's using; closing the writer afterwards cannot add
                    // data already taken.
                    resStr = strWriter.ToString();
                }
            }

            return resStr;
        }
        #endregion XmlHelpers
    }

    #region DocumentCreationInfo

    /// <summary>
    /// Contains data and methods to support document creation
    /// </summary>
    internal class DocumentCreationInfo
    {
        internal List<DocumentKeyValuePair> KeyValuePairs { get; set; }
    }
    #endregion DocumentCreationInfo

    #region DocumentKeyValuePair

    /// <summary>
    /// A simple object representating an XML element data
    /// </summary>
    internal class DocumentKeyValuePair
    {
        /// <summary>
        /// Every pair of one object shares this ID; Key and Value are element name and text.
        /// </summary>
        public string ObjectID { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
    #endregion PropertyValuePair

    #region DocumentPasswordCache

    /// <summary>
    /// Contains a collection of cached passwords in a document
    /// </summary>
    internal class DocumentPasswordCache : Dictionary<Guid, List<KeyValuePair<string, string>>>
    {
        /// <summary>
        /// Adds the specified password key/value pair to the cache
        /// </summary>
        /// <param name="objectId"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal void Add(Guid objectId, string key, string value)
        {
            // Appends, so the same key can appear more than once for an object.
            List<KeyValuePair<string, string>> keys = null;
            bool setRequired = false;
            TryGetValue(objectId, out keys);
            if (keys == null)
            {
                keys = new List<KeyValuePair<string, string>>();
                setRequired = true;
            }
            keys.Add(new KeyValuePair<string, string>(key, value));
            if (setRequired)
            {
                this[objectId] = keys;
            }
        }
    }
    #endregion DocumentPasswordCache

    #region ParsedDocumentContent

    /// <summary>
    /// Represents the parsed content of a document
    /// </summary>
    internal class ParsedDocumentContent
    {
        /// <summary>
        /// First occurrence of each object ID.
        /// </summary>
        public List<DocumentKeyValuePair> Content { get; set; }

        /// <summary>
        /// Pairs of objects whose ID was already seen, kept apart from Content.
        /// </summary>
        public List<DocumentKeyValuePair> Duplicates { get; set; }

        /// <summary>
        /// IDs seen while reading, used to route pairs into Duplicates.
        /// </summary>
        public HashSet<string> TempIDs { get; set; }

        public ParsedDocumentContent()
        {
            Content = new List<DocumentKeyValuePair>();
            Duplicates = new List<DocumentKeyValuePair>();
            TempIDs = new HashSet<string>();
        }
    }
    #endregion ParsedDocumentContent
}
