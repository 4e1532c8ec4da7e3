// Stand-in for the Java runtime types that Xamarin.Android binds (Java.Lang.Object, Java.IO files, Java.Nio.Channels.FileChannel).
using System;
using System.IO;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>The root of every bound type.</summary>
    public class Object : IJavaObject, IDisposable
    {
        /// <summary>
        /// Always gives IntPtr.Zero in this stub, whereas a real bound Java.Lang.Object gives the
        /// JNI handle of its Java peer.
        /// </summary>
        public IntPtr Handle { get { return IntPtr.Zero; } }

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Java.IO
{
    /// <summary>A path, mapped onto the local file system.</summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }

        public string Path { get; private set; }
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }

        public bool Exists() { return System.IO.File.Exists(Path) || Directory.Exists(Path); }
        public bool CanWrite()
        {
            if (Directory.Exists(Path)) return true;
            return System.IO.File.Exists(Path) && (System.IO.File.GetAttributes(Path) & FileAttributes.ReadOnly) == 0;
        }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            // A directory that is not empty makes Directory.Delete throw an IOException here,
            // whereas Java's File.delete returns false.
            if (Directory.Exists(Path)) { Directory.Delete(Path); return true; }
            return false;
        }
        /// <summary>
        /// Ignores both arguments and changes no permission, only reporting whether the path
        /// exists, unlike Java's setReadable.
        /// </summary>
        public bool SetReadable(bool readable, bool ownerOnly) { return Exists(); }
        public override string ToString() { return Path; }
    }

    public class FileInputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileInputStream(File file) { stream = new FileStream(file.Path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); }
        public Java.Nio.Channels.FileChannel Channel { get { return new Java.Nio.Channels.FileChannel(stream); } }
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileOutputStream(File file) { stream = new FileStream(file.Path, FileMode.Create, FileAccess.Write); }
        public Java.Nio.Channels.FileChannel Channel { get { return new Java.Nio.Channels.FileChannel(stream); } }
    }
}

namespace Java.Nio.Channels
{
    /// <summary>A channel over a file stream: the size, a copy from another channel, close.</summary>
    public class FileChannel : Java.Lang.Object
    {
        readonly Stream stream;
        internal FileChannel(Stream stream) { this.stream = stream; }

        public long Size() { return stream.Length; }

        public long TransferFrom(FileChannel src, long position, long count)
        {
            stream.Position = position;
            byte[] buffer = new byte[81920];
            long done = 0;
            while (done < count)
            {
                int n = src.stream.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done));
                if (n <= 0) break;
                stream.Write(buffer, 0, n);
                done += n;
            }
            stream.Flush();
            return done;
        }

        public void Close() { stream.Dispose(); }
    }
}
