using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Unlike Korisnik, this record carries the street only as UlicaId and the house number split
    /// into Kbr and KbrD. Nulls are left out of data-contract output.
    /// </summary>
    [DataContract]
    public class KorisnikDTO
    { 
        /// <summary>
        /// Gets or Sets VanjskiERPId
        /// </summary>
        [DataMember(Name="VanjskiERPId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiERPId")]
        public string VanjskiERPId { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Oib
        /// </summary>
        [DataMember(Name="Oib", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oib")]
        public string Oib { get; set; }

        /// <summary>
        /// Gets or Sets Oznaka
        /// </summary>
        [DataMember(Name="Oznaka", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oznaka")]
        public string Oznaka { get; set; }

        /// <summary>
        /// Gets or Sets UlicaId
        /// </summary>
        [DataMember(Name="UlicaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UlicaId")]
        public int? UlicaId { get; set; }

        /// <summary>
        /// Gets or Sets Kbr
        /// </summary>
        [DataMember(Name="Kbr", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kbr")]
        public int? Kbr { get; set; }

        /// <summary>
        /// Gets or Sets KbrD
        /// </summary>
        [DataMember(Name="KbrD", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KbrD")]
        public string KbrD { get; set; }

        /// <summary>
        /// Gets or Sets Telefon
        /// </summary>
        [DataMember(Name="Telefon", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Telefon")]
        public string Telefon { get; set; }

        /// <summary>
        /// Gets or Sets Mail
        /// </summary>
        [DataMember(Name="Mail", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mail")]
        public string Mail { get; set; }

        /// <summary>
        /// Gets or Sets FizickaOsoba
        /// </summary>
        [DataMember(Name="FizickaOsoba", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "FizickaOsoba")]
        public bool? FizickaOsoba { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class KorisnikDTO {\n");
            sb.Append("  VanjskiERPId: ").Append(VanjskiERPId).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Oib: ").Append(Oib).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            sb.Append("  UlicaId: ").Append(UlicaId).Append("\n");
            // Kbr is an int, so it holds only the number part of a house number; any extra part
            // goes in KbrD.
            sb.Append("  Kbr: ").Append(Kbr).Append("\n");
            sb.Append("  KbrD: ").Append(KbrD).Append("\n");
            sb.Append("  Telefon: ").Append(Telefon).Append("\n");
            sb.Append("  Mail: ").Append(Mail).Append("\n");
            // FizickaOsoba prints as True or False, or as an empty value when it is not set.
            sb.Append("  FizickaOsoba: ").Append(FizickaOsoba).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output for reading; null properties are still written in JSON here.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
