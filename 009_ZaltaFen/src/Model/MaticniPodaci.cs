using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// A flat record holding both partner fields and billing-point fields (the OM suffix) in one
    /// object, with no nesting. FizickaOsoba is a string here, while KorisnikDTO has it as a
    /// nullable bool, so the two cannot be mapped without converting. Nulls are left out of
    /// data-contract output.
    /// </summary>
    [DataContract]
    public class MaticniPodaci
    { 
        /// <summary>
        /// Gets or Sets PartnerErpId
        /// </summary>
        [DataMember(Name="PartnerErpId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PartnerErpId")]
        public string PartnerErpId { get; set; }

        /// <summary>
        /// Gets or Sets NazivPartnera
        /// </summary>
        [DataMember(Name="NazivPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "NazivPartnera")]
        public string NazivPartnera { get; set; }

        /// <summary>
        /// Gets or Sets OznakaPartnera
        /// </summary>
        [DataMember(Name="OznakaPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OznakaPartnera")]
        public string OznakaPartnera { get; set; }

        /// <summary>
        /// Gets or Sets OIB
        /// </summary>
        [DataMember(Name="OIB", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OIB")]
        public string OIB { get; set; }

        /// <summary>
        /// Gets or Sets UlicaPartnera
        /// </summary>
        [DataMember(Name="UlicaPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UlicaPartnera")]
        public string UlicaPartnera { get; set; }

        /// <summary>
        /// Gets or Sets KucniBrojPartnera
        /// </summary>
        [DataMember(Name="KucniBrojPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBrojPartnera")]
        public string KucniBrojPartnera { get; set; }

        /// <summary>
        /// Gets or Sets MjestoPartnera
        /// </summary>
        [DataMember(Name="MjestoPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "MjestoPartnera")]
        public string MjestoPartnera { get; set; }

        /// <summary>
        /// Gets or Sets PostanskiBrojPartnera
        /// </summary>
        [DataMember(Name="PostanskiBrojPartnera", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiBrojPartnera")]
        public string PostanskiBrojPartnera { get; set; }

        /// <summary>
        /// Gets or Sets FizickaOsoba
        /// </summary>
        [DataMember(Name="FizickaOsoba", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "FizickaOsoba")]
        public string FizickaOsoba { get; set; }

        /// <summary>
        /// Gets or Sets Telefon
        /// </summary>
        [DataMember(Name="Telefon", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Telefon")]
        public string Telefon { get; set; }

        /// <summary>
        /// Gets or Sets Mail
        /// </summary>
        [DataMember(Name="Mail", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Mail")]
        public string Mail { get; set; }

        /// <summary>
        /// Gets or Sets StatusPartneraId
        /// </summary>
        [DataMember(Name="StatusPartneraId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "StatusPartneraId")]
        public int? StatusPartneraId { get; set; }

        /// <summary>
        /// Gets or Sets ObracunskoMjestoErpId
        /// </summary>
        [DataMember(Name="ObracunskoMjestoErpId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoErpId")]
        public string ObracunskoMjestoErpId { get; set; }

        /// <summary>
        /// Gets or Sets OznakaOM
        /// </summary>
        [DataMember(Name="OznakaOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OznakaOM")]
        public string OznakaOM { get; set; }

        /// <summary>
        /// Gets or Sets UlicaOM
        /// </summary>
        [DataMember(Name="UlicaOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "UlicaOM")]
        public string UlicaOM { get; set; }

        /// <summary>
        /// Gets or Sets KucniBrojOM
        /// </summary>
        [DataMember(Name="KucniBrojOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "KucniBrojOM")]
        public string KucniBrojOM { get; set; }

        /// <summary>
        /// Gets or Sets MjestoOM
        /// </summary>
        [DataMember(Name="MjestoOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "MjestoOM")]
        public string MjestoOM { get; set; }

        /// <summary>
        /// Gets or Sets PostanskiBrojOM
        /// </summary>
        [DataMember(Name="PostanskiBrojOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "PostanskiBrojOM")]
        public string PostanskiBrojOM { get; set; }

        /// <summary>
        /// Gets or Sets StatusOM
        /// </summary>
        [DataMember(Name="StatusOM", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "StatusOM")]
        public bool? StatusOM { get; set; }

        /// <summary>
        /// Gets or Sets TrajnoKoristenje
        /// </summary>
        [DataMember(Name="TrajnoKoristenje", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "TrajnoKoristenje")]
        public bool? TrajnoKoristenje { get; set; }

        /// <summary>
        /// Gets or Sets Zgrada
        /// </summary>
        [DataMember(Name="Zgrada", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Zgrada")]
        public bool? Zgrada { get; set; }

        /// <summary>
        /// Gets or Sets BrojStanova
        /// </summary>
        [DataMember(Name="BrojStanova", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "BrojStanova")]
        public int? BrojStanova { get; set; }

        /// <summary>
        /// Gets or Sets Povrsina
        /// </summary>
        [DataMember(Name="Povrsina", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Povrsina")]
        public double? Povrsina { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MaticniPodaci {\n");
            sb.Append("  PartnerErpId: ").Append(PartnerErpId).Append("\n");
            sb.Append("  NazivPartnera: ").Append(NazivPartnera).Append("\n");
            sb.Append("  OznakaPartnera: ").Append(OznakaPartnera).Append("\n");
            sb.Append("  OIB: ").Append(OIB).Append("\n");
            sb.Append("  UlicaPartnera: ").Append(UlicaPartnera).Append("\n");
            sb.Append("  KucniBrojPartnera: ").Append(KucniBrojPartnera).Append("\n");
            sb.Append("  MjestoPartnera: ").Append(MjestoPartnera).Append("\n");
            sb.Append("  PostanskiBrojPartnera: ").Append(PostanskiBrojPartnera).Append("\n");
            // FizickaOsoba is printed as whatever text it holds; no conversion to a bool happens
            // here.
            sb.Append("  FizickaOsoba: ").Append(FizickaOsoba).Append("\n");
            sb.Append("  Telefon: ").Append(Telefon).Append("\n");
            sb.Append("  Mail: ").Append(Mail).Append("\n");
            sb.Append("  StatusPartneraId: ").Append(StatusPartneraId).Append("\n");
            sb.Append("  ObracunskoMjestoErpId: ").Append(ObracunskoMjestoErpId).Append("\n");
            sb.Append("  OznakaOM: ").Append(OznakaOM).Append("\n");
            sb.Append("  UlicaOM: ").Append(UlicaOM).Append("\n");
            sb.Append("  KucniBrojOM: ").Append(KucniBrojOM).Append("\n");
            sb.Append("  MjestoOM: ").Append(MjestoOM).Append("\n");
            sb.Append("  PostanskiBrojOM: ").Append(PostanskiBrojOM).Append("\n");
            // StatusOM, TrajnoKoristenje and Zgrada are nullable bools, so each prints as True,
            // False or an empty value when not set.
            sb.Append("  StatusOM: ").Append(StatusOM).Append("\n");
            sb.Append("  TrajnoKoristenje: ").Append(TrajnoKoristenje).Append("\n");
            sb.Append("  Zgrada: ").Append(Zgrada).Append("\n");
            // BrojStanova is nullable, so an empty value means not set, which is different from
            // zero.
            sb.Append("  BrojStanova: ").Append(BrojStanova).Append("\n");
            // Povrsina is a double printed in the current culture, so the decimal separator
            // depends on the machine.
            sb.Append("  Povrsina: ").Append(Povrsina).Append("\n");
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
