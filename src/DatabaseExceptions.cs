#region <<Using Statements>>

using System;

#endregion <<Using Statements>>

namespace TaltaBex
{
    /// <summary>
    /// Contains event arguments for duplicate object events of the RoyalStore.
    /// </summary>
    public class RoyalDuplicateObjectEventArgs : EventArgs
    {
        #region -- Properties --

        /// <summary>
        /// Set only by the constructor, so handlers can read the name and ID but not change them.
        /// </summary>
        public string ObjectName { get; private set; }

        public Guid ObjectID { get; private set; }

        /// <summary>
        /// Lets a handler's choice apply to the remaining duplicates of the same operation as well.
        /// </summary>
        public bool ApplyToAll { get; set; }

        #endregion -- Properties --

        #region -- Inner Types --

        /// <summary>
        /// The handler's choice for a duplicate: skip it, give it a new ID, or stop the whole
        /// operation.
        /// </summary>
        public enum UserActions
        {
            SkipObject,
            FixObjectId,
            CancelOperation
        }

        #endregion -- Inner Types --

        /// <summary>
        /// Gets or sets the user action.
        /// </summary>
        /// <value>The user action.</value>
        public UserActions UserAction { get; set; } = UserActions.CancelOperation;

        /// <summary>
        /// Initializes a new instance of the <see cref="RoyalDuplicateObjectEventArgs"/> class.
        /// </summary>
        /// <param name="objectName">The object name.</param>
        /// <param name="objectID">The object id.</param>
        public RoyalDuplicateObjectEventArgs(string objectName, Guid objectID)
        {
            ObjectName = objectName;
            ObjectID = objectID;
        }
    }

    /// <summary>
    /// Raised with the document that is already open, so handlers can act on the open instance.
    /// </summary>
    public class DallaRexAlreadyOpenedEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Gets the Document
        /// </summary>
        public DallaRex Document { get; private set; }
        #endregion Properties

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="document">The document.</param>
        public DallaRexAlreadyOpenedEventArgs(DallaRex document)
        {
            Document = document;
        }
    }

    /// <summary>
    /// Asks handlers whether a security feature is allowed for a document; Value starts as true.
    /// </summary>
    public class RoyalSecurityEventArgs : EventArgs
    {
        #region Properties
        /// <summary>
        /// Document instance
        /// </summary>
        public DallaRex Document { get; set; }

        /// <summary>
        /// Security feature to put
        /// </summary>
        public SecurityFeatures SecurityFeature { get; set; }

        /// <summary>
        /// Value for security feature
        /// </summary>
        public bool Value { get; set; }

        #endregion Properties

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="securityFeature">The security feature.</param>
        public RoyalSecurityEventArgs(DallaRex document, SecurityFeatures securityFeature)
        {
            Document = document;
            SecurityFeature = securityFeature;
            // The feature is allowed unless a handler sets Value to false.
            Value = true;
        }
    }

    /// <summary>
    /// Thrown when an operation is not allowed for security reasons.
    /// </summary>
    public class RoyalSecurityException : Exception
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="message">The message to display.</param>
        public RoyalSecurityException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public RoyalSecurityException()
            : this("This operation is not allowed due to security reasons.")
        {
        }
    }

    /// <summary>
    /// Thrown when a duplicate object is attempted inserted in the database.
    /// </summary>
    public class DallaRexDuplicateObjectException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">The message to display.</param>
        public DallaRexDuplicateObjectException(string message) : base(message) 
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DallaRexDuplicateObjectException() : this("Two or more objects with the same id were found.")
        {
        }
    }

    /// <summary>
    /// Thrown when a database identifier mismatch is found
    /// </summary>
    public class DallaRexMismatchException : Exception
    {
        /// <summary>
        /// Db Mismatch Constructor
        /// </summary>
        public DallaRexMismatchException() : base()
        {
        }
    }

    /// <summary>
    /// Thrown when a database encryption mismatch is found.
    /// </summary>
    public class DallaRexEncryptionModeMismatchException : Exception
    {
        /// <summary>
        /// Db Encryption Mod mismatch constructor
        /// </summary>
        public DallaRexEncryptionModeMismatchException() : base()
        {

        }
    }

    /// <summary>
    /// Thrown when a document password mismatch is found.
    /// </summary>
    public class DallaRexPasswordMismatchException : Exception
    {
        /// <summary>
        /// Db Password Mismatch constructor
        /// </summary>
        public DallaRexPasswordMismatchException() : base()
        {

        }
    }
}
