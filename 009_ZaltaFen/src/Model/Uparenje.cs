using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// The GPS coordinates are kept as strings, so their format and decimal separator are not
    /// checked or normalised here. Compare them as text.
    /// </summary>
    [DataContract]
    public class Uparenje {
        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets LokacijaId
        /// </summary>
        [DataMember(Name="LokacijaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "LokacijaId")]
        public int? LokacijaId { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Oib
        /// </summary>
        [DataMember(Name="Oib", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oib")]
        public string Oib { get; set; }

        /// <summary>
        /// Gets or Sets Ulica
        /// </summary>
        [DataMember(Name="Ulica", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Ulica")]
        public string Ulica { get; set; }

        /// <summary>
        /// Gets or Sets KucniBroj
        /// </summary>
        [DataMember(Name="KucniBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBroj")]
        public string KucniBroj { get; set; }

        /// <summary>
        /// Gets or Sets Naselje
        /// </summary>
        [DataMember(Name="Naselje", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naselje")]
        public string Naselje { get; set; }

        /// <summary>
        /// Gets or Sets Mjesto
        /// </summary>
        [DataMember(Name="Mjesto", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mjesto")]
        public string Mjesto { get; set; }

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
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // Fields print in declaration order, from Id through Barkod. A null field gives a
            // label with an empty value.
            var sb = new StringBuilder();
            sb.Append("class Uparenje {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  LokacijaId: ").Append(LokacijaId).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Oib: ").Append(Oib).Append("\n");
            sb.Append("  Ulica: ").Append(Ulica).Append("\n");
            sb.Append("  KucniBroj: ").Append(KucniBroj).Append("\n");
            sb.Append("  Naselje: ").Append(Naselje).Append("\n");
            sb.Append("  Mjesto: ").Append(Mjesto).Append("\n");
            // GpsLokacijeX, Y and Z are appended as they are stored, with no number formatting, so
            // the printed form matches what was received.
            sb.Append("  GpsLokacijeX: ").Append(GpsLokacijeX).Append("\n");
            sb.Append("  GpsLokacijeY: ").Append(GpsLokacijeY).Append("\n");
            sb.Append("  GpsLokacijeZ: ").Append(GpsLokacijeZ).Append("\n");
            // VrstaSpremnikaId and VrstaOtpadaId are nullable, so an empty value here means the
            // kind was not set. It does not mean id 0.
            sb.Append("  VrstaSpremnikaId: ").Append(VrstaSpremnikaId).Append("\n");
            sb.Append("  VrstaOtpadaId: ").Append(VrstaOtpadaId).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Nulls are kept in this JSON. An Uparenje with only Id set still lists every one of
            // the fourteen keys.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
