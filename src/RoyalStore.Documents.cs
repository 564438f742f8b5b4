using System;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        // Not yet written (documents and passwords issue): each throws until then.
        public IRoyalSecurityInterface SecurityInterface => throw new NotImplementedException();

        public IRoyalSecurityInterface SecurityInterfaceLegacy => throw new NotImplementedException();

        internal void EncryptValue(RoyalEventArgs e) => throw new NotImplementedException();

        internal void DecryptValue(RoyalEventArgs e) => throw new NotImplementedException();

        public bool VerifySignature() => throw new NotImplementedException();

        public bool SecurityFeatureEnabled(DallaRex document, SecurityFeatures feature) => throw new NotImplementedException();
    }
}
