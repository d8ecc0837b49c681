/*
 * Adapts a List<MjestoDto> to IList<MjestoDto>, built empty, around an existing list, or from JSON
 * text or a JSON file. All interface members delegate to the inner list with no checks of their
 * own, so behavior on bad indexes, duplicates and null items is that of List<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ZaltaFen.Model;

namespace ZaltaFen.Proxies
{
    public class Mesta : IList<MjestoDto>
    {
        private List<MjestoDto> _instanca;

        public Mesta()
        {
            _instanca = new List<MjestoDto>();
        }

        public Mesta(List<MjestoDto> _instance)
        {
            // Stores the caller's list itself, so the two stay in sync; a wrapper built from JSON
            // holds the list the deserializer created.
            _instanca = _instance;
        }

        public static Mesta InstanceFromJsonText(string jsonText)
        {
            return new Mesta(JsonConvert.DeserializeObject<List<MjestoDto>>(jsonText));
        }

        public static Mesta GetListFromJsonFile(string jsonFile)
        {
            return InstanceFromJsonText(File.ReadAllText(jsonFile));
        }

        private List<MjestoDto> Getlist()
        {
            return _instanca;
        }


        #region IList<MjestoDto> implementacija

        public int Count => _instanca.Count;
        public bool IsReadOnly => ((ICollection<MjestoDto>)_instanca).IsReadOnly;

        public int IndexOf(MjestoDto item)
        {
            return _instanca.IndexOf(item);
        }

        /// <summary>
        /// index may range from 0 to Count inclusive; inserting at Count appends.
        /// </summary>
        public void Insert(int index, MjestoDto item)
        {
            _instanca.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _instanca.RemoveAt(index);
        }

        public void Add(MjestoDto item)
        {
            _instanca.Add(item);
        }

        public void Clear()
        {
            _instanca.Clear();
        }

        public bool Contains(MjestoDto item)
        {
            return _instanca.Contains(item);
        }

        /// <summary>
        /// The array needs room for Count items starting at arrayIndex, or List&lt;T&gt;.CopyTo
        /// throws.
        /// </summary>
        public void CopyTo(MjestoDto[] array, int arrayIndex)
        {
            _instanca.CopyTo(array, arrayIndex);
        }

        public bool Remove(MjestoDto item)
        {
            return _instanca.Remove(item);
        }

        /// <summary>
        /// Adding or removing items while this enumerator is in use makes its next MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<MjestoDto> GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public MjestoDto this[int index]
        {
            get { return _instanca[index]; }
            set { _instanca[index] = value; }
        }

        #endregion
    }
}
