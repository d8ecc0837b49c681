using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Predloženi objekt za čitanje iz baze.
    /// </summary>
    [DataContract]
    public class Ocitanje {
        /// <summary>
        /// Identifikator mjesta gdje je uređaj smješten u bazi
        /// </summary>
        /// <value>Identifikator mjesta gdje je uređaj smješten u bazi</value>
        [DataMember(Name="LokacijaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "LokacijaId")]
        public int? LokacijaId { get; set; }

        /// <summary>
        /// Abecedno ime korisnika
        /// </summary>
        /// <value>Abecedno ime korisnika</value>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// OIB
        /// </summary>
        /// <value>OIB</value>
        [DataMember(Name="Oib", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oib")]
        public string Oib { get; set; }

        /// <summary>
        /// Ulica
        /// </summary>
        /// <value>Ulica</value>
        [DataMember(Name="Ulica", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Ulica")]
        public string Ulica { get; set; }

        /// <summary>
        /// Kućni broj
        /// </summary>
        /// <value>Kućni broj</value>
        [DataMember(Name="KucniBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBroj")]
        public string KucniBroj { get; set; }

        /// <summary>
        /// Naselje
        /// </summary>
        /// <value>Naselje</value>
        [DataMember(Name="Naselje", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naselje")]
        public string Naselje { get; set; }

        /// <summary>
        /// Mjesto
        /// </summary>
        /// <value>Mjesto</value>
        [DataMember(Name="Mjesto", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mjesto")]
        public string Mjesto { get; set; }

        /// <summary>
        /// Poštanski broj
        /// </summary>
        /// <value>Poštanski broj</value>
        [DataMember(Name="PostanskiBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiBroj")]
        public string PostanskiBroj { get; set; }

        /// <summary>
        /// GPS koordinata po X osi
        /// </summary>
        /// <value>GPS koordinata po X osi</value>
        [DataMember(Name="GpsLokacijeX", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeX")]
        public string GpsLokacijeX { get; set; }

        /// <summary>
        /// GPS koordinata po Y osi
        /// </summary>
        /// <value>GPS koordinata po Y osi</value>
        [DataMember(Name="GpsLokacijeY", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeY")]
        public string GpsLokacijeY { get; set; }

        /// <summary>
        /// GPS koordinata po Z osi
        /// </summary>
        /// <value>GPS koordinata po Z osi</value>
        [DataMember(Name="GpsLokacijeZ", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeZ")]
        public string GpsLokacijeZ { get; set; }

        /// <summary>
        /// Identifikator vrste spremnika u bazi
        /// </summary>
        /// <value>Identifikator vrste spremnika u bazi</value>
        [DataMember(Name="VrstaSpremnikaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrstaSpremnikaId")]
        public int? VrstaSpremnikaId { get; set; }

        /// <summary>
        /// Identifikator vrste otpada u bazi
        /// </summary>
        /// <value>Identifikator vrste otpada u bazi</value>
        [DataMember(Name="VrstaOtpadaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrstaOtpadaId")]
        public int? VrstaOtpadaId { get; set; }

        /// <summary>
        /// EPC, ukoliko je spremnik opremljen RFID tagom
        /// </summary>
        /// <value>EPC, ukoliko je spremnik opremljen RFID tagom</value>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Barkod, skraćena varijanta za EPC, ukoliko je spremnik opremljen RFID tagom
        /// </summary>
        /// <value>Barkod, skraćena varijanta za EPC, ukoliko je spremnik opremljen RFID tagom</value>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Vrijeme zadnjeg očitanja
        /// </summary>
        /// <value>Vrijeme zadnjeg očitanja</value>
        [DataMember(Name="ZadnjeOcitanje", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ZadnjeOcitanje")]
        public DateTime? ZadnjeOcitanje { get; set; }

        /// <summary>
        /// Rbr svakog idućeg očitavanja (svakog puta za prazniti treba uvećati za 1)
        /// </summary>
        /// <value>Rbr svakog idućeg očitavanja (svakog puta za prazniti treba uvećati za 1)</value>
        [DataMember(Name="RbrOcitanja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "RbrOcitanja")]
        public int? RbrOcitanja { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // One line per property in declaration order. A null prints as an empty value, so a
            // missing Epc shows as "Epc: " with nothing after it.
            StringBuilder sb = new StringBuilder();
            sb.Append("class Ocitanje {\n");
            sb.Append("  LokacijaId: ").Append(LokacijaId).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            // The OIB is printed unmasked. Any log that receives this text contains the identifier
            // as-is.
            sb.Append("  Oib: ").Append(Oib).Append("\n");
            sb.Append("  Ulica: ").Append(Ulica).Append("\n");
            sb.Append("  KucniBroj: ").Append(KucniBroj).Append("\n");
            sb.Append("  Naselje: ").Append(Naselje).Append("\n");
            sb.Append("  Mjesto: ").Append(Mjesto).Append("\n");
            sb.Append("  PostanskiBroj: ").Append(PostanskiBroj).Append("\n");
            // GPS coordinates are strings here and are printed exactly as received. No number
            // formatting or culture conversion takes place.
            sb.Append("  GpsLokacijeX: ").Append(GpsLokacijeX).Append("\n");
            sb.Append("  GpsLokacijeY: ").Append(GpsLokacijeY).Append("\n");
            sb.Append("  GpsLokacijeZ: ").Append(GpsLokacijeZ).Append("\n");
            sb.Append("  VrstaSpremnikaId: ").Append(VrstaSpremnikaId).Append("\n");
            sb.Append("  VrstaOtpadaId: ").Append(VrstaOtpadaId).Append("\n");
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            // ZadnjeOcitanje uses the current culture's date format and no time zone. The same
            // value can print differently on different machines.
            sb.Append("  ZadnjeOcitanje: ").Append(ZadnjeOcitanje).Append("\n");
            // RbrOcitanja is printed as stored. This method does nothing to increment it.
            sb.Append("  RbrOcitanja: ").Append(RbrOcitanja).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Newtonsoft writes the JsonProperty names, and null members are dropped because
            // EmitDefaultValue is false. The JSON can therefore lack keys such as Epc or Barkod
            // for containers without a tag.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
