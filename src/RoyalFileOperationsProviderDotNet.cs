/*
 * Implements the file operations provider with System.IO: existence checks, whole-file reads and
 * writes, and factories that build FileNotFoundException instances. Reads and writes open the file
 * with FileShare.None, so no other open of that file can succeed while one is in progress, and the
 * finally blocks close the stream whether the copy succeeds or throws.
 */
using TaltaBex;
using System;
using System.IO;
using System.Text;

namespace TaltaBex
{
    public class RoyalFileOperationsProviderDotNet : IRoyalFileOperationsProvider
    {
        #region IRoyalFileOperationsProvider Members

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public byte[] ReadFile(string filePath)
        {
            // The stream is opened with FileMode.Open, FileAccess.Read, FileShare.None
            // so that concurrent file operations won't collide.

            FileStream fs = null;
            

            // The loop body runs exactly once; if the FileStream constructor throws, the exception
            // leaves before the try, so there is no stream for finally to close.
            for (bool isDone = false; !isDone; isDone = true)
            {
                fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
            }

            byte[] fileContent = null;

            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    fs.CopyTo(ms);
                    // ToArray returns everything copied from the file; an empty file gives a
                    // zero-length array.
                    fileContent = ms.ToArray();
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }

            return fileContent;
        }

        public void WriteFile(string filePath, byte[] fileContent)
        {
            FileStream fs = null;

            for (bool isDone = false; !isDone; isDone = true)
            {
                // FileMode.Create truncates an existing file or creates a new one, so afterwards
                // the file holds only fileContent.
                fs = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.None);
            }

            try
            {
                UTF8Encoding noBomEncoding = new UTF8Encoding(false);
                // The byte[] overload of Write writes the raw bytes, so the no-BOM UTF-8 encoding
                // changes nothing in the output here.
                BinaryWriter bw = new BinaryWriter(fs, noBomEncoding);
                bw.Write(fileContent);
                bw.Flush();
                bw.Close();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                fs.Close();
                fs.Dispose();
            }
        }

        public Exception CreateFileNotFoundException()
        {
            return new FileNotFoundException();
        }

        public Exception CreateFileNotFoundException(string message)
        {
            return new FileNotFoundException(message);
        }

        public Exception CreateFileNotFoundException(string message, Exception innerException)
        {
            return new FileNotFoundException(message, innerException);
        }

        public Exception CreateFileNotFoundException(string message, string filePath)
        {
            return new FileNotFoundException(message, filePath);
        }

        public Exception CreateFileNotFoundException(string message, string filePath, Exception innerException)
        {
            return new FileNotFoundException(message, filePath, innerException);
        }
        
        #endregion
    }
}
