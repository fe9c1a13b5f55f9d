// Replacement for UnityScript's runtime (UnityScript.Lang.Array), with the members that the game calls.
// Written here; not the maker's code.
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
    // UnityScript's dynamic array: `new Array(items...)` holds the items given; length can be read and set.
    public class Array : IEnumerable
    {
        readonly List<object> items = new List<object>();

        public Array() { }
        public Array(params object[] items) { this.items.AddRange(items); }

        public int length
        {
            get => items.Count;
            set
            {
                if (value < items.Count) items.RemoveRange(value, items.Count - value);
                while (items.Count < value) items.Add(null);
            }
        }

        public int Push(object value) { items.Add(value); return items.Count; }

        public object this[int index]
        {
            get => items[index];
            set => items[index] = value;
        }

        public IEnumerator GetEnumerator() => items.GetEnumerator();
    }
}
