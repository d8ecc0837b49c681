/*
 * Models one waste delivery: header fields plus a list of DovozOtpadaStavka items, each with
 * OtpadId and Kolicina. The data-contract and Newtonsoft attributes both give each member its own
 * property name, so either serializer reads and writes the same field names. ToJson serializes the
 * whole graph, items included, while ToString lists the header values one per line.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    [DataContract]
    public class DovozOtpada
    {
        [DataMember(Name = "ReciklaznoDvoristeId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "ReciklaznoDvoristeId")]
        public int? ReciklaznoDvoristeId { get; set; }

        [DataMember(Name = "KorisnikId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "KorisnikId")]
        public int? KorisnikId { get; set; }

        [DataMember(Name = "Vrijeme", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Vrijeme")]
        public DateTime? Vrijeme { get; set; }

        [DataMember(Name = "SubjektPoslovnaJedinicaId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "SubjektPoslovnaJedinicaId")]
        public int? SubjektPoslovnaJedinicaId { get; set; }

        [DataMember(Name = "Napomena", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        [DataMember(Name = "OperaterId", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "OperaterId")]
        public int? OperaterId { get; set; }

        /// <summary>
        /// A null list is omitted by the data-contract serializer, while an empty list is written
        /// as an empty array by both serializers.
        /// </summary>
        [DataMember(Name = "Stavke", EmitDefaultValue = false)]
        [JsonProperty(PropertyName = "Stavke")]
        public System.Collections.Generic.List<DovozOtpadaStavka> Stavke { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("class DovozOtpada {\n");
            sb.Append("  ReciklaznoDvoristeId: ").Append(ReciklaznoDvoristeId).Append("\n");
            sb.Append("  KorisnikId: ").Append(KorisnikId).Append("\n");
            // DateTime? is formatted with the current culture's default date and time pattern, so
            // this text varies between machines.
            sb.Append("  Vrijeme: ").Append(Vrijeme).Append("\n");
            sb.Append("  SubjektPoslovnaJedinicaId: ").Append(SubjektPoslovnaJedinicaId).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("  OperaterId: ").Append(OperaterId).Append("\n");
            // List<T> does not override ToString, so this prints the list's type name rather than
            // its items; ToJson shows the items.
            sb.Append("  Stavke: ").Append(Stavke).Append("\n");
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
