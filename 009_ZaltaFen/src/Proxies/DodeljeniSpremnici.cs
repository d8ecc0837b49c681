/*
 * Wraps a List<DodijeljeniSpremnik> so it can be handed around as an IList, with static factories
 * that build it from JSON text or from a JSON file. Every list member forwards unchanged to the
 * inner list, so ordering, duplicates and exceptions are exactly those of List<T>. The file
 * factory reads the text and passes it to the text factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ZaltaFen.Model;

namespace ZaltaFen.Proxies
{
    public class DodeljeniSpremnici : IList<DodijeljeniSpremnik>
    {
        private List<DodijeljeniSpremnik> _instanca;

        public DodeljeniSpremnici()
        {
            _instanca = new List<DodijeljeniSpremnik>();
        }

        /// <summary>
        /// Keeps the given list by reference rather than copying it, so later changes through this
        /// wrapper or through the original list are visible in both.
        /// </summary>
        public DodeljeniSpremnici(List<DodijeljeniSpremnik> _instance)
        {
            _instanca = _instance;
        }

        public static DodeljeniSpremnici InstanceFromJsonText(string jsonText)
        {
            // Expects a JSON array; each element's fields are matched to DodijeljeniSpremnik
            // properties by their JsonProperty names, and unknown fields are skipped under
            // Newtonsoft's default settings.
            return new DodeljeniSpremnici(JsonConvert.DeserializeObject<List<DodijeljeniSpremnik>>(jsonText));
        }

        public static DodeljeniSpremnici GetListFromJsonFile(string jsonFile)
        {
            return InstanceFromJsonText(File.ReadAllText(jsonFile));
        }

        private List<DodijeljeniSpremnik> Getlist()
        {
            return _instanca;
        }


        #region IList<DodijeljeniSpremnik> implementacija

        public int Count => _instanca.Count;
        /// <summary>
        /// A List&lt;T&gt; reports false here, so every mutating member below is usable.
        /// </summary>
        public bool IsReadOnly => ((ICollection<DodijeljeniSpremnik>)_instanca).IsReadOnly;

        public int IndexOf(DodijeljeniSpremnik item)
        {
            return _instanca.IndexOf(item);
        }

        public void Insert(int index, DodijeljeniSpremnik item)
        {
            _instanca.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _instanca.RemoveAt(index);
        }

        public void Add(DodijeljeniSpremnik item)
        {
            _instanca.Add(item);
        }

        public void Clear()
        {
            _instanca.Clear();
        }

        public bool Contains(DodijeljeniSpremnik item)
        {
            // DodijeljeniSpremnik does not override Equals, so Contains, IndexOf and Remove match
            // only the same object instance, not an equal copy.
            return _instanca.Contains(item);
        }

        public void CopyTo(DodijeljeniSpremnik[] array, int arrayIndex)
        {
            _instanca.CopyTo(array, arrayIndex);
        }

        public bool Remove(DodijeljeniSpremnik item)
        {
            return _instanca.Remove(item);
        }

        public IEnumerator<DodijeljeniSpremnik> GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public DodijeljeniSpremnik this[int index]
        {
            get { return _instanca[index]; }
            set { _instanca[index] = value; }
        }

        #endregion
    }
}
