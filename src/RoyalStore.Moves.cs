using System;
using System.Collections.Generic;
using System.Linq;
using RoyalApps.Extensions.Logging;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        /// <summary>
        /// Moves each object to the end of the folder, in list order, fixing references when the
        /// folder is in another document, and raises the added event for each. A move into a
        /// trashcan skips the licence check, as DuplicateObject's add into the trash does.
        /// </summary>
        public void MoveTo(IEnumerable<RoyalBase> royalObjects, RoyalFolder targetFolder)
        {
            foreach (var royalObject in royalObjects)
            {
                MoveTo(royalObject, targetFolder, Guid.Empty, Guid.Empty, true, !targetFolder.IsTrash, false, null, out _);
                RaiseObjectAdded(new RoyalEventArgs(royalObject));
            }
        }

        /// <summary>
        /// Takes the object (with its children) from its parent, which raises the deleted event,
        /// and puts it into the target folder after or before the anchor (back into its old place, with the added event, if
        /// the licence check refuses); the cache entries stay.
        /// Into another document the objects get new IDs, the old ones go to the source
        /// document's deleted-object history, and with fixReferenceIds the references to them in
        /// objectReferences (all objects of the open documents when null) are rewritten;
        /// docsToSave then holds the documents whose objects changed. The caller raises the added
        /// event.
        /// </summary>
        public void MoveTo(RoyalBase royalObject, RoyalFolder targetFolder, Guid insertAfterId, Guid insertBeforeId, bool fixReferenceIds, bool raiseLicenseCheck, bool skipResort, IEnumerable<RoyalBase> objectReferences, out HashSet<DallaRex> docsToSave)
        {
            docsToSave = new HashSet<DallaRex>();
            var sourceDocument = royalObject.GetDocument();

            Logger?.Scope("Store").WithRoyalObject(royalObject).WithDetails(string.Format("Folder: {0} ({1})", targetFolder.ID, targetFolder.Name)).LogTrace("Move object");
            var sourceFolder = royalObject.GetParent();
            var positionNr = royalObject.PositionNr;
            sourceFolder.RemoveForMove(royalObject, skipResort);
            try
            {
                targetFolder.AddInternal(true, royalObject, insertAfterId, insertBeforeId, raiseLicenseCheck, skipResort);
            }
            catch
            {
                // A move refused by the licence check puts the object back in its slot and raises
                // the added event, so the host sees it again after the deleted event.
                sourceFolder.AddInternal(true, royalObject, positionNr - 1, false);
                RaiseObjectAdded(new RoyalEventArgs(royalObject));
                throw;
            }

            if (sourceDocument != null && sourceDocument != targetFolder.GetDocument())
            {
                if (fixReferenceIds && objectReferences == null)
                {
                    objectReferences = GetObjectList<RoyalBase>(ObjectScopes.IncludeTrashcan, ObjectSpecialUsages.Any);
                }

                royalObject.GiveNewIDAfterMove(sourceDocument, fixReferenceIds, objectReferences, targetFolder.ID, out docsToSave);
                // A moved object whose reference was fixed before its parent had its new ID had no
                // document at that time; it is in the target document.
                if (docsToSave.Remove(null))
                {
                    docsToSave.Add(targetFolder.GetDocument());
                }
            }
        }

        /// <summary>
        /// Puts an object into the folder between the given neighbours with no licence check and
        /// no event. With no folder (its parent is not open) the object stays where it is.
        /// </summary>
        internal void MoveToForMerge(RoyalBase royalObject, RoyalFolder targetFolder, Guid prevObjectId, Guid nextObjectId)
        {
            if (targetFolder == null)
            {
                return;
            }

            royalObject.GetParent().RemoveInternal(royalObject);
            targetFolder.AddInternal(false, royalObject, prevObjectId, nextObjectId, false);
        }

        /// <summary>
        /// Removes the object and its children from its parent and from the cache and raises the
        /// deleted event. With recordDeletion their IDs go to the document's deleted-object
        /// history; a dynamic folder clearing its contents for a reload passes false.
        /// </summary>
        public void DeleteRoyalObject(RoyalBase royalObject, bool recordDeletion = true)
        {
            Logger?.Scope("Store").WithRoyalObject(royalObject).LogTrace("Delete object");
            if (recordDeletion)
            {
                var document = royalObject.GetDocument();
                document?.AddDeletedObjectId(royalObject.ID);
                if (royalObject is RoyalFolder folder)
                {
                    foreach (var child in folder.GetRoyalObject<RoyalBase>(ObjectScopes.IncludeTrashcan))
                    {
                        document?.AddDeletedObjectId(child.ID);
                    }
                }
            }

            royalObject.GetParent().RemoveInternal(royalObject);
            RaiseObjectDeleted(new RoyalEventArgs(royalObject));
        }

        /// <summary>
        /// Rewrites the ID references (RoyalIDPropertyNames) from oldID to newID in the given
        /// objects and returns the documents of the objects that changed.
        /// </summary>
        public HashSet<DallaRex> FixObjectsAfterMove(IEnumerable<RoyalBase> objectReferences, Guid oldID, Guid newID)
        {
            var changedDocuments = new HashSet<DallaRex>();
            foreach (var royalObject in objectReferences)
            {
                var referencesOldID = RoyalIDPropertyNames.PropertyNames.Any(propertyName =>
                    royalObject.RegisteredProperties.TryGetValue(propertyName, out var property) && (Guid)royalObject.GetPropertyValue(property) == oldID);
                if (referencesOldID)
                {
                    royalObject.FixReference(oldID, newID);
                    changedDocuments.Add(royalObject.GetDocument());
                }
            }

            return changedDocuments;
        }

        /// <summary>
        /// The links in the open documents whose target is the object.
        /// </summary>
        public List<RoyalLink> GetLinksToObject(RoyalBase royalObject, ObjectScopes objectScope)
        {
            return GetObjectList<RoyalLink>(objectScope).Where(link => link.LinkedObjectID == royalObject.ID).ToList();
        }
    }
}
