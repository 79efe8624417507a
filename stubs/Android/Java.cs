// Stand-in for Mono.Android's Java binding layer: Java.Lang, Java.IO, Java.Interop and
// Android.Runtime. Objects are plain .NET objects; no JVM exists.
using System;

namespace Java.Lang
{
    /// <summary>Base of every bound Java type.</summary>
    public class Object : IDisposable, Android.Runtime.IJavaObject
    {
        public Object()
        {
        }

        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
        {
        }

        /// <summary>
        /// Always IntPtr.Zero in this stub, whereas in Mono.Android Handle is the JNI reference to
        /// the object's Java peer.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;

        public Class Class => new Class(GetType());

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }

    public interface ICharSequence
    {
        string ToString();
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string value;

        public String(string value)
        {
            this.value = value ?? "";
        }

        public override string ToString() => value;
    }

    public sealed class Class : Object
    {
        internal Class(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }

        public Reflect.Field GetDeclaredField(string name)
        {
            var field = Type.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            if (field == null)
            {
                throw new NoSuchFieldException(name);
            }
            return new Reflect.Field(field);
        }
    }

    public class NoSuchFieldException : System.Exception
    {
        public NoSuchFieldException(string message) : base(message)
        {
        }
    }
}

namespace Java.Lang.Reflect
{
    public sealed class Field : Java.Lang.Object
    {
        readonly System.Reflection.FieldInfo field;

        internal Field(System.Reflection.FieldInfo field)
        {
            this.field = field;
        }

        public bool Accessible { get; set; }

        /// <summary>
        /// Ignores Accessible and writes the .NET field directly, whereas Java throws
        /// IllegalAccessException for an inaccessible private field.
        /// </summary>
        public void SetBoolean(Java.Lang.Object obj, bool value)
        {
            field.SetValue(obj, value);
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path)
        {
            AbsolutePath = path;
        }

        public string AbsolutePath { get; }
    }
}

namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ExportAttribute : Attribute
    {
    }
}

namespace Android.Runtime
{
    public interface IJavaObject
    {
        IntPtr Handle { get; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer = 0,
        TransferLocalRef = 1,
        TransferGlobalRef = 2,
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor)]
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>Resource ids are fixed at build time here, so there is nothing to update.</summary>
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }

    public static class Extensions
    {
        public static T JavaCast<T>(this IJavaObject instance) where T : class, IJavaObject
        {
            // A plain .NET cast that throws InvalidCastException on a mismatch, whereas
            // Mono.Android's JavaCast wraps the Java object in a new T.
            return (T)instance;
        }
    }
}
