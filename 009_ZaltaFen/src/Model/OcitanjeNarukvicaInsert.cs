using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Wristband reading record. All members are nullable and omitted when unset, so Id and
    /// CustomId appear only after the matching side has filled them.
    /// </summary>
    [DataContract]
    public class OcitanjeNarukvicaInsert {
        /// <summary>
        /// Id zapisa u bazi narukvice
        /// </summary>
        /// <value>Id zapisa u bazi narukvice</value>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Id zapisa na servisu, popunjava se kod dohvata podataka iz Recikla
        /// </summary>
        /// <value>Id zapisa na servisu, popunjava se kod dohvata podataka iz Recikla</value>
        [DataMember(Name="CustomId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "CustomId")]
        public int? CustomId { get; set; }

        /// <summary>
        /// Redni broj očitanja
        /// </summary>
        /// <value>Redni broj očitanja</value>
        [DataMember(Name="RedniBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "RedniBroj")]
        public int? RedniBroj { get; set; }

        /// <summary>
        /// Reader identifier as a string. It is omitted from the payload when null.
        /// </summary>
        [DataMember(Name="UredajId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UredajId")]
        public string UredajId { get; set; }

        /// <summary>
        /// Time the reading was taken, as opposed to VrijemePrimanja, which is the time the message
        /// was received from the service. The two can differ.
        /// </summary>
        [DataMember(Name="VrijemeOcitanja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrijemeOcitanja")]
        public DateTime? VrijemeOcitanja { get; set; }

        /// <summary>
        /// Coordinates are kept as strings with no numeric parsing. There is no Z axis on this
        /// record.
        /// </summary>
        [DataMember(Name="GpsLokacijeX", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeX")]
        public string GpsLokacijeX { get; set; }

        [DataMember(Name="GpsLokacijeY", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeY")]
        public string GpsLokacijeY { get; set; }

        /// <summary>
        /// Stanje baterije narukvice
        /// </summary>
        /// <value>Stanje baterije narukvice</value>
        [DataMember(Name="StanjeBaterije", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "StanjeBaterije")]
        public int? StanjeBaterije { get; set; }

        /// <summary>
        /// Free-text anomaly description. It is left out of the payload when null.
        /// </summary>
        [DataMember(Name="Anomalija", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Anomalija")]
        public string Anomalija { get; set; }

        /// <summary>
        /// Tag EPC associated with the reading. It is omitted when null.
        /// </summary>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Optional note. It is left out of the payload when null.
        /// </summary>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Vrijeme primanja poruke sa servisa
        /// </summary>
        /// <value>Vrijeme primanja poruke sa servisa</value>
        [DataMember(Name="VrijemePrimanja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrijemePrimanja")]
        public DateTime? VrijemePrimanja { get; set; }

        /// <summary>
        /// Tip poruke 1=Standard 2=DataRequestCommand 3=OnDemand
        /// </summary>
        /// <value>Tip poruke 1=Standard 2=DataRequestCommand 3=OnDemand</value>
        [DataMember(Name="TipPoruke", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "TipPoruke")]
        public int? TipPoruke { get; set; }

        /// <summary>
        /// U slučaju da je na narukvici niz podataka jednako velik kao i broj mogućih zapisa u memoriji, šalje se interna memorijska pozicija na narukvici koja se nikad ne ponavlja
        /// </summary>
        /// <value>U slučaju da je na narukvici niz podataka jednako velik kao i broj mogućih zapisa u memoriji, šalje se interna memorijska pozicija na narukvici koja se nikad ne ponavlja</value>
        [DataMember(Name="BrojOcitanjaMemorija", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "BrojOcitanjaMemorija")]
        public int? BrojOcitanjaMemorija { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Text dump in declaration order. Null fields print as empty values, and timestamps
            // use the current culture's format.
            StringBuilder sb = new StringBuilder();
            sb.Append("class OcitanjeNarukvicaInsert {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  CustomId: ").Append(CustomId).Append("\n");
            sb.Append("  RedniBroj: ").Append(RedniBroj).Append("\n");
            sb.Append("  UredajId: ").Append(UredajId).Append("\n");
            sb.Append("  VrijemeOcitanja: ").Append(VrijemeOcitanja).Append("\n");
            sb.Append("  GpsLokacijeX: ").Append(GpsLokacijeX).Append("\n");
            sb.Append("  GpsLokacijeY: ").Append(GpsLokacijeY).Append("\n");
            sb.Append("  StanjeBaterije: ").Append(StanjeBaterije).Append("\n");
            sb.Append("  Anomalija: ").Append(Anomalija).Append("\n");
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("  VrijemePrimanja: ").Append(VrijemePrimanja).Append("\n");
            // TipPoruke is printed as the raw number, not mapped to a name. For example, 2 prints
            // as "2", not "DataRequestCommand".
            sb.Append("  TipPoruke: ").Append(TipPoruke).Append("\n");
            sb.Append("  BrojOcitanjaMemorija: ").Append(BrojOcitanjaMemorija).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Nulls are skipped, but a zero is still emitted. A StanjeBaterije of 0 appears in the
            // JSON, whereas a null does not.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
