using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Zapremina is the only numeric field besides Id. Tip and VrstaOtpada are held as text, not as
    /// ids into the type and waste-kind lists.
    /// </summary>
    [DataContract]
    public class Spremnik {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Gets or Sets Epc
        /// </summary>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Gets or Sets Oznaka
        /// </summary>
        [DataMember(Name="Oznaka", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oznaka")]
        public string Oznaka { get; set; }

        /// <summary>
        /// Gets or Sets Tip
        /// </summary>
        [DataMember(Name="Tip", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Tip")]
        public string Tip { get; set; }

        /// <summary>
        /// Gets or Sets Zapremina
        /// </summary>
        [DataMember(Name="Zapremina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Zapremina")]
        public int? Zapremina { get; set; }

        /// <summary>
        /// Gets or Sets VrstaOtpada
        /// </summary>
        [DataMember(Name="VrstaOtpada", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrstaOtpada")]
        public string VrstaOtpada { get; set; }

        /// <summary>
        /// Gets or Sets SpremnikVanjskiErpId
        /// </summary>
        [DataMember(Name="SpremnikVanjskiErpId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "SpremnikVanjskiErpId")]
        public string SpremnikVanjskiErpId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // The lines follow declaration order. Keep this list in step with the properties,
            // since a new property does not show up here by itself.
            var sb = new StringBuilder();
            sb.Append("class Spremnik {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            sb.Append("  Tip: ").Append(Tip).Append("\n");
            // A null Zapremina appends nothing, so "Zapremina: " with no value means unset, not
            // zero.
            sb.Append("  Zapremina: ").Append(Zapremina).Append("\n");
            sb.Append("  VrstaOtpada: ").Append(VrstaOtpada).Append("\n");
            sb.Append("  SpremnikVanjskiErpId: ").Append(SpremnikVanjskiErpId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Unlike a DataContract serializer, this JSON keeps null members such as Epc or
            // Barkod.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
