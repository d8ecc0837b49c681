using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract for a container assigned to a billing location, identified by external ERP ids
    /// as strings; the assignment runs from DatumDodjeleOd to DatumDodjeleDo, either of which may
    /// be null.
    /// </summary>
    [DataContract]
    public class PridruzeniSpremnikDto
    {

        /// <summary>
        /// Gets or Sets VanjskiErpObracunskoMjestoId
        /// </summary>
        [DataMember(Name = "VanjskiErpObracunskoMjestoId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "VanjskiErpObracunskoMjestoId")]
        public string VanjskiErpObracunskoMjestoId { get; set; }

        /// <summary>
        /// Gets or Sets VanjskiErpKantaId
        /// </summary>
        [DataMember(Name = "VanjskiErpKantaId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "VanjskiErpKantaId")]
        public string VanjskiErpKantaId { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name = "Napomena", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Gets or Sets DatumDodjeleOd
        /// </summary>
        [DataMember(Name = "DatumDodjeleOd", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumDodjeleOd")]
        public DateTime? DatumDodjeleOd { get; set; }

        /// <summary>
        /// Gets or Sets DatumDodjeleDo
        /// </summary>
        [DataMember(Name = "DatumDodjeleDo", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumDodjeleDo")]
        public DateTime? DatumDodjeleDo { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PridruzeniSpremnikDto {\n");
            sb.Append("  VanjskiErpObracunskoMjestoId: ").Append(VanjskiErpObracunskoMjestoId).Append("\n");
            sb.Append("  VanjskiErpKantaId: ").Append(VanjskiErpKantaId).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            // The two dates print in culture format; a null end date leaves an empty field.
            sb.Append("  DatumDodjeleOd: ").Append(DatumDodjeleOd).Append("\n");
            sb.Append("  DatumDodjeleDo: ").Append(DatumDodjeleDo).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Unlike data-contract output, null dates are written as null here with default
            // Newtonsoft settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
