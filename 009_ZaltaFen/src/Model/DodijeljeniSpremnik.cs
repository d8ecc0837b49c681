/*
 * Holds one container assignment record as a plain data object that can be serialized both by
 * DataContractSerializer and by Newtonsoft.Json, with both attribute sets mapping every property
 * to a member of the same name. Nullable value types let an absent field stay null instead of
 * defaulting to zero or DateTime.MinValue. ToString produces a multi-line debug dump and ToJson
 * produces indented JSON; neither changes the object.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    [DataContract]
    public class DodijeljeniSpremnik
    {
        /// <summary>
        /// EmitDefaultValue = false makes the data-contract serializer leave this member out while
        /// it is null; Newtonsoft ignores that flag and by default still writes it as null.
        /// </summary>
        [DataMember(Name = "Id", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        [DataMember(Name = "DatumDodjeleOd", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumDodjeleOd")]
        public DateTime? DatumDodjeleOd { get; set; }

        [DataMember(Name = "DatumDodjeleDo", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "DatumDodjeleDo")]
        public DateTime? DatumDodjeleDo { get; set; }

        [DataMember(Name = "ObracunskoMjestoVanjskiERPId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoVanjskiERPId")]
        public string ObracunskoMjestoVanjskiERPId { get; set; }

        [DataMember(Name = "KorisniciVanjskiERPIds", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "KorisniciVanjskiERPIds")]
        public string KorisniciVanjskiERPIds { get; set; }

        /// <summary>
        /// ToString embeds whatever Spremnik.ToString returns, while ToJson serializes this as a
        /// nested JSON object.
        /// </summary>
        [DataMember(Name = "Spremnik", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Spremnik")]
        public Spremnik Spremnik { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DodijeljeniSpremnik {\n");
            // Appending a null nullable adds nothing, so a missing Id prints as a label with an
            // empty value.
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  DatumDodjeleOd: ").Append(DatumDodjeleOd).Append("\n");
            sb.Append("  DatumDodjeleDo: ").Append(DatumDodjeleDo).Append("\n");
            sb.Append("  ObracunskoMjestoVanjskiERPId: ").Append(ObracunskoMjestoVanjskiERPId).Append("\n");
            sb.Append("  KorisniciVanjskiERPIds: ").Append(KorisniciVanjskiERPIds).Append("\n");
            sb.Append("  Spremnik: ").Append(Spremnik).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
