using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract pairing a total with its limit under a Kbo code; both amounts are nullable
    /// doubles, so a missing limit is null rather than zero.
    /// </summary>
    [DataContract]
    public class OtpadLimitacija
    {

        /// <summary>
        /// Gets or Sets Kbo
        /// </summary>
        [DataMember(Name = "Kbo", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Kbo")]
        public string Kbo { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name = "Naziv", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Ukupno
        /// </summary>
        [DataMember(Name = "Ukupno", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Ukupno")]
        public double? Ukupno { get; set; }

        /// <summary>
        /// Gets or Sets Limitacija
        /// </summary>
        [DataMember(Name = "Limitacija", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Limitacija")]
        public double? Limitacija { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class OtpadLimitacija {\n");
            sb.Append("  Kbo: ").Append(Kbo).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            // Doubles print in the current culture, so a value like 12.5 may show as "12,5" on a
            // Croatian locale; the JSON from ToJson is not affected.
            sb.Append("  Ukupno: ").Append(Ukupno).Append("\n");
            sb.Append("  Limitacija: ").Append(Limitacija).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented formatting is for reading; the output is larger than compact JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
