/*
 * Writes LAS text through a buffered StreamWriter using Las.Encoding. It emits section header
 * lines followed by aligned property lines or fixed-width data rows. Callers call Flush when they
 * are done.
 */
using System.Text;
using System.IO;

namespace melteNor.HE2.IO
{
    internal class LasWriter
    {
        public LasWriter(Stream stream)
        {
            _writer = new StreamWriter(stream, Las.Encoding);
        }

        public void Write(string str)
        {
            _writer.WriteLine(str);
        }

        public void WriteSection(string name, Las.PropertySection section)
        {
            Write(name);
            foreach (Las.Property property in section)
            {
                WriteProperty(property);
            }            
        }

        public void WriteProperty(Las.Property pr)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}.{1}  ", pr.Name, pr.Dimension);

            // Pads so the value ends near column Las.PropertyPad. With a pad of 30, "STRT.M  " (8
            // characters) and "100.0" (5) get 17 spaces. At least one space is always kept.
            int spaces = Las.PropertyPad - (sb.Length + pr.Value.Length);

            if (spaces <= 0)
                spaces = 1;

            sb.Append(new string(' ', spaces));
            sb.AppendFormat("{0}:{1}", pr.Value, pr.Comment);

            Write(sb.ToString());
        }

        public void WriteSection(string name, Las.DataSection section)
        {
            Write(name);

            foreach (Las.DataRow row in section)
            {
                WriteData(row.Data);
            }
        }

        public void WriteData(double[] row)
        {
            string[] values = new string[row.Length];
            for (int i = 0; i < row.Length; i++)
            {
                // Each number takes a field of Las.DataPads width with Las.DataPrecision digits,
                // and fields are joined by single spaces.
                values[i] = Str.ToPadString(row[i], Las.DataPads, Las.DataPrecision);
            }

            Write(Str.Union(values, " "));
        }

        public void Flush()
        {
            _writer.Flush();
        }

        private StreamWriter _writer;
    }
}
