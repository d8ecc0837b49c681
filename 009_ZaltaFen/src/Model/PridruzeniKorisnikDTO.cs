using System;
using System.Text;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Data contract linking a user to a billing location by string ids, with move-in and move-out
    /// dates and flat details; Odjava is nullable, so a null value is how the code can express a
    /// link with no end date.
    /// </summary>
    [DataContract]
    public class PridruzeniKorisnikDTO
    {

        /// <summary>
        /// Gets or Sets ObracunskoMjestoId
        /// </summary>
        [DataMember(Name = "ObracunskoMjestoId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoId")]
        public string ObracunskoMjestoId { get; set; }

        /// <summary>
        /// Gets or Sets KorisnikId
        /// </summary>
        [DataMember(Name = "KorisnikId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "KorisnikId")]
        public string KorisnikId { get; set; }

        /// <summary>
        /// Gets or Sets Prijava
        /// </summary>
        [DataMember(Name = "Prijava", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Prijava")]
        public DateTime? Prijava { get; set; }

        /// <summary>
        /// Gets or Sets Odjava
        /// </summary>
        [DataMember(Name = "Odjava", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Odjava")]
        public DateTime? Odjava { get; set; }

        /// <summary>
        /// Gets or Sets BrojStana
        /// </summary>
        [DataMember(Name = "BrojStana", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "BrojStana")]
        public int? BrojStana { get; set; }

        /// <summary>
        /// Gets or Sets OznakaStana
        /// </summary>
        [DataMember(Name = "OznakaStana", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "OznakaStana")]
        public string OznakaStana { get; set; }

        /// <summary>
        /// Gets or Sets Kat
        /// </summary>
        [DataMember(Name = "Kat", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Kat")]
        public int? Kat { get; set; }

        /// <summary>
        /// Gets or Sets Etaza
        /// </summary>
        [DataMember(Name = "Etaza", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Etaza")]
        public string Etaza { get; set; }

        /// <summary>
        /// Gets or Sets Povrsina
        /// </summary>
        [DataMember(Name = "Povrsina", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Povrsina")]
        public double? Povrsina { get; set; }

        /// <summary>
        /// Gets or Sets BrojClanova
        /// </summary>
        [DataMember(Name = "BrojClanova", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "BrojClanova")]
        public int? BrojClanova { get; set; }

        /// <summary>
        /// Gets or Sets BrojPostelja
        /// </summary>
        [DataMember(Name = "BrojPostelja", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "BrojPostelja")]
        public int? BrojPostelja { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name = "Napomena", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PridruzeniKorisnikDTO {\n");
            // Both ids here are strings, while Racun holds its user and location ids as int, so
            // values passed between the two must be converted.
            sb.Append("  ObracunskoMjestoId: ").Append(ObracunskoMjestoId).Append("\n");
            sb.Append("  KorisnikId: ").Append(KorisnikId).Append("\n");
            // Prijava and Odjava print through the current culture, so the same record reads
            // differently on differently configured machines.
            sb.Append("  Prijava: ").Append(Prijava).Append("\n");
            sb.Append("  Odjava: ").Append(Odjava).Append("\n");
            sb.Append("  BrojStana: ").Append(BrojStana).Append("\n");
            sb.Append("  OznakaStana: ").Append(OznakaStana).Append("\n");
            sb.Append("  Kat: ").Append(Kat).Append("\n");
            sb.Append("  Etaza: ").Append(Etaza).Append("\n");
            // Povrsina is a double and prints with the culture's decimal separator, for example
            // 54.5 as "54,5" under a Croatian locale.
            sb.Append("  Povrsina: ").Append(Povrsina).Append("\n");
            sb.Append("  BrojClanova: ").Append(BrojClanova).Append("\n");
            sb.Append("  BrojPostelja: ").Append(BrojPostelja).Append("\n");
            // Napomena is free text and is appended unescaped, so a note containing newlines
            // breaks the one-member-per-line layout of this summary.
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // All twelve members are emitted, with null for any unset value, under the names given
            // in JsonProperty.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
