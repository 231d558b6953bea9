/*
 * Wraps an XmlNode together with a read-or-write mode, so one routine can both save and load a
 * settings tree. Each Inner*, Attribute* and combined call writes its value argument in write
 * mode. In read mode it reads the stored item instead, with that argument as the fallback when the
 * item is absent. Create, Load and LoadXml build the wrapper over a document root, and LevelDown,
 * GetNode and Nodes return child wrappers that carry the same mode. Missing nodes and attributes
 * are added only in write mode, and most typed values are converted to and from text through Str.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace melteNor.IO
{
    public class SimpleXml
    {
        /// <summary>
        /// Read at every call, so changing Mode on a live wrapper switches the direction of all
        /// later calls on it, though not on child wrappers already created.
        /// </summary>
        private XmlMode _mode;
        private XmlNode _node;

        public XmlMode Mode
        {
            get { return _mode; }
            set { _mode = value; }
        }
        public XmlNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public string Name
        {
            get { return _node.Name; }
        }
        public string Text
        {
            get { return _node.InnerText; }
            set { _node.InnerText = value; }
        }

        public bool IsReading
        {
            get { return Mode == XmlMode.Read; }
        }
        public bool IsWriting
        {
            get { return Mode == XmlMode.Write; }
        }

        /// <summary>
        /// No checks are made here, so node must be non-null before any member that touches Node is
        /// called.
        /// </summary>
        public SimpleXml(XmlNode node, XmlMode mode)
        {
            _node = node;
            _mode = mode;
        }
        /// <summary>
        /// The new document holds only the root element named root, and the wrapper starts in write
        /// mode so later calls create what they look up.
        /// </summary>
        public static SimpleXml Create(string root)
        {
            XmlDocument d = new XmlDocument();
            XmlNode n = d.CreateElement(root);
            d.AppendChild(n);

            return new SimpleXml(n, XmlMode.Write);
        }
        public static SimpleXml Load(string filename)
        {
            XmlDocument d = new XmlDocument();
            // With no resolver, the document does not fetch external DTDs or entities while
            // loading; the same setting is used in the two loaders below.
            d.XmlResolver = null;
            d.Load(filename);
            return new SimpleXml(d.DocumentElement, XmlMode.Read);
        }
        public static SimpleXml Load(Stream istream)
        {
            // A null stream gives a null wrapper rather than an exception, so callers must check
            // the result.
            if (istream == null)
                return null;
            XmlDocument d = new XmlDocument();
            d.XmlResolver = null;
            d.Load(istream);
            return new SimpleXml(d.DocumentElement, XmlMode.Read);
        }
        public static SimpleXml LoadXml(string xml)
        {
            XmlDocument d = new XmlDocument();
            d.XmlResolver = null;
            d.LoadXml(xml);
            return new SimpleXml(d.DocumentElement, XmlMode.Read);
        }
        /// <summary>
        /// Saves the whole owning document, not just this node's subtree, so calling it on a child
        /// wrapper writes everything from the root down.
        /// </summary>
        public void Save(string filename)
        {
            Node.OwnerDocument.Save(filename);
        }
        public void Save(Stream ostream)
        {
            Node.OwnerDocument.Save(ostream);
        }
        /// <summary>
        /// The name is checked only in read mode; in write mode any name passes.
        /// </summary>
        public void VerifyName(string name)
        {
            if (Mode == XmlMode.Read)
            {
                if (Node.Name != name)
                    throw new ENodeName();
            }
        }
        public SimpleXml GetNode(string name)
        {
            // The name is an XPath expression evaluated relative to this node, and only the first
            // match is used.
            XmlNode n = Node.SelectSingleNode(name);
            if (n == null)
                return null;
            return new SimpleXml(n, this.Mode);
        }
        // if x == null node is absent
        public bool LevelDown(string name, out SimpleXml x)
        {
            // In write mode a missing child is created, so the result is true there; false comes
            // only in read mode when the child is absent.
            XmlNode n = FindOrCreateNode(name);
            if (n != null)
                x = new SimpleXml(n, Mode);
            else
                x = null;
            return (x != null);
        }
        public SimpleXml LevelUp()
        {
            // The parent of the root element is the document node itself, so going up from the
            // root wraps the XmlDocument.
            return new SimpleXml(Node.ParentNode, this.Mode);
        }

        // node
        public string InnerText(string name, string value)
        {
            XmlNode node = FindOrCreateNode(name);

            if (Mode == XmlMode.Write)
            {
                if (node == null)
                    throw new Exception("Can't create node");
                node.InnerText = value;
                return node.InnerText;
            }
            else
            {
                if (node == null)
                    return value;
                return node.InnerText;
            }
        }
        public double InnerDouble(string name, double value)
        {
            // The default is passed twice: as the text to write or fall back to, and as the second
            // argument of the Str conversion.
            return Str.ToDouble(InnerText(name, Str.ToString(value)), value);
        }
        public float InnerFloat(string name, float value)
        {
            return Str.ToFloat(InnerText(name, Str.ToString(value)), value);
        }
        public bool InnerBool(string name, bool value)
        {
            return Str.ToBool(InnerText(name, Str.ToString(value)), value);
        }
        public int InnerInt(string name, int value)
        {
            return Str.ToInt(InnerText(name, Str.ToString(value)), value);
        }
        public Int64 InnerInt64(string name, Int64 value)
        {
            return Str.ToInt64(InnerText(name, Str.ToString(value)), value);
        }
        public DashStyle InnerDashStyle(string name, DashStyle value)
        {
            // The default is turned into text with the enum's own ToString, and only the text is
            // handed to the conversion.
            return Str.ToDashStyle(InnerText(name, value.ToString()));
        }
        public Type InnerType(string name, Type type)
        {
            return Str.ToType(InnerText(name, Str.ToString(type)), type);
        }
        public Color InnerColor(string name, Color value)
        {
            SimpleXml xml;
            // In read mode an absent child returns the default unchanged; in write mode the child
            // is created, so this branch is not taken.
            if (!LevelDown(name, out xml))
                return value;

            if (Mode == XmlMode.Read)
            {
                // Each channel falls back to the default colour's channel, and FromArgb with three
                // values gives an opaque colour because no alpha is stored.
                byte r = (byte)xml.AttributeInt("R", value.R);
                byte g = (byte)xml.AttributeInt("G", value.G);
                byte b = (byte)xml.AttributeInt("B", value.B);
                return Color.FromArgb(r, g, b);
            }
            else
            {
                // The three calls write R, G and B as attributes of the child element; their
                // return values are not needed here.
                xml.AttributeInt("R", value.R);
                xml.AttributeInt("G", value.G);
                xml.AttributeInt("B", value.B);
                return value;
            }
        }
        // attribute
        public string AttributeText(string name, string value)
        {
            // Mirrors InnerText, but works on an attribute of this node instead of on a child
            // element.
            XmlAttribute att = FindOrCreateAttribute(name);

            if (Mode == XmlMode.Write)
            {
                if (att == null)
                    throw new Exception("Can't create attribute");
                att.Value = value;
                return att.Value;
            }
            else
            {
                if (att == null)
                    return value;
                return att.Value;
            }
        }
        public double AttributeDouble(string name, double value)
        {
            return Str.ToDouble(AttributeText(name, Str.ToString(value)), value);
        }
        public float AttributeFloat(string name, float value)
        {
            return Str.ToFloat(AttributeText(name, Str.ToString(value)), value);
        }
        public bool AttributeBool(string name, bool value)
        {
            return Str.ToBool(AttributeText(name, Str.ToString(value)), value);
        }
        public int AttributeInt(string name, int value)
        {
            return Str.ToInt(AttributeText(name, Str.ToString(value)), value);
        }
        public Color AttributeColor(string name, Color value)
        {
            return Str.ToColor(AttributeText(name, Str.ToString(value)), value);
        }
        public DashStyle AttributeDashStyle(string name, DashStyle style)
        {
            return Str.ToDashStyle(AttributeText(name, style.ToString()));
        }
        // combines
        public RectangleF RectF(string name, RectangleF rect)
        {
            // RectangleF is a struct, so r is a copy and the caller's rect is never changed.
            RectangleF r = rect;

            SimpleXml rectXml;
            if (LevelDown(name, out rectXml))
            {
                r.X = rectXml.AttributeFloat("X", r.X);
                r.Y = rectXml.AttributeFloat("Y", r.Y);
                r.Width = rectXml.AttributeFloat("Width", r.Width);
                r.Height = rectXml.AttributeFloat("Height", r.Height);
            }

            return r;
        }
        public Font Font(string name, Font font)
        {
            SimpleXml fontXml;
            if (LevelDown(name, out fontXml))
            {
                // Only name, size and style are read or written; in write mode this still returns
                // a new Font built from the same values.
                string fname = fontXml.AttributeText("Name", font.Name);
                float size = fontXml.AttributeFloat("Size", font.Size);
                FontStyle style = (FontStyle)fontXml.AttributeInt("Style", (int)font.Style);
                return new Font(fname, size, style);
            }
            // The clone keeps both branches returning a new object that the caller owns and may
            // dispose without touching the font passed in.
            return (Font)font.Clone();
        }
        public Pen Pen(string name, Pen pen)
        {
            SimpleXml penXml;
            if (LevelDown(name, out penXml))
            {
                // Only width, colour and dash style are carried over, so other settings of the
                // given pen are not kept when the child node exists.
                float Width = penXml.AttributeFloat("Width", pen.Width);
                Color Color = penXml.AttributeColor("Color", pen.Color);
                DashStyle Style = penXml.AttributeDashStyle("Style", pen.DashStyle);

                Pen hpen = new Pen(Color, Width);
                hpen.DashStyle = Style;
                return hpen;
            }
            return (Pen)pen.Clone();
        }
        public StringFormat StringFormat(string name, StringFormat format)
        {
            SimpleXml formatXml;
            if (LevelDown(name, out formatXml))
            {
                // Starting from a clone keeps every property other than the two alignments as they
                // are in the given format.
                StringFormat f = (StringFormat)format.Clone();
                // Vert
                f.LineAlignment = Str.ToStringAlignment(
                    formatXml.AttributeText("Vert", Str.ToString(format.LineAlignment, false)), format.LineAlignment);

                // Horz
                f.Alignment = Str.ToStringAlignment(
                    formatXml.AttributeText("Horz", Str.ToString(format.Alignment, true)), format.Alignment);
                return f;
            }
            return (StringFormat)format.Clone();
        }
        // lists
        public IEnumerable<SimpleXml> Nodes()
        {
            // ChildNodes includes text and comment nodes as well as elements, so wrappers may be
            // yielded for non-element nodes.
            foreach (XmlNode node in Node.ChildNodes)
            {
                yield return new SimpleXml(node, this.Mode);
            }
        }
        public IEnumerable<SimpleXml> Nodes(string name)
        {
            // The name is an XPath expression relative to this node, and matches are yielded in
            // document order.
            foreach (XmlNode node in Node.SelectNodes(name))
            {
                yield return new SimpleXml(node, this.Mode);
            }
        }

        // node generate
        public SimpleXml AddNode(string name)
        {
            // Only AddNode refuses to run in read mode; AddTextNode and AddIntNode below append
            // regardless of Mode.
            if (Mode == XmlMode.Read)
                throw new Exception("Попытка создания узла в режиме чтения");
            XmlNode node = Node.OwnerDocument.CreateElement(name);
            this.Node.AppendChild(node);
            return new SimpleXml(node, Mode);
        }
        public void AddTextNode(string name, string value)
        {
            // A new element is always appended, even when one with this name already exists, so
            // repeated calls give duplicates.
            XmlNode n = Node.OwnerDocument.CreateElement(name);
            n.InnerText = value;
            this.Node.AppendChild(n);
        }
        public void AddIntNode(string name, int value)
        {
            AddTextNode(name, Str.ToString(value));
        }

        public bool IsNodeExists(string name)
        {
            return (Node.SelectSingleNode(name) != null);
        }

        public void Clear()
        {
            // Setting InnerXml to empty removes every child node, but this node's own attributes
            // stay in place.
            Node.InnerXml = "";
        }

        // private
        private XmlNode FindOrCreateNode(string name)
        {
            XmlNode node = Node.SelectSingleNode(name);
            // The new element goes at the end of the children; in read mode a missing node simply
            // gives null.
            if (node == null && Mode == XmlMode.Write)
            {
                node = this.Node.OwnerDocument.CreateElement(name);
                Node.AppendChild(node);
            }
            return node;
        }
        private XmlAttribute FindOrCreateAttribute(string name)
        {
            // In write mode a missing attribute is appended with an empty value, which the caller
            // then sets.
            XmlAttribute att = (XmlAttribute)Node.Attributes.GetNamedItem(name);
            if (att == null && Mode == XmlMode.Write)
            {
                att = this.Node.OwnerDocument.CreateAttribute(name);
                Node.Attributes.Append(att);
            }
            return att;
        }
    }
}
