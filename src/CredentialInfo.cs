#region <<Using Statements>>

using System;

#endregion <<Using Statements>>

namespace TaltaBex
{
    /// <summary>
    /// Provides information about the Username, Password, Keyfile (by content or path), and Passphrase
    /// which will be used when connecting to a service (RoyalToolConnector, SecretServer, etc.).
    /// </summary>
    public class CredentialInfo
    {
        /// <summary>
        /// The Username. If the credential is not found in Royal, this will contain the raw value
        /// of the Username. Since <see cref="CredentialInfo"/> is a readonly wrapper for the Username,
        /// this property does <b>not</b> set Royal's Username.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The Password. If the credential is not found in Royal, this will contain the raw value
        /// of the Password. Since <see cref="CredentialInfo"/> is a readonly wrapper for the Password,
        /// this property does <b>not</b> set Royal's Password.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// The Multi-Factor Authentication code if applicable, or an empty string if not.
        /// </summary>
        public string MfaCode { get; private set; }

        /// <summary>
        /// Whether the Multi-Factor Authentication code was Generated via TOTP or input directly by the user
        /// </summary>
        public bool MfaCodeGenerated { get; private set; }

        /// <summary>
        /// The Keyfile path. If the credential is not found in Royal, this will contain the raw value
        /// of the Keyfile path. If the credential is found in Royal, this will contain the path to the
        /// Keyfile located in Deployment temp directory. Since <see cref="CredentialInfo"/> is a readonly wrapper for the Keyfile path,
        /// this property does <b>not</b> set Royal's Keyfile path.
        /// </summary>
        public string Keyfile { get; private set; }

        /// <summary>
        /// The Keyfile content. Contains the raw data.
        /// </summary>
        public byte[] KeyContent { get; private set; }

        /// <summary>
        /// The Passphrase. If the credential is not found in Royal, this will contain the raw value
        /// of the Passphrase. Since <see cref="CredentialInfo"/> is a readonly wrapper for the Passphrase,
        /// this property does <b>not</b> set Royal's Passphrase.
        /// </summary>
        public string Passphrase { get; private set; }

        /// <summary>
        /// The CredentialID, or <see cref="Guid.Empty"/> if not resolved.
        /// </summary>
        public Guid CredentialID { get; private set; }

        /// <summary>
        /// Indicates whether the user canceled from choosing a specific provider, in which case none of the other fields are set.
        /// </summary>
        public bool Canceled { get; private set; }

        /// <summary>
        /// Whether the credential failed to resolve.
        /// </summary>
        public bool FailedToResolve { get; private set; }

        /// <summary>
        /// Exception encountered when trying to resolve the credential, if any.
        /// </summary>
        public Exception ResolveException { get; private set; }

        /// <summary>
        /// Returns the value of property <see cref="Keyfile"/> but with <see cref="Environment.ExpandEnvironmentVariables(string)"/>
        /// having been evaluated.
        /// </summary>
        public string KeyfileWithExpandedEnvironmentVariables
        {
            // Throws ArgumentNullException when Keyfile is null, as it is for instances built by
            // the cancel and failure constructors.
            get => Environment.ExpandEnvironmentVariables(Keyfile);
        }

        /// <summary>
        /// Used when cancelling credential picker/prompt.
        /// </summary>
        /// <param name="credentialId"></param>
        /// <param name="canceled"></param>
        public CredentialInfo(Guid credentialId, bool canceled)
        {
            // Only the ID and flag are set; every string property stays null rather than empty.
            CredentialID = credentialId;
            Canceled = canceled;
        }

        /// <summary>
        /// Used when failed to resolve secret fields.
        /// </summary>
        /// <param name="credentialId"></param>
        /// <param name="failedToResolve"></param>
        /// <param name="resolveException"></param>
        public CredentialInfo(Guid credentialId, bool failedToResolve, Exception resolveException)
        {
            // Credential values stay null; callers should check FailedToResolve and
            // ResolveException first.
            CredentialID = credentialId;
            FailedToResolve = failedToResolve;
            ResolveException = resolveException;
        }

        /// <summary>
        /// Initializes a new instance with the supplied parameters.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="keyfile"></param>
        /// <param name="keyContent"></param>
        /// <param name="passphrase"></param>
        /// <param name="credentialId"></param>
        /// <param name="canceled"></param>
        public CredentialInfo(string username, string password, string keyfile, byte[] keyContent, string passphrase, Guid credentialId, bool canceled = false)
        {
            // Parameters are stored as given, with no null-to-empty conversion.
            Username = username;
            Password = password;
            Keyfile = keyfile;
            KeyContent = keyContent;
            Passphrase = passphrase;
            CredentialID = credentialId;
            Canceled = canceled;
        }

        /// <summary>
        /// Initializes a new instance with the supplied parameters.
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        /// <param name="keyfile"></param>
        /// <param name="passphrase"></param>
        /// <param name="credentialId"></param>
        /// <param name="canceled"></param>
        public CredentialInfo(string username, string password, string keyfile, string passphrase, Guid credentialId, bool canceled = false)
            : this(username, password, keyfile, null, passphrase, credentialId, canceled)
        {
        }

        /// <summary>
        /// Initializes a new instance from an instance of <see cref="RoyalCredential"/>.
        /// </summary>
        /// <param name="credential"></param>
        public CredentialInfo(RoyalCredential credential)
            : this(credential.UserName, credential.Password, credential.PrivateKeyMode == KeyOptions.Path ? credential.PrivateKeyPath : string.Empty, credential.PrivateKeyMode == KeyOptions.Content ? credential.PrivateKeyContent : null, credential.Passphrase, credential.ID)
        {
        }

        /// <summary>
        /// An empty credential. Methods that can return <c>null</c> should not do so - use this instance instead.
        /// </summary>
        public static CredentialInfo Empty { get; } = new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty);

        /// <summary>
        /// Depending on the credential properties <see cref="RoyalCredential.MfaConfiguration"/>, <see cref="RoyalCredential.MfaTemplate"/> and <see cref="RoyalCredential.MfaProperty"/>
        /// this method will modify this instance's <see cref="Username"/> or <see cref="Password"/>, depending on whether <see cref="MfaCode"/>
        /// is not empty or <c>null</c>.
        /// </summary>
        /// <param name="credential"></param>
        public void ApplyMfaCode(RoyalCredential credential)
        {
            // Nothing is applied without a code, so calling this before SetMfaCode leaves the
            // credential unchanged.
            if (string.IsNullOrEmpty(MfaCode))
                return;

            // Only these two MFA modes put the code into the username or password; any other mode
            // leaves both unchanged.
            if (credential.MfaConfiguration != MfaOptions.ManualEntryRequired && credential.MfaConfiguration != MfaOptions.AutomaticTotp)
                return;

            // The code is substituted first and then the original value replaces {Value}; e.g.
            // template "{Value}{MfaCode}", password "pw" and code "123456" give "pw123456".
            var mfaTemplate = credential.MfaTemplate.Replace("{MfaCode}", MfaCode);

            // Any other MfaProperty leaves both fields unchanged. Calling this twice applies the
            // template again to the already changed value.
            switch (credential.MfaProperty)
            {
                case MfaProperty.Username:
                    Username = mfaTemplate.Replace("{Value}", Username);
                    break;
                case MfaProperty.Password:
                    Password = mfaTemplate.Replace("{Value}", Password);
                    break;
            }
        }

        /// <summary>
        /// Used to set an MFA code, or to prohibit caching of an MFA code already cached that must not be reused. Mainly used when using TOTP.
        /// </summary>
        /// <param name="mfaCode"></param>
        /// <param name="generated"></param>
        public void SetMfaCode(string mfaCode, bool generated)
        {
            // Passing null or empty clears the code, so a later ApplyMfaCode does nothing.
            MfaCode = mfaCode;
            MfaCodeGenerated = generated;
        }
    }
}
