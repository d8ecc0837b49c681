using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// DrzavaId refers to a country by its number and does not hold a DrzavaDto. PostanskiBroj is a
    /// string, so leading zeros are kept. Nulls are left out of data-contract output.
    /// </summary>
    [DataContract]
    public class MjestoDto
    { 
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets PostanskiBroj
        /// </summary>
        [DataMember(Name="PostanskiBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiBroj")]
        public string PostanskiBroj { get; set; }

        /// <summary>
        /// Gets or Sets PostanskiUred
        /// </summary>
        [DataMember(Name="PostanskiUred", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiUred")]
        public string PostanskiUred { get; set; }

        /// <summary>
        /// Gets or Sets DrzavaId
        /// </summary>
        [DataMember(Name="DrzavaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "DrzavaId")]
        public int? DrzavaId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MjestoDto {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  PostanskiBroj: ").Append(PostanskiBroj).Append("\n");
            sb.Append("  PostanskiUred: ").Append(PostanskiUred).Append("\n");
            // A null DrzavaId prints as an empty value after the label.
            sb.Append("  DrzavaId: ").Append(DrzavaId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented output for reading; nulls are still written in JSON here.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
