using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// One line item of a delivery, listed in the parent's Stavke. Null members are left out of
    /// data-contract output.
    /// </summary>
    [DataContract]
    public class DovozOtpadaUReciklaznoDvoristeStavka
    { 
        /// <summary>
        /// Gets or Sets OtpadOpis
        /// </summary>
        [DataMember(Name="OtpadOpis", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OtpadOpis")]
        public string OtpadOpis { get; set; }

        /// <summary>
        /// Gets or Sets Kbo
        /// </summary>
        [DataMember(Name="Kbo", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kbo")]
        public string Kbo { get; set; }

        /// <summary>
        /// Gets or Sets Kolicina
        /// </summary>
        [DataMember(Name="Kolicina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kolicina")]
        public double? Kolicina { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DovozOtpadaUReciklaznoDvoristeStavka {\n");
            sb.Append("  OtpadOpis: ").Append(OtpadOpis).Append("\n");
            sb.Append("  Kbo: ").Append(Kbo).Append("\n");
            // Kolicina is a double printed in the current culture, so the decimal separator may be
            // a comma or a point.
            sb.Append("  Kolicina: ").Append(Kolicina).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Serializes only this line item; the parent delivery is not included.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
