using System;
using System.Linq;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Newtonsoft honours these contract attributes, so only DataMember properties reach the JSON,
    /// under the names given. EmitDefaultValue = false drops a member only when it is null; any
    /// non-null string is still written.
    /// </summary>
    [DataContract]
    public class OdvozOtpada : IEquatable<OdvozOtpada>, IValidatableObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OdvozOtpada" /> class.
        /// </summary>
        /// <param name="dodijeljeniSpremnikId">dodijeljeniSpremnikId.</param>
        /// <param name="ePC">ePC.</param>
        /// <param name="barkod">barkod.</param>
        /// <param name="oznaka">oznaka.</param>
        /// <param name="vrijeme">vrijeme.</param>
        /// <param name="vanjskiErpIdSpremnika">vanjskiErpIdSpremnika.</param>
        /// <param name="vrstaOtpada">vrstaOtpada.</param>
        /// <param name="vrstaOtpadaId">vrstaOtpadaId.</param>
        public OdvozOtpada(int? dodijeljeniSpremnikId = default, string ePC = "", string barkod = "", string oznaka = "", DateTime? vrijeme = default, string vanjskiErpIdSpremnika = "", string vrstaOtpada = "", int? vrstaOtpadaId = default)
        {
            // Values are stored as given, with no checks. The string parameters default to
            // non-null values, so a record built here writes all four string members unless null
            // is passed explicitly.
            DodijeljeniSpremnikId = dodijeljeniSpremnikId;
            EPC = ePC;
            Barkod = barkod;
            Oznaka = oznaka;
            Vrijeme = vrijeme;
            VanjskiErpIdSpremnika = vanjskiErpIdSpremnika;
            VrstaOtpada = vrstaOtpada;
            VrstaOtpadaId = vrstaOtpadaId;
        }

        /// <summary>
        /// Gets or Sets DodijeljeniSpremnikId
        /// </summary>
        [DataMember(Name = "DodijeljeniSpremnikId", EmitDefaultValue = false)]
        public int? DodijeljeniSpremnikId { get; set; }

        /// <summary>
        /// Gets or Sets EPC
        /// </summary>
        [DataMember(Name = "EPC", EmitDefaultValue = false)]
        public string EPC { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name = "Barkod", EmitDefaultValue = false)]
        public string Barkod { get; set; }

        /// <summary>
        /// Gets or Sets Oznaka
        /// </summary>
        [DataMember(Name = "Oznaka", EmitDefaultValue = false)]
        public string Oznaka { get; set; }

        /// <summary>
        /// Gets or Sets Vrijeme
        /// </summary>
        [DataMember(Name = "Vrijeme", EmitDefaultValue = false)]
        public DateTime? Vrijeme { get; set; }

        /// <summary>
        /// Gets or Sets VanjskiErpIdSpremnika
        /// </summary>
        [DataMember(Name = "VanjskiErpIdSpremnika", EmitDefaultValue = false)]
        public string VanjskiErpIdSpremnika { get; set; }

        /// <summary>
        /// Gets or Sets VrstaOtpada
        /// </summary>
        [DataMember(Name = "VrstaOtpada", EmitDefaultValue = false)]
        public string VrstaOtpada { get; set; }

        /// <summary>
        /// Gets or Sets VrstaOtpadaId
        /// </summary>
        [DataMember(Name = "VrstaOtpadaId", EmitDefaultValue = false)]
        public int? VrstaOtpadaId { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class OdvozOtpada {\n");
            sb.Append("  DodijeljeniSpremnikId: ").Append(DodijeljeniSpremnikId).Append("\n");
            sb.Append("  EPC: ").Append(EPC).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            // Append formats the time with the current culture, and a null appends nothing. The
            // output is for display and is not meant to be parsed back.
            sb.Append("  Vrijeme: ").Append(Vrijeme).Append("\n");
            sb.Append("  VanjskiErpIdSpremnika: ").Append(VanjskiErpIdSpremnika).Append("\n");
            sb.Append("  VrstaOtpada: ").Append(VrstaOtpada).Append("\n");
            sb.Append("  VrstaOtpadaId: ").Append(VrstaOtpadaId).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented output. Member names and null omission come from the DataMember attributes
            // above.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, becomes null here and so compares unequal.
            return this.Equals(input as OdvozOtpada);
        }

        /// <summary>
        /// Returns true if OdvozOtpada instances are equal
        /// </summary>
        /// <param name="input">Instance of OdvozOtpada to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OdvozOtpada input)
        {
            if (input == null)
                return false;

            // Strings compare ordinally and case-sensitively, and null never equals a non-null
            // string. DateTime? equality compares ticks only, so the same instant stored with a
            // different Kind still counts as equal.
            return 
                (
                    this.DodijeljeniSpremnikId == input.DodijeljeniSpremnikId ||
                    (this.DodijeljeniSpremnikId != null &&
                    this.DodijeljeniSpremnikId.Equals(input.DodijeljeniSpremnikId))
                ) && 
                (
                    this.EPC == input.EPC ||
                    (this.EPC != null &&
                    this.EPC.Equals(input.EPC))
                ) && 
                (
                    this.Barkod == input.Barkod ||
                    (this.Barkod != null &&
                    this.Barkod.Equals(input.Barkod))
                ) && 
                (
                    this.Oznaka == input.Oznaka ||
                    (this.Oznaka != null &&
                    this.Oznaka.Equals(input.Oznaka))
                ) && 
                (
                    this.Vrijeme == input.Vrijeme ||
                    (this.Vrijeme != null &&
                    this.Vrijeme.Equals(input.Vrijeme))
                ) && 
                (
                    this.VanjskiErpIdSpremnika == input.VanjskiErpIdSpremnika ||
                    (this.VanjskiErpIdSpremnika != null &&
                    this.VanjskiErpIdSpremnika.Equals(input.VanjskiErpIdSpremnika))
                ) && 
                (
                    this.VrstaOtpada == input.VrstaOtpada ||
                    (this.VrstaOtpada != null &&
                    this.VrstaOtpada.Equals(input.VrstaOtpada))
                ) && 
                (
                    this.VrstaOtpadaId == input.VrstaOtpadaId ||
                    (this.VrstaOtpadaId != null &&
                    this.VrstaOtpadaId.Equals(input.VrstaOtpadaId))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Equality and the hash read mutable properties. Changing one after the object is a
            // dictionary key or set member makes it unfindable.
            unchecked // Overflow is fine, just wrap
            {
                // A null field is skipped rather than mixed in. Example: with only
                // DodijeljeniSpremnikId = 1 set, the result is 41 * 59 + 1 = 2420. Equal objects
                // have the same nulls, so they still hash alike.
                int hashCode = 41;
                if (this.DodijeljeniSpremnikId != null)
                    hashCode = hashCode * 59 + this.DodijeljeniSpremnikId.GetHashCode();
                if (this.EPC != null)
                    hashCode = hashCode * 59 + this.EPC.GetHashCode();
                if (this.Barkod != null)
                    hashCode = hashCode * 59 + this.Barkod.GetHashCode();
                if (this.Oznaka != null)
                    hashCode = hashCode * 59 + this.Oznaka.GetHashCode();
                // String hash codes vary between process runs on .NET 6, so this value must not be
                // stored or compared across runs.
                if (this.Vrijeme != null)
                    hashCode = hashCode * 59 + this.Vrijeme.GetHashCode();
                if (this.VanjskiErpIdSpremnika != null)
                    hashCode = hashCode * 59 + this.VanjskiErpIdSpremnika.GetHashCode();
                if (this.VrstaOtpada != null)
                    hashCode = hashCode * 59 + this.VrstaOtpada.GetHashCode();
                if (this.VrstaOtpadaId != null)
                    hashCode = hashCode * 59 + this.VrstaOtpadaId.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// To validate all properties of the instance
        /// </summary>
        /// <param name="validationContext">Validation context</param>
        /// <returns>Validation Result</returns>
        IEnumerable<ValidationResult> IValidatableObject.Validate(ValidationContext validationContext)
        {
            // No rules are declared, so every instance passes validation.
            yield break;
        }
    }

}
