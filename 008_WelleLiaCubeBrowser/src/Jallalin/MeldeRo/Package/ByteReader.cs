/*
 * Reads values back in order from a byte array through one cursor that every read method advances,
 * so callers must read fields in exactly the order ByteWriter wrote them. Numbers use BitConverter
 * in the machine's byte order. Strings are UTF-16 with a 0x03 terminator. ReadObject runs
 * BinaryFormatter behind a binder that admits only a fixed set of types. Fixed-size reads throw
 * when too few bytes remain, while PeekByte, CanRead and HasNext let record loops stop at the end
 * instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Jallalin.MeldeRo.Package
{
    public class ByteReader
    {
        private byte[] byteList;
        /// <summary>
        /// Position of the next unread byte, shared by every read method.
        /// </summary>
        private int index;

        public bool CanRead
        {
            // Same test as HasNext.
            get { return index < byteList.Length; }
        }

        public ByteReader(byte[] byteList)
        {
            this.byteList = byteList;
            index = 0;
        }

        /// <summary>
        /// Builds the result one ReadByte at a time, so an overrun throws partway with the cursor
        /// already moved over the bytes that were read.
        /// </summary>
        public byte[] ReadBytes(int length)
        {
            byte[] return_byte_list = new byte[length];

            for (int i = 0; i < length; i++)
            {
                return_byte_list[i] = ReadByte();
            }

            return return_byte_list;
        }

        public byte ReadByte()
        {
            // The cursor moves first and the byte is then taken from index - 1; past the end this
            // throws IndexOutOfRangeException.
            index++;
            return byteList[index - 1];
        }

        public byte[] ReadToEnd()
        {
            // Copies everything after the cursor and leaves the cursor at the end; with nothing
            // left it returns an empty array.
            int size = byteList.Length - index;
            byte[] return_byte_list = new byte[size];
            for (int i = 0; i < size; i++)
            {
                return_byte_list[i] = byteList[index + i];
            }
            index += size;
            return return_byte_list;
        }

        public byte PeekByte()
        {
            // Returning 0 at the end lets loops such as while (PeekByte() == 0xAA) stop, as long
            // as no record marker is 0.
            if (index >= byteList.Length)
            {
                return 0;
            }
            else
            {
                return byteList[index];
            }
        }

        public bool HasNext()
        {
            return index < byteList.Length;
        }

        public int ReadInt()
        {
            // Advances 4 bytes and decodes them in the machine's byte order, matching
            // ByteWriter.WriteInt.
            index += 4;
            return BitConverter.ToInt32(byteList, index - 4);
        }

        public uint ReadUInt()
        {
            index += 4;
            return BitConverter.ToUInt32(byteList, index - 4);
        }

        public long ReadLong()
        {
            index += 8;
            return BitConverter.ToInt64(byteList, index - 8);
        }

        public float ReadFloat()
        {
            index += 4;
            return BitConverter.ToSingle(byteList, index - 4);
        }

        public string ReadString()
        {
            List<byte> workByteList = new List<byte>();
            // Consumes two bytes per UTF-16 code unit and tests for the terminator only at the
            // start of each pair, so a 0x03 high byte is kept as data; for "A" the bytes 41 00 03
            // yield 41 00 and then stop.
            while (index < byteList.Length && byteList[index] != 0x3) //The EOF byte that splits the different strings. 0x3 = 3
            {
                workByteList.Add(byteList[index]);
                index++;
                if (index < byteList.Length)
                {
                    workByteList.Add(byteList[index]);
                    index++;
                }
            }
            // Skips the terminator, clamped so a missing terminator leaves the cursor at the end
            // rather than past it.
            index = Math.Min(index + 1, byteList.Length);
            return Encoding.Unicode.GetString(workByteList.ToArray());

        }

        /// <summary>
        /// Takes byteLength bytes at the cursor and deserializes them with BinaryFormatter; the
        /// binder rejects any type outside its allowed set with a SerializationException, and the
        /// result is cast to T.
        /// </summary>
        public T ReadObject<T>(int byteLength)
        {
            index += byteLength;
            byte[] data = new byte[byteLength];
            for (int i = (index - byteLength); i < index; i++)
            {
                data[i - (index - byteLength)] = byteList[i];
            }
            MemoryStream memStream = new MemoryStream();
            BinaryFormatter binForm = new BinaryFormatter();
            binForm.Binder = new ExpectedTypeBinder(typeof(T));
            memStream.Write(data, 0, data.Length);
            memStream.Seek(0, SeekOrigin.Begin);
            Object obj = binForm.Deserialize(memStream);

            return (T)obj;
        }

        public Guid ReadGuid()
        {
            // Uses the 16 bytes in the layout that the Guid(byte[]) constructor expects.
            return new Guid(ReadBytes(16));
        }
        public bool ReadBool()
        {
            // One byte; any nonzero value reads as true.
            index++;
            return BitConverter.ToBoolean(byteList, index - 1);
        }

        /// <summary>
        /// Limits which types BinaryFormatter may create while reading one object.
        /// </summary>
        private sealed class ExpectedTypeBinder : SerializationBinder
        {
            private readonly Type expectedType;

            public ExpectedTypeBinder(Type expectedType)
            {
                this.expectedType = expectedType;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                // Resolves the type without throwing, so an unknown name yields null and falls
                // into the rejection below.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowed(type))
                {
                    throw new SerializationException("Type is not allowed: " + typeName);
                }
                return type;
            }

            private bool IsAllowed(Type type)
            {
                // Allowed here: T itself, primitives, enums, string, decimal, DateTime and Guid;
                // arrays are judged by their element type, so int[][] passes.
                if (type == expectedType || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid))
                {
                    return true;
                }
                if (type.IsArray)
                {
                    return IsAllowed(type.GetElementType());
                }
                // Generic types from the core library's System.Collections.Generic pass on the
                // namespace check alone.
                if (type.IsGenericType && type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(object).Assembly)
                {
                    return true;
                }
                // Otherwise the type must come from the same assembly as T, and never from the
                // core library.
                return type.Assembly != typeof(object).Assembly && type.Assembly == expectedType.Assembly;
            }
        }

    }
}
