/*
 * Declares the COM-visible contract for a named node holding a Value and named children. DispId 0
 * makes the indexer the default member, and DispId -4 marks NewEnum as the enumerator that For
 * Each uses.
 */
using System.Collections;
using System.Runtime.InteropServices;

namespace Mellaria.SAF.SAFParamsTypeLib
{
    /// <summary>
    /// Default COM interface of SAFParams.SAFParams.
    /// </summary>
    [ComVisible(true)]
    public interface ISAFParams
    {
        string Name { get; }
        object Value { get; set; }

        [DispId(0)]
        object this[string pName] { get; set; }

        void let_Item(string pName = "", object pValue = null);
        int Count();
        void Remove(string pName);
        bool Exists(string pName);
        void Clear();
        string ToString(string index = "", object value = null);
        bool ToBoolean(string index = "", object value = null);

        [DispId(-4)]
        IEnumerator NewEnum();
    }
}
