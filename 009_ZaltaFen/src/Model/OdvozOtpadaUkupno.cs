using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract for total pickups per container in a period. Every member is nullable and
    /// carries EmitDefaultValue = false, so an unset value is left out of data-contract output
    /// rather than written as zero.
    /// </summary>
    [DataContract]
    public class OdvozOtpadaUkupno
    {

        /// <summary>
        /// Oznaka (šifra) korisnika na obračunskom mjestu
        /// </summary>
        [DataMember(Name = "OznakaKorisnika", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "OznakaKorisnika")]
        public string OznakaKorisnika { get; set; }

        /// <summary>
        /// Gets or Sets OznakaSpremnika
        /// </summary>
        [DataMember(Name = "OznakaSpremnika", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "OznakaSpremnika")]
        public string OznakaSpremnika { get; set; }

        /// <summary>
        /// Gets or Sets Zapremina
        /// </summary>
        [DataMember(Name = "Zapremina", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Zapremina")]
        public int? Zapremina { get; set; }

        /// <summary>
        /// Ukupan broj obavljenih odvoza u odabranom razdoblju
        /// </summary>
        [DataMember(Name = "UkupnoOdvoza", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "UkupnoOdvoza")]
        public int? UkupnoOdvoza { get; set; }

        /// <summary>
        /// Vanjski ERP id korištenog spremnika
        /// </summary>
        [DataMember(Name = "VanjskiErpIdSpremnika", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "VanjskiErpIdSpremnika")]
        public string VanjskiErpIdSpremnika { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // Null members append nothing, so an unset value prints as an empty field after its
            // label, not as "null" or zero.
            var sb = new StringBuilder();
            sb.Append("class OdvozOtpadaUkupno {\n");
            sb.Append("  OznakaKorisnika: ").Append(OznakaKorisnika).Append("\n");
            sb.Append("  OznakaSpremnika: ").Append(OznakaSpremnika).Append("\n");
            sb.Append("  Zapremina: ").Append(Zapremina).Append("\n");
            sb.Append("  UkupnoOdvoza: ").Append(UkupnoOdvoza).Append("\n");
            sb.Append("  VanjskiErpIdSpremnika: ").Append(VanjskiErpIdSpremnika).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Newtonsoft reads the JsonProperty names, which match the member names, so renaming a
            // C# property leaves the JSON key unchanged until the attribute is also edited.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
