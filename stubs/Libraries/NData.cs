// Stand-in for NData (namespace EZData), the data binding library: contexts hold values; nothing
// is bound to a view here.
using System.Collections.Generic;
using UnityEngine;

namespace EZData
{
    public class Context { }

    public class Property<T>
    {
        T value;
        public T GetValue() { return value; }
        public void SetValue(T newValue) { value = newValue; }
    }

    public class Collection<T>
    {
        readonly List<T> items = new List<T>();
        public int Count { get { return items.Count; } }
        public void Add(T item) { items.Add(item); }
        public void Clear() { items.Clear(); }
        /// <summary>Nothing past the end.</summary>
        public T GetItem(int index) { return index >= 0 && index < items.Count ? items[index] : default(T); }
    }
}

/// <summary>The root a view binds to: it keeps the context it is given.</summary>
public class NguiRootContext : MonoBehaviour
{
    public EZData.Context context;
    public void SetContext(EZData.Context newContext) { context = newContext; }
}
