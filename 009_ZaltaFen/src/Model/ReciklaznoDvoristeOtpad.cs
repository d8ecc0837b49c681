using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Kbo, Naziv and Opis are free strings with no length or format checks, so any value,
    /// including an empty one, is accepted as it stands.
    /// </summary>
    [DataContract]
    public class ReciklaznoDvoristeOtpad {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Kbo
        /// </summary>
        [DataMember(Name="Kbo", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kbo")]
        public string Kbo { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Opis
        /// </summary>
        [DataMember(Name="Opis", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Opis")]
        public string Opis { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Fields are printed in declaration order. A null one shows as a label with nothing
            // after it, not as the word "null".
            var sb = new StringBuilder();
            sb.Append("class ReciklaznoDvoristeOtpad {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Kbo: ").Append(Kbo).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Opis: ").Append(Opis).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // The JSON keys come from JsonProperty, so a change to a C# property name leaves the
            // key as it is, and null fields are still written.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
