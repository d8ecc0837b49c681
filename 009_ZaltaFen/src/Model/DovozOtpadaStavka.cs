using System;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// One line of a waste drop-off: which waste, and how much of it.
    /// </summary>
    [DataContract]
    public class DovozOtpadaStavka
    {
        [DataMember(Name = "OtpadId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "OtpadId")]
        public int? OtpadId { get; set; }

        /// <summary>
        /// A double, so fractional quantities such as 2.5 are kept; null means the quantity was not
        /// given.
        /// </summary>
        [DataMember(Name = "Kolicina", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Kolicina")]
        public double? Kolicina { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DovozOtpadaStavka {\n");
            sb.Append("  OtpadId: ").Append(OtpadId).Append("\n");
            // Formatted with the current culture, so 2.5 may print as "2,5".
            sb.Append("  Kolicina: ").Append(Kolicina).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
