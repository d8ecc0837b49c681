/*
 * Presents a List<Korisnik> through IList<Korisnik>, loads it from a JSON array held as text or in
 * a file, and forwards each list member to the inner list. GetObracunskaMesta takes one user's
 * ObracunskaMjesta and returns it in the ObracunskaMesta wrapper, so users and their nested lists
 * share the same indexed collection style.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using ZaltaFen.Model;

namespace ZaltaFen.Proxies
{
    public class Korisnici : IList<Korisnik>
    {
        private List<Korisnik> _instanca;

        public Korisnici()
        {
            _instanca = new List<Korisnik>();
        }

        public Korisnici(List<Korisnik> _instance)
        {
            // The list is stored by reference, not copied.
            _instanca = _instance;
        }

        public static Korisnici InstanceFromJsonText(string jsonText)
        {
            return new Korisnici(JsonConvert.DeserializeObject<List<Korisnik>>(jsonText));
        }

        public static Korisnici GetListFromJsonFile(string jsonFile)
        {
            // File.ReadAllText reads the whole file at once, detecting the encoding from a byte
            // order mark and otherwise using UTF-8; a missing file throws before any parsing.
            return InstanceFromJsonText(File.ReadAllText(jsonFile));
        }

        private List<Korisnik> Getlist()
        {
            return _instanca;
        }


        public Korisnik this[int index]
        {
            get { return _instanca[index]; }
            set { _instanca[index] = value; }
        }

        public int Count => _instanca.Count;
        public bool IsReadOnly => ((ICollection<Korisnik>)_instanca).IsReadOnly;
        public void Add(Korisnik item)
        {
            _instanca.Add(item);
        }

        public void Clear()
        {
            _instanca.Clear();
        }

        public bool Contains(Korisnik item)
        {
            return _instanca.Contains(item);
        }

        public void CopyTo(Korisnik[] array, int arrayIndex)
        {
            _instanca.CopyTo(array, arrayIndex);
        }

        public IEnumerator<Korisnik> GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public int IndexOf(Korisnik item)
        {
            return _instanca.IndexOf(item);
        }

        public void Insert(int index, Korisnik item)
        {
            _instanca.Insert(index, item);
        }

        public bool Remove(Korisnik item)
        {
            return _instanca.Remove(item);
        }

        public void RemoveAt(int index)
        {
            _instanca.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public ObracunskaMesta GetObracunskaMesta(int index)
        {
           // An index outside 0..Count-1 throws ArgumentOutOfRangeException from the list; the
           // returned wrapper shares the user's list, so edits through it change that user's data.
           return new ObracunskaMesta(this[index].ObracunskaMjesta);
        }
    }
}
