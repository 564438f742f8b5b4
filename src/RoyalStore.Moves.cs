using System;
using System.Collections.Generic;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        // Not yet written (move, delete and link issue): each throws until then.
        public void MoveTo(IEnumerable<RoyalBase> royalObjects, RoyalFolder targetFolder) => throw new NotImplementedException();

        public void MoveTo(RoyalBase royalObject, RoyalFolder targetFolder, Guid insertAfterId, Guid insertBeforeId, bool fixReferenceIds, bool raiseEvents, bool skipResort, DallaRex sourceDocument, out HashSet<DallaRex> docsToSave) => throw new NotImplementedException();

        internal void MoveToForMerge(RoyalBase royalObject, RoyalFolder targetFolder, Guid prevObjectId, Guid nextObjectId) => throw new NotImplementedException();

        public void DeleteRoyalObject(RoyalBase royalObject, bool recordDeletion = true) => throw new NotImplementedException();

        public HashSet<DallaRex> FixObjectsAfterMove(IEnumerable<RoyalBase> objectReferences, Guid oldID, Guid newID) => throw new NotImplementedException();

        public List<RoyalLink> GetLinksToObject(RoyalBase royalObject, ObjectScopes objectScope) => throw new NotImplementedException();
    }
}
