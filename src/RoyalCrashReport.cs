using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// Represents a crash report for the application
    /// </summary>
    public class RoyalCrashReport : RoyalBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public RoyalCrashReport(RoyalStore royalStore) : base(royalStore)
        {
            // This fills the registered property lists before any getter or setter of this type
            // can be used. Every property accessor looks up its field through those lists.
            InitializeProperties();
        }

        #region Constants
        /// <summary>Name of the RoyalDataObject type.  This is stored in the database.</summary>
        public new const string ObjectTypeName = "RoyalCrashReport";

        /// <summary>Full name of the RoyalDataObject type.</summary>
        public new const string ObjectTypeFullName = "Crash Report Object";

        /// <summary>Short name of the RoyalDataObject type.</summary>
        public new const string ObjectTypeShortName = "Crash Report";
        #endregion

        #region Properties
        /// <summary>Name of the RoyalDataObject type.  This is stored in the database.</summary>
        public override string ObjectType
        {
            // This returns the constant that is stored in the database. Changing the constant
            // would leave saved records with the old type name.
            get { return ObjectTypeName; }
        }

        /// <summary>Full name of the RoyalDataObject type.</summary>
        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        /// <summary>Short name of the RoyalDataObject type.</summary>
        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        /// <summary>
        /// Returns the type hierarchy of this object
        /// </summary>
        public override string ObjectTypeHierarchy
        {
            // The hierarchy path ends with "/RoyalCrashReport". If the base returns "RoyalBase",
            // this gives "RoyalBase/RoyalCrashReport".
            get { return base.ObjectTypeHierarchy + "/" + ObjectTypeName; }
        }

        /// <summary>
        /// Flag indicating if connections can be added to folder
        /// </summary>
        public override bool CanAddConnection => false;

        /// <summary>
        /// Flag indicating if folders can be added to folder
        /// </summary>
        public override bool CanAddFolder => false;

        /// <summary>
        /// Flag indicating if Configuration Elements can be added to folder
        /// </summary>
        public override bool CanAddConfigElement => false;

        /// <summary>
        /// Flag indicating if the object can be edited in advanced mode
        /// </summary>
        public override bool CanAdvancedEdit => true;

        /// <summary>
        /// Flag indicating if this connection can be launched
        /// </summary>
        public override bool CanConnect => false;

        /// <summary>
        /// Flag indicating if connections can be deleted from folder
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                // Default-setting and plugin-override records are fixed. They cannot be deleted,
                // even though they can still be edited.
                if (IsDefaultSetting || IsPluginOverride) return false;
                return true;
            }
        }

        /// <summary>
        /// Flag indicating if connections can be duplicated from folder
        /// </summary>
        public override bool CanDuplicate
        {
            get
            {
                // Duplicating is blocked for the same fixed records that cannot be deleted or
                // renamed.
                if (IsDefaultSetting || IsPluginOverride) return false;
                return true;
            }
        }

        /// <summary>
        /// Flag indicating if connections can be edited
        /// </summary>
        public override bool CanEdit => true;

        /// <summary>
        /// Flag indicating if this connection can have children
        /// </summary>
        public override bool CanHaveChildren => false;

        /// <summary>
        /// Flag indicating if connections can be renamed from folder
        /// </summary>
        public override bool CanRename
        {
            get
            {
                // Renaming follows the same rule as deleting and duplicating. Only ordinary
                // records qualify.
                if (IsDefaultSetting || IsPluginOverride) return false;
                return true;
            }
        }

        /// <summary>
        /// Flag indicating if children can be resorted within folder
        /// </summary>
        public override bool CanSort => false;

        /// <summary>Flag indicating if this object has children</summary>
        public override bool HasChildren => false;

        /// <summary>Flag indicating if this object has a sibling</summary>
        public override bool HasSibling => base.HasSibling;

        /// <summary>Temporary flag that gets set when source node is connected</summary>
        public override bool IsConnected
        {
            // A crash report is never launched, so reading this always returns false. Writing it
            // still passes the value to the base, so any side effects in the base setter still
            // happen, even though this getter never shows the stored value.
            get { return false; }
            set { base.IsConnected = value; }
        }

        /// <summary>Gets the name of the application</summary>
        public string ApplicationName
        {
            // The value is looked up through the registered property list. The default is
            // String.Empty, so an unset name reads as empty.
            get { return this.GetPropertyValue<string>(_ApplicationName); }
            set { SetPropertyValue(_ApplicationName, value); }
        }

        /// <summary>Gets the version of the application</summary>
        public string ApplicationVersion
        {
            // This is stored as free text. It is not parsed as a version number.
            get { return this.GetPropertyValue<string>(_ApplicationVersion); }
            set { SetPropertyValue(_ApplicationVersion, value); }
        }
        /// <summary>Gets the reference ID of the crash report</summary>
        public string ReferenceID
        {
            // Reference ID is kept as a plain text field, not marked as an ID reference, so the
            // store does not resolve it to another object.
            get { return this.GetPropertyValue<string>(_ReferenceID); }
            set { SetPropertyValue(_ReferenceID, value); }
        }

        /// <summary>Gets the date the crash report was submitted</summary>
        public DateTime DateSubmitted
        {
            // This defaults to DateTime.Now, taken once when the static property definition is
            // created, not when each report is created. Reports that never set this field all
            // share that same local time.
            get { return this.GetPropertyValue<DateTime>(_DateSubmitted); }
            set { SetPropertyValue(_DateSubmitted, value); }
        }

        /// <summary>Gets the crash log</summary>
        public string CrashLog
        {
            // The log sits in the General category with sort order 30, after the reference ID (10)
            // and the submission date (20).
            get { return this.GetPropertyValue<string>(_CrashLog); }
            set { SetPropertyValue(_CrashLog, value); }
        }

        /// <summary>Gets the name of the operating system</summary>
        public string OSName
        {
            // The System category orders its fields as name (10), version (20) and then system
            // information (30).
            get { return this.GetPropertyValue<string>(_OSName); }
            set { SetPropertyValue(_OSName, value); }
        }

        /// <summary>Gets the version of the operating system</summary>
        public string OSVersion
        {
            get { return this.GetPropertyValue<string>(_OSVersion); }
            set { SetPropertyValue(_OSVersion, value); }
        }

        /// <summary>Gets any available system information</summary>
        public string SystemInformation
        {
            get { return this.GetPropertyValue<string>(_SystemInformation); }
            set { SetPropertyValue(_SystemInformation, value); }
        }

        /// <summary>Gets the user comment</summary>
        public string UserComment
        {
            // The User category holds the comment (10) and then the e-mail (20). Sort orders
            // restart at 10 in each category.
            get { return this.GetPropertyValue<string>(_UserComment); }
            set { SetPropertyValue(_UserComment, value); }
        }

        /// <summary>Gets the user email address</summary>
        public string UserEmail
        {
            // The e-mail is stored as plain text with no format check in this type.
            get { return this.GetPropertyValue<string>(_UserEmail); }
            set { SetPropertyValue(_UserEmail, value); }
        }
        #endregion

        #region Common Properties
        #region -- Local Properties --
        /// <summary>
        /// Application Name
        /// </summary>
        private static readonly RoyalProperty<string> _ApplicationName =
            new RoyalProperty<string>("ApplicationName", false)
            {
                DefaultValue = String.Empty,
                Category = "Application",
                FriendlyName = "Application Name",
                SortOrder = 10,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Application Version
        /// </summary>
        private static readonly RoyalProperty<string> _ApplicationVersion =
            new RoyalProperty<string>("ApplicationVersion", false)
            {
                DefaultValue = String.Empty,
                Category = "Application",
                FriendlyName = "Application Version",
                SortOrder = 20,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Reference ID
        /// </summary>
        private static readonly RoyalProperty<string> _ReferenceID =
            new RoyalProperty<string>("ReferenceID", false)
            {
                DefaultValue = String.Empty,
                Category = "General",
                FriendlyName = "Reference ID",
                SortOrder = 10,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Date Submitted
        /// </summary>
        private static readonly RoyalProperty<DateTime> _DateSubmitted =
            new RoyalProperty<DateTime>("DateSubmitted", false)
            {
                DefaultValue = DateTime.Now,
                Category = "General",
                FriendlyName = "Date Submitted",
                SortOrder = 20,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Crash Log
        /// </summary>
        private static readonly RoyalProperty<string> _CrashLog =
            new RoyalProperty<string>("CrashLog", false)
            {
                DefaultValue = String.Empty,
                Category = "General",
                FriendlyName = "Crash Log",
                SortOrder = 30,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Operating System Name
        /// </summary>
        private static readonly RoyalProperty<string> _OSName =
            new RoyalProperty<string>("OSName", false)
            {
                DefaultValue = String.Empty,
                Category = "System",
                FriendlyName = "Operating System Name",
                SortOrder = 10,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// Operating System Version
        /// </summary>
        private static readonly RoyalProperty<string> _OSVersion =
            new RoyalProperty<string>("OSVersion", false)
            {
                DefaultValue = String.Empty,
                Category = "System",
                FriendlyName = "Operating System Version",
                SortOrder = 20,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// System Information
        /// </summary>
        private static readonly RoyalProperty<string> _SystemInformation =
            new RoyalProperty<string>("SystemInformation", false)
            {
                DefaultValue = String.Empty,
                Category = "System",
                FriendlyName = "System Information",
                SortOrder = 30,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// User Comment
        /// </summary>
        private static readonly RoyalProperty<string> _UserComment =
            new RoyalProperty<string>("UserComment", false)
            {
                DefaultValue = String.Empty,
                Category = "User",
                FriendlyName = "User Comment",
                SortOrder = 10,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>
        /// User Email Address
        /// </summary>
        private static readonly RoyalProperty<string> _UserEmail =
            new RoyalProperty<string>("UserEmail", false)
            {
                DefaultValue = String.Empty,
                Category = "User",
                FriendlyName = "User Email Address",
                SortOrder = 20,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                IsMessageProperty = false,
                SkipIsModifiedCheck = false
            };

        /// <summary>List of all properties that apply to this type</summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
            new Dictionary<string, RoyalPropertyBase>()
            {
                { "ApplicationName", _ApplicationName },
                { "ApplicationVersion", _ApplicationVersion },
                { "ReferenceID", _ReferenceID },
                { "DateSubmitted", _DateSubmitted },
                { "CrashLog", _CrashLog },
                { "OSName", _OSName },
                { "OSVersion", _OSVersion },
                { "SystemInformation", _SystemInformation },
                { "UserComment", _UserComment },
                { "UserEmail", _UserEmail },
            };

        /// <summary>
        /// Built once, on the first construction, by InitializeProperties, then shared by every
        /// crash report. While it is null, no instance has finished setting up its registered
        /// property list.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
        #endregion
    
        #region -- Local Password Properties --
        /// <summary>List of all password properties that apply to this type</summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<string, RoyalPasswordProperty>()
            {
            };

        /// <summary>
        /// This starts as null and is filled once by InitializeProperties. After that, every crash
        /// report shares it.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        #endregion
    
        /// <summary>
        /// Populates lists of all properties
        /// </summary>
        protected override void InitializeProperties()
        {
            // The base setup must run first. The block below reads RoyalBase.AllProperties and
            // RoyalBase.PasswordProperties and then overwrites the registered lists that the base
            // has just set.
            base.InitializeProperties();

            #region -- Populate properties --
            // The check runs without a lock, so two instances built at the same time on different
            // threads can both build a map. The last assignment wins. Both maps hold the same
            // entries, so neither result is wrong.
            if (AllProperties == null)
            {
                // This copies the base dictionary so that adding the local entries never changes
                // the base type's shared map. Local keys replace base keys of the same name
                // because the indexer assigns rather than adds. For example, if the base map had 5
                // entries, this map would end up with 15, because all 10 local names are new to
                // it.
                var newDictionary = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);

                foreach (var dict in LocalProperties.ToList())
                    newDictionary[dict.Key] = dict.Value;

                AllProperties = newDictionary;
            }
            // This runs on every construction, not only the first. Each instance points at the
            // same shared dictionary instead of holding its own copy.
            RegisteredProperties = AllProperties;

            // There are no local password properties, so this map ends up with the same entries as
            // the base password map. It is still a separate dictionary, built once.
            if (PasswordProperties == null)
            {
                var newDictionary = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);

                foreach (var dict in LocalPasswordProperties.ToList())
                    newDictionary[dict.Key] = dict.Value;

                PasswordProperties = newDictionary;
            }
            RegisteredPasswordProperties = PasswordProperties;
        #endregion
        }

        #endregion
    }
}
