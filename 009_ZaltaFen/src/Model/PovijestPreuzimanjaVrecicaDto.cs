using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract for one bag-package pickup record; the free-package flag is a nullable bool,
    /// so null means unknown, distinct from false.
    /// </summary>
    [DataContract]
    public class PovijestPreuzimanjaVrecicaDto
    {

        /// <summary>
        /// Ukupan broj paketa vrećica
        /// </summary>
        [DataMember(Name = "BrojPaketaVrecica", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "BrojPaketaVrecica")]
        public int? BrojPaketaVrecica { get; set; }

        /// <summary>
        /// Gets or Sets SubjektId
        /// </summary>
        [DataMember(Name = "SubjektId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "SubjektId")]
        public int? SubjektId { get; set; }

        /// <summary>
        /// Datum preuzimanja
        /// </summary>
        [DataMember(Name = "DatumPreuzimanja", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumPreuzimanja")]
        public DateTime? DatumPreuzimanja { get; set; }

        /// <summary>
        /// Besplatni paket
        /// </summary>
        [DataMember(Name = "BesplatniPaket", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "BesplatniPaket")]
        public bool? BesplatniPaket { get; set; }

        /// <summary>
        /// Poslovna jedinica
        /// </summary>
        [DataMember(Name = "PoslovnaJedinicaId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "PoslovnaJedinicaId")]
        public int? PoslovnaJedinicaId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PovijestPreuzimanjaVrecicaDto {\n");
            sb.Append("  BrojPaketaVrecica: ").Append(BrojPaketaVrecica).Append("\n");
            sb.Append("  SubjektId: ").Append(SubjektId).Append("\n");
            // The date prints through the current culture's default format, so this summary is not
            // a stable format to parse back.
            sb.Append("  DatumPreuzimanja: ").Append(DatumPreuzimanja).Append("\n");
            // A null flag prints as an empty field, so it cannot be told apart from a missing line
            // by eye; only false prints as "False".
            sb.Append("  BesplatniPaket: ").Append(BesplatniPaket).Append("\n");
            sb.Append("  PoslovnaJedinicaId: ").Append(PoslovnaJedinicaId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Dates are written in ISO 8601 by Newtonsoft's defaults, unlike the culture-formatted
            // text of ToString.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
