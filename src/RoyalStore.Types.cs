/*
 * Declares the enums that settings keep, and SortArgument, which reads a semicolon-separated
 * setting string into three criterion and direction pairs plus a subfolder flag. It writes these
 * back in the same field order and compares two objects by the pairs. CompareRoyalObjects returns
 * a negative, zero or positive int, so it can serve as a Comparison<RoyalBase> when sorting
 * objects. A default SortArgument has None for every criterion, so it finds every pair of objects
 * equal.
 */
using System;

namespace TaltaBex
{
    public partial class RoyalStore
    {
        // The settings of RoyalApplicationSetting store these enums as int.
        public enum ActivationMode { Next }
        public enum AutoReconnectMode { Off }
        public enum AutoStartDocumentMode { LastDocumentUsed, LastSessionFiles }
        public enum ColorSchemeMode { Default }
        public enum CredentialPickerMode { CredentialList }
        public enum DocumentsListPosition { Bottom }
        public enum DpiAwareness { PerMonitorDpiAware }
        public enum FontSpacingDefault { VerySpacious }
        public enum FormGlass { Enabled }
        public enum MaxTabSizeDefault { Automatic }
        public enum PanelActivation { ByButton }
        public enum PreviewThumbnailsSizeEnum { Medium }
        /// <summary>
        /// AutoDetect takes its number from the dynamic folder's interpreter constant, so the int a
        /// setting stores equals that constant.
        /// </summary>
        public enum PythonVersion { AutoDetect = RoyalDynamicFolder.SCRIPT_INTERPRETER_PYTHON_VERSION_AUTOMATIC }
        public enum RibbonCommandLayout { Default }
        public enum ScrollbarStyle { Wider }
        public enum StartPageBehavior { DontShow }
        public enum SuperDocumentView { Automatic }
        public enum TreeFontSizeOSX { Medium }
        public enum UIThemeMac { System }
        public enum UpdatePreference { ShowIfUpdateAvailable }

        /// <summary>
        /// None and Ascending are the zero members, which is what a default SortArgument holds for
        /// each of its three pairs.
        /// </summary>
        public enum SortCriteria { None, ObjectType, Name }
        public enum SortDirection { Ascending, Descending }

        /// <summary>
        /// Up to three sort criteria, each with a direction; the later ones break ties of the
        /// earlier. Its string form, as a setting stores it, is
        /// "ObjectType;Ascending;Name;Ascending;None;Ascending;False" (the last field is ApplyToSubfolders).
        /// </summary>
        public struct SortArgument
        {
            public SortCriteria SortCriteria1 { get; set; }
            public SortDirection SortDirection1 { get; set; }
            public SortCriteria SortCriteria2 { get; set; }
            public SortDirection SortDirection2 { get; set; }
            public SortCriteria SortCriteria3 { get; set; }
            public SortDirection SortDirection3 { get; set; }
            public bool ApplyToSubfolders { get; set; }

            /// <summary>
            /// Parses the string form; an empty string gives the default argument (no criteria).
            /// </summary>
            public SortArgument(string kvString) : this()
            {
                // Null also takes this path; every property then keeps its zero value: None and
                // Ascending for each pair, and ApplyToSubfolders false.
                if (string.IsNullOrEmpty(kvString))
                {
                    return;
                }

                // At least seven fields are needed, in ToString's order. With fewer, indexing
                // throws IndexOutOfRangeException, and a name that is no member makes Enum.Parse
                // throw, so a malformed string leaves the constructor by an exception. Fields past
                // the seventh are ignored.
                var parts = kvString.Split(';');
                SortCriteria1 = Enum.Parse<SortCriteria>(parts[0]);
                SortDirection1 = Enum.Parse<SortDirection>(parts[1]);
                SortCriteria2 = Enum.Parse<SortCriteria>(parts[2]);
                SortDirection2 = Enum.Parse<SortDirection>(parts[3]);
                SortCriteria3 = Enum.Parse<SortCriteria>(parts[4]);
                SortDirection3 = Enum.Parse<SortDirection>(parts[5]);
                // bool.Parse accepts True or False in any case, as bool's ToString writes them.
                ApplyToSubfolders = bool.Parse(parts[6]);
            }

            public override string ToString()
            {
                // Enums join by member name and the bool as True or False. For example, the
                // default gives "None;Ascending;None;Ascending;None;Ascending;False", which the
                // string constructor parses back to the same values.
                return string.Join(";", SortCriteria1, SortDirection1, SortCriteria2, SortDirection2, SortCriteria3, SortDirection3, ApplyToSubfolders);
            }

            public int CompareRoyalObjects(RoyalBase x, RoyalBase y)
            {
                // A later pair is tried only while every earlier one ties. For example, ObjectType
                // then Name puts two objects of equal type rank in name order.
                var result = Compare(x, y, SortCriteria1, SortDirection1);
                if (result == 0)
                {
                    result = Compare(x, y, SortCriteria2, SortDirection2);
                }
                if (result == 0)
                {
                    result = Compare(x, y, SortCriteria3, SortDirection3);
                }
                return result;
            }

            /// <summary>
            /// ObjectType orders by the types' sort rank (RoyalObjectTypeSortOrder), Name by name
            /// ignoring case; None finds every pair equal.
            /// </summary>
            private static int Compare(RoyalBase x, RoyalBase y, SortCriteria criteria, SortDirection direction)
            {
                int result;
                switch (criteria)
                {
                    case SortCriteria.ObjectType:
                        result = x.RoyalObjectTypeSortOrder.CompareTo(y.RoyalObjectTypeSortOrder);
                        break;
                    case SortCriteria.Name:
                        result = string.Compare(x.Name, y.Name, StringComparison.CurrentCultureIgnoreCase);
                        break;
                    default:
                        result = 0;
                        break;
                }
                // Descending flips the sign. For example, Name comparing "alpha" with "Beta" is
                // negative ignoring case, so ascending puts alpha first and descending puts Beta
                // first; None gives 0 either way.
                return direction == SortDirection.Descending ? -result : result;
            }
        }
    }
}
