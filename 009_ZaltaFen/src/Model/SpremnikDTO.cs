using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// VanjskiERPId is spelled with "ERP" in capitals, unlike SpremnikVanjskiErpId in Spremnik and
    /// VanjskiErpId in SpremnikPrilagodeno. The JSON and DataContract names follow that spelling,
    /// so matching is case-sensitive where the serializer treats it that way.
    /// </summary>
    [DataContract]
    public class SpremnikDTO {
        /// <summary>
        /// Gets or Sets VanjskiERPId
        /// </summary>
        [DataMember(Name="VanjskiERPId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VanjskiERPId")]
        public string VanjskiERPId { get; set; }

        /// <summary>
        /// Gets or Sets Id
        /// </summary>
        [DataMember(Name="Id", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Id")]
        public int? Id { get; set; }

        /// <summary>
        /// Gets or Sets Naziv
        /// </summary>
        [DataMember(Name="Naziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Naziv")]
        public string Naziv { get; set; }

        /// <summary>
        /// Gets or Sets Epc
        /// </summary>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Gets or Sets Barkod
        /// </summary>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Gets or Sets Oznaka
        /// </summary>
        [DataMember(Name="Oznaka", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Oznaka")]
        public string Oznaka { get; set; }

        /// <summary>
        /// Gets or Sets SpremnikVrstaId
        /// </summary>
        [DataMember(Name="SpremnikVrstaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "SpremnikVrstaId")]
        public int? SpremnikVrstaId { get; set; }

        /// <summary>
        /// Gets or Sets SpremnikStatusId
        /// </summary>
        [DataMember(Name="SpremnikStatusId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "SpremnikStatusId")]
        public int? SpremnikStatusId { get; set; }

        /// <summary>
        /// Gets or Sets SpremnikBroj
        /// </summary>
        [DataMember(Name="SpremnikBroj", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "SpremnikBroj")]
        public string SpremnikBroj { get; set; }

        /// <summary>
        /// Gets or Sets OtpadVrstaId
        /// </summary>
        [DataMember(Name="OtpadVrstaId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OtpadVrstaId")]
        public int? OtpadVrstaId { get; set; }

        /// <summary>
        /// Gets or Sets Napomena
        /// </summary>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()  {
            // The external id comes first here, ahead of Id, in the same order as the properties
            // are declared.
            var sb = new StringBuilder();
            sb.Append("class SpremnikDTO {\n");
            sb.Append("  VanjskiERPId: ").Append(VanjskiERPId).Append("\n");
            sb.Append("  Id: ").Append(Id).Append("\n");
            sb.Append("  Naziv: ").Append(Naziv).Append("\n");
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  Oznaka: ").Append(Oznaka).Append("\n");
            // SpremnikVrstaId, SpremnikStatusId and OtpadVrstaId are nullable ints. Null prints as
            // an empty value, while 0 prints as "0".
            sb.Append("  SpremnikVrstaId: ").Append(SpremnikVrstaId).Append("\n");
            sb.Append("  SpremnikStatusId: ").Append(SpremnikStatusId).Append("\n");
            sb.Append("  SpremnikBroj: ").Append(SpremnikBroj).Append("\n");
            sb.Append("  OtpadVrstaId: ").Append(OtpadVrstaId).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Null ids and strings show up as null in this JSON, even though
            // EmitDefaultValue=false would drop them under a DataContract serializer.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
