using System;

namespace TaltaBex
{
    /// <summary>
    /// Thrown when a dallarex file operation is already in progress, and another read/write is attempted.
    /// </summary>
    public class FileOperationInProgressException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the FileOperationInProgressException class.
        /// </summary>
        public FileOperationInProgressException()
            : base()
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="FileOperationInProgressException"/> class.
        /// </summary>
        /// <param name="message">Error message</param>
        public FileOperationInProgressException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FileOperationInProgressException"/> class.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="ex">Inner exception, if any</param>
        public FileOperationInProgressException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
