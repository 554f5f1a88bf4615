/*
 * Turns a protobuf message into a byte frame and back. Serialize writes the little-endian name
 * length, the UTF-8 class name, then the body. Deserialize reads the name with GetName, finds the
 * class with FindType, and decodes the body that starts after the name. For example, "PetData" is
 * 7 bytes, so the frame begins 07 00 and the body starts at offset 9.
 */
using System;
using System.IO;
using System.Text;
using ProtoBuf;

/// <summary>
/// Frames a message as [ushort name length][class name][protobuf body], and reads it back.
/// </summary>
public class MySerializer
{
    public static byte[] Serialize(object msg)
    {
        byte[] name = Encoding.UTF8.GetBytes(msg.GetType().Name);
        using (MemoryStream ms = new MemoryStream())
        {
            // The low byte goes first, matching how GetName and Deserialize rebuild the length as
            // data[0] | data[1] << 8.
            ms.WriteByte((byte)(name.Length & 0xFF));
            ms.WriteByte((byte)(name.Length >> 8));
            ms.Write(name, 0, name.Length);
            Serializer.NonGeneric.Serialize(ms, msg);
            return ms.ToArray();
        }
    }

    public static string GetName(byte[] data)
    {
        return Encoding.UTF8.GetString(data, 2, data[0] | (data[1] << 8));
    }

    /// <summary>
    /// Null when no message class has that name.
    /// </summary>
    public static object Deserialize(byte[] data)
    {
        string name = GetName(data);
        Type type = FindType(name);
        if (type == null)
        {
            return null;
        }
        // The body offset skips the 2 length bytes plus the name bytes.
        int offset = 2 + (data[0] | (data[1] << 8));
        using (MemoryStream ms = new MemoryStream(data, offset, data.Length - offset))
        {
            return Serializer.NonGeneric.Deserialize(type, ms);
        }
    }

    public static Type FindType(string name)
    {
        // Only the simple name is compared, so the first type in this assembly with that name and
        // a ProtoContract is the one returned.
        foreach (Type t in typeof(MySerializer).Assembly.GetTypes())
        {
            if (t.Name == name && t.IsDefined(typeof(ProtoContractAttribute), false))
            {
                return t;
            }
        }
        return null;
    }
}
