/*
 * Extends the key/value collection with a short history list per key and exchanges both with XML.
 * The lists are kept apart from the values and are matched to keys by case-insensitive name.
 */
using System;
using System.Collections.Generic;

namespace melteNor.HE2
{
    /// <summary>
    /// Класс скоростного доступа к именам и их значениям
    /// </summary>
    public class ValueOptions : ValueCollection
    {
        #region Extra List items
        class ExtendedItem
        {
            public string Name = "";
            public List<string> List = new List<string>();
            public ExtendedItem(string name)
            {
                Name = name;
            }
        }
        readonly List<ExtendedItem> Extended = new List<ExtendedItem>();
        #endregion

        public void ReadWrite(melteNor.IO.SimpleXml xml)
        {
            // Reading clears the values. Then, for each Item, it sets that key's value and adds
            // its ListItem texts in order through AddListItem.
            if (xml.Mode == melteNor.IO.XmlMode.Read)
            {
                Clear();
                foreach (melteNor.IO.SimpleXml subXml in xml.Nodes("Item"))
                {
                    string name = subXml.AttributeText("Key", "");
                    string value = subXml.AttributeText("Value", "");
                    SetValue(name, value);
                    foreach (melteNor.IO.SimpleXml node in subXml.Nodes("ListItem"))
                    {
                        AddListItem(name, node.Text);
                    }
                }
            }
            else
            {
                // Only keys that have a value are written, so a list whose key has no value is not
                // saved.
                foreach (ValueItem value in this)
                {
                    melteNor.IO.SimpleXml subxml = xml.AddNode("Item");
                    subxml.AttributeText("Key", value.Key);
                    subxml.AttributeText("Value", value.Value);
                    foreach (string item in GetList(value.Key))
                    {
                        subxml.AddTextNode("ListItem", item);
                    }
                }
            }
        }

        public string[] GetList(string key)
        {
            int idx = GetListIndex(key);
            if (idx >= 0)
            {
                // Returns a copy, so callers cannot change the stored list.
                return Extended[idx].List.ToArray();
            }
            return new string[] { };
        }

        public void AddListItem(string key, string value)
        {
            // Empty entries are dropped, and an unknown key gets a new list on first use.
            if (value == "")
                return;
            int index = GetListIndex(key);
            if (index < 0)
            {
                Extended.Add(new ExtendedItem(key));
                index = Extended.Count - 1;
            }
            ExtendedItem item = Extended[index];

            // A repeated entry is neither added again nor moved.
            if (!item.List.Contains(value))
            {
                item.List.Add(value);
            }
            // Each call adds at most one entry, so dropping the oldest once caps the list at 10:
            // an eleventh new entry pushes out the first.
            if (item.List.Count > 10)
            {
                item.List.RemoveAt(0);
            }
        }
        int GetListIndex(string key)
        {
            for (int i = 0; i < Extended.Count; i++)
                if (Extended[i].Name.ToUpper() == key.ToUpper())
                    return i;
            return -1;
        }

    }
}
