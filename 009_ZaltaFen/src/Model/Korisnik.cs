using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Nested members Mjesto, MjestoUlica and ObracunskaMjesta are whole objects, so changing their
    /// types changes the shape of this record in both formats. Nulls are left out of data-contract
    /// output.
    /// </summary>
    [DataContract]
    public class Korisnik
    { 
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Adresa
        /// </summary>
        [DataMember(Name="Adresa", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Adresa")]
        public string Adresa { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Gets or Sets KucniBroj
        /// </summary>
        [DataMember(Name="KucniBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBroj")]
        public string KucniBroj { get; set; }

        /// <summary>
        /// Gets or Sets BrojPaketaVrecica
        /// </summary>
        [DataMember(Name="BrojPaketaVrecica", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "BrojPaketaVrecica")]
        public int? BrojPaketaVrecica { get; set; }

        /// <summary>
        /// Gets or Sets VanjskiErpIdKorisnik
        /// </summary>
        [DataMember(Name="VanjskiErpIdKorisnik", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiErpIdKorisnik")]
        public string VanjskiErpIdKorisnik { get; set; }

        /// <summary>
        /// Gets or Sets Mjesto
        /// </summary>
        [DataMember(Name="Mjesto", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mjesto")]
        public MjestoDto Mjesto { get; set; }

        /// <summary>
        /// Gets or Sets MjestoUlica
        /// </summary>
        [DataMember(Name="MjestoUlica", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "MjestoUlica")]
        public MjestoUlicaDto MjestoUlica { get; set; }

        /// <summary>
        /// Gets or Sets ObracunskaMjesta
        /// </summary>
        [DataMember(Name="ObracunskaMjesta", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ObracunskaMjesta")]
        public List<ObracunskoMjesto> ObracunskaMjesta { get; set; }

        /// <summary>
        /// Gets or Sets PunaAdresa
        /// </summary>
        [DataMember(Name="PunaAdresa", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PunaAdresa")]
        public string PunaAdresa { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Korisnik {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Adresa: ").Append(Adresa).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  KucniBroj: ").Append(KucniBroj).Append("\n");
            // BrojPaketaVrecica is nullable, so an empty value here means not set, which is
            // different from zero.
            sb.Append("  BrojPaketaVrecica: ").Append(BrojPaketaVrecica).Append("\n");
            sb.Append("  VanjskiErpIdKorisnik: ").Append(VanjskiErpIdKorisnik).Append("\n");
            // Mjesto and MjestoUlica print through their own ToString, so their multi-line blocks
            // are nested here without extra indentation.
            sb.Append("  Mjesto: ").Append(Mjesto).Append("\n");
            sb.Append("  MjestoUlica: ").Append(MjestoUlica).Append("\n");
            // Appending a List prints only its type name, so the billing points themselves never
            // appear here; use ToJson to see them.
            sb.Append("  ObracunskaMjesta: ").Append(ObracunskaMjesta).Append("\n");
            sb.Append("  PunaAdresa: ").Append(PunaAdresa).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Serializes the nested place, street and billing points too, so the output grows with
            // ObracunskaMjesta.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
