/*
 * Defines the typed values a CompoundStream32 stores by integer ID: ints, doubles, strings and
 * byte arrays. Each subclass reports a BlockType tag and a payload Size, which the stream writes
 * into a block descriptor ahead of the payloads.
 */
using System;
using System.Text;

namespace melteNor.IO {
    abstract class CSItem {
        public int ID;
        public abstract BlockType Type { get; }
        public abstract int Size { get; }
        /// <summary>
        /// The numeric value of each member is what the stream stores as the type tag, so
        /// reordering these members changes how saved data is read.
        /// </summary>
        internal enum BlockType { Empty, Int,String,Double,Binary }
    }
    class CSInt : CSItem {
        public int Value;
        public CSInt(int ID, int Value) {
            this.ID = ID;
            this.Value = Value;
        }
        public override BlockType Type {
            get { return BlockType.Int; }
        }
        public override int Size {
            get { return 4; }
        }
    }
    class CSString : CSItem {
        public string Value;
        public CSString(int ID, string Value) {
            this.ID = ID;
            this.Value = Value;
        }
        public CSString(int ID, byte[] bin) {
            this.ID = ID;
            Encoding encoding = Encoding.GetEncoding(1251);
            Value = encoding.GetString(bin);
        }
        public byte[] GetBytes() {
            Encoding encoding = Encoding.GetEncoding(1251);
            return encoding.GetBytes(Value);
        }
        public override BlockType Type {
            get { return BlockType.String; }
        }
        public override int Size {
            // Size is the character count of Value, and the stream records it as the string
            // block's byte length.
            get { return Value.Length; }
        }
    }
    class CSDouble : CSItem {
        public double Value;
        public CSDouble(int ID, double Value) {
            this.ID = ID;
            this.Value = Value;
        }
        public override BlockType Type {
            get { return BlockType.Double; }
        }
        public override int Size {
            get { return 8; }
        }
    }
    class CSBin : CSItem {
        public byte[] Data;
        public CSBin(int ID, byte[] Data) {
            this.ID = ID;
            // The array is cloned, so later changes to the caller's array do not alter the stored
            // block.
            this.Data = (byte[])Data.Clone();
        }
        public override BlockType Type {
            get { return BlockType.Binary; }
        }
        public override int Size {
            get { return Data.Length; }
        }
    }
}
