using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{

    /// <summary>
    /// Data contract for an invoice with its lines in Stavke and nullable base, VAT and total
    /// amounts. The code does not check that Osnovica plus Pdv equals Ukupno; each is stored as
    /// given, and as doubles they can carry binary rounding, so 0.1 plus 0.2 gives
    /// 0.30000000000000004 rather than exactly 0.3.
    /// </summary>
    [DataContract]
    public class Racun
    {

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name = "Id", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Broj
        /// </summary>
        [DataMember(Name = "Broj", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Broj")]
        public int? Broj { get; set; }

        /// <summary>
        /// Gets or Sets Godina
        /// </summary>
        [DataMember(Name = "Godina", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Godina")]
        public int? Godina { get; set; }

        /// <summary>
        /// Gets or Sets KorisnikId
        /// </summary>
        [DataMember(Name = "KorisnikId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "KorisnikId")]
        public int? KorisnikId { get; set; }

        /// <summary>
        /// Gets or Sets ObracunskoMjestoId
        /// </summary>
        [DataMember(Name = "ObracunskoMjestoId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoId")]
        public int? ObracunskoMjestoId { get; set; }

        /// <summary>
        /// Gets or Sets Status
        /// </summary>
        [DataMember(Name = "Status", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Status")]
        public string Status { get; set; }

        /// <summary>
        /// Gets or Sets Datum
        /// </summary>
        [DataMember(Name = "Datum", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Datum")]
        public DateTime? Datum { get; set; }

        /// <summary>
        /// Gets or Sets RazdobljeOd
        /// </summary>
        [DataMember(Name = "RazdobljeOd", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "RazdobljeOd")]
        public DateTime? RazdobljeOd { get; set; }

        /// <summary>
        /// Gets or Sets RazdobljeDo
        /// </summary>
        [DataMember(Name = "RazdobljeDo", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "RazdobljeDo")]
        public DateTime? RazdobljeDo { get; set; }

        /// <summary>
        /// Gets or Sets DatumDospijeca
        /// </summary>
        [DataMember(Name = "DatumDospijeca", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumDospijeca")]
        public DateTime? DatumDospijeca { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name = "Napomena", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Gets or Sets Stavke
        /// </summary>
        [DataMember(Name = "Stavke", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Stavke")]
        public List<RacunStavka> Stavke { get; set; }

        /// <summary>
        /// Gets or Sets Osnovica
        /// </summary>
        [DataMember(Name = "Osnovica", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Osnovica")]
        public double? Osnovica { get; set; }

        /// <summary>
        /// Gets or Sets Pdv
        /// </summary>
        [DataMember(Name = "Pdv", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Pdv")]
        public double? Pdv { get; set; }

        /// <summary>
        /// Gets or Sets Ukupno
        /// </summary>
        [DataMember(Name = "Ukupno", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Ukupno")]
        public double? Ukupno { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Racun {\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Broj: ").Append(Broj).Append("\n");
            sb.Append("  Godina: ").Append(Godina).Append("\n");
            sb.Append("  KorisnikId: ").Append(KorisnikId).Append("\n");
            sb.Append("  ObracunskoMjestoId: ").Append(ObracunskoMjestoId).Append("\n");
            sb.Append("  Status: ").Append(Status).Append("\n");
            sb.Append("  Datum: ").Append(Datum).Append("\n");
            sb.Append("  RazdobljeOd: ").Append(RazdobljeOd).Append("\n");
            sb.Append("  RazdobljeDo: ").Append(RazdobljeDo).Append("\n");
            sb.Append("  DatumDospijeca: ").Append(DatumDospijeca).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            // Appending a List prints only its type name, not the line items, so this summary does
            // not show the invoice lines; ToJson does serialize each RacunStavka in Stavke.
            sb.Append("  Stavke: ").Append(Stavke).Append("\n");
            // The amounts print with the current culture's decimal separator and full double
            // precision.
            sb.Append("  Osnovica: ").Append(Osnovica).Append("\n");
            sb.Append("  Pdv: ").Append(Pdv).Append("\n");
            sb.Append("  Ukupno: ").Append(Ukupno).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // The whole invoice, including every line in Stavke, is serialized; a null Stavke is
            // written as null, not as an empty array.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
