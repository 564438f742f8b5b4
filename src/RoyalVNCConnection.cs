/*
 * Defines the settings model for one VNC connection entry: a static descriptor for each setting, a
 * typed property for each descriptor, and a one-time merge of these descriptors into the inherited
 * property tables. Each descriptor is a static readonly field shared by all instances and carries
 * the storage key, category, label, sort position and default value. Each connection's own values
 * are read and written through the inherited GetPropertyValue and SetPropertyValue, keyed by that
 * descriptor. InitializeProperties, called from the constructor, builds the merged AllProperties
 * and PasswordProperties dictionaries on first use and then gives each instance those shared
 * tables. Adding a setting takes a descriptor field, an entry in LocalProperties (and in
 * LocalPasswordProperties for a secret), and an accessor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// VNC connection type layered on RoyalConnection. It adds only its own settings, its type
    /// identification strings and its list-display values; value storage goes through the inherited
    /// GetPropertyValue and SetPropertyValue.
    /// </summary>
    public class RoyalVNCConnection : RoyalConnection
    {
        /// <summary>
        /// ObjectTypeName is returned by ObjectType and appended in ObjectTypeHierarchy, and the
        /// full and short names back ObjectTypeFull and ObjectTypeShort. Because these are const,
        /// other assemblies compile the literal into their own code, so changing a value means
        /// rebuilding them too.
        /// </summary>
        public const string ObjectTypeName = "RoyalVNCConnection";
        public const string ObjectTypeFullName = "VNC Connection";
        public const string ObjectTypeShortName = "VNC";

        /// <summary>
        /// Each descriptor is created once during type initialization and shared by every instance,
        /// so it holds metadata only and never a connection's value. Its first constructor argument
        /// is the storage key, and the same string is used as its key in LocalProperties, so keep
        /// the two identical when renaming. Encoding is free text with an empty default; nothing in
        /// this class checks it against a list.
        /// </summary>
        private static readonly RoyalProperty<string> _Encoding = new(
            "Encoding",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Advanced",
                FriendlyName = "Encoding",
                SortOrder = 100
            };

        /// <summary>
        /// The default is cast from TightVncEngineModes to int, and the property is stored as int,
        /// so nothing here checks that a stored number is a defined member of that enum.
        /// </summary>
        private static readonly RoyalProperty<int> _TightVncEngine = new(
            "TightVncEngine",
            false)
            {
                DefaultValue = (int)TightVncEngineModes.Unsecure,
                Category = "Advanced",
                FriendlyName = "Tight VNC Engine",
                SortOrder = 101
            };

        /// <summary>
        /// ScaleMode, Scale, ScaleOSX and ScalingMode are four independent values. No code in this
        /// class derives one from another, so how they combine is left to whatever reads them.
        /// </summary>
        private static readonly RoyalProperty<int> _ScaleMode = new(
            "ScaleMode",
            false)
            {
                DefaultValue = 0,
                Category = "Advanced",
                FriendlyName = "Scale Mode",
                SortOrder = 105
            };

        /// <summary>
        /// Shares the -1 default with Compression and JpegQuality. None of the three setters
        /// restricts the range, so negative and positive numbers are stored alike.
        /// </summary>
        private static readonly RoyalProperty<int> _Scale = new(
            "Scale",
            false)
            {
                DefaultValue = -1,
                Category = "Advanced",
                FriendlyName = "Scale by",
                SortOrder = 110
            };

        private static readonly RoyalProperty<bool> _ScaleOSX = new(
            "ScaleOSX",
            false)
            {
                DefaultValue = true,
                Category = "Advanced",
                FriendlyName = "Scale (macOS)",
                SortOrder = 115
            };

        /// <summary>
        /// ScalingMode defaults to 0 and sits at SortOrder 116, directly after ScaleOSX at 115,
        /// keeping the scaling settings together within Advanced.
        /// </summary>
        private static readonly RoyalProperty<int> _ScalingMode = new(
            "ScalingMode",
            false)
            {
                DefaultValue = 0,
                Category = "Advanced",
                FriendlyName = "Scaling Mode",
                SortOrder = 116
            };

        /// <summary>
        /// Compression and JpegQuality are separate ints. Setting either one leaves Encoding and
        /// CopyRect untouched, since no accessor here writes more than its own descriptor.
        /// </summary>
        private static readonly RoyalProperty<int> _Compression = new(
            "Compression",
            false)
            {
                DefaultValue = -1,
                Category = "Advanced",
                FriendlyName = "Compression",
                SortOrder = 120
            };

        private static readonly RoyalProperty<int> _JpegQuality = new(
            "JpegQuality",
            false)
            {
                DefaultValue = -1,
                Category = "Advanced",
                FriendlyName = "JPEG Quality",
                SortOrder = 130
            };

        /// <summary>
        /// The default comes from InterpolationModes, while ScreenQuality below uses RenderModes.
        /// The two are separate ints and are not kept in step by this class.
        /// </summary>
        private static readonly RoyalProperty<int> _GdiRenderQuality = new(
            "GdiRenderQuality",
            false)
            {
                DefaultValue = (int)InterpolationModes.HighQualityBicubic,
                Category = "Advanced",
                FriendlyName = "Render Quality",
                SortOrder = 133
            };

        private static readonly RoyalProperty<int> _ScreenQuality = new(
            "ScreenQuality",
            false)
            {
                DefaultValue = (int)RenderModes.LowQuality,
                Category = "Advanced",
                FriendlyName = "Screen Quality",
                SortOrder = 135
            };

        /// <summary>
        /// CopyRect defaults to true and is a bool, independent of the free-text Encoding setting.
        /// </summary>
        private static readonly RoyalProperty<bool> _CopyRect = new(
            "CopyRect",
            false)
            {
                DefaultValue = true,
                Category = "Advanced",
                FriendlyName = "CopyRect Encoding",
                SortOrder = 140
            };

        /// <summary>
        /// ColorDepth (default 24) and EightBitMode are stored independently. Turning EightBitMode
        /// on leaves the stored ColorDepth unchanged here.
        /// </summary>
        private static readonly RoyalProperty<int> _ColorDepth = new(
            "ColorDepth",
            false)
            {
                DefaultValue = 24,
                Category = "Advanced",
                FriendlyName = "Color Depth",
                SortOrder = 145
            };

        private static readonly RoyalProperty<bool> _EightBitMode = new(
            "EightBitMode",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Limit to 256 Colors",
                SortOrder = 150
            };

        private static readonly RoyalProperty<bool> _DisableClipboardTransfer = new(
            "DisableClipboardTransfer",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Disable Clipboard Redirection",
                SortOrder = 160
            };

        /// <summary>
        /// The default is taken from ExecutionModes nested in VNCProtocol and stored as int, like
        /// the other enum-backed settings.
        /// </summary>
        private static readonly RoyalProperty<int> _ExecutionMode = new(
            "ExecutionMode",
            false)
            {
                DefaultValue = (int)VNCProtocol.ExecutionModes.Integrated,
                Category = "Advanced",
                FriendlyName = "Execution Mode",
                SortOrder = 165
            };

        private static readonly RoyalProperty<bool> _SharedConnection = new(
            "SharedConnection",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Shared Session",
                SortOrder = 170
            };

        private static readonly RoyalProperty<bool> _TightSecurity = new(
            "TightSecurity",
            false)
            {
                DefaultValue = true,
                Category = "Advanced",
                FriendlyName = "Tight Security",
                SortOrder = 175
            };

        private static readonly RoyalProperty<bool> _DeiconifyOnBell = new(
            "DeiconifyOnBell",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Deiconify on Remote Bell",
                SortOrder = 180
            };

        private static readonly RoyalProperty<bool> _HideToolbar = new(
            "HideToolbar",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Hide Toolbar",
                SortOrder = 190
            };

        private static readonly RoyalProperty<bool> _NoStatus = new(
            "NoStatus",
            false)
            {
                DefaultValue = true,
                Category = "Advanced",
                FriendlyName = "No Status",
                SortOrder = 195
            };

        /// <summary>
        /// SSHTunnelEnabled and SSHTunnelHost are independent. Enabling the tunnel does not require
        /// a non-empty host in this class, and the host keeps its value when the tunnel is
        /// disabled.
        /// </summary>
        private static readonly RoyalProperty<bool> _SSHTunnelEnabled = new(
            "SSHTunnelEnabled",
            false)
            {
                DefaultValue = false,
                Category = "Advanced",
                FriendlyName = "Use SSH Tunnel",
                SortOrder = 200
            };

        private static readonly RoyalProperty<string> _SSHTunnelHost = new(
            "SSHTunnelHost",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Advanced",
                FriendlyName = "SSH Tunnel Host",
                SortOrder = 210
            };

        /// <summary>
        /// Free text with an empty default. This class neither parses nor splits it.
        /// </summary>
        private static readonly RoyalProperty<string> _AdditionalArguments = new(
            "AdditionalArguments",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Advanced",
                FriendlyName = "Additional Arguments",
                SortOrder = 215
            };

        /// <summary>
        /// Port and PhysicalAddress are the only descriptors here in the General category and the
        /// only ones with IsCommonField set. Both also feed the list-info overrides further down.
        /// The 5900 default is the standard VNC port, but the setter accepts any int, including 0
        /// or values above 65535.
        /// </summary>
        private static readonly RoyalProperty<int> _Port = new(
            "Port",
            false)
            {
                DefaultValue = 5900,
                Category = "General",
                FriendlyName = "Port",
                SortOrder = 105,
                IsCommonField = true
            };

        /// <summary>
        /// Free-form text; no address-format check is made here.
        /// </summary>
        private static readonly RoyalProperty<string> _PhysicalAddress = new(
            "PhysicalAddress",
            false)
            {
                DefaultValue = string.Empty,
                Category = "General",
                FriendlyName = "MAC Address",
                SortOrder = 110,
                IsCommonField = true
            };

        /// <summary>
        /// The Input category starts here. SortOrder numbering starts again at 100, as it also does
        /// for General and Proxmox Console.
        /// </summary>
        private static readonly RoyalProperty<bool> _SwapMouseButtons = new(
            "SwapMouseButtons",
            false)
            {
                DefaultValue = false,
                Category = "Input",
                FriendlyName = "Swap Mouse Buttons",
                SortOrder = 100
            };

        private static readonly RoyalProperty<bool> _EmulateThreeMouseButtons = new(
            "EmulateThreeMouseButtons",
            false)
            {
                DefaultValue = false,
                Category = "Input",
                FriendlyName = "Emulate Three Mouse Buttons",
                SortOrder = 110
            };

        private static readonly RoyalProperty<bool> _ViewOnly = new(
            "ViewOnly",
            false)
            {
                DefaultValue = false,
                Category = "Input",
                FriendlyName = "View Only",
                SortOrder = 120
            };

        private static readonly RoyalProperty<int> _PanningMode = new(
            "PanningMode",
            false)
            {
                DefaultValue = 0,
                Category = "Input",
                FriendlyName = "Panning Mode",
                SortOrder = 125
            };

        /// <summary>
        /// RemoteCursorMode, InteractionMode, LocalCursorMode and KeyboardMode take their defaults
        /// from enums and store them as int. PanningMode, TrackingMode and LocalCursorShape use
        /// bare numbers.
        /// </summary>
        private static readonly RoyalProperty<int> _RemoteCursorMode = new(
            "RemoteCursorMode",
            false)
            {
                DefaultValue = (int)RemoteCursorModes.Enabled,
                Category = "Input",
                FriendlyName = "Mouse Cursor",
                SortOrder = 130
            };

        private static readonly RoyalProperty<int> _TrackingMode = new(
            "TrackingMode",
            false)
            {
                DefaultValue = 0,
                Category = "Input",
                FriendlyName = "Mouse Tracking",
                SortOrder = 135
            };

        /// <summary>
        /// A plain int with no enum cast, so its default of 2 has no symbolic name in this code.
        /// </summary>
        private static readonly RoyalProperty<int> _LocalCursorShape = new(
            "LocalCursorShape",
            false)
            {
                DefaultValue = 2,
                Category = "Input",
                FriendlyName = "Local Cursor Shape",
                SortOrder = 140
            };

        private static readonly RoyalProperty<int> _InteractionMode = new(
            "InteractionMode",
            false)
            {
                DefaultValue = (int)InteractionModes.Automatic,
                Category = "Input",
                FriendlyName = "Interaction Mode",
                SortOrder = 145
            };

        private static readonly RoyalProperty<int> _LocalCursorMode = new(
            "LocalCursorMode",
            false)
            {
                DefaultValue = (int)LocalCursorModes.Enabled,
                Category = "Input",
                FriendlyName = "Local Cursor",
                SortOrder = 145
            };

        private static readonly RoyalProperty<bool> _EnableWindowsKey = new(
            "EnableWindowsKey",
            false)
            {
                DefaultValue = false,
                Category = "Input",
                FriendlyName = "Enable Windows Key",
                SortOrder = 147
            };

        private static readonly RoyalProperty<int> _KeyboardMode = new(
            "KeyboardMode",
            false)
            {
                DefaultValue = (int)KeyboardModes.KeyDownEvent,
                Category = "Input",
                FriendlyName = "Keyboard Input",
                SortOrder = 150
            };

        /// <summary>
        /// The remaining descriptors form the Proxmox Console group. ProxmoxVMID is kept as a
        /// string, so no numeric check applies to it, while ProxmoxApiPort is an int defaulting to
        /// 8006.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxmoxNode = new(
            "ProxmoxNode",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox Node",
                SortOrder = 100
            };

        /// <summary>
        /// The VM type is free text defaulting to "qemu", not an enum, so any string is stored as
        /// given.
        /// </summary>
        private static readonly RoyalProperty<string> _ProxmoxVmType = new(
            "ProxmoxVmType",
            false)
            {
                DefaultValue = "qemu",
                Category = "Proxmox Console",
                FriendlyName = "Proxmox VM Type",
                SortOrder = 105
            };

        private static readonly RoyalProperty<string> _ProxmoxVMID = new(
            "ProxmoxVMID",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox VMID",
                SortOrder = 110
            };

        private static readonly RoyalProperty<int> _ProxmoxApiPort = new(
            "ProxmoxApiPort",
            false)
            {
                DefaultValue = 8006,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox API Port",
                SortOrder = 115
            };

        private static readonly RoyalProperty<bool> _ProxmoxUseHttps = new(
            "ProxmoxUseHttps",
            false)
            {
                DefaultValue = true,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox Use HTTPS",
                SortOrder = 120
            };

        private static readonly RoyalProperty<bool> _ProxmoxIgnoreCertificateErrors = new(
            "ProxmoxIgnoreCertificateErrors",
            false)
            {
                DefaultValue = true,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox Ignore Certificate Errors",
                SortOrder = 125
            };

        private static readonly RoyalProperty<string> _ProxmoxApiTokenId = new(
            "ProxmoxApiTokenId",
            false)
            {
                DefaultValue = string.Empty,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox API Token ID",
                SortOrder = 130
            };

        /// <summary>
        /// The secret uses RoyalPasswordProperty, whose constructor takes only the key. It is the
        /// one descriptor also listed in LocalPasswordProperties, which is what puts it into the
        /// password table that InitializeProperties builds.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxmoxApiTokenSecret = new(
            "ProxmoxApiTokenSecret")
            {
                DefaultValue = string.Empty,
                Category = "Proxmox Console",
                FriendlyName = "Proxmox API Token Secret",
                SortOrder = 135
            };

        /// <summary>
        /// Registry of this class's descriptors, keyed by storage name; InitializeProperties copies
        /// every entry into AllProperties. A duplicate key here makes the collection initializer's
        /// Add throw during type initialization, which surfaces as a TypeInitializationException
        /// the first time the class is used. Entry order differs from declaration order and has no
        /// effect in this code. A descriptor left out of this table is missing from
        /// RegisteredProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new()
        {
            { "TightVncEngine", _TightVncEngine },
            { "Encoding", _Encoding },
            { "ScaleMode", _ScaleMode },
            { "Scale", _Scale },
            { "ScaleOSX", _ScaleOSX },
            { "ScalingMode", _ScalingMode },
            { "Compression", _Compression },
            { "JpegQuality", _JpegQuality },
            { "GdiRenderQuality", _GdiRenderQuality },
            { "ScreenQuality", _ScreenQuality },
            { "CopyRect", _CopyRect },
            { "ColorDepth", _ColorDepth },
            { "EightBitMode", _EightBitMode },
            { "DisableClipboardTransfer", _DisableClipboardTransfer },
            { "ExecutionMode", _ExecutionMode },
            { "SharedConnection", _SharedConnection },
            { "TightSecurity", _TightSecurity },
            { "DeiconifyOnBell", _DeiconifyOnBell },
            { "HideToolbar", _HideToolbar },
            { "NoStatus", _NoStatus },
            { "SSHTunnelEnabled", _SSHTunnelEnabled },
            { "SSHTunnelHost", _SSHTunnelHost },
            { "AdditionalArguments", _AdditionalArguments },
            { "Port", _Port },
            { "PhysicalAddress", _PhysicalAddress },
            { "SwapMouseButtons", _SwapMouseButtons },
            { "EmulateThreeMouseButtons", _EmulateThreeMouseButtons },
            { "ViewOnly", _ViewOnly },
            { "PanningMode", _PanningMode },
            { "RemoteCursorMode", _RemoteCursorMode },
            { "LocalCursorShape", _LocalCursorShape },
            { "KeyboardMode", _KeyboardMode },
            { "EnableWindowsKey", _EnableWindowsKey },
            { "InteractionMode", _InteractionMode },
            { "TrackingMode", _TrackingMode },
            { "LocalCursorMode", _LocalCursorMode },
            { "ProxmoxNode", _ProxmoxNode },
            { "ProxmoxVmType", _ProxmoxVmType },
            { "ProxmoxVMID", _ProxmoxVMID },
            { "ProxmoxApiPort", _ProxmoxApiPort },
            { "ProxmoxUseHttps", _ProxmoxUseHttps },
            { "ProxmoxIgnoreCertificateErrors", _ProxmoxIgnoreCertificateErrors },
            { "ProxmoxApiTokenId", _ProxmoxApiTokenId },
            { "ProxmoxApiTokenSecret", _ProxmoxApiTokenSecret }
        };

        /// <summary>
        /// Merged table of inherited and local descriptors. It is null until the first
        /// InitializeProperties call fills it and is shared by every instance afterwards. It has
        /// the same name as RoyalConnection.AllProperties, so inside this class the bare name binds
        /// to this field, which is why the merge code qualifies both.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Holds the same descriptor instance that LocalProperties holds for the token secret, so
        /// both merged tables refer to one object.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new()
            {
                { "ProxmoxApiTokenSecret", _ProxmoxApiTokenSecret }
            };

        /// <summary>
        /// Null until the first InitializeProperties call, then the shared merge of inherited and
        /// local password descriptors.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /// <summary>
        /// The base constructor runs first, and only then are this class's tables registered.
        /// InitializeProperties has therefore finished before the new object is returned to the
        /// caller.
        /// </summary>
        public RoyalVNCConnection(RoyalStore royalStore) : base(royalStore)
        {
            this.InitializeProperties();
        }

        public override string ObjectType
        {
            get
            {
                return RoyalVNCConnection.ObjectTypeName;
            }
        }

        public override string ObjectTypeFull => RoyalVNCConnection.ObjectTypeFullName;

        public override string ObjectTypeShort => RoyalVNCConnection.ObjectTypeShortName;

        /// <summary>
        /// Extends the inherited path with one segment. For example, a base value of "A/B" gives
        /// "A/B/RoyalVNCConnection".
        /// </summary>
        public override string ObjectTypeHierarchy => base.ObjectTypeHierarchy + "/" + RoyalVNCConnection.ObjectTypeName;

        /// <summary>
        /// List-info values come straight from the Port and PhysicalAddress settings; a port of
        /// 5900 gives the string "5900".
        /// </summary>
        protected override string ListInfoPortString => this.Port.ToString();

        protected override string ListInfoPhysicalAddressString => this.PhysicalAddress;

        public override int RoyalObjectTypeSortOrder => 1200;

        /// <summary>
        /// Each accessor below is a thin wrapper. The getter reads through GetPropertyValue with
        /// the type its descriptor declares, and the setter passes the value to SetPropertyValue as
        /// it is, with no validation, clamping or change check in this class.
        /// </summary>
        public string Encoding
        {
            get
            {
                return this.GetPropertyValue<string>(_Encoding);
            }
            set
            {
                this.SetPropertyValue(_Encoding, value);
            }
        }

        /// <summary>
        /// Exposed as int rather than TightVncEngineModes, so a caller gets whatever number was
        /// stored and must cast it.
        /// </summary>
        public int TightVncEngine
        {
            get
            {
                return this.GetPropertyValue<int>(_TightVncEngine);
            }
            set
            {
                this.SetPropertyValue(_TightVncEngine, value);
            }
        }

        public int ScaleMode
        {
            get
            {
                return this.GetPropertyValue<int>(_ScaleMode);
            }
            set
            {
                this.SetPropertyValue(_ScaleMode, value);
            }
        }

        /// <summary>
        /// Returns the stored int as is, including the -1 default, with no mapping in this class.
        /// </summary>
        public int Scale
        {
            get
            {
                return this.GetPropertyValue<int>(_Scale);
            }
            set
            {
                this.SetPropertyValue(_Scale, value);
            }
        }

        public bool ScaleOSX
        {
            get
            {
                return this.GetPropertyValue<bool>(_ScaleOSX);
            }
            set
            {
                this.SetPropertyValue(_ScaleOSX, value);
            }
        }

        public int ScalingMode
        {
            get
            {
                return this.GetPropertyValue<int>(_ScalingMode);
            }
            set
            {
                this.SetPropertyValue(_ScalingMode, value);
            }
        }

        public int Compression
        {
            get
            {
                return this.GetPropertyValue<int>(_Compression);
            }
            set
            {
                this.SetPropertyValue(_Compression, value);
            }
        }

        public int JpegQuality
        {
            get
            {
                return this.GetPropertyValue<int>(_JpegQuality);
            }
            set
            {
                this.SetPropertyValue(_JpegQuality, value);
            }
        }

        public int GdiRenderQuality
        {
            get
            {
                return this.GetPropertyValue<int>(_GdiRenderQuality);
            }
            set
            {
                this.SetPropertyValue(_GdiRenderQuality, value);
            }
        }

        public int ScreenQuality
        {
            get
            {
                return this.GetPropertyValue<int>(_ScreenQuality);
            }
            set
            {
                this.SetPropertyValue(_ScreenQuality, value);
            }
        }

        public bool CopyRect
        {
            get
            {
                return this.GetPropertyValue<bool>(_CopyRect);
            }
            set
            {
                this.SetPropertyValue(_CopyRect, value);
            }
        }

        /// <summary>
        /// Reads only ColorDepth; EightBitMode is not consulted, so both can report independent
        /// values.
        /// </summary>
        public int ColorDepth
        {
            get
            {
                return this.GetPropertyValue<int>(_ColorDepth);
            }
            set
            {
                this.SetPropertyValue(_ColorDepth, value);
            }
        }

        public bool EightBitMode
        {
            get
            {
                return this.GetPropertyValue<bool>(_EightBitMode);
            }
            set
            {
                this.SetPropertyValue(_EightBitMode, value);
            }
        }

        public bool DisableClipboardTransfer
        {
            get
            {
                return this.GetPropertyValue<bool>(_DisableClipboardTransfer);
            }
            set
            {
                this.SetPropertyValue(_DisableClipboardTransfer, value);
            }
        }

        /// <summary>
        /// Exposed as int; converting to VNCProtocol.ExecutionModes is left to the caller.
        /// </summary>
        public int ExecutionMode
        {
            get
            {
                return this.GetPropertyValue<int>(_ExecutionMode);
            }
            set
            {
                this.SetPropertyValue(_ExecutionMode, value);
            }
        }

        public bool SharedConnection
        {
            get
            {
                return this.GetPropertyValue<bool>(_SharedConnection);
            }
            set
            {
                this.SetPropertyValue(_SharedConnection, value);
            }
        }

        public bool TightSecurity
        {
            get
            {
                return this.GetPropertyValue<bool>(_TightSecurity);
            }
            set
            {
                this.SetPropertyValue(_TightSecurity, value);
            }
        }

        public bool DeiconifyOnBell
        {
            get
            {
                return this.GetPropertyValue<bool>(_DeiconifyOnBell);
            }
            set
            {
                this.SetPropertyValue(_DeiconifyOnBell, value);
            }
        }

        public bool HideToolbar
        {
            get
            {
                return this.GetPropertyValue<bool>(_HideToolbar);
            }
            set
            {
                this.SetPropertyValue(_HideToolbar, value);
            }
        }

        public bool NoStatus
        {
            get
            {
                return this.GetPropertyValue<bool>(_NoStatus);
            }
            set
            {
                this.SetPropertyValue(_NoStatus, value);
            }
        }

        public bool SSHTunnelEnabled
        {
            get
            {
                return this.GetPropertyValue<bool>(_SSHTunnelEnabled);
            }
            set
            {
                this.SetPropertyValue(_SSHTunnelEnabled, value);
            }
        }

        public string SSHTunnelHost
        {
            get
            {
                return this.GetPropertyValue<string>(_SSHTunnelHost);
            }
            set
            {
                this.SetPropertyValue(_SSHTunnelHost, value);
            }
        }

        public string AdditionalArguments
        {
            get
            {
                return this.GetPropertyValue<string>(_AdditionalArguments);
            }
            set
            {
                this.SetPropertyValue(_AdditionalArguments, value);
            }
        }

        /// <summary>
        /// Also read by ListInfoPortString, so changing the port changes the list-info text.
        /// </summary>
        public int Port
        {
            get
            {
                return this.GetPropertyValue<int>(_Port);
            }
            set
            {
                this.SetPropertyValue(_Port, value);
            }
        }

        /// <summary>
        /// Also read by ListInfoPhysicalAddressString.
        /// </summary>
        public string PhysicalAddress
        {
            get
            {
                return this.GetPropertyValue<string>(_PhysicalAddress);
            }
            set
            {
                this.SetPropertyValue(_PhysicalAddress, value);
            }
        }

        public bool SwapMouseButtons
        {
            get
            {
                return this.GetPropertyValue<bool>(_SwapMouseButtons);
            }
            set
            {
                this.SetPropertyValue(_SwapMouseButtons, value);
            }
        }

        public bool EmulateThreeMouseButtons
        {
            get
            {
                return this.GetPropertyValue<bool>(_EmulateThreeMouseButtons);
            }
            set
            {
                this.SetPropertyValue(_EmulateThreeMouseButtons, value);
            }
        }

        public bool ViewOnly
        {
            get
            {
                return this.GetPropertyValue<bool>(_ViewOnly);
            }
            set
            {
                this.SetPropertyValue(_ViewOnly, value);
            }
        }

        public int PanningMode
        {
            get
            {
                return this.GetPropertyValue<int>(_PanningMode);
            }
            set
            {
                this.SetPropertyValue(_PanningMode, value);
            }
        }

        public int RemoteCursorMode
        {
            get
            {
                return this.GetPropertyValue<int>(_RemoteCursorMode);
            }
            set
            {
                this.SetPropertyValue(_RemoteCursorMode, value);
            }
        }

        public int TrackingMode
        {
            get
            {
                return this.GetPropertyValue<int>(_TrackingMode);
            }
            set
            {
                this.SetPropertyValue(_TrackingMode, value);
            }
        }

        public int LocalCursorShape
        {
            get
            {
                return this.GetPropertyValue<int>(_LocalCursorShape);
            }
            set
            {
                this.SetPropertyValue(_LocalCursorShape, value);
            }
        }

        public int InteractionMode
        {
            get
            {
                return this.GetPropertyValue<int>(_InteractionMode);
            }
            set
            {
                this.SetPropertyValue(_InteractionMode, value);
            }
        }

        public int LocalCursorMode
        {
            get
            {
                return this.GetPropertyValue<int>(_LocalCursorMode);
            }
            set
            {
                this.SetPropertyValue(_LocalCursorMode, value);
            }
        }

        public bool EnableWindowsKey
        {
            get
            {
                return this.GetPropertyValue<bool>(_EnableWindowsKey);
            }
            set
            {
                this.SetPropertyValue(_EnableWindowsKey, value);
            }
        }

        public int KeyboardMode
        {
            get
            {
                return this.GetPropertyValue<int>(_KeyboardMode);
            }
            set
            {
                this.SetPropertyValue(_KeyboardMode, value);
            }
        }

        public string ProxmoxNode
        {
            get
            {
                return this.GetPropertyValue<string>(_ProxmoxNode);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxNode, value);
            }
        }

        public string ProxmoxVmType
        {
            get
            {
                return this.GetPropertyValue<string>(_ProxmoxVmType);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxVmType, value);
            }
        }

        /// <summary>
        /// A string, so "100" and non-numeric text are stored the same way.
        /// </summary>
        public string ProxmoxVMID
        {
            get
            {
                return this.GetPropertyValue<string>(_ProxmoxVMID);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxVMID, value);
            }
        }

        public int ProxmoxApiPort
        {
            get
            {
                return this.GetPropertyValue<int>(_ProxmoxApiPort);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxApiPort, value);
            }
        }

        public bool ProxmoxUseHttps
        {
            get
            {
                return this.GetPropertyValue<bool>(_ProxmoxUseHttps);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxUseHttps, value);
            }
        }

        public bool ProxmoxIgnoreCertificateErrors
        {
            get
            {
                return this.GetPropertyValue<bool>(_ProxmoxIgnoreCertificateErrors);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxIgnoreCertificateErrors, value);
            }
        }

        public string ProxmoxApiTokenId
        {
            get
            {
                return this.GetPropertyValue<string>(_ProxmoxApiTokenId);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxApiTokenId, value);
            }
        }

        /// <summary>
        /// Uses the same GetPropertyValue and SetPropertyValue calls as the plain string settings
        /// even though the descriptor is a RoyalPasswordProperty. Any difference in handling lives
        /// in those inherited methods.
        /// </summary>
        public string ProxmoxApiTokenSecret
        {
            get
            {
                return this.GetPropertyValue<string>(_ProxmoxApiTokenSecret);
            }
            set
            {
                this.SetPropertyValue(_ProxmoxApiTokenSecret, value);
            }
        }

        /// <summary>
        /// Write-only companion to ProxmoxApiTokenSecret that targets the same descriptor. It goes
        /// through SetPasswordPropertyValue with true as the third argument, a path the normal
        /// setter does not take. It has no getter; the value written here is read back through
        /// ProxmoxApiTokenSecret.
        /// </summary>
        public string ProxmoxApiTokenSecret_AlreadyEncrypted
        {
            set
            {
                this.SetPasswordPropertyValue(_ProxmoxApiTokenSecret, value, true);
            }
        }

        /// <summary>
        /// Builds or reuses the merged descriptor tables. base.InitializeProperties runs first, and
        /// the copies below then read RoyalConnection.AllProperties and
        /// RoyalConnection.PasswordProperties. Both must be non-null at that point, because the
        /// Dictionary copy constructor throws ArgumentNullException on null.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            // The merge runs only while this static is null. Later instances skip straight to the
            // assignment and reuse the dictionary built the first time.
            if (RoyalVNCConnection.AllProperties == null)
            {
                // Copying leaves the inherited dictionary unchanged by the additions below. The
                // copy uses the default ordinal, case-sensitive string comparer, whatever comparer
                // the source dictionary has.
                var combined=new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
                foreach (var prop in LocalProperties.ToList())
                {
                    // This uses indexer assignment, not Add, so a local key that already exists in
                    // the inherited table replaces that descriptor instead of throwing. For
                    // example, if the base table already held a "Port" entry, this class's _Port
                    // with default 5900 would take its place.
                    combined[prop.Key] = prop.Value;
                }
                RoyalVNCConnection.AllProperties = combined;
            }
            // Every instance is given the merged table built above rather than one of its own.
            this.RegisteredProperties = RoyalVNCConnection.AllProperties;
            // The same once-only merge for secrets. The inherited password table is copied, and
            // ProxmoxApiTokenSecret is added, or replaces an inherited entry with that key.
            if (RoyalVNCConnection.PasswordProperties == null)
            {
                var combined = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    combined[prop.Key] = prop.Value;
                }
                RoyalVNCConnection.PasswordProperties = combined;
            }
            // Assigned after the merge, so an instance always receives a fully built password
            // table.
            this.RegisteredPasswordProperties = RoyalVNCConnection.PasswordProperties;
        }
    }
}
