/*
 * Keeps an ordered list of key/value pairs with case-insensitive keys and raises Changed after
 * every change. Lookups scan the list through GetIndex. ReplaceValues fills %key% placeholders in
 * text from the list.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace melteNor.HE2
{
    /// <summary>
    /// Класс скоростного доступа к именам и параметрам
    /// </summary>
    public class ValueCollection
    {
        public event EmptyEventHandler Changed;
        public int Count { get {  return items.Count; } }

        List<ValueItem> items = new List<ValueItem>();

        public ValueCollection() { }
        public ValueCollection(ValueCollection source)
        {
            Assign(source);
        }

        public void Assign(ValueCollection source)
        {
            items.Clear();
            items.AddRange(source.items);
            DoChanged();
        }

        public void SetValue(string key, string value)
        {
            int idx = GetIndex(key);
            if (idx >= 0)
            {
                // The stored key takes the caller's spelling, so setting "name" over "NAME" also
                // changes the key's case.
                items[idx] = new ValueItem(key, value);
                DoChanged();
            }
            else
            {
                items.Add(new ValueItem(key, value));
                DoChanged();
            }
        }
        public void SetKey(int idx, string name)
        {
            // Renaming to a key held by another item does nothing and raises no Changed. Keeping
            // the same name, or changing only its case, is allowed.
            int other = GetIndex(name);
            // если меняем имя на несуществующее
            if (other < 0 || other == idx)
            {
                ValueItem item = items[idx];
                item.Key = name;
                items[idx] = item;
                DoChanged();
            }
        }
        public void SetValue(int idx, string value)
        {
            ValueItem item = items[idx];
            item.Value = value;
            items[idx] = item;
            DoChanged();
        }
        public string GetKey(int idx)
        {
            return items[idx].Key;
        }
        public string GetValue(int idx)
        {
            return items[idx].Value;
        }

        public string GetValue(string key)
        {
            int idx = GetIndex(key);
            if (idx >= 0)
                return items[idx].Value;
            // A missing key reads as an empty string, the same as a key whose value is empty.
            return "";
        }

        public void Clear()
        {
            items.Clear();
            DoChanged();
        }

        public void RemoveAt(int idx)
        {
            items.RemoveAt(idx);
            DoChanged();
        }

        /// <summary>
        /// This public method lets foreach run over the collection even though the class implements
        /// no enumerable interface.
        /// </summary>
        public IEnumerator<ValueItem> GetEnumerator()
        {
            return items.GetEnumerator();
        }


        public string ReplaceValues(string text)
        {
            string[] words = Str.Split(text, "%", false);

            // The odd-indexed pieces are the text between percent signs. A known key becomes its
            // value, and an unknown four-letter key becomes "____". An empty piece becomes a
            // single "%".
            for (int i = 1; i < words.Length; i += 2)
            {
                string value = words[i];
                if (value == "")
                    words[i] = "%";
                else
                {
                    int index = GetIndex(value);
                    if (index >= 0)
                        words[i] = GetValue(index);
                    else
                        words[i] = new string('_', value.Length);
                }
            }
            return Str.Union(words, "");
        }

        int GetIndex(string name)
        {
            // Both sides go through ToUpper, so "Well" and "WELL" match.
            string up = name.ToUpper();
            for (int i = 0; i < items.Count; i++)
            {
                if (items[i].Key.ToUpper() == up)
                    return i;
            }
            return -1;
        }

        void DoChanged()
        {
            if (Changed != null) Changed();
        }

    }
}
