using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// MjestoId refers to a place by its number and does not hold a MjestoDto. Nulls are left out
    /// of data-contract output.
    /// </summary>
    [DataContract]
    public class MjestoUlicaDto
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
        /// Gets or Sets MjestoId
        /// </summary>
        [DataMember(Name="MjestoId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "MjestoId")]
        public int? MjestoId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MjestoUlicaDto {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            // A null MjestoId prints as an empty value after the label.
            sb.Append("  MjestoId: ").Append(MjestoId).Append("\n");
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
