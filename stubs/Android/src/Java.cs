// Stand-in for the Java runtime types that Xamarin.Android binds (Java.Lang, Java.IO, Java.Nio.Channels).
using System;
using System.IO;
using Android.Runtime;

namespace Java.Lang
{
    /// <summary>The root of every bound type; here it only boxes .NET values the way Xamarin converts them.</summary>
    public class Object : IJavaObject, IDisposable
    {
        internal object Boxed;

        public Object() { }
        public Object(IntPtr handle, JniHandleOwnership transfer) { }

        public IntPtr Handle { get { return IntPtr.Zero; } }

        public void Dispose() { Dispose(true); }
        protected virtual void Dispose(bool disposing) { }

        internal static Object Box(object value)
        {
            if (value == null) return null;
            Object o = value as Object;
            return o ?? new Object { Boxed = value };
        }

        internal static object Unbox(Object o)
        {
            if (o == null) return null;
            return o.Boxed ?? o;
        }

        public static implicit operator Object(string value) { return Box(value); }
        public static implicit operator Object(int value) { return Box(value); }
        public static implicit operator Object(long value) { return Box(value); }
        public static implicit operator Object(bool value) { return Box(value); }
        public static implicit operator Object(double value) { return Box(value); }
        public static implicit operator Object(float value) { return Box(value); }
        public static explicit operator string(Object o) { return o == null ? null : o.ToString(); }
        public static explicit operator int(Object o) { return Convert.ToInt32(Unbox(o)); }
        public static explicit operator long(Object o) { return Convert.ToInt64(Unbox(o)); }
        public static explicit operator bool(Object o) { return Convert.ToBoolean(Unbox(o)); }
        public static explicit operator double(Object o) { return Convert.ToDouble(Unbox(o)); }

        public override string ToString() { return Boxed != null ? Boxed.ToString() : base.ToString(); }
        public override bool Equals(object obj)
        {
            if (Boxed == null) return base.Equals(obj);
            Object other = obj as Object;
            return Boxed.Equals(other != null ? Unbox(other) : obj);
        }
        public override int GetHashCode() { return Boxed != null ? Boxed.GetHashCode() : base.GetHashCode(); }
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public interface IRunnable : IJavaObject
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        readonly Action action;
        public Runnable(Action handler) { action = handler; }
        public void Run() { if (action != null) action(); }
    }
}

namespace Java.IO
{
    /// <summary>A path, mapped onto the local file system.</summary>
    public class File : Java.Lang.Object
    {
        public File(string pathname) { Path = pathname; }
        public File(string parent, string child) { Path = System.IO.Path.Combine(parent, child); }
        public File(File parent, string child) { Path = System.IO.Path.Combine(parent.Path, child); }

        public string Path { get; private set; }
        public string AbsolutePath { get { return System.IO.Path.GetFullPath(Path); } }
        public string Name { get { return System.IO.Path.GetFileName(Path); } }
        public string Parent { get { return System.IO.Path.GetDirectoryName(Path); } }
        public File ParentFile { get { return Parent == null ? null : new File(Parent); } }
        public bool IsDirectory { get { return Directory.Exists(Path); } }
        public bool IsFile { get { return System.IO.File.Exists(Path); } }

        public bool Exists() { return System.IO.File.Exists(Path) || Directory.Exists(Path); }
        public bool CanRead() { return Exists(); }
        public bool CanWrite()
        {
            if (Directory.Exists(Path)) return true;
            return System.IO.File.Exists(Path) && (System.IO.File.GetAttributes(Path) & FileAttributes.ReadOnly) == 0;
        }
        public bool Delete()
        {
            if (System.IO.File.Exists(Path)) { System.IO.File.Delete(Path); return true; }
            if (Directory.Exists(Path)) { Directory.Delete(Path); return true; }
            return false;
        }
        public bool Mkdir() { if (Exists()) return false; Directory.CreateDirectory(Path); return true; }
        public bool Mkdirs() { return Mkdir(); }
        public bool CreateNewFile() { if (Exists()) return false; System.IO.File.WriteAllBytes(Path, new byte[0]); return true; }
        public long Length() { return System.IO.File.Exists(Path) ? new FileInfo(Path).Length : 0; }
        public bool SetReadable(bool readable) { return Exists(); }
        public bool SetReadable(bool readable, bool ownerOnly) { return Exists(); }
        public File[] ListFiles()
        {
            if (!Directory.Exists(Path)) return null;
            return Array.ConvertAll(Directory.GetFileSystemEntries(Path), p => new File(p));
        }
        public override string ToString() { return Path; }
    }

    public class FileInputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileInputStream(File file) : this(file.Path) { }
        public FileInputStream(string name) { stream = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.ReadWrite); }
        public Java.Nio.Channels.FileChannel Channel { get { return new Java.Nio.Channels.StreamFileChannel(stream); } }
        public int Read(byte[] buffer) { int n = stream.Read(buffer, 0, buffer.Length); return n == 0 ? -1 : n; }
        public void Close() { stream.Dispose(); }
    }

    public class FileOutputStream : Java.Lang.Object
    {
        readonly FileStream stream;
        public FileOutputStream(File file) : this(file.Path, false) { }
        public FileOutputStream(File file, bool append) : this(file.Path, append) { }
        public FileOutputStream(string name) : this(name, false) { }
        public FileOutputStream(string name, bool append) { stream = new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write); }
        public Java.Nio.Channels.FileChannel Channel { get { return new Java.Nio.Channels.StreamFileChannel(stream); } }
        public void Write(byte[] buffer) { stream.Write(buffer, 0, buffer.Length); }
        public void Flush() { stream.Flush(); }
        public void Close() { stream.Dispose(); }
    }
}

namespace Java.Nio.Channels
{
    public abstract class FileChannel : Java.Lang.Object
    {
        public abstract long Size();
        public abstract long TransferFrom(FileChannel src, long position, long count);
        public abstract long TransferTo(long position, long count, FileChannel target);
        public abstract void Close();
        internal abstract Stream Stream { get; }
    }

    internal class StreamFileChannel : FileChannel
    {
        readonly Stream stream;
        public StreamFileChannel(Stream stream) { this.stream = stream; }
        internal override Stream Stream { get { return stream; } }
        public override long Size() { return stream.Length; }
        public override long TransferFrom(FileChannel src, long position, long count)
        {
            return Copy(src.Stream, stream, position, count, false);
        }
        public override long TransferTo(long position, long count, FileChannel target)
        {
            return Copy(stream, target.Stream, position, count, true);
        }
        static long Copy(Stream from, Stream to, long position, long count, bool positionIsSource)
        {
            if (positionIsSource) from.Position = position; else to.Position = position;
            byte[] buffer = new byte[81920];
            long done = 0;
            while (done < count)
            {
                int n = from.Read(buffer, 0, (int)Math.Min(buffer.Length, count - done));
                if (n <= 0) break;
                to.Write(buffer, 0, n);
                done += n;
            }
            to.Flush();
            return done;
        }
        public override void Close() { stream.Dispose(); }
    }
}
