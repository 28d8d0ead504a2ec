// Stands in for the Photon client library: the message format of its small TCP replacement. The
// game server stand-in reads and writes with the same code.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// One message is a frame: [int32 length][payload]. The payload is the kind, the code, the number
    /// of parameters and each (key byte, type tag, value). An enum goes out as its underlying type.
    /// </summary>
    public static class Wire
    {
        public const byte Request = 1;
        public const byte Response = 2;
        public const byte Event = 3;

        const byte TagNull = 0, TagByte = 1, TagBool = 2, TagShort = 3, TagInt = 4, TagLong = 5,
            TagFloat = 6, TagDouble = 7, TagString = 8;

        /// <summary>
        /// Writes one frame. An unsupported value type throws before anything reaches the stream.
        /// </summary>
        public static void Write(Stream stream, byte kind, byte code, Dictionary<byte, object> parameters)
        {
            MemoryStream payload = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(payload, Encoding.UTF8);
            writer.Write(0);
            writer.Write(kind);
            writer.Write(code);
            writer.Write(parameters == null ? 0 : parameters.Count);
            if (parameters != null)
            {
                foreach (KeyValuePair<byte, object> pair in parameters)
                {
                    writer.Write(pair.Key);
                    WriteValue(writer, pair.Value);
                }
            }
            writer.Flush();
            payload.Position = 0;
            writer.Write((int)payload.Length - 4);
            writer.Flush();
            stream.Write(payload.GetBuffer(), 0, (int)payload.Length);
            stream.Flush();
        }

        /// <summary>
        /// Reads one frame. Returns false when the stream ends cleanly before a frame; a frame cut
        /// short throws EndOfStreamException.
        /// </summary>
        public static bool Read(Stream stream, out byte kind, out byte code, out Dictionary<byte, object> parameters)
        {
            kind = 0;
            code = 0;
            parameters = null;
            byte[] head = new byte[4];
            int got = stream.ReadAtLeast(head, 4, false);
            if (got == 0)
            {
                return false;
            }
            if (got < 4)
            {
                throw new EndOfStreamException("The connection ended inside a frame.");
            }
            int length = BinaryPrimitives.ReadInt32LittleEndian(head);
            if (length < 6)
            {
                throw new InvalidDataException("Bad frame length " + length + ".");
            }
            byte[] body = new byte[length];
            stream.ReadExactly(body, 0, length);

            BinaryReader reader = new BinaryReader(new MemoryStream(body), Encoding.UTF8);
            kind = reader.ReadByte();
            code = reader.ReadByte();
            int count = reader.ReadInt32();
            parameters = new Dictionary<byte, object>();
            for (int i = 0; i < count; i++)
            {
                byte key = reader.ReadByte();
                parameters[key] = ReadValue(reader);
            }
            return true;
        }

        static void WriteValue(BinaryWriter writer, object value)
        {
            if (value == null)
            {
                writer.Write(TagNull);
                return;
            }
            // For an enum, GetTypeCode gives its underlying type.
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                    writer.Write(TagByte);
                    writer.Write(Convert.ToByte(value));
                    break;
                case TypeCode.Boolean:
                    writer.Write(TagBool);
                    writer.Write((bool)value);
                    break;
                case TypeCode.Int16:
                    writer.Write(TagShort);
                    writer.Write(Convert.ToInt16(value));
                    break;
                case TypeCode.Int32:
                    writer.Write(TagInt);
                    writer.Write(Convert.ToInt32(value));
                    break;
                case TypeCode.Int64:
                    writer.Write(TagLong);
                    writer.Write(Convert.ToInt64(value));
                    break;
                case TypeCode.Single:
                    writer.Write(TagFloat);
                    writer.Write((float)value);
                    break;
                case TypeCode.Double:
                    writer.Write(TagDouble);
                    writer.Write((double)value);
                    break;
                case TypeCode.String:
                    writer.Write(TagString);
                    writer.Write((string)value);
                    break;
                // Photon's own serialization also carries arrays, Hashtables and dictionaries;
                // this format takes only null, the eight value types above and enums based on
                // them, and throws for anything else.
                default:
                    throw new NotSupportedException("Wire cannot carry a value of type " + value.GetType().FullName + ".");
            }
        }

        static object ReadValue(BinaryReader reader)
        {
            byte tag = reader.ReadByte();
            switch (tag)
            {
                case TagNull: return null;
                case TagByte: return reader.ReadByte();
                case TagBool: return reader.ReadBoolean();
                case TagShort: return reader.ReadInt16();
                case TagInt: return reader.ReadInt32();
                case TagLong: return reader.ReadInt64();
                case TagFloat: return reader.ReadSingle();
                case TagDouble: return reader.ReadDouble();
                case TagString: return reader.ReadString();
                default: throw new InvalidDataException("Unknown value tag " + tag + ".");
            }
        }
    }
}
