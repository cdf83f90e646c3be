/*
 * Maps a byte buffer to and from an object's non-public instance fields, with the order of the
 * fields given by a list of names. A subclass passes its field names to the constructor. The
 * instance methods Test, Parse and GetBytes hand that list and the object to static workers, which
 * look up each field by reflection and switch on its type. Parse fills the fields from bytes, and
 * GetBytes writes them back out in the same order and sizes. Array fields keep their existing
 * length, so a subclass must allocate them before parsing or serialising.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Norremex.Logger.Struct
{
    public class Structs : INotifyPropertyChanged
    {
        #region - Variables -

        #region - Event -

        /// <summary>
        /// Raised only after a successful Parse, with a null property name, so that bound views
        /// re-read every property at once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        //--------------------------------------------------------------------------

        #region - Instance -

        protected string[] FieldOrder;

        #endregion

        #endregion

        //--------------------------------------------------------------------------

        #region - Static - Methods -

        static bool Test(object obj, string[] FieldOrder)
        {
            var type = obj.GetType();
            if (FieldOrder == null)
            {
                return true;
            }

            foreach (var one in FieldOrder)
            {
                var field = type.GetField(one, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null)
                {
                    // A single unknown name fails the whole check. Parse and GetBytes would
                    // instead skip that name silently.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Walks FieldOrder and advances a shared byte cursor by each field's size. For example,
        /// int a, ushort b and a byte[4] c read offsets 0–3, 4–5 and 6–9, so 10 bytes in total.
        /// Fields set before a failure keep their new values.
        /// </summary>
        static bool Parse(object obj, string[] FieldOrder, byte[] data)
        {
            int index = 0;
            var type = obj.GetType();
            if (FieldOrder == null)
            {
                return false;
            }

            foreach (var one in FieldOrder)
            {
                var field = type.GetField(one, BindingFlags.Instance | BindingFlags.NonPublic);
                // Unknown names take no bytes, so the fields after them read from where the
                // previous field ended.
                if (field == null)  continue;
                var fieldType = field.FieldType;

                // BitConverter reads in the machine's byte order, which GetBytes also uses when it
                // writes. A buffer shorter than the layout makes these reads or the array indexing
                // throw.
                if (fieldType.Equals(typeof(float)))
                {
                    field.SetValue(obj, BitConverter.ToSingle(data, index));
                    index += 4;
                    continue;
                }
                else if (fieldType.Equals(typeof(ulong)))
                {
                    field.SetValue(obj, BitConverter.ToUInt64(data, index));
                    index += 8;
                    continue;
                }
                else if (fieldType.Equals(typeof(long)))
                {
                    field.SetValue(obj, BitConverter.ToInt64(data, index));
                    index += 8;
                    continue;
                }
                else if (fieldType.Equals(typeof(uint)))
                {
                    field.SetValue(obj, BitConverter.ToUInt32(data, index));
                    index += 4;
                    continue;
                }
                else if (fieldType.Equals(typeof(int)))
                {
                    field.SetValue(obj, BitConverter.ToInt32(data, index));
                    index += 4;
                    continue;
                }
                else if (fieldType.Equals(typeof(ushort)))
                {
                    field.SetValue(obj, BitConverter.ToUInt16(data, index));
                    index += 2;
                    continue;
                }
                else if (fieldType.Equals(typeof(short)))
                {
                    field.SetValue(obj, BitConverter.ToInt16(data, index));
                    index += 2;
                    continue;
                }
                else if (fieldType.Equals(typeof(byte)))
                {
                    field.SetValue(obj, data[index]);
                    index++;
                    continue;
                }
                else if (fieldType.Equals(typeof(sbyte)))
                {
                    // Reinterprets the raw byte as signed, so 0xFF becomes -1.
                    field.SetValue(obj, (sbyte)data[index]);
                    index++;
                    continue;
                }
                else if (fieldType.Equals(typeof(byte[])))
                {
                    // The array must already exist. Its current Count decides how many elements
                    // are read, and it is filled in place rather than replaced.
                    var value = (IList)field.GetValue(obj);
                    for (int i = 0; i < value.Count; i++)
                    {
                        value[i] = data[index];
                        index++;
                    }
                    continue;
                }
                else if (fieldType.Equals(typeof(char[])))
                {
                    // Two bytes a char. Filling stops after a 0 char, but the whole array's
                    // bytes are consumed.
                    var value = (IList)field.GetValue(obj);
                    int end = index + value.Count * 2;
                    for (int i = 0; i < value.Count; i++)
                    {
                        value[i] = BitConverter.ToChar(data, index);
                        index += 2;
                        if ((char)value[i] == 0) break;
                    }
                    index = end;
                    continue;
                }
                else if (fieldType.Equals(typeof(ushort[])))
                {
                    var value = (IList)field.GetValue(obj);
                    for (int i = 0; i < value.Count; i++)
                    {
                        value[i] = BitConverter.ToUInt16(data, index);
                        index += 2;
                    }
                    continue;
                }
                // Any other field type stops parsing with false, so the event is not raised.
                return false; 
            }
            // Logs consumed bytes against the buffer length. Extra trailing bytes are not treated
            // as an error.
            Log.ToConsole(LogMsgType.Normal, TAG + ".Parse (static), 解析完成 " + index + " / " + data.Length);

            return true;
        }

        /// <summary>
        /// Serialises the fields in FieldOrder order, with the sizes that Parse reads. A char[]
        /// writes every element, including any after a 0 char, so its length matches what Parse
        /// consumes.
        /// </summary>
        static List<byte> GetBytes(object obj, string[] FieldOrder)
        {
            List<byte> Bytes = new List<byte>();
            var type = obj.GetType();

            foreach (var one in FieldOrder)
            {
                var field = type.GetField(one, BindingFlags.Instance | BindingFlags.NonPublic);
                if (field == null) continue;

                var fieldType = field.FieldType;

                if (fieldType.Equals(typeof(float)))
                    Bytes.AddRange(BitConverter.GetBytes((float)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(ulong)))
                    Bytes.AddRange(BitConverter.GetBytes((ulong)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(long)))
                    Bytes.AddRange(BitConverter.GetBytes((long)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(uint)))
                    Bytes.AddRange(BitConverter.GetBytes((uint)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(int)))
                    Bytes.AddRange(BitConverter.GetBytes((int)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(ushort)))
                    Bytes.AddRange(BitConverter.GetBytes((ushort)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(short)))
                    Bytes.AddRange(BitConverter.GetBytes((short)field.GetValue(obj)));
                else if (fieldType.Equals(typeof(byte)) || fieldType.Equals(typeof(sbyte)))
                    Bytes.Add(unchecked((byte)Convert.ToInt32(field.GetValue(obj))));
                else if (fieldType.Equals(typeof(byte[])))
                    Bytes.AddRange((byte[])field.GetValue(obj));
                else if (fieldType.Equals(typeof(char[])))
                    foreach (char c in (char[])field.GetValue(obj))
                        Bytes.AddRange(BitConverter.GetBytes(c));
                else if (fieldType.Equals(typeof(ushort[])))
                    Bytes.AddRange(Converter.UshortArrayToByteArray((ushort[])field.GetValue(obj)));
                else
                {
                    // An unsupported field type discards the bytes collected so far and returns
                    // null instead of a partial buffer.
                    return null;
                }
            }
            return Bytes;
        }

        #endregion

        //--------------------------------------------------------------------------

        #region - Constructor -

        public Structs(string[] FieldOrder)
        {
            // Keeps the caller's array reference itself.
            this.FieldOrder = FieldOrder;
        }

        #endregion

        //--------------------------------------------------------------------------

        #region - Methods -

        static string TAG = "@" + MethodBase.GetCurrentMethod().DeclaringType.Name;

        public bool Test()
        {
            return Test(this, FieldOrder);
        }

        public bool Parse(byte[] data)
        {
            // Notifies listeners only when the static worker reports success.
            if (Parse(this, FieldOrder, data) == false)
                return false;
            if(PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(null));
            return true;
        }

        public List<byte> GetBytes()
        {
            return GetBytes(this, FieldOrder);
        }

        #endregion
    }
}
