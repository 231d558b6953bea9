/*
 * Serializes a set of typed values keyed by integer ID into one binary blob and reads them back. A
 * write-mode instance collects items through the Value* and Write* calls, and Write or ToBinary
 * emits a 16-byte header, then one 16-byte descriptor per item in ascending ID order, then the
 * payloads in that same order. A read-mode instance is filled by Read, after which the same Value*
 * calls return stored values instead of recording them. Nested instances are stored as binary
 * blocks made by ToBinary.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace melteNor.IO {
    public class CompoundStream32 {
        public CSMode Mode = CSMode.Write;
        /// <summary>
        /// Keyed by ID, so an ID holds at most one item and Write emits items in ascending ID
        /// order.
        /// </summary>
        SortedList<int, CSItem> _items = new SortedList<int, CSItem>();
        const int FileDescriptor = 0x4353544D;

        #region CompoundStream32 Structure
        /// <summary>
        /// A fixed 16-byte record of four little-endian Int32 values. Dummy is written as zero and
        /// is not checked on read.
        /// </summary>
        struct BlockDescriptor {
            public int ID;
            public CSItem.BlockType Type;
            public int Size;
            public int Dummy;
            public BlockDescriptor(CSItem item) {
                ID = item.ID;
                Type = item.Type;
                Size = item.Size;
                Dummy = 0;
            }
            public BlockDescriptor(BinaryReader stm) {
                // A struct constructor must assign every field before calling an instance method,
                // so the struct is zeroed first and then filled by Read.
                this = new BlockDescriptor();
                Read(stm);
            }
            public void Read(BinaryReader stm) {
                ID = stm.ReadInt32();
                Type = (CSItem.BlockType)stm.ReadInt32();
                Size = stm.ReadInt32();
                Dummy = stm.ReadInt32();
            }
            public void Write(BinaryWriter stm) {
                stm.Write(ID);
                stm.Write((int)Type);
                stm.Write(Size);
                stm.Write(Dummy);
            }
        }
        #endregion

        #region Public Methods
        public CompoundStream32() {
            Mode = CSMode.Write;
        }

        public CompoundStream32(Stream stm) {
            Mode = CSMode.Read;
            Read(stm);
        }

        public CompoundStream32(byte[] buffer) {
            Mode = CSMode.Read;
            Read(new MemoryStream(buffer));
        }

        /// <summary>
        /// One call serves both directions. In write mode it stores def under ID and returns it; in
        /// read mode it returns the stored value, or def when ID is absent. A stored item of
        /// another type makes the cast throw InvalidCastException.
        /// </summary>
        public int ValueInt(int ID, int def) {
            if (Mode == CSMode.Read) {
                if (Contains(ID))
                    return ((CSInt)GetItem(ID)).Value;
            }
            else {
                SetItem(new CSInt(ID, def));
            }
            return def;
        }

        public double ValueDouble(int ID, double def) {
            if (Mode == CSMode.Read) {
                if (Contains(ID))
                    return ((CSDouble)GetItem(ID)).Value;
            }
            else {
                SetItem(new CSDouble(ID, def));
            }
            return def;
        }

        public string ValueString(int ID, string def) {
            if (Mode == CSMode.Read) {
                if (Contains(ID))
                    return ((CSString)GetItem(ID)).Value;
            }
            else {
                SetItem(new CSString(ID, def));
            }
            return def;
        }

        public byte[] ReadBinary(int ID) {
            if (Mode == CSMode.Write)
                throw new Exception("Поток находится в режиме записи");
            if (Contains(ID)) {
                // Returns the stored array itself, not a copy.
                return ((CSBin)GetItem(ID)).Data;
            }
            return null;
        }

        public void WriteBinary(int ID, byte[] data) {
            if (Mode == CSMode.Read)
                throw new Exception("Не могу писать в поток в режиме чтения");
            SetItem(new CSBin(ID, data));
        }

        public Stream ReadStream(int ID) {
            // For an absent ID, ReadBinary returns null and the MemoryStream constructor throws
            // ArgumentNullException.
            return new MemoryStream(ReadBinary(ID));
        }

        public void WriteStream(int ID, Stream stm) {
            if (Mode == CSMode.Read)
                throw new Exception("Cannot write in read mode");
            // The stream must support seeking: it is rewound, and its whole length is read
            // regardless of its current position.
            stm.Position = 0;
            byte[] buffer = new byte[stm.Length];
            stm.Read(buffer, 0, (int)stm.Length);
            WriteBinary(ID, buffer);
        }

        public CompoundStream32 ReadCS32(int ID) {
            if (Mode == CSMode.Write)
                throw new Exception("Cannot read in write mode");
            if (Contains(ID)) {
                // The nested block is parsed into a new read-mode instance. The method returns
                // null when ID is absent.
                return new CompoundStream32(((CSBin)GetItem(ID)).Data);
            }
            return null;
        }

        public void WriteCS32(int ID, CompoundStream32 cs) {
            WriteBinary(ID,cs.ToBinary());
        }
        #endregion

        #region Private Methods
        CSItem GetItem(int ID) {
            return _items[ID];
        }

        public bool Contains(int ID) {
            return _items.ContainsKey(ID);
        }

        void SetItem(CSItem item) {
            // Replaces any existing item with the same ID, so during Read a duplicate ID in the
            // data keeps the last one.
            if (_items.ContainsKey(item.ID)) {
                _items[item.ID] = item;
            }
            else {
                _items.Add(item.ID, item);
            }
        }

        public void Read(Stream stm) {
            _items.Clear();
            BinaryReader br = new BinaryReader(stm);
            if (FileDescriptor != br.ReadInt32())
                throw new Exception("Invalid compound stream descriptor");
            int count = br.ReadInt32();
            // The header is the Int32 constant, the Int32 block count and a 64-bit offset that
            // Write sets to 0.
            long DataOffset = br.ReadInt64();
            // Each descriptor takes 16 bytes, so a seekable stream can hold at most remaining/16
            // of them. For example, 100 bytes left after the header allows 6. Non-seekable streams
            // skip this bound and get no preallocated list capacity.
            if (count < 0 || (stm.CanSeek && count > (stm.Length - stm.Position) / 16))
                throw new Exception("Invalid compound stream block count");
            List<BlockDescriptor> bdl = new List<BlockDescriptor>(stm.CanSeek ? count : 0);
            for (int i = 0; i < count; i++) {
                bdl.Add(new BlockDescriptor(br));
            }
            foreach (BlockDescriptor item in bdl) {
                // Int and Double payloads read 4 and 8 bytes whatever Size says. String and Binary
                // payloads read Size bytes. Any other tag, Empty included, has its Size bytes
                // skipped.
                switch (item.Type) {
                    case CSItem.BlockType.Int:
                        SetItem(new CSInt(item.ID, br.ReadInt32()));
                        break;
                    case CSItem.BlockType.Double:
                        SetItem(new CSDouble(item.ID, br.ReadDouble()));
                        break;
                    case CSItem.BlockType.String:
                        SetItem(new CSString(item.ID, ReadBlock(br, item.Size)));
                        break;
                    case CSItem.BlockType.Binary:
                        SetItem(new CSBin(item.ID, ReadBlock(br, item.Size)));
                        break;
                    default:
                        ReadBlock(br, item.Size);
                        break;
                }
            }
        }

        static byte[] ReadBlock(BinaryReader br, int size) {
            Stream stm = br.BaseStream;
            // Rejects a negative size, and on a seekable stream a size beyond the remaining bytes,
            // before ReadBytes allocates.
            if (size < 0 || (stm.CanSeek && size > stm.Length - stm.Position))
                throw new Exception("Invalid compound stream block size");
            return br.ReadBytes(size);
        }

        public void Write(Stream stm) {
            BinaryWriter bw = new BinaryWriter(stm);
            bw.Write(FileDescriptor);
            bw.Write(_items.Count);
            bw.Write((long)0);
            BlockDescriptor bd;
            // All descriptors go first so the reader knows every type and size before reaching the
            // payloads. For example, one Int item gives 16 header + 16 descriptor + 4 payload = 36
            // bytes.
            foreach (CSItem item in _items.Values) {
                bd = new BlockDescriptor(item);
                bd.Write(bw);
            }
            foreach (CSItem item in _items.Values) {
                switch (item.Type) {
                    case CSItem.BlockType.Int:
                        bw.Write(((CSInt)item).Value);
                        break;
                    case CSItem.BlockType.Double:
                        bw.Write(((CSDouble)item).Value);
                        break;
                    case CSItem.BlockType.String:
                        bw.Write(((CSString)item).GetBytes());
                        break;
                    case CSItem.BlockType.Binary:
                        bw.Write(((CSBin)item).Data);
                        break;
                    default:
                        break;
                }
            }
        }

        public byte[] ToBinary() {
            // Serializes into memory, rewinds, and copies the bytes into an array of exactly the
            // written length.
            MemoryStream stm = new MemoryStream();
            Write(stm);
            byte[] buffer = new byte[stm.Length];
            stm.Position = 0;
            stm.Read(buffer, 0, buffer.Length);
            stm.Close();
            return buffer;
        }
        #endregion

        public enum CSMode { Read, Write };
    }
}
