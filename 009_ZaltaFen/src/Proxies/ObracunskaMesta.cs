/*
 * Holds a List<ObracunskoMjesto> behind IList<ObracunskoMjesto> so the items can be indexed,
 * counted and edited, and builds such lists from JSON text or a JSON file.
 * Korisnici.GetObracunskaMesta also creates instances around one user's existing list, so edits
 * made here can change that user. Each member delegates directly to the inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ZaltaFen.Model;

namespace ZaltaFen.Proxies
{
    public class ObracunskaMesta : IList<ObracunskoMjesto>
    {
        private List<ObracunskoMjesto> _instanca;
        /// <summary>
        /// Reads the inner list's count live, so it reflects items added through this wrapper or
        /// through any other reference to the same list.
        /// </summary>
        public int Count => _instanca.Count; 

        public ObracunskaMesta()
        {
            _instanca = new List<ObracunskoMjesto>();
        }

        public ObracunskaMesta(List<ObracunskoMjesto> _instance)
        {
            _instanca = _instance;
        }

        public static ObracunskaMesta InstanceFromJsonText(string jsonText)
        {
            // The JSON must be an array whose elements map to ObracunskoMjesto; malformed text
            // makes Newtonsoft throw a JsonException before any wrapper is built.
            return new ObracunskaMesta(JsonConvert.DeserializeObject<List<ObracunskoMjesto>>(jsonText));
        }

        public static ObracunskaMesta GetListFromJsonFile(string jsonFile)
        {
            return InstanceFromJsonText(File.ReadAllText(jsonFile));
        }

        private List<ObracunskoMjesto> Getlist()
        {
            return _instanca;
        }


        #region IList<ObracunskoMjesto> implementacija

        public ObracunskoMjesto this[int index]
        {
            get { return _instanca[index]; }
            // The setter only replaces an existing slot; index Count is out of range here even
            // though Insert accepts it.
            set { _instanca[index] = value; }
        }

        public bool IsReadOnly => ((ICollection<ObracunskoMjesto>)_instanca).IsReadOnly;

        public void Add(ObracunskoMjesto item)
        {
            _instanca.Add(item);
        }

        public void Clear()
        {
            _instanca.Clear();
        }

        public bool Contains(ObracunskoMjesto item)
        {
            return _instanca.Contains(item);
        }

        public void CopyTo(ObracunskoMjesto[] array, int arrayIndex)
        {
            _instanca.CopyTo(array, arrayIndex);
        }

        public bool Remove(ObracunskoMjesto item)
        {
            return _instanca.Remove(item);
        }

        public IEnumerator<ObracunskoMjesto> GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public int IndexOf(ObracunskoMjesto item)
        {
            return _instanca.IndexOf(item);
        }

        public void Insert(int index, ObracunskoMjesto item)
        {
            _instanca.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            _instanca.RemoveAt(index);
        }

        #endregion
    }
}
