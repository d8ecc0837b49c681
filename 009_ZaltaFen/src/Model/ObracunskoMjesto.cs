using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Billing location as read back from the service. Every member is nullable and tagged
    /// EmitDefaultValue=false, so a null value is left out of the serialized output instead of
    /// being written as null. Receivers must therefore treat an absent key as null.
    /// </summary>
    [DataContract]
    public class ObracunskoMjesto {
        /// <summary>
        /// Identifikator u relacijskoj bazi podataka
        /// </summary>
        /// <value>Identifikator u relacijskoj bazi podataka</value>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Oznaka obračunskog mjesta
        /// </summary>
        /// <value>Oznaka obračunskog mjesta</value>
        [DataMember(Name="Oznaka", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oznaka")]
        public string Oznaka { get; set; }

        /// <summary>
        /// Ulica na kojoj je obračunsko mjesto
        /// </summary>
        /// <value>Ulica na kojoj je obračunsko mjesto</value>
        [DataMember(Name="Ulica", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Ulica")]
        public string Ulica { get; set; }

        /// <summary>
        /// Kućni broj obračunskog mjesta
        /// </summary>
        /// <value>Kućni broj obračunskog mjesta</value>
        [DataMember(Name="KucniBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBroj")]
        public string KucniBroj { get; set; }

        /// <summary>
        /// Mjesto u kojem se nalazi obračunsko mjesto
        /// </summary>
        /// <value>Mjesto u kojem se nalazi obračunsko mjesto</value>
        [DataMember(Name="Mjesto", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mjesto")]
        public string Mjesto { get; set; }

        /// <summary>
        /// Poštanski broj mjesta u kojem se nalazi obračunsko mjesto
        /// </summary>
        /// <value>Poštanski broj mjesta u kojem se nalazi obračunsko mjesto</value>
        [DataMember(Name="PostanskiBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiBroj")]
        public string PostanskiBroj { get; set; }

        /// <summary>
        /// Oznaka pripada li obračunsko mjesto aktivnom pružatelju javne usluge
        /// </summary>
        /// <value>Oznaka pripada li obračunsko mjesto aktivnom pružatelju javne usluge</value>
        [DataMember(Name="IsPjsAktivno", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "IsPjsAktivno")]
        public bool? IsPjsAktivno { get; set; }

        /// <summary>
        /// Broj vreća koje korisnik može jednom primiti na reciklažnom dvorištu a da za njih ne plaća.
        /// </summary>
        /// <value>Broj vreća koje korisnik može jednom primiti na reciklažnom dvorištu a da za njih ne plaća.</value>
        [DataMember(Name="VreciceReciklaznoDvoriste", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VreciceReciklaznoDvoriste")]
        public int? VreciceReciklaznoDvoriste { get; set; }

        /// <summary>
        /// Datum i vrijeme kada su zadnji put dobivene dvije besplatne vreće na reciklažnom dvorištu
        /// </summary>
        /// <value>Datum i vrijeme kada su zadnji put dobivene dvije besplatne vreće na reciklažnom dvorištu</value>
        [DataMember(Name="ZadnjiPutDobioDvijeBesplatneVreciceRD", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ZadnjiPutDobioDvijeBesplatneVreciceRD")]
        public DateTime? ZadnjiPutDobioDvijeBesplatneVreciceRD { get; set; }

        /// <summary>
        /// Datum od kada vrijedi podatak o obračunskom mjestu
        /// </summary>
        /// <value>Datum od kada vrijedi podatak o obračunskom mjestu</value>
        [DataMember(Name="DatumOd", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "DatumOd")]
        public DateTime? DatumOd { get; set; }

        /// <summary>
        /// Datum do kada vrijedi podatak o obračunskom mjestu
        /// </summary>
        /// <value>Datum do kada vrijedi podatak o obračunskom mjestu</value>
        [DataMember(Name="DatumDo", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "DatumDo")]
        public DateTime? DatumDo { get; set; }

        /// <summary>
        /// Identifikator u eksternom sustavu, ukoliko se koristi eksterni sustav, inače se koristi Reciklo_ObracunskoMjesto.ID
        /// </summary>
        /// <value>Identifikator u eksternom sustavu, ukoliko se koristi eksterni sustav, inače se koristi Reciklo_ObracunskoMjesto.ID</value>
        [DataMember(Name="VanjskiErpIdObracunskoMjesto", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiErpIdObracunskoMjesto")]
        public string VanjskiErpIdObracunskoMjesto { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Appending a null nullable or null string adds nothing, so an unset field prints as
            // the label followed by an empty value. Absent and empty-string values therefore look
            // the same in this text.
            StringBuilder sb = new StringBuilder();
            sb.Append("class ObracunskoMjesto {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            sb.Append("  Ulica: ").Append(Ulica).Append("\n");
            sb.Append("  KucniBroj: ").Append(KucniBroj).Append("\n");
            sb.Append("  Mjesto: ").Append(Mjesto).Append("\n");
            sb.Append("  PostanskiBroj: ").Append(PostanskiBroj).Append("\n");
            sb.Append("  IsPjsAktivno: ").Append(IsPjsAktivno).Append("\n");
            sb.Append("  VreciceReciklaznoDvoriste: ").Append(VreciceReciklaznoDvoriste).Append("\n");
            // DateTime values are appended with the current culture's format. This text is for
            // display only and should not be parsed back.
            sb.Append("  ZadnjiPutDobioDvijeBesplatneVreciceRD: ").Append(ZadnjiPutDobioDvijeBesplatneVreciceRD).Append("\n");
            sb.Append("  DatumOd: ").Append(DatumOd).Append("\n");
            sb.Append("  DatumDo: ").Append(DatumDo).Append("\n");
            // The fields are printed in declaration order. Keep this list in step with the
            // properties when members are added, or the new ones will be silently missing from the
            // output.
            sb.Append("  VanjskiErpIdObracunskoMjesto: ").Append(VanjskiErpIdObracunskoMjesto).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // The class opts in through DataContract, so Newtonsoft serializes only DataMember
            // properties and uses the JsonProperty names. Null members are dropped because
            // EmitDefaultValue is false. Changing a PropertyName changes the wire key, not just
            // the C# name.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
