/*
 * Defines a store item that cannot connect, hold children, sort or take new items, and whose
 * delete, duplicate and rename are refused when it is a default setting or plugin override. Its
 * constructor runs InitializeProperties, which first lets the parent register and then points
 * RegisteredProperties and RegisteredPasswordProperties at class-wide maps. Those maps are built
 * once, on the first instance, by copying the parent's static maps and laying this class's own
 * entries over them; later instances reuse the same dictionaries.
 */
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    public class RoyalConfigElement : RoyalBase
    {
        public const string ObjectTypeName = "RoyalConfigElement";
        public const string ObjectTypeFullName = "Configuration Element";
        public const string ObjectTypeShortName = "Config Element";

        public RoyalConfigElement(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        public override string ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override string ObjectTypeHierarchy
        {
            // Extends the parent's path with this type's name, so a parent value P reads as
            // P/RoyalConfigElement.
            get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; }
        }

        public override bool CanAddConnection
        {
            get { return false; }
        }

        public override bool CanAddFolder
        {
            get { return false; }
        }

        public override bool CanAddConfigElement
        {
            get { return false; }
        }

        public override bool CanAdvancedEdit
        {
            get { return true; }
        }

        public override bool CanConnect
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get
            {
                // Default settings and plugin overrides are kept; the same test refuses
                // duplicating and renaming below.
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                return true;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                return true;
            }
        }

        public override bool CanEdit
        {
            get { return true; }
        }

        public override bool CanHaveChildren
        {
            get { return false; }
        }

        public override bool CanRename
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                return true;
            }
        }

        public override bool CanSort
        {
            get { return false; }
        }

        public override bool HasChildren
        {
            get { return false; }
        }

        public override bool HasSibling
        {
            get { return base.HasSibling; }
        }

        public override bool IsConnected
        {
            // Reads as false whatever the setter stored, because the getter never consults the
            // base value.
            get { return false; }
            set
            {
                // Cannot connect a config element
                base.IsConnected = value;
            }
        }

        /// <summary>
        /// Empty here, so the merged map ends up holding only the parent's entries. This static
        /// hides the parent's field of the same name, which is why the parent map is reached as
        /// RoyalBase.AllProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>();
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        protected override void InitializeProperties()
        {
            // Runs the parent's setup first, so the assignments below are the last ones made for
            // this instance; the Dictionary copy throws if RoyalBase.AllProperties is still null
            // at that point.
            base.InitializeProperties();

            if (AllProperties == null)
            {
                // Copy the parent's properties
                Dictionary<string, RoyalPropertyBase> tempProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);

                // Add in unique properties from that class. Keys that already exist will be overwritten.
                foreach (var kvp in LocalProperties.ToList())
                    tempProperties[kvp.Key] = kvp.Value;

                // Assigned only after the overlay, so the cache never holds the parent's bare
                // copy; a key in both maps keeps the local entry, since the indexer replaces
                // rather than adds.
                AllProperties = tempProperties;
            }

            // Every instance gets this same dictionary reference, not a copy of it.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                // Copy the parent's properties
                Dictionary<string, RoyalPasswordProperty> tempProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);

                // Add in unique properties from that class. Keys that already exist will be overwritten.
                foreach (var kvp in LocalPasswordProperties.ToList())
                    tempProperties[kvp.Key] = kvp.Value;

                // Same copy-then-overlay scheme; LocalPasswordProperties is empty, so the result
                // mirrors RoyalBase.PasswordProperties.
                PasswordProperties = tempProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
