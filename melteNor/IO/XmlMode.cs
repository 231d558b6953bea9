/*
 * Two-value switch naming a Read or Write direction for XML.
 */
namespace melteNor.IO
{
    public enum XmlMode { Read, Write }
}
