using System;
using System.Collections.Generic;

namespace TaltaBex
{
    /// <summary>
    /// Contains event arguments for the DallaRex events of the RoyalStore.
    /// </summary>
    public class RoyalEventArgs : EventArgs
    {
        /// <summary>
        /// The fields override values derived from RoyalObject; while unset, the getters below fall
        /// back to that object.
        /// </summary>
        private RoyalStore _royalStore;
        private RoyalFolder _royalFolder;
        private DallaRex _dallaRex;

        /// <summary>
        /// Gets or sets the royal store.
        /// </summary>
        /// <value>The royal store.</value>
        public RoyalStore RoyalStore
        {
            get
            {
                // Falls back to the object's store; throws NullReferenceException when neither
                // this nor RoyalObject is set.
                if (_royalStore == null)
                    return RoyalObject.Store;

                return _royalStore;
            }

            set { _royalStore = value; }
        }

        /// <summary>
        /// Gets or sets the royal folder.
        /// </summary>
        /// <value>The royal folder.</value>
        public RoyalFolder RoyalFolder
        {
            get
            {
                // Unlike DallaRex, this getter does not check RoyalObject for null before
                // using it.
                if (_royalFolder == null)
                    return RoyalObject.GetParent();

                return _royalFolder;
            }
            set { _royalFolder = value; }
        }

        /// <summary>
        /// Gets or sets the dallarex.
        /// </summary>
        /// <value>The dallarex.</value>
        public DallaRex DallaRex
        {
            get
            {
                // Returns null when neither a document nor an object is available, which
                // VerifyPassword uses to choose the raw-file path.
                if (_dallaRex == null && RoyalObject != null)
                    return RoyalObject.GetDocument();

                return _dallaRex;
            }

            set { _dallaRex = value; }
        }

        /// <summary>
        /// Gets or sets the royal object.
        /// </summary>
        /// <value>The royal object.</value>
        public TaltaBex.RoyalBase RoyalObject { get; set; }

        /// <summary>
        /// Gets or sets the royal objects.
        /// </summary>
        /// <value>The royal objects.</value>
        public List<RoyalBase> RoyalObjects { get; set; }

        /// <summary>
        /// Gets or sets the app close reason.
        /// </summary>
        /// <value>The app close reason.</value>
        public bool AppCloseReason { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is cancel.
        /// </summary>
        /// <value><c>true</c> if cancel; otherwise, <c>false</c>.</value>
        public bool Cancel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [fix reference ids].
        /// </summary>
        /// <value><c>true</c> if [fix reference ids]; otherwise, <c>false</c>.</value>
        public bool FixReferenceIds { get; set; }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public string Command { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [cross document move].
        /// </summary>
        /// <value><c>true</c> if [cross document move]; otherwise, <c>false</c>.</value>
        public bool CrossDocumentMove { get; set; }

        /// <summary>
        /// Gets or sets the object count.
        /// </summary>
        /// <value>The object count.</value>
        public int ObjectCount { get; set; }

        /// <summary>
        /// Gets or sets the state of the progress.
        /// </summary>
        /// <value>The state of the progress.</value>
        public ProgressStates ProgressState { get; set; }

        /// <summary>
        /// Gets or sets the type of the progress.
        /// </summary>
        /// <value>The type of the progress.</value>
        public ProgressTypes ProgressType { get; set; }

        /// <summary>
        /// Gets or sets the progress.
        /// </summary>
        /// <value>The progress.</value>
        public int Progress { get; set; }

        /// <summary>
        /// Gets or sets the decrypted value.
        /// </summary>
        /// <value>The decrypted value.</value>
        public string DecryptedValue { get; set; }

        /// <summary>
        /// Gets or sets the encrypted value.
        /// </summary>
        /// <value>The encrypted value.</value>
        public string EncryptedValue { get; set; }

        /// <summary>
        /// List of credential IDs, which should have their username and password resolved. If all ways are exhausted
        /// the user should be prompted.
        /// </summary>
        public List<Guid> CredentialIDs { get; set; }

        /// <summary>
        /// While resolving credentials, this property will indicate <i>why</i> a prompt is about to be shown.
        /// This property should be checked in the prompt event handler, so that the application may choose how
        /// to prompt the user.
        /// 
        /// If <see cref="PromptReason"/> is <see cref="PromptReasons.InvalidCredentials"/> and the password
        /// is empty, this was caused by <i>Save Password</i>. If <see cref="PromptReason"/> is
        /// <see cref="PromptReasons.InvalidCredentials"/> and the password is <b>not</b> empty or
        /// <see cref="PromptReasons.CredentialNotFound"/>, this was caused by something else, such as contacting an
        /// external service.
        /// </summary>
        public PromptReasons PromptReason { get; set; }

        /// <summary>
        /// <see cref="CredentialIDs"/> is used to pick the correct credential needed to provide the above mentioned
        /// username and password. Will be used (if not <see cref="Guid.Empty"/>) to retrieve a username and password
        /// from the list provided in <see cref="CredentialIDs"/>. Will be set by RoyalDocu if the prompt has been canceled and
        /// and <see cref="Cancel"/> is true.
        /// 
        /// Clients may also use this property to indicate that a username and password was chosen. They may 
        /// (but are not required to) provide a <i>username</i> and <i>password</i>. If they do not, the prompt
        /// will be re-shown (this, however, may cause a never-ending cycle if the wrong ID is chosen).
        /// </summary>
        public Guid SelectedCredential { get; set; }

        /// <summary>
        /// A username may be provided. This username may be overridden by username from a matching secret
        /// (see property <see cref="SelectedCredential"/>. However, if providing a password, the
        /// username must also match the password.
        /// </summary>
        public string SelectedUsername { get; set; }

        /// <summary>
        /// A password may be provided. This password may be overridden by a password from a matching secret
        /// (see property <see cref="SelectedCredential"/>. However, if providing a password, the username
        /// should also be considered.
        /// </summary>
        public string SelectedPassword { get; set; }

        /// <summary>
        /// If any error occurred, this property will contain the error which was blocking a prompt from showing.
        /// </summary>
        public System.Exception LastException { get; set; }


        /// <summary>
        /// Gets or sets the Document Filename
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the Document Raw Data
        /// </summary>
        public byte[] FileContent { get; set; }

        /// <summary>
        /// Gets or sets the Document Encryption Mode (Currently supported values: PLAIN / AES / TWOFISH / PGP / FIPS)
        /// </summary>
        public int DocumentEncryptionMode { get; set; }

        /// <summary>
        /// Gets or sets the Document Container Configuration
        /// </summary>
        internal SecureContainerConfiguration ContainerConfig { get; set; }

        /// <summary>
        /// Gets or sets whether the password in the callback can be used for subsequent document.
        /// </summary>
        public bool AllowPasswordForReuse { get; set; }

        /// <summary>
        /// Determines whether the requested password is an Add password. Currently AES Private Key works this way.
        /// </summary>
        public bool IsAddOperation { get; set; }

        /// <summary>
        /// Determines if the requested password is Lockdown password or not.
        /// </summary>
        public bool IsLockdownPasswordPrompt { get; set; }

        /// <summary>
        /// Determines whether the saved password and the in-memory password
        /// for this document does not match.
        /// </summary>
        public bool SavedDocumentPasswordDoesNotMatchInMemoryPassword { get; set; }

        /// <summary>
        /// The password hash required when evaluating Document password
        /// if it does not match the in-memory password of document
        /// </summary>
        internal string SavedDocumentPasswordHash { get; set; }

        /// <summary>
        /// Readonly wrapper for Password, MFA Code, Private Key path, Passphrase, and ID of the Credential which
        /// is to be used to decrypt the database. If the secret is not found in the provided credential list
        /// and TaltaBex is allowed to prompt, this will represent HOW TaltaBex failed when searching for the secret. If null,
        /// no secret was found, but the user was prompted.
        /// 
        /// Caller should not do anything more than inspecting this when a <see cref="CredentialIDs"/> is used.
        ///
        /// <b>NOTE</b> This property may be <c>null</c>.
        /// </summary>
        [Obsolete("Use property SelectedCredential instead. That one is cross-platform ready.")]
        public CredentialInfo ResolvedCredential { get; set; }

        /// <summary>
        /// When showing a credential provider prompt in a resolve secret field event, we also need to know what object we are
        /// prompting on behalf of when there are dynamic token support in the secret.
        /// </summary>
        public RoyalBase DynamicCredentialTargetObject { get; set; }

        public bool VerifyPassword(string password)
        {
            bool verified = false;

            // When the saved password differs from the in-memory one, the candidate is checked
            // against the saved hash rather than the document's current password.
            if (SavedDocumentPasswordDoesNotMatchInMemoryPassword &&
                DallaRex != null)
            {
                try
                {
                    // A hashing or verification failure counts as a rejected password and is kept
                    // in LastException for the prompt handler.
                    verified = DallaRex.SecurityInterface.VerifyPassword(SavedDocumentPasswordHash, password);
                }
                catch (Exception ex)
                {
                    verified = false;
                    LastException = ex;
                }
            }
            else if (DallaRex != null)
            {
                verified = DallaRex.VerifyPassword(password);
            }
            else
            {
                try
                {
                    // With no document loaded, the password is proven by opening the raw file
                    // content; on success the container configuration is kept for later use.
                    ContainerConfig = RoyalStore.SecurityInterface.GetSecureContainerFromRawData(FileContent, password);
                    verified = true;
                }
                catch (Exception ex)
                {
                    verified = false;
                    LastException = ex;
                }
            }

            // Only a verified password is stored, so SelectedPassword is left as it was after a
            // failed attempt.
            if (verified) { SelectedPassword = password; }

            return verified;
        }

        public bool VerifyLockdownPassword(string password)
        {
            bool verified = false;

            // Without a document there is nothing to check against, so the lockdown password is
            // always rejected.
            if (DallaRex != null)
            {
                verified = DallaRex.VerifyLockdownPassword(password);
            }

            return verified;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoyalEventArgs"/> class.
        /// </summary>
        /// <param name="royalObject">The royal object.</param>
        public RoyalEventArgs(RoyalBase royalObject)
        {
            RoyalObject = royalObject;
            Cancel = false;
            Command = string.Empty;
            FileName = string.Empty;
            AppCloseReason = false;
            // Password reuse is allowed by default in every constructor; handlers must clear it to
            // prevent reuse.
            AllowPasswordForReuse = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoyalEventArgs"/> class.
        /// </summary>
        /// <param name="royalObject">The royal object.</param>
        /// <param name="command">The command.</param>
        public RoyalEventArgs(RoyalBase royalObject, string command)
        {
            // Unlike the first constructor, FileName is left null here and in the progress
            // constructor.
            RoyalObject = royalObject;
            Cancel = false;
            Command = command;
            AppCloseReason = false;
            AllowPasswordForReuse = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RoyalEventArgs"/> class.
        /// </summary>
        /// <param name="royalObject">The royal object.</param>
        /// <param name="objectCount">The object count.</param>
        /// <param name="progress">The progress.</param>
        public RoyalEventArgs(RoyalBase royalObject, int objectCount, int progress)
        {
            RoyalObject = royalObject;
            ObjectCount = objectCount;
            Progress = progress;
            Cancel = false;
            AllowPasswordForReuse = true;
        }
    }
}
