/*
 * Reads LAS text one line at a time using Las.Encoding. It keeps the trimmed current line and the
 * letter of the latest section header. Callers call Read until it returns false, then classify the
 * line and convert it to a property or a data row based on Section.
 */
using System;
using System.Text;
using System.IO;

namespace melteNor.HE2.IO
{
    internal class LasReader
    {
        public LasReader(Stream stream)
        {
            _reader = new StreamReader(stream, Las.Encoding);
        }

        public char Section
        {
            get
            {
                return _section;
            }
        }

        /// <summary>
        /// Returns false at end of stream and leaves the previous line in place.
        /// </summary>
        public bool Read()
        {
            _readed = _reader.ReadLine();

            if (_readed == null)
                return false;

            _readed = _readed.Trim();

            // A header such as "~Curve" sets Section to 'C'. Other lines keep the last section
            // letter, so data and property lines take the section they follow.
            if ((_readed.Length >= 2) && _readed.StartsWith("~"))
            {
                _section = _readed[1];
            }

            return true;
        }

        public override string ToString()
        {
            return _readed;
        }

        public bool IsComment()
        {
            return _readed.StartsWith(";") || _readed.StartsWith("#");
        }

        public bool IsEmpty()
        {
            return _readed.Length == 0;
        }

        public bool IsSection()
        {
            return _readed.StartsWith("~");
        }

        /// <summary>
        /// Parses "NAME.UNIT  VALUE:COMMENT". For "STRT.M  100.0 : start", the dot is at 4 and the
        /// double space at 6, giving name STRT, unit M, value 100.0 and comment start. Returns null
        /// without a dot after the first character, a double space after it, or a colon after that.
        /// </summary>
        public Las.Property ToProperty()
        {
            int dot = _readed.IndexOf('.');
            int spaces = _readed.IndexOf("  ", Math.Max(dot, 0));
            int colon = _readed.IndexOf(':', Math.Max(dot, 0));

            if ((dot <= 0) || (spaces <= dot) || (colon <= spaces))
                return null;

            string name = _readed.Substring(0, dot).Trim();
            string dimension = _readed.Substring(dot + 1, spaces - dot - 1).Trim();
            string value = _readed.Substring(spaces + 1, colon - spaces - 1).Trim();
            string comment = _readed.Substring(colon + 1, _readed.Length - colon - 1).Trim();

            return new Las.Property(name, value, dimension, comment);
        }

        public double[] ToDataRow()
        {
            string[] values = Str.Split(_readed, " ", true);
            double[] res = new double[values.Length];

            for (int i = 0; i < res.Length; i++)
                res[i] = Str.ToDouble(values[i]);

            return res;
        }

        private StreamReader _reader;
        private char _section;
        private string _readed;
    }
}
