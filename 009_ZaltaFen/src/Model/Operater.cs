using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract for an operator; the nullable Id lets a record without an id be built and sent
    /// with that key left out.
    /// </summary>
    [DataContract]
    public class Operater
    {

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "Id", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets PdaPin
        /// </summary>
        [DataMember(Name = "PdaPin", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "PdaPin")]
        public string PdaPin { get; set; }

        /// <summary>
        /// Gets or Sets Ime
        /// </summary>
        [DataMember(Name = "Ime", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Ime")]
        public string Ime { get; set; }

        /// <summary>
        /// Gets or Sets Prezime
        /// </summary>
        [DataMember(Name = "Prezime", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Prezime")]
        public string Prezime { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Operater {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            // PdaPin is written as-is into this summary, so anything that logs ToString output
            // also records the pin.
            sb.Append("  PdaPin: ").Append(PdaPin).Append("\n");
            sb.Append("  Ime: ").Append(Ime).Append("\n");
            sb.Append("  Prezime: ").Append(Prezime).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // JsonConvert ignores EmitDefaultValue, so null members still appear here as null keys
            // unless the serializer settings say otherwise.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
