using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Billing location as sent to the service. It uses a street identifier plus a numeric house
    /// number with a separate letter, where ObracunskoMjesto uses a free-text street and house
    /// number. Unset members are omitted from the payload rather than sent as null.
    /// </summary>
    [DataContract]
    public class ObracunskoMjestoDTO {
        /// <summary>
        /// Id iz eksternog sustava
        /// </summary>
        /// <value>Id iz eksternog sustava</value>
        [DataMember(Name="VanjskiERPId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiERPId")]
        public string VanjskiERPId { get; set; }

        /// <summary>
        /// Oznaka obračunskog mjesta
        /// </summary>
        /// <value>Oznaka obračunskog mjesta</value>
        [DataMember(Name="Oznaka", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oznaka")]
        public string Oznaka { get; set; }

        /// <summary>
        /// Identifikator ulice
        /// </summary>
        /// <value>Identifikator ulice</value>
        [DataMember(Name="UlicaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UlicaId")]
        public int? UlicaId { get; set; }

        /// <summary>
        /// Kućni broj
        /// </summary>
        /// <value>Kućni broj</value>
        [DataMember(Name="Kbr", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Kbr")]
        public int? Kbr { get; set; }

        /// <summary>
        /// Slovo kućnog broja
        /// </summary>
        /// <value>Slovo kućnog broja</value>
        [DataMember(Name="KbrD", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KbrD")]
        public string KbrD { get; set; }

        /// <summary>
        /// Oznaka je li obračunsko mjesto pripada aktivnom pružatelju javne usluge
        /// </summary>
        /// <value>Oznaka je li obračunsko mjesto pripada aktivnom pružatelju javne usluge</value>
        [DataMember(Name="Aktivno", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Aktivno")]
        public bool? Aktivno { get; set; }

        /// <summary>
        /// Nullable flag that is omitted when unset, so the receiver cannot tell "not sent" apart
        /// from "unknown". Only an explicit true or false reaches the service.
        /// </summary>
        [DataMember(Name="TrajnoKoristenje", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "TrajnoKoristenje")]
        public bool? TrajnoKoristenje { get; set; }

        /// <summary>
        /// Oznaka je li obračunsko mjesto pripada kolektivnoj stambenoj zgradi
        /// </summary>
        /// <value>Oznaka je li obračunsko mjesto pripada kolektivnoj stambenoj zgradi</value>
        [DataMember(Name="Zgrada", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Zgrada")]
        public bool? Zgrada { get; set; }

        /// <summary>
        /// Broj stanova u kolektivnoj stambenoj zgradi
        /// </summary>
        /// <value>Broj stanova u kolektivnoj stambenoj zgradi</value>
        [DataMember(Name="BrojStanova", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "BrojStanova")]
        public int? BrojStanova { get; set; }

        /// <summary>
        /// Površina obračunskog mjesta u kvadratnim metrima
        /// </summary>
        /// <value>Površina obračunskog mjesta u kvadratnim metrima</value>
        [DataMember(Name="Povrsina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Povrsina")]
        public double? Povrsina { get; set; }

        /// <summary>
        /// Free-text note. A null value is left out of the payload.
        /// </summary>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Kbr and KbrD are printed separately. For example, house number 12 with letter "a"
            // prints as "Kbr: 12" and "KbrD: a", never joined as "12a".
            StringBuilder sb = new StringBuilder();
            sb.Append("class ObracunskoMjestoDTO {\n");
            sb.Append("  VanjskiERPId: ").Append(VanjskiERPId).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            sb.Append("  UlicaId: ").Append(UlicaId).Append("\n");
            sb.Append("  Kbr: ").Append(Kbr).Append("\n");
            sb.Append("  KbrD: ").Append(KbrD).Append("\n");
            sb.Append("  Aktivno: ").Append(Aktivno).Append("\n");
            sb.Append("  TrajnoKoristenje: ").Append(TrajnoKoristenje).Append("\n");
            sb.Append("  Zgrada: ").Append(Zgrada).Append("\n");
            sb.Append("  BrojStanova: ").Append(BrojStanova).Append("\n");
            // Double is appended using the current culture, so the decimal separator may be a
            // comma. For example, 85.5 can print as "85,5". ToJson always writes a dot.
            sb.Append("  Povrsina: ").Append(Povrsina).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Null members are skipped, so only the fields that were set appear in the JSON. A
            // BrojStanova of 0 is still written, because only null counts as the default for int?.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
