using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// EmitDefaultValue=false leaves a null field out when a DataContract serializer writes this
    /// record, so a reader cannot tell an unset field from a field sent as null.
    /// </summary>
    [DataContract]
    public class RacunStavka {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets RacunId
        /// </summary>
        [DataMember(Name="RacunId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "RacunId")]
        public int? RacunId { get; set; }

        /// <summary>
        /// Gets or Sets Pozicija
        /// </summary>
        [DataMember(Name="Pozicija", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Pozicija")]
        public int? Pozicija { get; set; }

        /// <summary>
        /// Gets or Sets OpisStavke
        /// </summary>
        [DataMember(Name="OpisStavke", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OpisStavke")]
        public string OpisStavke { get; set; }

        /// <summary>
        /// Gets or Sets JedinicaMjere
        /// </summary>
        [DataMember(Name="JedinicaMjere", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "JedinicaMjere")]
        public string JedinicaMjere { get; set; }

        /// <summary>
        /// Gets or Sets Cijena
        /// </summary>
        [DataMember(Name="Cijena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Cijena")]
        public double? Cijena { get; set; }

        /// <summary>
        /// Gets or Sets Kolicina
        /// </summary>
        [DataMember(Name="Kolicina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kolicina")]
        public double? Kolicina { get; set; }

        /// <summary>
        /// Gets or Sets PdvStopa
        /// </summary>
        [DataMember(Name="PdvStopa", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PdvStopa")]
        public double? PdvStopa { get; set; }

        /// <summary>
        /// Gets or Sets Iznos
        /// </summary>
        [DataMember(Name="Iznos", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Iznos")]
        public double? Iznos { get; set; }

        /// <summary>
        /// Gets or Sets Pdv
        /// </summary>
        [DataMember(Name="Pdv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Pdv")]
        public double? Pdv { get; set; }

        /// <summary>
        /// Gets or Sets Ukupno
        /// </summary>
        [DataMember(Name="Ukupno", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Ukupno")]
        public double? Ukupno { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Every field is a nullable value or a string, so a null field appends nothing and its
            // line ends right after the colon and space.
            var sb = new StringBuilder();
            sb.Append("class RacunStavka {\n");
            // Each field goes on its own line with two spaces before it, between a "class
            // RacunStavka {" header and a closing brace, and the output always ends with "\n".
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  RacunId: ").Append(RacunId).Append("\n");
            sb.Append("  Pozicija: ").Append(Pozicija).Append("\n");
            sb.Append("  OpisStavke: ").Append(OpisStavke).Append("\n");
            sb.Append("  JedinicaMjere: ").Append(JedinicaMjere).Append("\n");
            // Cijena, Kolicina, PdvStopa, Iznos, Pdv and Ukupno are doubles written with the
            // current culture's number format, so the decimal separator depends on the thread
            // culture.
            sb.Append("  Cijena: ").Append(Cijena).Append("\n");
            sb.Append("  Kolicina: ").Append(Kolicina).Append("\n");
            sb.Append("  PdvStopa: ").Append(PdvStopa).Append("\n");
            sb.Append("  Iznos: ").Append(Iznos).Append("\n");
            sb.Append("  Pdv: ").Append(Pdv).Append("\n");
            sb.Append("  Ukupno: ").Append(Ukupno).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Null fields appear in the JSON as "Field": null, because the Newtonsoft call leaves
            // NullValueHandling at its default and EmitDefaultValue=false applies only to
            // DataContract serializers.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
