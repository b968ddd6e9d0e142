// Wire format of the game socket, shared with the stand-in server (stubs/GameServer/SocketServer.cs).
// Everything is big-endian.
//   frame = int32 length (bytes that follow) | int32 code | int32 errCode (0 = ok) | body
//   body  = the message object's public instance fields, base class first, each class's fields in
//           declaration order:
//             byte, bool        1 byte (bool: 0 or 1)
//             short / int / long  int16 / int32 / int64
//             float             IEEE-754 single
//             string            int32 byte count (-1 = null), then UTF-8 bytes
//             T[], List<T>      int32 element count (-1 = null), then the elements
//             any other class   its own fields inline (a null one is written as a new instance)
//   A null message is an empty body.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using ZALMERIOEngine.Net.Sockets;

namespace ZALMERIOEngine.Net.Protocol
{
    /// <summary>
    /// Turns a packet body into a protocol object and back, over the object's public fields.
    /// </summary>
    public static class PackageConverter
    {
        public static object PackageToObject(PackageIn pkg, Type type)
        {
            int pos = 0;
            return Read(pkg.body ?? new byte[0], ref pos, type);
        }

        public static PackageOut ObjectToPackage(int code, object obj)
        {
            MemoryStream ms = new MemoryStream();
            if (obj != null)
                Write(ms, obj, obj.GetType());
            return new PackageOut(code, ms.ToArray());
        }

        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = type.BaseType != null && type.BaseType != typeof(object) ? Fields(type.BaseType) : new List<FieldInfo>();
            FieldInfo[] own = type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            Array.Sort(own, (a, b) => a.MetadataToken.CompareTo(b.MetadataToken));
            fields.AddRange(own);
            return fields;
        }

        static bool IsList(Type type)
        {
            return type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>));
        }

        static void Write(MemoryStream ms, object value, Type type)
        {
            byte[] b = new byte[8];
            if (type == typeof(byte)) ms.WriteByte((byte)value);
            else if (type == typeof(bool)) ms.WriteByte((bool)value ? (byte)1 : (byte)0);
            else if (type == typeof(short)) { BinaryPrimitives.WriteInt16BigEndian(b, (short)value); ms.Write(b, 0, 2); }
            else if (type == typeof(int)) { BinaryPrimitives.WriteInt32BigEndian(b, (int)value); ms.Write(b, 0, 4); }
            else if (type == typeof(long)) { BinaryPrimitives.WriteInt64BigEndian(b, (long)value); ms.Write(b, 0, 8); }
            else if (type == typeof(float)) { BinaryPrimitives.WriteSingleBigEndian(b, (float)value); ms.Write(b, 0, 4); }
            else if (type == typeof(string))
            {
                byte[] s = value == null ? null : Encoding.UTF8.GetBytes((string)value);
                Write(ms, s == null ? -1 : s.Length, typeof(int));
                if (s != null) ms.Write(s, 0, s.Length);
            }
            else if (IsList(type))
            {
                IList list = (IList)value;
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                Write(ms, list == null ? -1 : list.Count, typeof(int));
                if (list != null)
                    foreach (object item in list) Write(ms, item, element);
            }
            else
            {
                if (value == null) value = Activator.CreateInstance(type);
                foreach (FieldInfo f in Fields(type)) Write(ms, f.GetValue(value), f.FieldType);
            }
        }

        static object Read(byte[] d, ref int p, Type type)
        {
            object v;
            if (type == typeof(byte)) v = d[p++];
            else if (type == typeof(bool)) v = d[p++] != 0;
            else if (type == typeof(short)) { v = BinaryPrimitives.ReadInt16BigEndian(new ReadOnlySpan<byte>(d, p, 2)); p += 2; }
            else if (type == typeof(int)) { v = BinaryPrimitives.ReadInt32BigEndian(new ReadOnlySpan<byte>(d, p, 4)); p += 4; }
            else if (type == typeof(long)) { v = BinaryPrimitives.ReadInt64BigEndian(new ReadOnlySpan<byte>(d, p, 8)); p += 8; }
            else if (type == typeof(float)) { v = BinaryPrimitives.ReadSingleBigEndian(new ReadOnlySpan<byte>(d, p, 4)); p += 4; }
            else if (type == typeof(string))
            {
                int n = (int)Read(d, ref p, typeof(int));
                if (n < 0) return null;
                v = Encoding.UTF8.GetString(d, p, n);
                p += n;
            }
            else if (IsList(type))
            {
                int n = (int)Read(d, ref p, typeof(int));
                if (n < 0) return null;
                Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                IList list = type.IsArray ? Array.CreateInstance(element, n) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < n; i++)
                {
                    object item = Read(d, ref p, element);
                    if (type.IsArray) list[i] = item; else list.Add(item);
                }
                v = list;
            }
            else
            {
                v = Activator.CreateInstance(type);
                foreach (FieldInfo f in Fields(type)) f.SetValue(v, Read(d, ref p, f.FieldType));
            }
            return v;
        }
    }
}
