/*
 * Holds a LAS well-log file in memory: named property lists for the version, well, curve, other
 * and parameter sections, plus a table of numeric data rows. The path constructor reads lines
 * through LasReader, skips blank, comment and section lines, and sends every other line, by the
 * reader's current section letter, to the matching list or to the data table. Save writes the
 * sections back through LasWriter. The data table widens its depth span as rows arrive. The static
 * settings are shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace melteNor.HE2.IO
{
    public class LasException: Exception
    {
        public LasException(string message): base(message)
        {}

    }

    public class Las
    {
        /// <summary>
        /// These fields are public and static, so changing one affects every Las in the process.
        /// </summary>
        public static Encoding Encoding = Encoding.GetEncoding(866);
        public static int DataPrecision = 3;
        public static int DataPads = 15;
        public static int PropertyPad = 40;

        public class Property
        {
            public string Name;
            public string Value;
            public string Dimension;
            public string Comment;

            public Property(string name, string value, string dimension, string comment)
            {
                Name = name;
                Value = value;
                Dimension = dimension;
                Comment = comment;
            }
        }

        public class PropertySection: IEnumerable<Property>
        {
            private List<Property> _items = new List<Property>();

            public void Add(Property pr)
            {
                // A null property is skipped, while the string overload always adds an entry.
                if (pr != null) _items.Add(pr);
            }

            public void Add(string name, string value, string dimension, string Comment)
            {
                _items.Add(new Property(name, value, dimension, Comment));
            }

            public string GetValue(string name)
            {
                foreach (Property pr in _items)
                {
                    // Lookup ignores case and returns the first match; a missing name yields an
                    // empty string rather than null.
                    if (pr.Name.ToUpper() == name.ToUpper()) return pr.Value;
                }
                return "";
            }
            
            public double GetDouble(string name)
            {
                return melteNor.Str.ToDouble(GetValue(name));
            }

            public int Count
            {
                get { return _items.Count; }
            }

            public Property this[int idx]
            {
                get { return _items[idx]; }
            }

            #region IEnumerable<Property> Members

            IEnumerator<Property> IEnumerable<Property>.GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            #endregion

            #region IEnumerable Members

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _items.GetEnumerator();
            }

            #endregion
        }

        public class DataRow
        {
            public double[] Data;

            public DataRow(double[] values)
            {
                Data = values;
            }

            /// <summary>
            /// Columns that are never set keep NaN.
            /// </summary>
            public DataRow(int count)
            {
                Data = new double[count];
                for (int i = 0; i < count; i++)
                {
                    Data[i] = double.NaN;
                }
            }

            public double this[int col]
            {
                get
                {
                    // Reads past the end of the row yield NaN and writes there are dropped, so
                    // rows of different widths can be read with one column count.
                    if (col >= Data.Length) return double.NaN;

                    return Data[col];
                }
                set
                {
                    if (col < Data.Length)
                        Data[col] = value;
                }
            }

            public double Depth
            {
                get
                {
                    // Column 0 is taken as the row's depth.
                    return Data[0];
                }
            }
        }

        public class DataSection: List<DataRow>
        {
            /// <summary>
            /// Starts as Range.Null and is widened by AddRow and by the indexer setter. Rows added
            /// through the inherited List methods bypass it, and it never shrinks.
            /// </summary>
            private Range range = Range.Null;

            public Range Range
            {
                get { return range; }
            }

            public void AddRow(double[] values)
            { 
                DataRow row = new DataRow(values);
                Add(row);
                range.Add(row.Depth);
            }

            /// <summary>
            /// Column comes first, then row. The setter re-adds the row's depth whichever column is
            /// written, so changing column 0 widens the range to the new depth and also keeps the
            /// old one.
            /// </summary>
            public double this[int col, int row]
            {
                get
                {
                    return base[row][col];
                }
                set
                {
                    base[row][col] = value;
                    range.Add(base[row].Depth);
                }
            }

        }

        public readonly PropertySection Version = new PropertySection();//секция #~V Version Information
        public readonly PropertySection Well = new PropertySection();//#~W Well Information 
        public readonly PropertySection Other = new PropertySection();//секция #~O Other Information
        public readonly PropertySection Parameters = new PropertySection();//секция #~P Parameter Information
        public readonly PropertySection Curves = new PropertySection();//#~C Curve Information 
        public readonly DataSection Data = new DataSection();//#~A ASCII Log Data Section 

        public Las()
        {}

        public Las(string path)
        {
            using (Stream file = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                LasReader reader = new LasReader(file);
                while (reader.Read())
                {
                    // Only content lines reach the switch; the section they belong to comes from
                    // reader.Section.
                    if (reader.IsEmpty() || reader.IsComment() || reader.IsSection()) continue;

                    // The letter's case is ignored, and any unlisted letter stops loading with a
                    // LasException.
                    switch (char.ToUpper(reader.Section))
                    {
                        case 'V':
                            Version.Add(reader.ToProperty());
                            break;
                        case 'W':
                            Well.Add(reader.ToProperty());
                            break;
                        case 'C':
                            Curves.Add(reader.ToProperty());
                            break;
                        case 'O':
                            Other.Add(reader.ToProperty());
                            break;
                        case 'P':
                            Parameters.Add(reader.ToProperty());
                            break;
                        case 'A':
                            Data.AddRow(reader.ToDataRow());
                            break;
                        default:
                            throw new LasException("Неивестная секция <" + reader.ToString() + "> в LAS файле");

                    }
                }
                file.Close();
            } 
        }

        public void Save(string path)
        {
            using (Stream file = new FileStream(path, FileMode.Create))
            {
                LasWriter wr = new LasWriter(file);
                // Sections are written in the order V, W, C, O, P, A. The constructor dispatches
                // by letter, so it does not rely on this order.
                wr.Write("; Created by melteNor");
                wr.WriteSection("~Version information", Version);
                wr.WriteSection("~Well information", Well);
                wr.WriteSection("~Curve information", Curves);
                wr.WriteSection("~Other information", Other);
                wr.WriteSection("~Parameters", Parameters);
                wr.WriteSection("~ASCII data section", Data);

                // Flush pushes the writer's output into the file stream before the stream closes.
                wr.Flush();

                file.Close();
            }
        }
    }

    
}
