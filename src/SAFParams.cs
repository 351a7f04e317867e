/*
 * Keeps a tree of named parameter nodes, each with its own Value and a case-insensitive map of
 * child nodes, and exposes it to COM. Reading or writing a missing name through the indexer
 * creates that child on the spot, so lookups grow the tree. Paths separated by dots or bangs walk
 * down through that indexer, and the typed readers can store a value at the path before converting
 * it.
 */
using Mellaria.SAF.SAFParamsTypeLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Mellaria.SAF.SAFParams
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ISAFParams))]
    [ProgId("SAFParams.SAFParams")]
    public class SAFParams : ISAFParams, IEnumerable
    {
        /// <summary>
        /// Keys compare ordinally and ignore case, so "Port" and "port" name the same child; the
        /// values are the child nodes.
        /// </summary>
        private readonly Dictionary<string, object> _dictionary;
        public SAFParams() : this("") { }

        private SAFParams(string name)
        {
            Name = name;
            _dictionary = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public string Name { get; private set; }
        public object Value { get; set; }

        /// <summary>
        /// Routes to the indexer setter, so the value lands in the named child's Value.
        /// </summary>
        public void let_Item(string pName = "", object pValue = null)
        {
            this[pName] = pValue;
        }

        public object this[string pName = ""]
        {
            get
            {
                // An empty name refers to this node itself.
                if (string.IsNullOrEmpty(pName)) { return Value; }

                if (_dictionary.ContainsKey(pName)) { return _dictionary[pName]; }

                // Reading a missing name adds an empty child and returns it, so Exists reports
                // true for that name afterwards.
                ISAFParams n = new SAFParams(pName);
                _dictionary.Add(pName, n);
                return n;
            }
            set
            {
                if (string.IsNullOrEmpty(pName))
                {
                    Value = value;
                    return;
                }

                ISAFParams p;

                if (_dictionary.ContainsKey(pName))
                {
                    p = (ISAFParams)_dictionary[pName];
                }
                else
                {
                    p = new SAFParams(pName);
                    _dictionary.Add(pName, p);
                }
                // The value goes into the child's Value, and the child node itself stays in the
                // map.
                p[""] = value;
            }
        }

        public int Count()
        {
            return _dictionary.Count;
        }

        public void Remove(string pName)
        {
            _dictionary.Remove(pName);
        }

        public bool Exists(string pName)
        {
            return _dictionary.ContainsKey(pName);
        }

        public void Clear()
        {
            _dictionary.Clear();
        }

        private ISAFParams GetParams(string index)
        {
            // An empty or blank path means this node.
            if (string.IsNullOrWhiteSpace(index)) { return this; }

            SAFParams p = this;
            // For example, "db.conn!port" visits db, then conn, then port, creating any missing
            // node along the way.
            foreach (var name in index.Split('.', '!'))
            {
                p = (SAFParams)p[name];
            }
            return p;
        }

        public string ToString(string index = "", object value = null)
        {
            var p = GetParams(index);
            // A non-null value is written first, so one call both sets and reads the node.
            if (value != null) { p.Value = value; }

            return p.Value.ToString();
        }

        public bool ToBoolean(string index = "", object value = null)
        {
            var p = GetParams(index);
            if (value != null) { p.Value = value; }

            if (p.Value is bool) { return (bool)p.Value; }
            try
            {
                // Strings such as "True" convert, and anything that fails to convert yields false.
                return Convert.ToBoolean(p.Value);
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Yields the child nodes, not their names, the same as GetEnumerator.
        /// </summary>
        public IEnumerator NewEnum()
        {
            return _dictionary.Values.GetEnumerator();
        }

        public IEnumerator GetEnumerator()
        {
            return _dictionary.Values.GetEnumerator();
        }
    }
}
