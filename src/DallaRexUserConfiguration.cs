/*
 * Keeps three per-user lists of object IDs: expanded folders, favorites and connections to
 * restore. Each list has a verify step that replaces a null list with an empty one, and a clean
 * step that drops IDs not found in the document. The query and set methods call Contains on the
 * lists directly, so VerifyAll should run before them and before CleanAll whenever a list may have
 * been set to null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{

    public class DallaRexUserConfiguration
    {
        public void VerifyAll()
        {
            VerifyExpandedFolders();
            VerifyFavorites();
            VerifyConnectionsToRestore();
        }

        /// <summary>
        /// Cleans each list with the same array of current document IDs; a null list here would
        /// throw, so VerifyAll comes first.
        /// </summary>
        public void CleanAll(Guid[] idsOfObjectsInDocument)
        {
            CleanExpandedFolders(idsOfObjectsInDocument);
            CleanFavorites(idsOfObjectsInDocument);
            CleanConnectionsToRestore(idsOfObjectsInDocument);
        }

        protected void CleanListOfNonExistingIDs(Guid[] idsOfObjectsInDocument, List<Guid> listToClean)
        {
            // Array Contains is a linear scan, so the cost is list length times array length.
            // Example: list {A, B, C} with document IDs {A, C} leaves {A, C}.
            listToClean.RemoveAll(id => !idsOfObjectsInDocument.Contains(id));
        }

        #region ExpandedFolders

        // should have been a hashset ut we can't use XMLSerializer
        public virtual List<Guid> ExpandedFolders { get; set; } = new List<Guid>();

        public bool IsFolderExpanded(Guid id)
        {
            return ExpandedFolders.Contains(id);
        }

        /// <summary>
        /// The membership check keeps each ID in the list at most once. Setting true twice adds it
        /// once, and setting false on an absent ID does nothing.
        /// </summary>
        public void SetFolderExpanded(Guid id, bool expanded)
        {
            var isExpanded = ExpandedFolders.Contains(id);
            if (expanded && !isExpanded)
            {
                ExpandedFolders.Add(id);
            }
            else if (!expanded && isExpanded)
            {
                ExpandedFolders.Remove(id);
            }
        }

        protected void VerifyExpandedFolders()
        {
            if (ExpandedFolders == null)
            {
                ExpandedFolders = new List<Guid>();
            }
        }

        public void CleanExpandedFolders(Guid[] idsOfObjectsInDocument)
        {
            CleanListOfNonExistingIDs(idsOfObjectsInDocument, ExpandedFolders);
        }
        #endregion ExpandedFolders

        #region Favorites

        // should have been a hashset but we can't use XMLSerializer
        public virtual List<Guid> Favorites { get; set; } = new List<Guid>();

        public bool IsFavorite(Guid id)
        {
            return Favorites.Contains(id);
        }

        /// <summary>
        /// Same add-or-remove rule as SetFolderExpanded, so Favorites holds no duplicates added
        /// through this method.
        /// </summary>
        public void SetFavorite(Guid id, bool favorite)
        {
            var isFav = Favorites.Contains(id);
            if (favorite && !isFav)
            {
                Favorites.Add(id);
            }
            else if (!favorite && isFav)
            {
                Favorites.Remove(id);
            }
        }

        protected void VerifyFavorites()
        {
            if (Favorites == null)
            {
                Favorites = new List<Guid>();
            }
        }

        public void CleanFavorites(Guid[] idsOfObjectsInDocument)
        {
            CleanListOfNonExistingIDs(idsOfObjectsInDocument, Favorites);
        }
        #endregion Favorites

        #region Connections to Restore

        public virtual List<Guid> ConnectionsToRestore { get; set; } = new List<Guid>();

        /// <summary>
        /// Returns an array copy, so a caller changing the result does not change the stored list.
        /// </summary>
        public IEnumerable<Guid> GetConnectionsToRestore()
        {
            return ConnectionsToRestore.ToArray();
        }

        public void SetConnectionsToRestore(IEnumerable<Guid> ids)
        {
            // A List<Guid> argument is stored as the same instance, so later changes by the caller
            // show up here. Any other sequence is copied, and null becomes an empty list.
            // Duplicates in the input are kept.
            List<Guid> lstIds = ids as List<Guid>;
            if (lstIds == null)
            {
                if (ids != null)
                {
                    lstIds = ids.ToList();
                }
                else
                {
                    lstIds = new List<Guid>();
                }
            }

            ConnectionsToRestore = lstIds;
        }

        public void AddConnectionToRestore(Guid id)
        {
            if (!ConnectionsToRestore.Contains(id))
            {
                ConnectionsToRestore.Add(id);
            }
        }

        public void ClearConnectionsToRestore()
        {
            ConnectionsToRestore.Clear();
        }

        protected void VerifyConnectionsToRestore()
        {
            if (ConnectionsToRestore == null)
            {
                ConnectionsToRestore = new List<Guid>();
            }
        }

        public void CleanConnectionsToRestore(Guid[] idsOfObjectsInDocument)
        {
            CleanListOfNonExistingIDs(idsOfObjectsInDocument, ConnectionsToRestore);
        }


        #endregion Connections to Restore
    }
}
