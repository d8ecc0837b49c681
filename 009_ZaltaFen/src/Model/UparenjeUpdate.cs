using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Every member is optional, including UparenjeId, so nothing here enforces that an update
    /// names the pairing it targets.
    /// </summary>
    [DataContract]
    public class UparenjeUpdate {
        /// <summary>
        /// Gets or Sets UparenjeId
        /// </summary>
        [DataMember(Name="UparenjeId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UparenjeId")]
        public int? UparenjeId { get; set; }

        /// <summary>
        /// Gets or Sets VrstaSpremnikaId
        /// </summary>
        [DataMember(Name="VrstaSpremnikaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrstaSpremnikaId")]
        public int? VrstaSpremnikaId { get; set; }

        /// <summary>
        /// Gets or Sets VrstaOtpadaId
        /// </summary>
        [DataMember(Name="VrstaOtpadaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrstaOtpadaId")]
        public int? VrstaOtpadaId { get; set; }

        /// <summary>
        /// Gets or Sets Epc
        /// </summary>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Gets or Sets GpsLokacijeX
        /// </summary>
        [DataMember(Name="GpsLokacijeX", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeX")]
        public string GpsLokacijeX { get; set; }

        /// <summary>
        /// Gets or Sets GpsLokacijeY
        /// </summary>
        [DataMember(Name="GpsLokacijeY", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeY")]
        public string GpsLokacijeY { get; set; }

        /// <summary>
        /// Gets or Sets GpsLokacijeZ
        /// </summary>
        [DataMember(Name="GpsLokacijeZ", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeZ")]
        public string GpsLokacijeZ { get; set; }

        /// <summary>
        /// Gets or Sets VrijemeUparivanja
        /// </summary>
        [DataMember(Name="VrijemeUparivanja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrijemeUparivanja")]
        public DateTime? VrijemeUparivanja { get; set; }

        /// <summary>
        /// Gets or Sets OperaterId
        /// </summary>
        [DataMember(Name="OperaterId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OperaterId")]
        public int? OperaterId { get; set; }

        /// <summary>
        /// Gets or Sets OznakaTerminala
        /// </summary>
        [DataMember(Name="OznakaTerminala", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OznakaTerminala")]
        public string OznakaTerminala { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Null members, including the timestamp, append nothing after their label.
            var sb = new StringBuilder();
            sb.Append("class UparenjeUpdate {\n");
            sb.Append("  UparenjeId: ").Append(UparenjeId).Append("\n");
            sb.Append("  VrstaSpremnikaId: ").Append(VrstaSpremnikaId).Append("\n");
            sb.Append("  VrstaOtpadaId: ").Append(VrstaOtpadaId).Append("\n");
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  GpsLokacijeX: ").Append(GpsLokacijeX).Append("\n");
            sb.Append("  GpsLokacijeY: ").Append(GpsLokacijeY).Append("\n");
            sb.Append("  GpsLokacijeZ: ").Append(GpsLokacijeZ).Append("\n");
            // A DateTime is printed with the current culture's date format, so this line is not
            // stable across machines with different settings.
            sb.Append("  VrijemeUparivanja: ").Append(VrijemeUparivanja).Append("\n");
            sb.Append("  OperaterId: ").Append(OperaterId).Append("\n");
            sb.Append("  OznakaTerminala: ").Append(OznakaTerminala).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Newtonsoft writes the timestamp in ISO 8601 form here, in contrast to the
            // culture-dependent text from ToString, and null members remain.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
