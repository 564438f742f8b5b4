using System;
using System.Security.Cryptography;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        private bool? _signatureVerified;

        public IRoyalSecurityInterface SecurityInterface { get; } = new RoyalSecurityInterface();

        public IRoyalSecurityInterface SecurityInterfaceLegacy { get; } = new RoyalSecurityInterfaceLegacy();

        /// <summary>
        /// Asks handlers about a security feature that the document's lockdown turns on; a
        /// handler may set Value to false.
        /// </summary>
        public event EventHandler<RoyalSecurityEventArgs> SecurityFeature;

        /// <summary>
        /// Encrypts a password value with the object's document: its password, or the library's
        /// own key when it has none (or the object has no document yet). Empty stays empty.
        /// </summary>
        internal void EncryptValue(RoyalEventArgs e)
        {
            var document = e.RoyalObject.GetDocument();
            var password = document?.Password ?? string.Empty;
            e.EncryptedValue = string.IsNullOrEmpty(e.DecryptedValue)
                ? string.Empty
                : (document?.SecurityInterface ?? SecurityInterface).Encrypt(e.DecryptedValue, string.IsNullOrEmpty(password), password);
        }

        /// <summary>
        /// Decrypts with PasswordOld, the password the values were last encrypted with:
        /// ReEncryptPasswords reads under it, writes under Password and then makes the two equal.
        /// </summary>
        internal void DecryptValue(RoyalEventArgs e)
        {
            var document = e.RoyalObject.GetDocument();
            var password = document?.PasswordOld ?? string.Empty;
            e.DecryptedValue = string.IsNullOrEmpty(e.EncryptedValue)
                ? string.Empty
                : (document?.SecurityInterface ?? SecurityInterface).Decrypt(e.EncryptedValue, string.IsNullOrEmpty(password), password);
        }

        /// <summary>
        /// The integrity check of encryption mode 2, run once per store: the current security
        /// interface must give back a random value encrypted with a random password, refuse a
        /// copy with one bit flipped and the wrong password, and verify a password hash only for
        /// its own password.
        /// </summary>
        public bool VerifySignature()
        {
            if (_signatureVerified == null)
            {
                try
                {
                    var value = RandomNumberGenerator.GetBytes(32);
                    var password = Convert.ToBase64String(RandomNumberGenerator.GetBytes(12));
                    var encrypted = SecurityInterface.Encrypt(value, false, password);
                    var tampered = (byte[])encrypted.Clone();
                    tampered[^1] ^= 1;
                    var hash = SecurityInterface.GetPasswordHash(password);
                    _signatureVerified = SecurityInterface.Decrypt(encrypted, false, password).AsSpan().SequenceEqual(value)
                                         && !SecurityInterface.TryDecrypt(tampered, password)
                                         && !SecurityInterface.TryDecrypt(encrypted, password + "x")
                                         && SecurityInterface.VerifyPassword(hash, password)
                                         && !SecurityInterface.VerifyPassword(hash, password + "x");
                }
                catch (Exception)
                {
                    _signatureVerified = false;
                }
            }

            return _signatureVerified.Value;
        }

        /// <summary>
        /// A feature is on while the document is locked down and its lockdown lists the feature
        /// (by its name), unless a SecurityFeature handler sets Value to false.
        /// </summary>
        public bool SecurityFeatureEnabled(DallaRex document, SecurityFeatures feature)
        {
            if (!document.IsCurrentlyLockedDown() || !document.IsFeatureLockdownConfigured(feature.ToString()))
            {
                return false;
            }

            var e = new RoyalSecurityEventArgs(document, feature);
            SecurityFeature?.Invoke(this, e);
            return e.Value;
        }
    }
}
