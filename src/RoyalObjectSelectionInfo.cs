/*
 * Reduces a list of selected RoyalBase objects to boolean flags that describe the whole selection.
 * The flags are computed only in the Selection setter, which the constructor also uses. The setter
 * resets every All and No flag to true and every AtLeastOne flag to false, then walks the list
 * once, clearing or setting flags for each object. The getter returns the live list, so adding or
 * removing items afterwards leaves the flags stale until Selection is assigned again. FirstObject
 * and IsSingleObject, by contrast, read the list on every call.
 */
using System;
using System.Collections.Generic;

namespace TaltaBex
{
    public class RoyalObjectSelectionInfo
    {
        /// <summary>
        /// May hold null after the setter runs, but the getter replaces a null with a new empty
        /// list, so readers never see null.
        /// </summary>
        private List<RoyalBase> m_selection;

        /// <summary>
        /// Assigns through the Selection setter, so every flag is computed before the constructor
        /// returns.
        /// </summary>
        public RoyalObjectSelectionInfo(List<RoyalBase> selection)
        {
            Selection = selection;
        }

        /// <summary>
        /// Returns null for an empty selection, and also when the first entry is itself null.
        /// </summary>
        public RoyalBase FirstObject
        {
            get
            {
                if (Selection.Count > 0)
                    return Selection[0];

                return null;
            }
        }

        /// <summary>
        /// Null entries count too, so a list holding one null is a single object whose FirstObject
        /// is null.
        /// </summary>
        public bool IsSingleObject
        {
            get
            {
                return Selection.Count == 1;
            }
        }

        /// <summary>
        /// Compared with the exact runtime type of the first entry, so a subclass instance next to
        /// an instance of its base class makes this false.
        /// </summary>
        public bool AllSameType { get; private set; }

        public bool AllConnections { get; private set; }

        public bool AllConnectionsConnected { get; private set; }

        public bool AllFolders { get; private set; }

        public bool AllDynamicFolders { get; private set; }

        public bool AllGateways { get; private set; }

        public bool AllFavorites { get; private set; }

        public bool AllToDosCompleted { get; private set; }

        public bool NoFavorites { get; private set; }

        public bool NoToDosCompleted { get; private set; }

        public bool AtLeastOneConnection { get; private set; }

        public bool AtLeastOneConnectedConnection { get; private set; }

        public bool AtLeastOneDisconnectedConnection { get; private set; }

        public bool AtLeastOneCredential { get; private set; }

        public bool AtLeastOneImmutableFolder { get; private set; }

        public bool AtLeastOneDefaultSetting { get; private set; }

        public bool AtLeastOneAdHoc { get; private set; }

        public bool AtLeastOneDocument { get; private set; }

        public bool AtLeastOneApplicationDocument { get; private set; }

        public bool AtLeastOneDynamicObject { get; private set; }

        public bool AtLeastOneTemplateConnection { get; private set; }

        public bool AtLeastOnePluginOverride { get; private set; }

        public bool AtLeastOneObjectInTemporaryMode { get; private set; }

        public bool AtLeastOneReadOnlyObjectOfAnyKind { get; private set; }

        public bool AtLeastOneLockdownReadOnlyObject { get; private set; }

        public bool AtLeastOneLockdownHidePasswordsObject { get; private set; }

        public bool AtLeastOneGateway { get; private set; }

        public bool AtLeastOneToDo { get; private set; }

        public List<RoyalBase> Selection
        {
            get
            {
                if (m_selection == null)
                    m_selection = new List<RoyalBase>();

                return m_selection;
            }
            set
            {
                // A null value is stored as given; the reads of Selection below go through the
                // getter, which replaces it with an empty list, so the flags come out as for an
                // empty selection.
                m_selection = value;

                // These flags start true and the loop can only clear them, so for an empty
                // selection they all stay true.
                AllSameType = true;
                AllConnections = true;
                AllConnectionsConnected = true;
                AllFolders = true;
                AllDynamicFolders = true;
                AllGateways = true;
                AllFavorites = true;
                AllToDosCompleted = true;
                NoFavorites = true;
                NoToDosCompleted = true;

                // These flags start false and the loop can only set them.
                AtLeastOneConnection = false;
                AtLeastOneConnectedConnection = false;
                AtLeastOneDisconnectedConnection = false;
                AtLeastOneCredential = false;
                AtLeastOneImmutableFolder = false;
                AtLeastOneDefaultSetting = false;
                AtLeastOneAdHoc = false;
                AtLeastOneDocument = false;
                AtLeastOneApplicationDocument = false;
                AtLeastOneDynamicObject = false;
                AtLeastOneTemplateConnection = false;
                AtLeastOnePluginOverride = false;
                AtLeastOneObjectInTemporaryMode = false;
                AtLeastOneReadOnlyObjectOfAnyKind = false;
                AtLeastOneLockdownReadOnlyObject = false;
                AtLeastOneLockdownHidePasswordsObject = false;
                AtLeastOneGateway = false;
                AtLeastOneToDo = false;

                // If the first entry is null, selectionType is null, and any non-null entry then
                // clears AllSameType.
                Type selectionType = FirstObject == null ? null : FirstObject.GetType();
                foreach (RoyalBase obj in Selection)
                {
                    // Null entries leave every flag unchanged.
                    if (obj == null)
                        continue;

                    // Example: one connected and one disconnected connection of the same class
                    // leave AllConnections and AllSameType true. They set
                    // AtLeastOneConnectedConnection and AtLeastOneDisconnectedConnection, and
                    // clear AllConnectionsConnected.
                    if (obj is RoyalConnection)
                    {
                        AtLeastOneConnection = true;

                        if ((obj as RoyalConnection).IsConnected)
                            AtLeastOneConnectedConnection = true;
                        else
                        {
                            AtLeastOneDisconnectedConnection = true;
                            // Only a disconnected connection clears this flag, so a selection with
                            // no connections at all still reports true.
                            AllConnectionsConnected = false;
                        }

                        if (!AtLeastOneTemplateConnection && (obj as RoyalConnection).IsConnectionTemplate)
                            AtLeastOneTemplateConnection = true;
                    }

                    if (AllSameType && (selectionType != obj.GetType()))
                        AllSameType = false;

                    if (AllConnections && !(obj is RoyalConnection))
                        AllConnections = false;

                    if (AllFolders && !(obj is RoyalFolder))
                        AllFolders = false;

                    if (AllDynamicFolders && !(obj is RoyalDynamicFolder))
                        AllDynamicFolders = false;

                    // A folder counts as immutable if it cannot be edited, or is dynamic, a
                    // dynamic object, a default setting or ad hoc; any one of these is enough.
                    if (obj is RoyalFolder)
                    {
                        if (!(obj as RoyalFolder).CanEdit ||
                            (obj as RoyalFolder).IsDynamic ||
                            (obj as RoyalFolder).IsDynamicObject ||
                            (obj as RoyalFolder).IsDefaultSetting ||
                            (obj as RoyalFolder).IsAdHoc)
                            AtLeastOneImmutableFolder = true;
                    }

                    if (AllGateways && !(obj is RoyalGatewayBase))
                        AllGateways = false;

                    // Favorites are tracked both ways, so a mix of favorite and non-favorite
                    // objects makes AllFavorites and NoFavorites both false.
                    if (AllFavorites && !obj.Favorite)
                        AllFavorites = false;

                    if (NoFavorites && obj.Favorite)
                        NoFavorites = false;

                    if (!AtLeastOneAdHoc && obj.IsAdHoc)
                        AtLeastOneAdHoc = true;

                    if (!AtLeastOneCredential && obj is RoyalCredential)
                        AtLeastOneCredential = true;

                    if (!AtLeastOneDefaultSetting && obj.IsDefaultSetting)
                        AtLeastOneDefaultSetting = true;

                    if (!AtLeastOnePluginOverride && obj.IsPluginOverride)
                        AtLeastOnePluginOverride = true;

                    if (!AtLeastOneObjectInTemporaryMode && obj.TemporaryMode)
                        AtLeastOneObjectInTemporaryMode = true;

                    // An object that is itself a DallaRex marks the selection as holding a
                    // document, apart from the GetDocument lookups below.
                    if (obj is DallaRex)
                    {
                        AtLeastOneDocument = true;

                        if ((obj as DallaRex).IsApplicationDocument)
                            AtLeastOneApplicationDocument = true;
                    }

                    if (!AtLeastOneDynamicObject && obj.IsDynamicObject)
                        AtLeastOneDynamicObject = true;

                    // True when the object's document store is read-only or lockdown read-only is
                    // enabled. Whenever AtLeastOneLockdownReadOnlyObject is true, this flag is
                    // true too, and objects whose GetDocument returns null never count.
                    if (!AtLeastOneReadOnlyObjectOfAnyKind)
                    {
                        DallaRex doc = obj.GetDocument();
                        if (doc != null)
                        {
                            if (doc.IsDocumentStoreReadOnly || obj.Store.SecurityFeatureEnabled(doc, SecurityFeatures.LockdownReadOnlyEnabled))
                                AtLeastOneReadOnlyObjectOfAnyKind = true;
                        }
                    }

                    // Each of these three guards skips the GetDocument and security lookups once
                    // its flag is already set.
                    if (!AtLeastOneLockdownReadOnlyObject)
                    {
                        DallaRex doc = obj.GetDocument();
                        if (doc != null && obj.Store.SecurityFeatureEnabled(doc, SecurityFeatures.LockdownReadOnlyEnabled))
                            AtLeastOneLockdownReadOnlyObject = true;
                    }

                    if (!AtLeastOneLockdownHidePasswordsObject)
                    {
                        DallaRex doc = obj.GetDocument();
                        if (doc != null && obj.Store.SecurityFeatureEnabled(doc, SecurityFeatures.LockdownHidePasswordsEnabled))
                            AtLeastOneLockdownHidePasswordsObject = true;
                    }

                    if (!AtLeastOneGateway && obj is RoyalGatewayBase)
                        AtLeastOneGateway = true;

                    if (!AtLeastOneToDo && obj is RoyalToDo)
                        AtLeastOneToDo = true;

                    // AtLeastOneToDo was set just above for this object, so this branch runs
                    // exactly when obj is a RoyalToDo.
                    if (AtLeastOneToDo && obj is RoyalToDo)
                    {
                        // Only OpenStatus clears AllToDosCompleted and only CompletedStatus clears
                        // NoToDosCompleted, so with no to-dos selected both stay true.
                        if (AllToDosCompleted && (obj as RoyalToDo).Status == RoyalToDoStatus.OpenStatus)
                            AllToDosCompleted = false;

                        if (NoToDosCompleted && (obj as RoyalToDo).Status == RoyalToDoStatus.CompletedStatus)
                            NoToDosCompleted = false;
                    }
                }
            }
        }
    }
}
