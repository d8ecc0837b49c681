using System;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// A reading of an assigned container, given by its id and the time of the reading.
    /// </summary>
    [DataContract]
    public class DodijeljeniSpremnikOcitanje
    {
        /// <summary>
        /// Nullable so an unset id can be told apart from 0; DataContract serializers omit it when
        /// null.
        /// </summary>
        [DataMember(Name = "DodijeljeniSpremnikId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DodijeljeniSpremnikId")]
        public int? DodijeljeniSpremnikId { get; set; }

        [DataMember(Name = "Vrijeme", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Vrijeme")]
        public DateTime? Vrijeme { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DodijeljeniSpremnikOcitanje {\n");
            sb.Append("  DodijeljeniSpremnikId: ").Append(DodijeljeniSpremnikId).Append("\n");
            sb.Append("  Vrijeme: ").Append(Vrijeme).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output; null fields are still written by Newtonsoft's default settings.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
