/*
 * Defines a connection type for file transfers over FTP, FTP with implicit SSL or explicit
 * TLS/SSL, SFTP, SCP and S3, whose settings are held as typed properties instead of fields. Each
 * setting has a static RoyalProperty descriptor that carries its key, default, category, friendly
 * name and sort order. Each public property reads and writes its value by passing that descriptor
 * to GetPropertyValue or SetPropertyValue. The constructor calls InitializeProperties, which
 * merges the inherited RoyalConnection property and password maps with this type's local ones into
 * static dictionaries built once, shared by all instances and then registered on each instance.
 * The remaining overrides report the type names and the list-info strings for port, address,
 * private key and protocol, and GetEffectiveProxyCredential picks proxy credentials according to
 * ProxyCredentialMode.
 */
using CytaTro;
using CytaTro.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TaltaBex
{
    /// <summary>
    /// Each instance is bound to a RoyalStore. ListInfoHasPrivateKeyFile and
    /// GetEffectiveProxyCredential query that Store to resolve credentials by ID or by name.
    /// </summary>
    public class RoyalFileTransferConnection : RoyalConnection
    {
        #region Constants

        /// <summary>
        /// ObjectType returns this value, and ObjectTypeHierarchy appends it as its last segment,
        /// so renaming it changes both results.
        /// </summary>
        public const string ObjectTypeName = "RoyalFileTransferConnection";
        /// <summary>
        /// ObjectTypeFull and ObjectTypeShort return these two labels unchanged.
        /// </summary>
        public const string ObjectTypeFullName = "File Transfer Connection";
        public const string ObjectTypeShortName = "File Transfer";

        #endregion

        #region Default Properties

        /// <summary>
        /// Each descriptor below pairs a key with a default and display metadata. The key in
        /// LocalProperties is written out separately from the constructor argument here, so
        /// renaming one does not rename the other.
        /// </summary>
        private static readonly RoyalProperty<String> _Fingerprint = new RoyalProperty<String>("Fingerprint", false)
        {
            DefaultValue = string.Empty,
            Category = "Advanced",
            FriendlyName = "Fingerprint",
            SortOrder = 20
        };

        private static readonly RoyalProperty<String> _FingerprintAlgorithm = new RoyalProperty<String>("FingerprintAlgorithm", false)
        {
            DefaultValue = string.Empty,
            Category = "Advanced",
            FriendlyName = "Fingerprint Algorithm",
            SortOrder = 25
        };

        private static readonly RoyalProperty<Boolean> _UseLargeBuffers = new RoyalProperty<Boolean>("UseLargeBuffers", false)
        {
            DefaultValue = true,
            Category = "Advanced",
            FriendlyName = "Use large Buffers",
            SortOrder = 30
        };

        private static readonly RoyalProperty<Boolean> _RestoreCreationTime = new RoyalProperty<Boolean>("RestoreCreationTime", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Creation Time",
            SortOrder = 40
        };

        private static readonly RoyalProperty<Boolean> _RestoreLastAccessTime = new RoyalProperty<Boolean>("RestoreLastAccessTime", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Last Access Time",
            SortOrder = 50
        };

        private static readonly RoyalProperty<Boolean> _RestoreLastWriteTime = new RoyalProperty<Boolean>("RestoreLastWriteTime", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Last Write Time",
            SortOrder = 60
        };

        private static readonly RoyalProperty<Boolean> _ShowHiddenFiles = new RoyalProperty<Boolean>("ShowHiddenFiles", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Show Hidden Files",
            SortOrder = 70
        };

        /// <summary>
        /// Holds an encoding name as text, defaulting to "utf-8", not a System.Text.Encoding
        /// object. Its SortOrder of 75 sits between ShowHiddenFiles (70) and KeepAliveInterval
        /// (80), and the two speed limits take 76 and 77.
        /// </summary>
        private static readonly RoyalProperty<String> _Encoding = new RoyalProperty<String>("Encoding", false)
        {
            DefaultValue = "utf-8",
            Category = "Advanced",
            FriendlyName = "Encoding",
            SortOrder = 75
        };

        /// <summary>
        /// The two speed limits and KeepAliveInterval are plain Int32 settings starting at 0. This
        /// class applies no range check before handing a value to SetPropertyValue.
        /// </summary>
        private static readonly RoyalProperty<Int32> _MaxDownloadSpeed = new RoyalProperty<Int32>("MaxDownloadSpeed", false)
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Maximum Download Speed",
            SortOrder = 76
        };

        private static readonly RoyalProperty<Int32> _MaxUploadSpeed = new RoyalProperty<Int32>("MaxUploadSpeed", false)
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Maximum Upload Speed",
            SortOrder = 77
        };

        private static readonly RoyalProperty<Int32> _KeepAliveInterval = new RoyalProperty<Int32>("KeepAliveInterval", false)
        {
            DefaultValue = 0,
            Category = "Advanced",
            FriendlyName = "Keep Alive Interval",
            SortOrder = 80
        };

        private static readonly RoyalProperty<String> _CustomCommand = new RoyalProperty<String>("CustomCommand", false)
        {
            DefaultValue = string.Empty,
            Category = "Advanced",
            FriendlyName = "Custom Command",
            SortOrder = 150
        };

        /// <summary>
        /// Integer setting whose default is 2 instead of 0. Its accessor stores any integer it is
        /// given, with no check in this class.
        /// </summary>
        private static readonly RoyalProperty<Int32> _MissingCreateTimeWorkaround = new RoyalProperty<Int32>("MissingCreateTimeWorkaround", false)
        {
            DefaultValue = 2,
            Category = "Advanced",
            FriendlyName = "Workaround for missing create time",
            SortOrder = 155
        };

        /// <summary>
        /// The four AllowInsecure flags (sort 200 to 230) and the four algorithm lists under
        /// Security (sort 360 to 420) are separate settings, and nothing in this class links a flag
        /// to its list.
        /// </summary>
        private static readonly RoyalProperty<Boolean> _AllowInsecureSshEncryptionAlgorithms = new RoyalProperty<Boolean>("AllowInsecureSshEncryptionAlgorithms", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Encryption Algorithms",
            SortOrder = 200
        };

        private static readonly RoyalProperty<Boolean> _AllowInsecureSshHostKeyAlgorithms = new RoyalProperty<Boolean>("AllowInsecureSshHostKeyAlgorithms", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Host Key Algorithms",
            SortOrder = 210
        };

        private static readonly RoyalProperty<Boolean> _AllowInsecureSshKeyExchangeAlgorithms = new RoyalProperty<Boolean>("AllowInsecureSshKeyExchangeAlgorithms", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Key Exchange Algorithms",
            SortOrder = 220
        };

        private static readonly RoyalProperty<Boolean> _AllowInsecureSshMacAlgorithms = new RoyalProperty<Boolean>("AllowInsecureSshMacAlgorithms", false)
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH MAC Algorithms",
            SortOrder = 230
        };

        /// <summary>
        /// The only descriptor in the Display Options category.
        /// </summary>
        private static readonly RoyalProperty<Boolean> _SwapPanels = new RoyalProperty<Boolean>("SwapPanels", false)
        {
            DefaultValue = false,
            Category = "Display Options",
            FriendlyName = "Swap Panels",
            SortOrder = 10
        };

        /// <summary>
        /// Defaults to 21, the well-known FTP control port, which matches Protocol's default of 0
        /// that ListInfoConnectionType reports as "FTP". Nothing in this class changes the port
        /// when Protocol changes, so a stored port is kept for any protocol. This is the only
        /// descriptor here flagged IsCommonField.
        /// </summary>
        private static readonly RoyalProperty<Int32> _Port = new RoyalProperty<Int32>("Port", false)
        {
            DefaultValue = 21,
            Category = "General",
            FriendlyName = "Port",
            SortOrder = 60,
            IsCommonField = true
        };

        /// <summary>
        /// Stored as an integer code. ListInfoConnectionType turns codes 0 to 5 into protocol
        /// names, so a new code needs a new case there or its list string comes out empty.
        /// </summary>
        private static readonly RoyalProperty<Int32> _Protocol = new RoyalProperty<Int32>("Protocol", false)
        {
            DefaultValue = 0,
            Category = "General",
            FriendlyName = "Protocol",
            SortOrder = 70
        };

        private static readonly RoyalProperty<Boolean> _FTPPassiveMode = new RoyalProperty<Boolean>("FTPPassiveMode", false)
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "FTP Passive Mode",
            SortOrder = 80
        };

        private static readonly RoyalProperty<Int32> _FTPTransferMode = new RoyalProperty<Int32>("FTPTransferMode", false)
        {
            DefaultValue = 1,
            Category = "General",
            FriendlyName = "FTP Transfer Mode",
            SortOrder = 85
        };

        private static readonly RoyalProperty<String> _PhysicalAddress = new RoyalProperty<String>("PhysicalAddress", false)
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Physical Address",
            SortOrder = 90
        };

        private static readonly RoyalProperty<Int32> _InitialLocalPathMode = new RoyalProperty<Int32>("InitialLocalPathMode", false)
        {
            DefaultValue = 3,
            Category = "General",
            FriendlyName = "Initial Local Path Mode",
            SortOrder = 100
        };

        private static readonly RoyalProperty<String> _InitialLocalPathMac = new RoyalProperty<String>("InitialLocalPathMac", false)
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Local Path macOS",
            SortOrder = 110
        };

        private static readonly RoyalProperty<String> _InitialLocalPathWin = new RoyalProperty<String>("InitialLocalPathWin", false)
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Local Path Windows",
            SortOrder = 120
        };

        private static readonly RoyalProperty<Int32> _InitialRemotePathMode = new RoyalProperty<Int32>("InitialRemotePathMode", false)
        {
            DefaultValue = 0,
            Category = "General",
            FriendlyName = "Initial Remote Path Mode",
            SortOrder = 130
        };

        private static readonly RoyalProperty<String> _InitialRemotePath = new RoyalProperty<String>("InitialRemotePath", false)
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Remote Path",
            SortOrder = 140
        };

        private static readonly RoyalProperty<String> _PrivateKeyPath = new RoyalProperty<String>("PrivateKeyPath", false)
        {
            DefaultValue = string.Empty,
            Category = "Private Key",
            FriendlyName = "Private Key File",
            SortOrder = 10
        };

        /// <summary>
        /// A RoyalPasswordProperty, not a RoyalProperty&lt;String&gt;. It is listed in both
        /// LocalProperties and LocalPasswordProperties, so it lands in both merged maps.
        /// _ProxyPassword is handled the same way.
        /// </summary>
        private static readonly RoyalPasswordProperty _Passphrase = new RoyalPasswordProperty("Passphrase")
        {
            DefaultValue = string.Empty,
            Category = "Private Key",
            FriendlyName = "Passphrase",
            SortOrder = 20
        };

        private static readonly RoyalProperty<Int32> _ProxyMode = new RoyalProperty<Int32>("ProxyMode", false)
        {
            DefaultValue = 0,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Mode",
            SortOrder = 10
        };

        private static readonly RoyalProperty<String> _ProxyServer = new RoyalProperty<String>("ProxyServer", false)
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Server",
            SortOrder = 20
        };

        /// <summary>
        /// Its default of 8022 is independent of Port's 21, and neither is derived from the other
        /// here.
        /// </summary>
        private static readonly RoyalProperty<Int32> _ProxyPort = new RoyalProperty<Int32>("ProxyPort", false)
        {
            DefaultValue = 8022,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Port",
            SortOrder = 30
        };

        /// <summary>
        /// Chooses how GetEffectiveProxyCredential resolves proxy credentials. 1 reuses the
        /// connection's credential, 2 uses ProxyUserName and ProxyPassword, 3 looks up
        /// ProxyCredentialID, and 4 looks up ProxyCredentialName. The default 0, or any other
        /// value, yields null.
        /// </summary>
        private static readonly RoyalProperty<Int32> _ProxyCredentialMode = new RoyalProperty<Int32>("ProxyCredentialMode", false)
        {
            DefaultValue = 0,
            Category = "Proxy Settings",
            FriendlyName = "Credential Mode",
            SortOrder = 40
        };

        private static readonly RoyalProperty<String> _ProxyUserName = new RoyalProperty<String>("ProxyUserName", false)
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Username",
            SortOrder = 50
        };

        private static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Password",
            SortOrder = 60
        };

        private static readonly RoyalProperty<String> _ProxyCredentialName = new RoyalProperty<String>("ProxyCredentialName", false)
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Credential Name",
            SortOrder = 70
        };

        /// <summary>
        /// Defaults to Guid.Empty. It is the only descriptor in this class with IsIdReferenceField
        /// set. GetEffectiveProxyCredential uses it to fetch a credential from the store when
        /// ProxyCredentialMode is 3.
        /// </summary>
        private static readonly RoyalProperty<Guid> _ProxyCredentialID = new RoyalProperty<Guid>("ProxyCredentialID", false)
        {
            DefaultValue = Guid.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Credential ID",
            SortOrder = 80,
            IsIdReferenceField = true
        };

        private static readonly RoyalProperty<String> _S3Region = new RoyalProperty<String>("S3Region", false)
        {
            DefaultValue = "us-east-1",
            Category = "S3",
            FriendlyName = "S3 Region",
            SortOrder = 10
        };

        private static readonly RoyalProperty<Boolean> _S3ForcePathStyle = new RoyalProperty<Boolean>("S3ForcePathStyle", false)
        {
            DefaultValue = true,
            Category = "S3",
            FriendlyName = "S3 Path-Style Requests",
            SortOrder = 20
        };

        private static readonly RoyalProperty<int> _SSHAuthAgent = new RoyalProperty<int>("SSHAuthAgent", false)
        {
            DefaultValue = 0,
            Category = "Security",
            FriendlyName = "SSH Authentication Agent",
            SortOrder = 290
        };

        private static readonly RoyalProperty<bool> _IgnoreCertificateAndFingerprint = new RoyalProperty<bool>("IgnoreCertificateAndFingerprint", false)
        {
            DefaultValue = false,
            Category = "Security",
            FriendlyName = "Ignore Certificate and Fingerprint",
            SortOrder = 300
        };

        private static readonly RoyalProperty<Boolean> _PreferKeyboardInteractiveOverPasswordAuthentication = new RoyalProperty<Boolean>("PreferKeyboardInteractiveOverPasswordAuthentication", false)
        {
            DefaultValue = false,
            Category = "Security",
            FriendlyName = "Prefer Keyboard Interactive Over Password Authentication",
            SortOrder = 310
        };

        /// <summary>
        /// The four algorithm lists default to an empty array, created once in this static
        /// initializer. Their getters call GetPropertyValue&lt;String[]&gt; with the type argument
        /// written out.
        /// </summary>
        private static readonly RoyalProperty<String[]> _EncryptionKeyAlgorithms = new RoyalProperty<String[]>("EncryptionKeyAlgorithms", false)
        {
            DefaultValue = new string[] { },
            Category = "Security",
            FriendlyName = "Encryption Key Algorithms",
            SortOrder = 360
        };

        private static readonly RoyalProperty<String[]> _HostKeyAlgorithms = new RoyalProperty<String[]>("HostKeyAlgorithms", false)
        {
            DefaultValue = new string[] { },
            Category = "Security",
            FriendlyName = "Host Key Algorithms",
            SortOrder = 380
        };

        private static readonly RoyalProperty<String[]> _KeyExchangeAlgorithms = new RoyalProperty<String[]>("KeyExchangeAlgorithms", false)
        {
            DefaultValue = new string[] { },
            Category = "Security",
            FriendlyName = "Key Exchange Algorithms",
            SortOrder = 400
        };

        private static readonly RoyalProperty<String[]> _MacAlgorithms = new RoyalProperty<String[]>("MacAlgorithms", false)
        {
            DefaultValue = new string[] { },
            Category = "Security",
            FriendlyName = "MAC Algorithms",
            SortOrder = 420
        };

        /// <summary>
        /// One of the few Security settings whose default is true.
        /// </summary>
        private static readonly RoyalProperty<Boolean> _UseStrictKeyExchange = new RoyalProperty<Boolean>("UseStrictKeyExchange", false)
        {
            DefaultValue = true,
            Category = "Security",
            FriendlyName = "Use Strict Key Exchange",
            SortOrder = 425
        };

        /// <summary>
        /// Maps each key to its descriptor, with 48 entries, one per descriptor declared above.
        /// InitializeProperties overlays these onto a copy of RoyalConnection.AllProperties, so a
        /// key equal to a base key replaces the base descriptor for this type. A duplicate key
        /// within this initializer would make Add throw and fail the type's static initialization.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            {"Fingerprint", _Fingerprint},
            {"FingerprintAlgorithm", _FingerprintAlgorithm},
            {"UseLargeBuffers", _UseLargeBuffers},
            {"RestoreCreationTime", _RestoreCreationTime},
            {"RestoreLastAccessTime", _RestoreLastAccessTime},
            {"RestoreLastWriteTime", _RestoreLastWriteTime},
            {"ShowHiddenFiles", _ShowHiddenFiles},
            {"Encoding", _Encoding},
            {"KeepAliveInterval", _KeepAliveInterval},
            {"MaxDownloadSpeed", _MaxDownloadSpeed},
            {"MaxUploadSpeed", _MaxUploadSpeed},
            {"AllowInsecureSshEncryptionAlgorithms", _AllowInsecureSshEncryptionAlgorithms},
            {"AllowInsecureSshHostKeyAlgorithms", _AllowInsecureSshHostKeyAlgorithms},
            {"AllowInsecureSshKeyExchangeAlgorithms", _AllowInsecureSshKeyExchangeAlgorithms},
            {"AllowInsecureSshMacAlgorithms", _AllowInsecureSshMacAlgorithms},
            {"CustomCommand", _CustomCommand},
            {"MissingCreateTimeWorkaround", _MissingCreateTimeWorkaround},
            {"SwapPanels", _SwapPanels},
            {"Port", _Port},
            {"Protocol", _Protocol},
            {"FTPPassiveMode", _FTPPassiveMode},
            {"FTPTransferMode", _FTPTransferMode},
            {"PhysicalAddress", _PhysicalAddress},
            {"InitialLocalPathMode", _InitialLocalPathMode},
            {"InitialLocalPathMac", _InitialLocalPathMac},
            {"InitialLocalPathWin", _InitialLocalPathWin},
            {"InitialRemotePathMode", _InitialRemotePathMode},
            {"InitialRemotePath", _InitialRemotePath},
            {"PrivateKeyPath", _PrivateKeyPath},
            {"Passphrase", _Passphrase},
            {"ProxyMode", _ProxyMode},
            {"ProxyServer", _ProxyServer},
            {"ProxyPort", _ProxyPort},
            {"ProxyCredentialMode", _ProxyCredentialMode},
            {"ProxyUserName", _ProxyUserName},
            {"ProxyPassword", _ProxyPassword},
            {"ProxyCredentialName", _ProxyCredentialName},
            {"ProxyCredentialID", _ProxyCredentialID},
            {"S3Region", _S3Region},
            {"S3ForcePathStyle", _S3ForcePathStyle},
            {"SSHAuthAgent", _SSHAuthAgent},
            {"IgnoreCertificateAndFingerprint", _IgnoreCertificateAndFingerprint},
            {"PreferKeyboardInteractiveOverPasswordAuthentication", _PreferKeyboardInteractiveOverPasswordAuthentication},
            {"EncryptionKeyAlgorithms", _EncryptionKeyAlgorithms},
            {"HostKeyAlgorithms", _HostKeyAlgorithms},
            {"KeyExchangeAlgorithms", _KeyExchangeAlgorithms},
            {"MacAlgorithms", _MacAlgorithms},
            {"UseStrictKeyExchange", _UseStrictKeyExchange}
        };

        /// <summary>
        /// Hides RoyalConnection.AllProperties with a static map for this type alone. It stays null
        /// until the first InitializeProperties call builds it. After that every instance shares
        /// the same dictionary, so changing its contents affects all of them.
        /// </summary>
        protected new static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Holds only the two RoyalPasswordProperty descriptors, both of which also appear in
        /// LocalProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            {"Passphrase", _Passphrase},
            {"ProxyPassword", _ProxyPassword}
        };

        /// <summary>
        /// Hides RoyalConnection.PasswordProperties and is built lazily in the same way as
        /// AllProperties.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #region Constructor / Initialize Properties

        /// <summary>
        /// The base constructor runs first, then InitializeProperties, so the instance's registered
        /// maps end up as this type's merged ones.
        /// </summary>
        public RoyalFileTransferConnection(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion

        #region Overridden Properties

        public override string ObjectType
        {
            get
            {
                return ObjectTypeName;
            }
        }

        public override string ObjectTypeFull
        {
            get
            {
                return ObjectTypeFullName;
            }
        }

        public override string ObjectTypeShort
        {
            get
            {
                return ObjectTypeShortName;
            }
        }

        /// <summary>
        /// Extends the base hierarchy path by one segment. If the base returned "A/B", this would
        /// give "A/B/RoyalFileTransferConnection".
        /// </summary>
        public override string ObjectTypeHierarchy
        {
            get
            {
                return base.ObjectTypeHierarchy + "/" + ObjectTypeName;
            }
        }

        protected override string ListInfoPortString
        {
            get
            {
                // With the default Port of 21 this yields "21".
                return Port.ToString();
            }
        }

        protected override string ListInfoPhysicalAddressString
        {
            get
            {
                return PhysicalAddress;
            }
        }

        protected override string ListInfoHasPrivateKeyFile
        {
            get
            {
                // && binds tighter than ||, so this reads as (key mode 0 with a non-blank key file
                // path) or (key mode 1 with non-empty key content). A whitespace-only path counts
                // as absent. For example, CredentialKeyMode 1 with a zero-length
                // CredentialKeyContent fails both halves and falls through to the credential
                // lookup.
                if (CredentialKeyMode == 0 && !string.IsNullOrWhiteSpace(CredentialKeyFile) ||
                    CredentialKeyMode == 1 && CredentialKeyContent != null && CredentialKeyContent.Length > 0)
                {
                    return true.ToHumanReadableString();
                }

                // Only credential mode 3 (by ID) and mode 4 (by name) reach a stored credential.
                // Any other mode leaves this null and the result is false. The as casts also give
                // null when the stored object is not a RoyalCredential.
                RoyalCredential connectionCredential = null;

                if (CredentialMode == 3)
                    connectionCredential = Store.GetObjectByID(CredentialId) as RoyalCredential;
                else if (CredentialMode == 4)
                    connectionCredential = Store.GetObjectByName(CredentialName) as RoyalCredential;

                // Applies the same two-case test to the referenced credential, using its
                // PrivateKeyMode, PrivateKeyPath and PrivateKeyContent.
                if (connectionCredential != null &&
                    (connectionCredential.PrivateKeyMode == 0 && !string.IsNullOrWhiteSpace(connectionCredential.PrivateKeyPath) ||
                     connectionCredential.PrivateKeyMode == 1 && connectionCredential.PrivateKeyContent != null && connectionCredential.PrivateKeyContent.Length > 0))
                {
                    return true.ToHumanReadableString();
                }

                // The answer is returned as text through ToHumanReadableString, not as a bool,
                // matching the other ListInfo strings.
                return false.ToHumanReadableString();
            }
        }

        protected override string ListInfoConnectionType
        {
            get
            {
                // Codes outside 0 to 5 give an empty string instead of throwing.
                switch (Protocol)
                {
                    case 0:
                        return "FTP";
                    case 1:
                        return "FTP with implicit SSL";
                    case 2:
                        return "FTP with explicit TLS/SSL";
                    case 3:
                        return "SFTP";
                    case 4:
                        return "SCP";
                    case 5:
                        return "S3";
                    default:
                        return string.Empty;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Modes 1 and 2 wrap a new CredentialInfo in an already completed Task.FromResult, and
        /// modes 3 and 4 defer to ResolveDynamicCredentialInBackgroundIfNeeded. Every other path
        /// returns null itself, not a Task holding null. Callers must test for null before
        /// awaiting, because awaiting a null Task throws NullReferenceException.
        /// </summary>
        public Task<CredentialInfo> GetEffectiveProxyCredential(CredentialInfo effectiveConnectionCredential)
        {
            switch (ProxyCredentialMode)
            {
                case 1:
                    // Copies username, password and credential ID from the connection's effective
                    // credential, passing empty strings for the other two text arguments and false
                    // for the flag. A null argument throws NullReferenceException here.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(effectiveConnectionCredential.Username, effectiveConnectionCredential.Password, string.Empty, string.Empty, effectiveConnectionCredential.CredentialID, false));
                case 2:
                    // Uses this connection's own proxy username and password, with Guid.Empty as
                    // the ID because these values come from no stored credential.
                    return Task.FromResult<CredentialInfo>(new CredentialInfo(ProxyUserName, ProxyPassword, string.Empty, string.Empty, Guid.Empty, false));
                case 3:
                    // A missing ID, or an object that is not a RoyalCredential, fails the pattern
                    // match and breaks out to the null return.
                    if (Store.GetObjectByID(ProxyCredentialID) is RoyalCredential proxyCredentialByID)
                    {
                        return ResolveDynamicCredentialInBackgroundIfNeeded(proxyCredentialByID, false, true);
                    }

                    break;
                case 4:
                    // Name lookup follows the same rule. If several objects share the name,
                    // Store.GetObjectByName decides which one comes back.
                    if (Store.GetObjectByName(ProxyCredentialName) is RoyalCredential proxyCredentialByName)
                    {
                        return ResolveDynamicCredentialInBackgroundIfNeeded(proxyCredentialByName, false, true);
                    }

                    break;
            }

            return null;
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Every accessor below forwards to GetPropertyValue or SetPropertyValue with its own
        /// descriptor. The new modifier hides any same-named member of RoyalConnection, so code
        /// holding a RoyalConnection reference reaches that base member, not these.
        /// </summary>
        public new String Fingerprint
        {
            get { return GetPropertyValue(_Fingerprint); }
            set { SetPropertyValue(_Fingerprint, value); }
        }

        public new String FingerprintAlgorithm
        {
            get { return GetPropertyValue(_FingerprintAlgorithm); }
            set { SetPropertyValue(_FingerprintAlgorithm, value); }
        }

        public new Boolean UseLargeBuffers
        {
            get { return GetPropertyValue(_UseLargeBuffers); }
            set { SetPropertyValue(_UseLargeBuffers, value); }
        }

        public new Boolean RestoreCreationTime
        {
            get { return GetPropertyValue(_RestoreCreationTime); }
            set { SetPropertyValue(_RestoreCreationTime, value); }
        }

        public new Boolean RestoreLastAccessTime
        {
            get { return GetPropertyValue(_RestoreLastAccessTime); }
            set { SetPropertyValue(_RestoreLastAccessTime, value); }
        }

        public new Boolean RestoreLastWriteTime
        {
            get { return GetPropertyValue(_RestoreLastWriteTime); }
            set { SetPropertyValue(_RestoreLastWriteTime, value); }
        }

        public new Boolean ShowHiddenFiles
        {
            get { return GetPropertyValue(_ShowHiddenFiles); }
            set { SetPropertyValue(_ShowHiddenFiles, value); }
        }

        /// <summary>
        /// Gives back the stored name as text, such as the default "utf-8", which the caller has to
        /// turn into an encoding object itself.
        /// </summary>
        public new String Encoding
        {
            get { return GetPropertyValue(_Encoding); }
            set { SetPropertyValue(_Encoding, value); }
        }
        
        public new Int32 MaxDownloadSpeed
        {
            get { return GetPropertyValue(_MaxDownloadSpeed); }
            set { SetPropertyValue(_MaxDownloadSpeed, value); }
        }

        public new Int32 MaxUploadSpeed
        {
            get { return GetPropertyValue(_MaxUploadSpeed); }
            set { SetPropertyValue(_MaxUploadSpeed, value); }
        }

        public new Int32 KeepAliveInterval
        {
            get { return GetPropertyValue(_KeepAliveInterval); }
            set { SetPropertyValue(_KeepAliveInterval, value); }
        }

        public new String CustomCommand
        {
            get { return GetPropertyValue(_CustomCommand); }
            set { SetPropertyValue(_CustomCommand, value); }
        }

        public new Int32 MissingCreateTimeWorkaround
        {
            get { return GetPropertyValue(_MissingCreateTimeWorkaround); }
            set { SetPropertyValue(_MissingCreateTimeWorkaround, value); }
        }

        public new Boolean AllowInsecureSshEncryptionAlgorithms
        {
            get { return GetPropertyValue(_AllowInsecureSshEncryptionAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshEncryptionAlgorithms, value); }
        }

        public new Boolean AllowInsecureSshHostKeyAlgorithms
        {
            get { return GetPropertyValue(_AllowInsecureSshHostKeyAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshHostKeyAlgorithms, value); }
        }

        public new Boolean AllowInsecureSshKeyExchangeAlgorithms
        {
            get { return GetPropertyValue(_AllowInsecureSshKeyExchangeAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshKeyExchangeAlgorithms, value); }
        }

        public new Boolean AllowInsecureSshMacAlgorithms
        {
            get { return GetPropertyValue(_AllowInsecureSshMacAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshMacAlgorithms, value); }
        }

        public new Boolean SwapPanels
        {
            get { return GetPropertyValue(_SwapPanels); }
            set { SetPropertyValue(_SwapPanels, value); }
        }

        /// <summary>
        /// Nothing here limits the value to a valid port range; any Int32 goes to SetPropertyValue.
        /// </summary>
        public new Int32 Port
        {
            get { return GetPropertyValue(_Port); }
            set { SetPropertyValue(_Port, value); }
        }

        /// <summary>
        /// The value read here drives ListInfoConnectionType; that switch lists the codes this
        /// class names.
        /// </summary>
        public new Int32 Protocol
        {
            get { return GetPropertyValue(_Protocol); }
            set { SetPropertyValue(_Protocol, value); }
        }

        public new Boolean FTPPassiveMode
        {
            get { return GetPropertyValue(_FTPPassiveMode); }
            set { SetPropertyValue(_FTPPassiveMode, value); }
        }

        public new Int32 FTPTransferMode
        {
            get { return GetPropertyValue(_FTPTransferMode); }
            set { SetPropertyValue(_FTPTransferMode, value); }
        }

        public new String PhysicalAddress
        {
            get { return GetPropertyValue(_PhysicalAddress); }
            set { SetPropertyValue(_PhysicalAddress, value); }
        }

        public new Int32 InitialLocalPathMode
        {
            get { return GetPropertyValue(_InitialLocalPathMode); }
            set { SetPropertyValue(_InitialLocalPathMode, value); }
        }

        public new String InitialLocalPathMac
        {
            get { return GetPropertyValue(_InitialLocalPathMac); }
            set { SetPropertyValue(_InitialLocalPathMac, value); }
        }

        public new String InitialLocalPathWin
        {
            get { return GetPropertyValue(_InitialLocalPathWin); }
            set { SetPropertyValue(_InitialLocalPathWin, value); }
        }

        public new Int32 InitialRemotePathMode
        {
            get { return GetPropertyValue(_InitialRemotePathMode); }
            set { SetPropertyValue(_InitialRemotePathMode, value); }
        }

        public new String InitialRemotePath
        {
            get { return GetPropertyValue(_InitialRemotePath); }
            set { SetPropertyValue(_InitialRemotePath, value); }
        }

        public new String PrivateKeyPath
        {
            get { return GetPropertyValue(_PrivateKeyPath); }
            set { SetPropertyValue(_PrivateKeyPath, value); }
        }

        /// <summary>
        /// Writes through SetPropertyValue. Passphrase_AlreadyEncrypted below writes the same
        /// descriptor through a different call.
        /// </summary>
        public new String Passphrase
        {
            get { return GetPropertyValue(_Passphrase); }
            set { SetPropertyValue(_Passphrase, value); }
        }
        
        /// <summary>
        /// Write-only. It calls SetPasswordPropertyValue with the third argument true instead of
        /// SetPropertyValue, and the value is read back through Passphrase.
        /// </summary>
        public new String Passphrase_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_Passphrase, value, true); }
        }

        public new Int32 ProxyMode
        {
            get { return GetPropertyValue(_ProxyMode); }
            set { SetPropertyValue(_ProxyMode, value); }
        }

        public new String ProxyServer
        {
            get { return GetPropertyValue(_ProxyServer); }
            set { SetPropertyValue(_ProxyServer, value); }
        }

        public new Int32 ProxyPort
        {
            get { return GetPropertyValue(_ProxyPort); }
            set { SetPropertyValue(_ProxyPort, value); }
        }

        public new Int32 ProxyCredentialMode
        {
            get { return GetPropertyValue(_ProxyCredentialMode); }
            set { SetPropertyValue(_ProxyCredentialMode, value); }
        }

        public new String ProxyUserName
        {
            get { return GetPropertyValue(_ProxyUserName); }
            set { SetPropertyValue(_ProxyUserName, value); }
        }

        public new String ProxyPassword
        {
            get { return GetPropertyValue(_ProxyPassword); }
            set { SetPropertyValue(_ProxyPassword, value); }
        }

        /// <summary>
        /// Uses the same write-only pattern as Passphrase_AlreadyEncrypted, but targets
        /// _ProxyPassword.
        /// </summary>
        public new String ProxyPassword_AlreadyEncrypted
        {
            set { SetPasswordPropertyValue(_ProxyPassword, value, true); }
        }

        public new String ProxyCredentialName
        {
            get { return GetPropertyValue(_ProxyCredentialName); }
            set { SetPropertyValue(_ProxyCredentialName, value); }
        }

        /// <summary>
        /// GetEffectiveProxyCredential reads this only when ProxyCredentialMode is 3, and reads
        /// ProxyCredentialName only when it is 4.
        /// </summary>
        public new Guid ProxyCredentialID
        {
            get { return GetPropertyValue(_ProxyCredentialID); }
            set { SetPropertyValue(_ProxyCredentialID, value); }
        }
        
        public new String S3Region
        {
            get { return GetPropertyValue(_S3Region); }
            set { SetPropertyValue(_S3Region, value); }
        }

        public new Boolean S3ForcePathStyle
        {
            get { return GetPropertyValue(_S3ForcePathStyle); }
            set { SetPropertyValue(_S3ForcePathStyle, value); }
        }

        public new int SSHAuthAgent
        {
            get { return GetPropertyValue(_SSHAuthAgent); }
            set { SetPropertyValue(_SSHAuthAgent, value); }
        }

        public new Boolean IgnoreCertificateAndFingerprint
        {
            get { return GetPropertyValue(_IgnoreCertificateAndFingerprint); }
            set { SetPropertyValue(_IgnoreCertificateAndFingerprint, value); }
        }

        public new Boolean PreferKeyboardInteractiveOverPasswordAuthentication
        {
            get { return GetPropertyValue(_PreferKeyboardInteractiveOverPasswordAuthentication); }
            set { SetPropertyValue(_PreferKeyboardInteractiveOverPasswordAuthentication, value); }
        }

        public new String[] EncryptionKeyAlgorithms
        {
            get { return GetPropertyValue<String[]>(_EncryptionKeyAlgorithms); }
            set { SetPropertyValue(_EncryptionKeyAlgorithms, value); }
        }

        public new String[] HostKeyAlgorithms
        {
            get { return GetPropertyValue<String[]>(_HostKeyAlgorithms); }
            set { SetPropertyValue(_HostKeyAlgorithms, value); }
        }

        public new String[] KeyExchangeAlgorithms
        {
            get { return GetPropertyValue<String[]>(_KeyExchangeAlgorithms); }
            set { SetPropertyValue(_KeyExchangeAlgorithms, value); }
        }

        public new String[] MacAlgorithms
        {
            get { return GetPropertyValue<String[]>(_MacAlgorithms); }
            set { SetPropertyValue(_MacAlgorithms, value); }
        }

        public new Boolean UseStrictKeyExchange
        {
            get { return GetPropertyValue(_UseStrictKeyExchange); }
            set { SetPropertyValue(_UseStrictKeyExchange, value); }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// base.InitializeProperties runs first. The two assignments to RegisteredProperties and
        /// RegisteredPasswordProperties below then overwrite whatever that call registered, so this
        /// type's merged maps win.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // The map is built only while the static is still null, so the merge runs once per
            // process and later instances reuse its result.
            if (AllProperties == null)
            {
                // Copies RoyalConnection.AllProperties, qualified by class name because the bare
                // name now means this class's hiding field. The copy constructor throws
                // ArgumentNullException if that base map is still null at this point.
                var copy = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                foreach (var item in LocalProperties.ToList())
                {
                    // The indexer, unlike Add, overwrites an existing key, so a local descriptor
                    // wins over a base one with the same key. For example, 30 base entries with 2
                    // keys also among the 48 local ones give 30 + 48 - 2 = 76 entries.
                    copy[item.Key] = item.Value;
                }
                // The static is assigned only after the copy is complete, so it never holds a
                // half-filled dictionary.
                AllProperties = copy;
            }

            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // Performs the same merge for password descriptors: the base password map is
                // copied, then Passphrase and ProxyPassword are laid over it by key.
                var copy = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var item in LocalPasswordProperties.ToList())
                {
                    copy[item.Key] = item.Value;
                }
                PasswordProperties = copy;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion

    }
}
