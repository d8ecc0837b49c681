using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Only three string fields are held, all optional. None of them is marked as a key, and
    /// nothing here checks them for uniqueness.
    /// </summary>
    [DataContract]
    public class SpremnikPrilagodeno {
        /// <summary>
        /// Gets or Sets VanjskiErpId
        /// </summary>
        [DataMember(Name="VanjskiErpId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiErpId")]
        public string VanjskiErpId { get; set; }

        /// <summary>
        /// Gets or Sets SifraSpremnika
        /// </summary>
        [DataMember(Name="SifraSpremnika", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "SifraSpremnika")]
        public string SifraSpremnika { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // The output has the same shape as the other records: a header line, one
            // two-space-indented line per field, and a closing brace followed by a newline.
            var sb = new StringBuilder();
            sb.Append("class SpremnikPrilagodeno {\n");
            sb.Append("  VanjskiErpId: ").Append(VanjskiErpId).Append("\n");
            sb.Append("  SifraSpremnika: ").Append(SifraSpremnika).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Keys are written exactly as "VanjskiErpId", "SifraSpremnika" and "Barkod". Null
            // values stay in the output.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
