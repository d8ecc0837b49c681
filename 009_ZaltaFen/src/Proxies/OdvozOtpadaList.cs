/*
 * Gives a List<OdvozOtpada> an IList<OdvozOtpada> face and creates it from JSON text or from a
 * file. Its text factory checks the deserialized result and returns null rather than a wrapper
 * around a null list, so callers of both factories must test the result for null. All other
 * members pass straight through to the inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using ZaltaFen.Model;

namespace ZaltaFen.Proxies
{
    public class OdvozOtpadaList : IList<OdvozOtpada>
    {
        private List<OdvozOtpada> _instanca;

        public OdvozOtpadaList()
        {
            _instanca = new List<OdvozOtpada>();
        }

        public OdvozOtpadaList(List<OdvozOtpada> _instance)
        {
            _instanca = _instance;
        }

        public static OdvozOtpadaList InstanceFromJsonText(string jsonText)
        {
           var _instance = JsonConvert.DeserializeObject<List<OdvozOtpada>>(jsonText);
            if (_instance == null)
            {
                // Newtonsoft yields null for the JSON literal null, so that input ends here.
                return null;
            }

            return new OdvozOtpadaList(_instance);
        }

        public static OdvozOtpadaList GetListFromJsonFile(string jsonFile)
        {
            // A null result from the text factory passes through, so a file containing only null
            // also yields null.
            return InstanceFromJsonText(File.ReadAllText(jsonFile));
        }

        private List<OdvozOtpada> Getlist()
        {
            return _instanca;
        }


        #region IList<OdvozOtpada> implementacija


        /// <summary>
        /// The index must be in 0..Count-1 for both get and set; otherwise List&lt;T&gt; throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public OdvozOtpada this[int index] { get => _instanca[index]; set => _instanca[index] = value; }

        public int Count => _instanca.Count;

        public bool IsReadOnly => ((ICollection<OdvozOtpada>)_instanca).IsReadOnly;

        public void Add(OdvozOtpada item)
        {
            _instanca.Add(item);
        }

        public void Clear()
        {
            _instanca.Clear();
        }

        public bool Contains(OdvozOtpada item)
        {
            return _instanca.Contains(item);

        }

        public void CopyTo(OdvozOtpada[] array, int arrayIndex)
        {
            _instanca.CopyTo(array, arrayIndex);
        }

        public IEnumerator<OdvozOtpada> GetEnumerator()
        {
            return _instanca.GetEnumerator();
        }

        public int IndexOf(OdvozOtpada item)
        {
            return _instanca.IndexOf(item);
        }

        public void Insert(int index, OdvozOtpada item)
        {
            _instanca.Insert(index, item);
        }

        public bool Remove(OdvozOtpada item)
        {
            // Removes only the first match found by default equality and returns false when there
            // is none.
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
    }
}
#endregion
