using System;
using TaltaBex.Utils;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        // Not yet written (credentials and tokens issue): throws until then.
        public IReplacementTokenResolver ReplacementTokenResolver => throw new NotImplementedException();
    }
}
