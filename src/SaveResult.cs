using System;

namespace TaltaBex
{
    /// <summary>
    /// Represents the result of a <see cref="DallaRex"/> save
    /// </summary>
    public class SaveResult
    {
        /// <summary>
        /// Holds the error from writing the backup file, kept apart so a backup failure need not
        /// fail the save itself.
        /// </summary>
        public Exception BackupFileException { get; set; }
    }
}
