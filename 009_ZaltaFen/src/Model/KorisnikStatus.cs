using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Only an Id and a name; nulls are left out of data-contract output.
    /// </summary>
    [DataContract]
    public class KorisnikStatus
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
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class KorisnikStatus {\n");
            // A null Id prints as an empty value after the label.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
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
