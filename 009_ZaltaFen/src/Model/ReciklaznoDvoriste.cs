using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Under a DataContract serializer a null Id or Naziv is left out of the output. Both members
    /// are nullable, so an empty record is valid.
    /// </summary>
    [DataContract]
    public class ReciklaznoDvoriste {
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
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // A null Naziv gives an empty value after "Naziv: ", and the text always ends with a
            // newline after the closing brace.
            var sb = new StringBuilder();
            sb.Append("class ReciklaznoDvoriste {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Newtonsoft ignores EmitDefaultValue here, so null properties are written as null in
            // the indented JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
