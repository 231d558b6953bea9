/*
 * Holds a text file as a list of lines, read and written with a chosen encoding that defaults to
 * code page 1251.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace melteNor.IO {
    public class OldTextFile : List<string> {
        private Encoding _encoding = Encoding.GetEncoding(1251);
        public Encoding Encoding      {
            get { return _encoding; }
            set { _encoding = value; }
        }
        public OldTextFile() { }
        public OldTextFile(string filename) {
            Load(filename);
        }
        public void Load(string filename) {
            using (Stream stm = new FileStream(filename,FileMode.Open,FileAccess.Read)) {
                Load(stm);
                stm.Close();
            }
        }
        public void Save(string filename) {
            // FileMode.Create overwrites any existing file.
            using (Stream stm = new FileStream(filename, FileMode.Create)) {
                Save(stm);
                stm.Close();
            }
        }
        public OldTextFile(Encoding encoding) {
            _encoding = encoding;
        }
        public OldTextFile(string filename, Encoding encoding) {
            _encoding = encoding;
            Load(filename);
        }
        /// <summary>
        /// Appends lines to whatever the list already holds. The reader is not disposed, so the
        /// caller's stream stays open.
        /// </summary>
        public void Load(Stream stm) {
            StreamReader sr = new StreamReader(stm, _encoding);
            string line;
            while ((line=sr.ReadLine())!=null) {
                Add(line);
            }
        }
        /// <summary>
        /// Each line gets the writer's line terminator. Flush pushes the text to the stream without
        /// closing it.
        /// </summary>
        public void Save(Stream stm) {
            StreamWriter sw = new StreamWriter(stm, _encoding);
            foreach (string line in this) {
                sw.WriteLine(line);
            }
            sw.Flush();
        }
    }
}
