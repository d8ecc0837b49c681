using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Zapremina is a nullable int with no unit or range enforced. Zero and negative values are
    /// accepted.
    /// </summary>
    [DataContract]
    public class VrstaSpremnika {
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
        /// Gets or Sets Zapremina
        /// </summary>
        [DataMember(Name="Zapremina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Zapremina")]
        public int? Zapremina { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Fields print in declaration order. A null Zapremina leaves an empty value rather
            // than printing 0.
            var sb = new StringBuilder();
            sb.Append("class VrstaSpremnika {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Zapremina: ").Append(Zapremina).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // The JSON keys follow the JsonProperty names, and members that are null are still
            // written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
