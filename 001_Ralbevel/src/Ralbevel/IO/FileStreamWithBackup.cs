using System.IO;

namespace Ralbevel.IO
{
    /// <summary>
    /// A write stream that keeps a file below a maximum length: before a write that would pass it,
    /// the file is copied to a backup (name.1 ... name.N, in turn) and emptied.
    /// </summary>
    public class FileStreamWithBackup : FileStream
    {
        private readonly long maxFileLength;
        private readonly int maxFileCount;
        private int backupIndex;

        public FileStreamWithBackup(string path, long maxFileLength, int maxFileCount, FileMode mode)
            : base(path, mode == FileMode.Append ? FileMode.OpenOrCreate : mode, FileAccess.Write, FileShare.Read)
        {
            this.maxFileLength = maxFileLength;
            this.maxFileCount = maxFileCount;
            if (mode == FileMode.Append) Seek(0, SeekOrigin.End);
        }

        /// <summary>When false, a write that does not fit goes whole into the emptied file; data is never split.</summary>
        public bool CanSplitData { get; set; }

        public override void Write(byte[] array, int offset, int count)
        {
            if (maxFileLength > 0 && maxFileCount > 0 && Length > 0 && Length + count > maxFileLength)
            {
                Flush();
                backupIndex = backupIndex % maxFileCount + 1;
                File.Copy(Name, Name + "." + backupIndex, true);
                SetLength(0);
            }
            base.Write(array, offset, count);
        }
    }
}
