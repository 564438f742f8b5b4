/*
 * Defines an object type on top of RoyalBase that carries settings for connect and disconnect
 * tasks, credentials, key sequences, remote desktop gateways, management endpoints and secure
 * gateways. Each setting is a static property descriptor whose per-instance value is read and
 * written through the base class's GetPropertyValue and SetPropertyValue. On construction,
 * InitializeProperties merges the base class's descriptor tables with this type's own into static
 * tables, builds them once, and registers them on the instance. The Effective… members resolve
 * stored task and gateway references against the store by ID or by name, skipping trashed objects,
 * to get display names. AssignObject attaches a credential by its ID.
 */
using CytaTro.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace TaltaBex
{
    /// <summary>
    /// Every setting below has a matching static descriptor further down, and that descriptor must
    /// be listed in LocalProperties. If it is not, InitializeProperties never registers it with the
    /// instance.
    /// </summary>
    public class RoyalObject : RoyalBase
    {
        #region Public Constants
        /// <summary>
        /// Returned by ObjectType and appended as the last segment of ObjectTypeHierarchy. The full
        /// and short names below are only returned by their matching overrides.
        /// </summary>
        public const string ObjectTypeName = "RoyalObject";
        public const string ObjectTypeFullName = "Generic Object";
        public const string ObjectTypeShortName = "Object";
        #endregion

        #region Constructors & Destructors
        /// <summary>
        /// The base constructor runs first. The call to the virtual InitializeProperties then runs
        /// the most-derived override, which fills RegisteredProperties and
        /// RegisteredPasswordProperties for this instance.
        /// </summary>
        public RoyalObject(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }
        #endregion

        #region Public Overrides

        public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }
        /// <summary>
        /// Adds this type's segment after the base path, so each derived level adds one "/Name"
        /// part. For example, a base value of "Base" becomes "Base/RoyalObject".
        /// </summary>
        public override string ObjectTypeHierarchy { get { return base.ObjectTypeHierarchy + "/" + RoyalObject.ObjectTypeName; } }

        #endregion

        /// <summary>
        /// Looks only at the stored ID. It does not check ManagementEndpointFromParent or whether
        /// an object with that ID exists in the store. Any non-empty GUID counts.
        /// </summary>
        public bool HasManagementEndpoint => ManagementEndpointID != Guid.Empty;

        #region Public Member Functions

        /// <summary>
        /// Refuses when this object is a default setting, dynamic, ad hoc, in the trash or a plugin
        /// override, or when the candidate reports it cannot be assigned. The candidate's property
        /// is read, so the argument must not be null.
        /// </summary>
        public override bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            if (this.IsDefaultSetting || this.IsDynamicObject || this.IsAdHoc || this.IsTrash || this.IsPluginOverride || !objectToBeAssigned.CanBeAssignedToAnotherObject) return false;

            // RoyalCredential is the only type accepted. Tasks, gateways and every other RoyalBase
            // subtype fall through to false.
            if (objectToBeAssigned is RoyalCredential) return true;
            return false;
        }

        /// <summary>
        /// Succeeds only when CanAssignObject allows it. In that case the object changes from
        /// inherited to directly assigned credentials by clearing CredentialFromParent, setting
        /// CredentialMode to Assigned and storing the credential's ID. CredentialName,
        /// CredentialUsername and CredentialPassword are left unchanged. Returns false whenever
        /// nothing was written.
        /// </summary>
        public override bool AssignObject(RoyalBase objectToBeAssigned)
        {
            if (this.CanAssignObject(objectToBeAssigned))
            {
                Guid newValue = objectToBeAssigned.ID;

                RoyalCredential objectAsCredential = objectToBeAssigned as RoyalCredential;
                if (objectAsCredential != null)
                {
                    // The three writes go through SetPropertyValue, like any other setter. This
                    // method touches no other state.
                    this.CredentialFromParent = false;
                    this.CredentialMode = (int)CredentialUsageMode.Assigned;
                    this.CredentialId = newValue;
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// The list-info overrides turn this object's settings into display strings. The task names
        /// come from the Effective… properties, so each read may do a store lookup.
        /// </summary>
        protected override string ListInfoDisconnectTask { get { return EffectiveDisconnectTaskName; } }
        protected override string ListInfoConnectTask { get { return EffectiveConnectTaskName; } }
        protected override string ListInfoKeySequenceTaskName { get { return EffectiveKeySequenceTaskName; } }
        /// <summary>
        /// The …FromParent booleans and KeySequenceEnabled are turned into text with
        /// ToHumanReadableString from the imported utilities.
        /// </summary>
        protected override string ListInfoUseConnectTaskFromParent { get { return this.PreConnectTaskFromParent.ToHumanReadableString(); } }
        protected override string ListInfoUseDisconnectTaskFromParent { get { return this.PostDisconnectTaskFromParent.ToHumanReadableString(); } }
        protected override string ListInfoHasKeySequenceTask { get { return this.KeySequenceEnabled.ToHumanReadableString(); } }
        protected override string ListInfoUseKeySequenceFromParent { get { return this.KeySequenceFromParent.ToHumanReadableString(); } }
        protected override string ListInfoUseCredentialFromParent { get { return this.CredentialFromParent.ToHumanReadableString(); } }
        /// <summary>
        /// Reports only whether a gateway ID is stored. The gateway may be missing or in the trash,
        /// in which case ListInfoSecureGatewayName still returns an empty string.
        /// </summary>
        protected override string ListInfoHasSecureGateway { get { return (SecureGatewayID != Guid.Empty).ToHumanReadableString(); } }
        protected override string ListInfoSecureGatewayName { get { return this.EffectiveSecureGatewayName; } }
        protected override string ListInfoSecureGatewayUsage 
        { 
            get 
            {
                // Turns the stored integer into a label. Value 0 gives "Never", 1 gives "Always",
                // and any other value, such as 2 or -1, gives "Unknown" instead of throwing.
                switch(SecureGatewayUsageMode)
                {
                    case 0: return "Never";
                    case 1: return "Always";
                    default: return "Unknown";
                }
            } 
        }
            

        #endregion

        #region Public Functions

        /// <summary>
        /// Tells whether the given task is referenced by this object's own settings. The
        /// …FromParent flags are not consulted, so a reference stored here counts even when the
        /// parent's task would be used instead.
        /// </summary>
        public override bool IsTaskAssigned(RoyalTask task)
        {
            // For command tasks, the connect and disconnect slots are each checked twice. Assigned
            // mode matches on either ID or name, AssignedByID only on ID, and AssignedByName only
            // on name.
            if (task is RoyalCommandTask)
            {
                // Pre Connection Task
                if (((PreConnectTaskMode == (int)TaskUsageMode.Assigned) || (PreConnectTaskMode == (int)TaskUsageMode.AssignedByID)) && (PreConnectTaskId == task.ID)) return true;
                // Example: mode AssignedByName, stored name "Backup", and a task named "Backup"
                // with a different ID gives true. The same task under mode AssignedByID gives true
                // only if PreConnectTaskId equals its ID.
                if (((PreConnectTaskMode == (int)TaskUsageMode.Assigned) || (PreConnectTaskMode == (int)TaskUsageMode.AssignedByName)) && (PreConnectTaskName == task.Name)) return true;

                // Post Disconnection Task
                if (((PostDisconnectTaskMode == (int)TaskUsageMode.Assigned) || (PostDisconnectTaskMode == (int)TaskUsageMode.AssignedByID)) && (PostDisconnectTaskId == task.ID)) return true;
                // The disconnect slot uses the same rules as the connect slot, with its own mode,
                // ID and name. A match in either slot is enough to return true.
                if (((PostDisconnectTaskMode == (int)TaskUsageMode.Assigned) || (PostDisconnectTaskMode == (int)TaskUsageMode.AssignedByName)) && (PostDisconnectTaskName == task.Name)) return true;
            }
            else if (task is RoyalKeySequenceTask)
            {
                // Key Sequence Task
                if (!KeySequenceEnabled) return false;
                // Reached only while the key sequence is enabled. A disabled key sequence never
                // counts as assigned, even if its ID or name matches.
                if (((KeySequenceMode == (int)KeySequenceUsageMode.Assigned) || (KeySequenceMode == (int)KeySequenceUsageMode.AssignedByID)) && (KeySequenceId == task.ID)) return true;
                // Uses the same ID-or-name rules as the command tasks, but compared against
                // KeySequenceUsageMode values. Task types other than command or key-sequence tasks
                // always end at false.
                if (((KeySequenceMode == (int)KeySequenceUsageMode.Assigned) || (KeySequenceMode == (int)KeySequenceUsageMode.AssignedByName)) && (KeySequenceName == task.Name)) return true;
            }
            // This point is reached when no slot matched, when the task type is not handled, or
            // when a command or key-sequence task matched none of its rules.
            return false;
        }

        /// <summary>
        /// Resolves the connect task against the store and returns the stored task's current name.
        /// Only the AssignedByID and AssignedByName modes do a lookup; Assigned and any other mode
        /// value return an empty string.
        /// </summary>
        public string EffectiveConnectTaskName
        {
            get
            {
                RoyalTask effectiveTask = null;
                switch (this.PreConnectTaskMode)
                {
                    case (int)TaskUsageMode.AssignedByID:
                        // Trashed objects are excluded. If the ID points to an object that is not
                        // a RoyalTask, the "as" cast gives null and the result is empty.
                        effectiveTask = Store.GetObjectByID(this.PreConnectTaskId, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;

                    case (int)TaskUsageMode.AssignedByName:
                        // In by-name mode the name the store returns is used, not the raw
                        // PreConnectTaskName, so a task that is missing or in the trash shows as
                        // an empty string.
                        effectiveTask = Store.GetObjectByName(this.PreConnectTaskName, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;
                }
                // Returns an empty string, never null, when nothing resolved. ListInfoConnectTask
                // shows it as it is.
                return (effectiveTask != null) ? effectiveTask.Name : string.Empty;
            }
        }

        /// <summary>
        /// Does the same as EffectiveConnectTaskName, but for the disconnect slot's mode, ID and
        /// name. It also returns an empty string for Assigned mode or unmatched modes.
        /// </summary>
        public string EffectiveDisconnectTaskName
        {
            get
            {
                RoyalTask effectiveTask = null;
                switch (this.PostDisconnectTaskMode)
                {
                    case (int)TaskUsageMode.AssignedByID:
                        // Trashed objects are excluded here too. An object with this ID that is
                        // not a RoyalTask gives an empty name.
                        effectiveTask = Store.GetObjectByID(this.PostDisconnectTaskId, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;

                    case (int)TaskUsageMode.AssignedByName:
                        effectiveTask = Store.GetObjectByName(this.PostDisconnectTaskName, ObjectScopes.ExcludeTrashcan) as RoyalTask;
                        break;
                }
                // Empty when the mode has no lookup, when the lookup finds nothing, or when the
                // found object is not a task.
                return (effectiveTask != null) ? effectiveTask.Name : string.Empty;
            }
        }

        /// <summary>
        /// Returns an empty string right away while the key sequence is disabled, so a stored ID or
        /// name is ignored until KeySequenceEnabled is true.
        /// </summary>
        public string EffectiveKeySequenceTaskName
        {
            get
            {
                if (!this.KeySequenceEnabled) return string.Empty;

                // The lookup result is cast to RoyalKeySequenceTask, which is narrower than the
                // RoyalTask used for the connect and disconnect slots. A command task stored under
                // the same ID or name therefore resolves to an empty string.
                RoyalKeySequenceTask effectiveTask = null;
                if (this.KeySequenceMode == (int)KeySequenceUsageMode.AssignedByID)
                {
                    effectiveTask = Store.GetObjectByID(this.KeySequenceId, ObjectScopes.ExcludeTrashcan) as RoyalKeySequenceTask;
                }
                else if (this.KeySequenceMode == (int)KeySequenceUsageMode.AssignedByName)
                {
                    // KeySequenceUsageMode.Assigned and any other mode do no lookup here and fall
                    // through to the empty result.
                    effectiveTask = Store.GetObjectByName(this.KeySequenceName, ObjectScopes.ExcludeTrashcan) as RoyalKeySequenceTask;
                }
                return (effectiveTask != null) ? effectiveTask.Name : string.Empty;
            }
        }

        /// <summary>
        /// Skips the store entirely when no gateway ID is stored. Otherwise it returns the name of
        /// a secure gateway that is not in the trash, or an empty string if the ID resolves to
        /// nothing or to another type.
        /// </summary>
        public string EffectiveSecureGatewayName
        {
            get
            {
                string effectiveGatewayName = string.Empty;
                if (this.SecureGatewayID != Guid.Empty)
                {
                    RoyalSecureGateway effectiveGateway = Store.GetObjectByID(this.SecureGatewayID, ObjectScopes.ExcludeTrashcan) as RoyalSecureGateway;
                    // SecureGatewayUsageMode and SecureGatewayFromParent play no part here. The
                    // name is resolved even when the usage mode is "Never".
                    if (effectiveGateway != null) effectiveGatewayName = effectiveGateway.Name;
                }
                return effectiveGatewayName;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// The connect-task settings. Each property reads and writes its descriptor's value on this
        /// instance. The mode is a plain int compared against TaskUsageMode casts, and Name and Id
        /// are used according to that mode.
        /// </summary>
        public bool PreConnectTaskFromParent { get { return GetPropertyValue<bool>(_PreConnectTaskFromParent); } set { SetPropertyValue(_PreConnectTaskFromParent, value); } }
        public int PreConnectTaskMode { get { return GetPropertyValue<int>(_PreConnectTaskMode); } set { SetPropertyValue(_PreConnectTaskMode, value); } }
        public string PreConnectTaskName { get { return GetPropertyValue<string>(_PreConnectTaskName); } set { SetPropertyValue(_PreConnectTaskName, value); } }
        public Guid PreConnectTaskId { get { return GetPropertyValue<Guid>(_PreConnectTaskId); } set { SetPropertyValue(_PreConnectTaskId, value); } }
        public bool PreConnectTaskWait { get { return GetPropertyValue<bool>(_PreConnectTaskWait); } set { SetPropertyValue(_PreConnectTaskWait, value); } }
        public bool PreConnectTaskConditionFirst { get { return GetPropertyValue<bool>(_PreConnectTaskConditionFirst); } set { SetPropertyValue(_PreConnectTaskConditionFirst, value); } }
        public bool PreConnectTaskConditionAbort { get { return GetPropertyValue<bool>(_PreConnectTaskConditionAbort); } set { SetPropertyValue(_PreConnectTaskConditionAbort, value); } }

        /// <summary>
        /// The credential settings. CredentialMode is an int that AssignObject sets to
        /// CredentialUsageMode.Assigned when it stores CredentialId.
        /// </summary>
        public bool CredentialFromParent { get { return GetPropertyValue<bool>(_CredentialFromParent); } set { SetPropertyValue(_CredentialFromParent, value); } }
        public bool CredentialAutologon { get { return GetPropertyValue<bool>(_CredentialAutologon); } set { SetPropertyValue(_CredentialAutologon, value); } }
        public int CredentialMode { get { return GetPropertyValue<int>(_CredentialMode); } set { SetPropertyValue(_CredentialMode, value); } }
        public string CredentialName { get { return GetPropertyValue<string>(_CredentialName); } set { SetPropertyValue(_CredentialName, value); } }
        public Guid CredentialId { get { return GetPropertyValue<Guid>(_CredentialId); } set { SetPropertyValue(_CredentialId, value); } }
        public string CredentialUsername { get { return GetPropertyValue<string>(_CredentialUsername); } set { SetPropertyValue(_CredentialUsername, value); } }
        /// <summary>
        /// Read and written through the generic accessors like the other strings. Its descriptor is
        /// a RoyalPasswordProperty and is also listed in LocalPasswordProperties.
        /// </summary>
        public string CredentialPassword { get { return GetPropertyValue<string>(_CredentialPassword); } set { SetPropertyValue(_CredentialPassword, value); } }
        /// <summary>
        /// A write-only setter that passes true to SetPasswordPropertyValue, unlike the plain
        /// CredentialPassword setter. The value goes into the same descriptor, so a later read of
        /// CredentialPassword sees it.
        /// </summary>
        public string CredentialPassword_AlreadyEncrypted
        {
            set
            {
                this.SetPasswordPropertyValue(_CredentialPassword, value, true);
            }
        }

        /// <summary>
        /// The key mode, key file, key content and passphrase are the credential fields whose
        /// descriptors are built without the parent descriptor argument. They are not tied to
        /// CredentialFromParent the way the other credential fields are.
        /// </summary>
        public int CredentialKeyMode { get { return GetPropertyValue<int>(_CredentialKeyMode); } set { SetPropertyValue(_CredentialKeyMode, value); } }
        public string CredentialKeyFile { get { return GetPropertyValue<string>(_CredentialKeyFile); } set { SetPropertyValue(_CredentialKeyFile, value); } }
        /// <summary>
        /// The default is a single empty array held by the static descriptor.
        /// </summary>
        public byte[] CredentialKeyContent { get { return GetPropertyValue<byte[]>(_CredentialKeyContent); } set { SetPropertyValue(_CredentialKeyContent, value); } }
        public string CredentialPassphrase { get { return GetPropertyValue<string>(_CredentialPassphrase); } set { SetPropertyValue(_CredentialPassphrase, value); } }
        /// <summary>
        /// A write-only setter that passes true to SetPasswordPropertyValue, like
        /// CredentialPassword_AlreadyEncrypted, but writes into the passphrase descriptor.
        /// </summary>
        public string CredentialPassphrase_AlreadyEncrypted
        {
            set
            {
                this.SetPasswordPropertyValue(_CredentialPassphrase, value, true);
            }
        }

        /// <summary>
        /// The disconnect-task settings. They mirror the connect-task group, but use a "last
        /// connection" condition and have no abort flag.
        /// </summary>
        public bool PostDisconnectTaskFromParent { get { return GetPropertyValue<bool>(_PostDisconnectTaskFromParent); } set { SetPropertyValue(_PostDisconnectTaskFromParent, value); } }
        public int PostDisconnectTaskMode { get { return GetPropertyValue<int>(_PostDisconnectTaskMode); } set { SetPropertyValue(_PostDisconnectTaskMode, value); } }
        public string PostDisconnectTaskName { get { return GetPropertyValue<string>(_PostDisconnectTaskName); } set { SetPropertyValue(_PostDisconnectTaskName, value); } }
        public Guid PostDisconnectTaskId { get { return GetPropertyValue<Guid>(_PostDisconnectTaskId); } set { SetPropertyValue(_PostDisconnectTaskId, value); } }
        public bool PostDisconnectTaskWait { get { return GetPropertyValue<bool>(_PostDisconnectTaskWait); } set { SetPropertyValue(_PostDisconnectTaskWait, value); } }
        public bool PostDisconnectTaskConditionLast { get { return GetPropertyValue<bool>(_PostDisconnectTaskConditionLast); } set { SetPropertyValue(_PostDisconnectTaskConditionLast, value); } }

        /// <summary>
        /// The key-sequence settings. KeySequenceEnabled gates both IsTaskAssigned and
        /// EffectiveKeySequenceTaskName for key-sequence tasks. KeySequence is a plain string
        /// alongside the ID and name references.
        /// </summary>
        public bool KeySequenceFromParent { get { return GetPropertyValue<bool>(_KeySequenceFromParent); } set { SetPropertyValue(_KeySequenceFromParent, value); } }
        public bool KeySequenceEnabled { get { return GetPropertyValue<bool>(_KeySequenceEnabled); } set { SetPropertyValue(_KeySequenceEnabled, value); } }
        public int KeySequenceMode { get { return GetPropertyValue<int>(_KeySequenceMode); } set { SetPropertyValue(_KeySequenceMode, value); } }
        public string KeySequence { get { return GetPropertyValue<string>(_KeySequence); } set { SetPropertyValue(_KeySequence, value); } }
        public Guid KeySequenceId { get { return GetPropertyValue<Guid>(_KeySequenceId); } set { SetPropertyValue(_KeySequenceId, value); } }
        public string KeySequenceName { get { return GetPropertyValue<string>(_KeySequenceName); } set { SetPropertyValue(_KeySequenceName, value); } }

        /// <summary>
        /// The remote desktop gateway settings. This file only stores and registers them and reads
        /// none of them.
        /// </summary>
        public bool RDSGatewayFromParent { get { return GetPropertyValue<bool>(_RDSGatewayFromParent); } set { SetPropertyValue(_RDSGatewayFromParent, value); } }
        public int RDSGatewayUsageMode { get { return GetPropertyValue<int>(_RDSGatewayUsageMode); } set { SetPropertyValue(_RDSGatewayUsageMode, value); } }
        public Guid RDSGatewayID { get { return GetPropertyValue<Guid>(_RDSGatewayID); } set { SetPropertyValue(_RDSGatewayID, value); } }
        public string RDSGatewayName { get { return GetPropertyValue<string>(_RDSGatewayName); } set { SetPropertyValue(_RDSGatewayName, value); } }

        /// <summary>
        /// The management endpoint settings. Only ManagementEndpointID is read in this file, by
        /// HasManagementEndpoint.
        /// </summary>
        public bool ManagementEndpointFromParent { get { return GetPropertyValue<bool>(_ManagementEndpointFromParent); } set { SetPropertyValue(_ManagementEndpointFromParent, value); } }
        public Guid ManagementEndpointID { get { return GetPropertyValue<Guid>(_ManagementEndpointID); } set { SetPropertyValue(_ManagementEndpointID, value); } }
        public string ManagementEndpointName { get { return GetPropertyValue<string>(_ManagementEndpointName); } set { SetPropertyValue(_ManagementEndpointName, value); } }

        /// <summary>
        /// The secure gateway settings. SecureGatewayID drives the list info and the name lookup.
        /// SecureGatewayName is stored separately and never set from that lookup here.
        /// </summary>
        public bool SecureGatewayFromParent { get { return GetPropertyValue<bool>(_SecureGatewayFromParent); } set { SetPropertyValue(_SecureGatewayFromParent, value); } }
        public int SecureGatewayUsageMode { get { return GetPropertyValue<int>(_SecureGatewayUsageMode); } set { SetPropertyValue(_SecureGatewayUsageMode, value); } }
        public Guid SecureGatewayID { get { return GetPropertyValue<Guid>(_SecureGatewayID); } set { SetPropertyValue(_SecureGatewayID, value); } }
        public string SecureGatewayName { get { return GetPropertyValue<string>(_SecureGatewayName); } set { SetPropertyValue(_SecureGatewayName, value); } }
        #endregion

        #region Private Constants

        /// <summary>
        /// The static descriptors give each property its key (the nameof of the property), UI
        /// category, friendly name, default value and sort order within that category. Static
        /// initializers run in textual order, so any descriptor passed as another one's parent must
        /// be declared above it.
        /// </summary>
        private static readonly RoyalProperty<bool> _PreConnectTaskFromParent = new RoyalProperty<bool>(nameof(PreConnectTaskFromParent), false) { DefaultValue = false, Category = "Connect Task", FriendlyName = "Use Task from Parent", SortOrder = 10 };
        /// <summary>
        /// Defaults to AssignedByID, so a new object with an empty stored ID looks up Guid.Empty
        /// and resolves to an empty connect-task name.
        /// </summary>
        private static readonly RoyalProperty<int> _PreConnectTaskMode = new RoyalProperty<int>(nameof(PreConnectTaskMode), _PreConnectTaskFromParent) { DefaultValue = (int)TaskUsageMode.AssignedByID, Category = "Connect Task", FriendlyName = "Connect Task Mode", SortOrder = 15 };
        private static readonly RoyalProperty<string> _PreConnectTaskName = new RoyalProperty<string>(nameof(PreConnectTaskName), _PreConnectTaskFromParent) { DefaultValue = string.Empty, Category = "Connect Task", FriendlyName = "Task Name", SortOrder = 20 };
        /// <summary>
        /// Marked IsIdReferenceField, like every other Guid descriptor here.
        /// </summary>
        private static readonly RoyalProperty<Guid> _PreConnectTaskId = new RoyalProperty<Guid>(nameof(PreConnectTaskId), _PreConnectTaskFromParent) { DefaultValue = Guid.Empty, Category = "Connect Task", FriendlyName = "Task ID", SortOrder = 30, IsIdReferenceField = true };
        private static readonly RoyalProperty<bool> _PreConnectTaskWait = new RoyalProperty<bool>(nameof(PreConnectTaskWait), _PreConnectTaskFromParent) { DefaultValue = false, Category = "Connect Task", FriendlyName = "Wait for Completion", SortOrder = 40 };
        private static readonly RoyalProperty<bool> _PreConnectTaskConditionFirst = new RoyalProperty<bool>(nameof(PreConnectTaskConditionFirst), _PreConnectTaskFromParent) { DefaultValue = false, Category = "Connect Task", FriendlyName = "Execute for First Connection in Folder", SortOrder = 50 };
        private static readonly RoyalProperty<bool> _PreConnectTaskConditionAbort = new RoyalProperty<bool>(nameof(PreConnectTaskConditionAbort), _PreConnectTaskFromParent) { DefaultValue = false, Category = "Connect Task", FriendlyName = "Abort when Task Fails", SortOrder = 60 };

        /// <summary>
        /// Each …FromParent descriptor takes false as its second argument, while the fields in its
        /// group take the descriptor itself. This links every group member to its controlling flag.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialFromParent = new RoyalProperty<bool>(nameof(CredentialFromParent), false) { DefaultValue = false, Category = "Credentials", FriendlyName = "Use Credential from Parent", SortOrder = 10 };
        /// <summary>
        /// Automatic logon is the only credential flag that defaults to true. The others start
        /// false, zero or empty.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialAutologon = new RoyalProperty<bool>(nameof(CredentialAutologon), _CredentialFromParent) { DefaultValue = true, Category = "Credentials", FriendlyName = "Automatic Logon", SortOrder = 20 };
        private static readonly RoyalProperty<int> _CredentialMode = new RoyalProperty<int>(nameof(CredentialMode), _CredentialFromParent) { DefaultValue = 0, Category = "Credentials", FriendlyName = "Credential Mode", SortOrder = 30 };
        private static readonly RoyalProperty<string> _CredentialName = new RoyalProperty<string>(nameof(CredentialName), _CredentialFromParent) { DefaultValue = string.Empty, Category = "Credentials", FriendlyName = "Credential Name", SortOrder = 40 };
        private static readonly RoyalProperty<Guid> _CredentialId = new RoyalProperty<Guid>(nameof(CredentialId), _CredentialFromParent) { DefaultValue = Guid.Empty, Category = "Credentials", FriendlyName = "Credential ID", SortOrder = 50, IsIdReferenceField = true };
        private static readonly RoyalProperty<string> _CredentialUsername = new RoyalProperty<string>(nameof(CredentialUsername), _CredentialFromParent) { DefaultValue = string.Empty, Category = "Credentials", FriendlyName = "Username", SortOrder = 60 };
        /// <summary>
        /// Protected rather than private, so derived types can reach it. It also appears in
        /// LocalPasswordProperties, which registers it in the separate password table.
        /// </summary>
        protected static readonly RoyalPasswordProperty _CredentialPassword = new RoyalPasswordProperty(nameof(CredentialPassword), _CredentialFromParent) { DefaultValue = string.Empty, Category = "Credentials", FriendlyName = "Password", SortOrder = 70 };

        /// <summary>
        /// Built with only a name and no parent descriptor, unlike the credential fields above. The
        /// same holds for the three descriptors that follow.
        /// </summary>
        private static readonly RoyalProperty<int> _CredentialKeyMode = new RoyalProperty<int>(nameof(CredentialKeyMode)) { DefaultValue = 0, Category = "Credentials", FriendlyName = "Key Mode", SortOrder = 75 };
        private static readonly RoyalProperty<string> _CredentialKeyFile = new RoyalProperty<string>(nameof(CredentialKeyFile)) { DefaultValue = string.Empty, Category = "Credentials", FriendlyName = "Key File", SortOrder = 80 };
        private static readonly RoyalProperty<byte[]> _CredentialKeyContent = new RoyalProperty<byte[]>(nameof(CredentialKeyContent)) { DefaultValue = new byte[0], Category = "Credentials", FriendlyName = "Key Content", SortOrder = 85 };
        /// <summary>
        /// Protected like _CredentialPassword, and also listed in LocalPasswordProperties. It has
        /// no parent descriptor.
        /// </summary>
        protected static readonly RoyalPasswordProperty _CredentialPassphrase = new RoyalPasswordProperty(nameof(CredentialPassphrase)) { DefaultValue = string.Empty, Category = "Credentials", FriendlyName = "Passphrase", SortOrder = 90 };


        /// <summary>
        /// The disconnect group uses its own parent flag and the same AssignedByID default for its
        /// mode as the connect group.
        /// </summary>
        private static readonly RoyalProperty<bool> _PostDisconnectTaskFromParent = new RoyalProperty<bool>(nameof(PostDisconnectTaskFromParent), false) { DefaultValue = false, Category = "Disconnect Task", FriendlyName = "Use Task from Parent", SortOrder = 10 };
        private static readonly RoyalProperty<int> _PostDisconnectTaskMode = new RoyalProperty<int>(nameof(PostDisconnectTaskMode), _PostDisconnectTaskFromParent) { DefaultValue = (int)TaskUsageMode.AssignedByID, Category = "Disconnect Task", FriendlyName = "Disconnect Task Mode", SortOrder = 15 };
        private static readonly RoyalProperty<string> _PostDisconnectTaskName = new RoyalProperty<string>(nameof(PostDisconnectTaskName), _PostDisconnectTaskFromParent) { DefaultValue = string.Empty, Category = "Disconnect Task", FriendlyName = "Task Name", SortOrder = 20 };
        private static readonly RoyalProperty<Guid> _PostDisconnectTaskId = new RoyalProperty<Guid>(nameof(PostDisconnectTaskId), _PostDisconnectTaskFromParent) { DefaultValue = Guid.Empty, Category = "Disconnect Task", FriendlyName = "Task ID", SortOrder = 30, IsIdReferenceField = true };
        private static readonly RoyalProperty<bool> _PostDisconnectTaskWait = new RoyalProperty<bool>(nameof(PostDisconnectTaskWait), _PostDisconnectTaskFromParent) { DefaultValue = false, Category = "Disconnect Task", FriendlyName = "Wait for Completion", SortOrder = 40 };
        private static readonly RoyalProperty<bool> _PostDisconnectTaskConditionLast = new RoyalProperty<bool>(nameof(PostDisconnectTaskConditionLast), _PostDisconnectTaskFromParent) { DefaultValue = false, Category = "Disconnect Task", FriendlyName = "Execute for Last Connection in Folder", SortOrder = 50 };

        /// <summary>
        /// The key sequence starts disabled. Its mode starts at 0, and which KeySequenceUsageMode
        /// that is depends on how the enum is defined.
        /// </summary>
        private static readonly RoyalProperty<bool> _KeySequenceFromParent = new RoyalProperty<bool>(nameof(KeySequenceFromParent), false) { DefaultValue = false, Category = "Key Sequence", FriendlyName = "Use Key Sequence from Parent", SortOrder = 10 };
        private static readonly RoyalProperty<bool> _KeySequenceEnabled = new RoyalProperty<bool>(nameof(KeySequenceEnabled), _KeySequenceFromParent) { DefaultValue = false, Category = "Key Sequence", FriendlyName = "Enabled", SortOrder = 20 };
        private static readonly RoyalProperty<int> _KeySequenceMode = new RoyalProperty<int>(nameof(KeySequenceMode), _KeySequenceFromParent) { DefaultValue = 0, Category = "Key Sequence", FriendlyName = "Key Sequence Mode", SortOrder = 30 };
        private static readonly RoyalProperty<string> _KeySequence = new RoyalProperty<string>(nameof(KeySequence), _KeySequenceFromParent) { DefaultValue = string.Empty, Category = "Key Sequence", FriendlyName = "Key Sequence", SortOrder = 40 };
        private static readonly RoyalProperty<Guid> _KeySequenceId = new RoyalProperty<Guid>(nameof(KeySequenceId), _KeySequenceFromParent) { DefaultValue = Guid.Empty, Category = "Key Sequence", FriendlyName = "Key Sequence Task ID", SortOrder = 50, IsIdReferenceField = true };
        private static readonly RoyalProperty<string> _KeySequenceName = new RoyalProperty<string>(nameof(KeySequenceName), _KeySequenceFromParent) { DefaultValue = string.Empty, Category = "Key Sequence", FriendlyName = "Key Sequence Task Name", SortOrder = 60 };

        private static readonly RoyalProperty<bool> _RDSGatewayFromParent = new RoyalProperty<bool>(nameof(RDSGatewayFromParent), false) { DefaultValue = false, Category = "Remote Desktop Gateway", FriendlyName = "Use Remote Desktop Gateway from Parent", SortOrder = 10 };
        private static readonly RoyalProperty<int> _RDSGatewayUsageMode = new RoyalProperty<int>(nameof(RDSGatewayUsageMode), _RDSGatewayFromParent) { DefaultValue = 0, Category = "Remote Desktop Gateway", FriendlyName = "Remote Desktop Gateway Mode", SortOrder = 20 };
        private static readonly RoyalProperty<Guid> _RDSGatewayID = new RoyalProperty<Guid>(nameof(RDSGatewayID), _RDSGatewayFromParent) { DefaultValue = Guid.Empty, Category = "Remote Desktop Gateway", FriendlyName = "Remote Desktop Gateway ID", SortOrder = 30, IsIdReferenceField = true };
        private static readonly RoyalProperty<string> _RDSGatewayName = new RoyalProperty<string>(nameof(RDSGatewayName), _RDSGatewayFromParent) { DefaultValue = string.Empty, Category = "Remote Desktop Gateway", FriendlyName = "Remote Desktop Gateway Name", SortOrder = 40 };

        /// <summary>
        /// This group has no usage-mode field. Only the parent flag, the ID and the name are
        /// stored.
        /// </summary>
        private static readonly RoyalProperty<bool> _ManagementEndpointFromParent = new RoyalProperty<bool>(nameof(ManagementEndpointFromParent), false) { DefaultValue = false, Category = "Royal Server", FriendlyName = "Use Royal Server from Parent", SortOrder = 10 };
        private static readonly RoyalProperty<Guid> _ManagementEndpointID = new RoyalProperty<Guid>(nameof(ManagementEndpointID), _ManagementEndpointFromParent) { DefaultValue = Guid.Empty, Category = "Royal Server", FriendlyName = "Royal Server ID", SortOrder = 20, IsIdReferenceField = true };
        private static readonly RoyalProperty<string> _ManagementEndpointName = new RoyalProperty<string>(nameof(ManagementEndpointName), _ManagementEndpointFromParent) { DefaultValue = string.Empty, Category = "Royal Server", FriendlyName = "Royal Server Name", SortOrder = 30 };

        private static readonly RoyalProperty<bool> _SecureGatewayFromParent = new RoyalProperty<bool>(nameof(SecureGatewayFromParent), false) { DefaultValue = false, Category = "Secure Gateway", FriendlyName = "Use Secure Gateway from Parent", SortOrder = 10 };
        /// <summary>
        /// The default is set from the SecureGatewayUsage enum, while ListInfoSecureGatewayUsage
        /// switches on the raw numbers 0 and 1.
        /// </summary>
        private static readonly RoyalProperty<int> _SecureGatewayUsageMode = new RoyalProperty<int>(nameof(SecureGatewayUsageMode), _SecureGatewayFromParent) { DefaultValue = (int)SecureGatewayUsage.Never, Category = "Secure Gateway", FriendlyName = "Gateway Usage Mode", SortOrder = 20 };
        private static readonly RoyalProperty<Guid> _SecureGatewayID = new RoyalProperty<Guid>(nameof(SecureGatewayID), _SecureGatewayFromParent) { DefaultValue = Guid.Empty, Category = "Secure Gateway", FriendlyName = "Secure Gateway ID", SortOrder = 30, IsIdReferenceField = true };
        /// <summary>
        /// IsHiddenProperty is set only on this descriptor.
        /// </summary>
        private static readonly RoyalProperty<string> _SecureGatewayName = new RoyalProperty<string>(nameof(SecureGatewayName), _SecureGatewayFromParent) { DefaultValue = string.Empty, Category = "Secure Gateway", FriendlyName = "Secure Gateway Name", SortOrder = 40, IsHiddenProperty = true };


        #endregion

        #region Private Fields

        /// <summary>
        /// Keyed by each descriptor's Name, which equals the property name because of nameof. A
        /// collection initializer calls Add, so two entries with the same name throw when the type
        /// is first initialized. This table must be declared after every descriptor it lists, or it
        /// would read fields that are still null.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            { _PreConnectTaskFromParent.Name, _PreConnectTaskFromParent },
            { _PreConnectTaskMode.Name, _PreConnectTaskMode },
            { _PreConnectTaskName.Name, _PreConnectTaskName },
            { _PreConnectTaskId.Name, _PreConnectTaskId },
            { _PreConnectTaskWait.Name, _PreConnectTaskWait },
            { _PreConnectTaskConditionFirst.Name, _PreConnectTaskConditionFirst },
            { _PreConnectTaskConditionAbort.Name, _PreConnectTaskConditionAbort },
            { _CredentialFromParent.Name, _CredentialFromParent },
            { _CredentialAutologon.Name, _CredentialAutologon },
            { _CredentialMode.Name, _CredentialMode },
            { _CredentialName.Name, _CredentialName },
            { _CredentialId.Name, _CredentialId },
            { _CredentialUsername.Name, _CredentialUsername },
            { _CredentialPassword.Name, _CredentialPassword },
            { _CredentialKeyMode.Name, _CredentialKeyMode },
            { _CredentialKeyFile.Name, _CredentialKeyFile },
            { _CredentialKeyContent.Name, _CredentialKeyContent },
            { _CredentialPassphrase.Name, _CredentialPassphrase },
            { _PostDisconnectTaskFromParent.Name, _PostDisconnectTaskFromParent },
            { _PostDisconnectTaskMode.Name, _PostDisconnectTaskMode },
            { _PostDisconnectTaskName.Name, _PostDisconnectTaskName },
            { _PostDisconnectTaskId.Name, _PostDisconnectTaskId },
            { _PostDisconnectTaskWait.Name, _PostDisconnectTaskWait },
            { _PostDisconnectTaskConditionLast.Name, _PostDisconnectTaskConditionLast },
            { _KeySequenceFromParent.Name, _KeySequenceFromParent },
            { _KeySequenceEnabled.Name, _KeySequenceEnabled },
            { _KeySequenceMode.Name, _KeySequenceMode },
            { _KeySequence.Name, _KeySequence },
            { _KeySequenceId.Name, _KeySequenceId },
            { _KeySequenceName.Name, _KeySequenceName },
            { _RDSGatewayFromParent.Name, _RDSGatewayFromParent },
            { _RDSGatewayUsageMode.Name, _RDSGatewayUsageMode },
            { _RDSGatewayID.Name, _RDSGatewayID },
            { _RDSGatewayName.Name, _RDSGatewayName},
            { _ManagementEndpointFromParent.Name, _ManagementEndpointFromParent },
            { _ManagementEndpointID.Name, _ManagementEndpointID },
            { _ManagementEndpointName.Name, _ManagementEndpointName },
            { _SecureGatewayFromParent.Name, _SecureGatewayFromParent },
            { _SecureGatewayUsageMode.Name, _SecureGatewayUsageMode },
            { _SecureGatewayID.Name, _SecureGatewayID },
            { _SecureGatewayName.Name, _SecureGatewayName }
        };

        /// <summary>
        /// Built once by the first InitializeProperties call and then shared by every instance.
        /// Being protected and static, it belongs to this class rather than to each object.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Lists only the two password descriptors. It is merged with RoyalBase.PasswordProperties
        /// the same way the full table is merged.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
            { _CredentialPassword.Name, _CredentialPassword },
            { _CredentialPassphrase.Name, _CredentialPassphrase }
        };

        /// <summary>
        /// Filled lazily in InitializeProperties, like AllProperties, and then reused for every
        /// later instance.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion
        /// <summary>
        /// Runs the base initialization first. It then builds the merged static tables the first
        /// time it is called and assigns them to the instance's registered tables on every call.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            if (AllProperties == null)
            {
                // Copies the base table into a new dictionary, so the merge never changes
                // RoyalBase.AllProperties.
                Dictionary<string, RoyalPropertyBase> mergedProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties);
                foreach (var propItem in LocalProperties.ToList())
                {
                    // The indexer overwrites instead of throwing, so a local descriptor whose name
                    // matches a base one replaces it in the merged table.
                    mergedProperties[propItem.Key] = propItem.Value;
                }
                // Assigned only after the merge is complete. After this the null check fails and
                // later instances skip the rebuild.
                AllProperties = mergedProperties;
            }
            // Runs on every construction, including those that found the table already built, so
            // each instance ends up pointing at the same merged table.
            RegisteredProperties = AllProperties;


            if (PasswordProperties == null)
            {
                // Same pattern for passwords: start from a copy of the base password table, then
                // add or replace the local password descriptors by name.
                Dictionary<string, RoyalPasswordProperty> mergedProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties);
                foreach (var propItem in LocalPasswordProperties.ToList())
                {
                    mergedProperties[propItem.Key] = propItem.Value;
                }
                PasswordProperties = mergedProperties;
            }
            // Registers the shared password table on this instance.
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
