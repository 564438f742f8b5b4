using System.Security.Cryptography;
using TaltaBex;
using Xunit;

namespace TaltaBex.Tests
{
    public class DocumentTests
    {
        private static (RoyalStore, DallaRex, RoyalCredential) NewDocument(string password = "")
        {
            var store = StoreTests.NewStore();
            var document = store.CreateNewDallaRex("Doc");
            document.Password = password;
            document.ReEncryptPasswords();
            var credential = StoreTests.Add<RoyalCredential>(store, document, RoyalCredential.ObjectTypeName, "Admin");
            credential.Password = "s3cret";
            return (store, document, credential);
        }

        [Fact]
        public void J6_PasswordsAreEncryptedWithTheDocumentPasswordAndReEncryptedOnChange()
        {
            var (_, document, credential) = NewDocument("pw");
            var stored = credential.KeyValueStoreGet("Password");

            Assert.DoesNotContain("s3cret", stored);
            Assert.Equal("s3cret", credential.Password);
            Assert.True(document.VerifyPassword("pw"));
            Assert.False(document.VerifyPassword("other"));

            document.Password = "new";
            document.ReEncryptPasswords();
            Assert.Equal("s3cret", credential.Password);
            Assert.True(document.VerifyPassword("new"));
            Assert.False(document.VerifyPassword("pw"));
            Assert.True(document.DocumentPasswordChangedAndNotYetSaved);

            // A value encrypted under the old password no longer decrypts.
            credential.KeyValueStoreSet("Password", stored);
            Assert.ThrowsAny<CryptographicException>(() => credential.Password);
        }

        [Fact]
        public void EncryptionModesChangeTheInterfaceAndModeTwoNeedsAPassword()
        {
            var (store, document, credential) = NewDocument();
            Assert.True(document.ContainsSensitiveDataButNoEncryptionPassword());
            Assert.Same(store.SecurityInterfaceLegacy, document.SecurityInterface);
            Assert.Throws<RoyalSecurityException>(() => document.ChangeEncryptionMode(DocumentEncryptionModes.Rtsz));

            var legacy = credential.KeyValueStoreGet("Password");
            document.ChangeEncryptionMode(DocumentEncryptionModes.Xml);
            Assert.Same(store.SecurityInterface, document.SecurityInterface);
            Assert.NotEqual(legacy, credential.KeyValueStoreGet("Password"));
            Assert.Equal("s3cret", credential.Password);

            document.Password = "pw";
            document.ReEncryptPasswords();
            document.ChangeEncryptionMode(DocumentEncryptionModes.Rtsz);
            Assert.True(store.VerifySignature());
            Assert.Equal("s3cret", credential.Password);
            Assert.False(document.ContainsSensitiveDataButNoEncryptionPassword());
            Assert.True(store.SecurityInterface.VerifyPassword(document.PasswordHash, "pw"));
        }

        [Fact]
        public void J7_LockdownTurnsFeaturesOnUntilItsPasswordIsGiven()
        {
            var (store, document, _) = NewDocument();
            document.LockdownPasswordHash = document.SecurityInterface.GetPasswordHash("lock");
            document.LockdownFeatures = new Dictionary<string, string> { { nameof(SecurityFeatures.LockdownReadOnlyEnabled), "1" } };

            Assert.True(document.VerifyLockdownPassword("lock"));
            Assert.False(document.VerifyLockdownPassword("other"));
            Assert.True(document.IsCurrentlyLockedDown());
            Assert.True(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownReadOnlyEnabled));
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownHidePasswordsEnabled));

            store.SecurityFeature += (s, e) => e.Value = e.SecurityFeature != SecurityFeatures.LockdownReadOnlyEnabled;
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownReadOnlyEnabled));

            document.LockdownPassword = "lock";
            Assert.False(document.IsCurrentlyLockedDown());
        }

        [Fact]
        public void PasswordHashesAndContainersNeedTheRightPassword()
        {
            var security = StoreTests.NewStore().SecurityInterface;
            var salted = security.GetPasswordHash("pw", Convert.ToBase64String(new byte[48]));

            Assert.Equal(security.GetPasswordHash("pw"), security.GetPasswordHash("pw", ""));
            Assert.NotEqual(security.GetPasswordHash("pw"), salted);
            Assert.True(security.VerifyPassword(salted, "pw"));
            Assert.False(security.VerifyPassword(salted, "pW"));

            var content = security.GetSecureContainerContent(new SecureContainerConfiguration
            {
                Password = "pw",
                ContainerItems = new List<SecureContainerItem> { new SecureContainerItem { ItemContent = new byte[] { 1, 2, 3 } } }
            });
            Assert.Equal(new byte[] { 1, 2, 3 }, security.GetSecureContainerFromRawData(content, "pw").ContainerItems.Single().ItemContent);
            Assert.ThrowsAny<CryptographicException>(() => security.GetSecureContainerFromRawData(content, "other"));
            Assert.ThrowsAny<CryptographicException>(() => security.GetSecureContainerFromRawData(content, ""));
        }
    }
}
