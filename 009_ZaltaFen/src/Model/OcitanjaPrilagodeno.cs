using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Predloženi objekt za čitanje čitanja iz baze.
    /// </summary>
    [DataContract]
    public class OcitanjaPrilagodeno {
        /// <summary>
        /// Barkod obračunskog mjesta.
        /// </summary>
        /// <value>Barkod obračunskog mjesta.</value>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Datum i vrijeme praznjenja obračunskog mjesta.
        /// </summary>
        /// <value>Datum i vrijeme praznjenja obračunskog mjesta.</value>
        [DataMember(Name="DatumVrijemePraznjenja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "DatumVrijemePraznjenja")]
        public DateTime? DatumVrijemePraznjenja { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Null values print as empty text after the label.
            StringBuilder sb = new StringBuilder();
            sb.Append("class OcitanjaPrilagodeno {\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            // The timestamp follows current-culture formatting and carries no offset. Use ToJson
            // when the value must be read back by a program.
            sb.Append("  DatumVrijemePraznjenja: ").Append(DatumVrijemePraznjenja).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Serializes only the two DataMember properties. A null Barkod or null time is left
            // out of the JSON, so the result can be an empty object.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
