using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace ZaltaFen.Model
{
    /// <summary>
    /// Every member uses EmitDefaultValue=false, so a null property is left out of the
    /// data-contract output rather than written as null. The data-contract and JSON names are kept
    /// identical so both formats agree on field names.
    /// </summary>
    [DataContract]
    public class DovozOtpadaUReciklaznoDvoriste
    { 
        /// <summary>
        /// Gets or Sets ReciklaznoDvoristeId
        /// </summary>
        [DataMember(Name="ReciklaznoDvoristeId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ReciklaznoDvoristeId")]
        public int? ReciklaznoDvoristeId { get; set; }

        /// <summary>
        /// Gets or Sets ReciklaznoDvoristeNaziv
        /// </summary>
        [DataMember(Name="ReciklaznoDvoristeNaziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ReciklaznoDvoristeNaziv")]
        public string ReciklaznoDvoristeNaziv { get; set; }

        /// <summary>
        /// Gets or Sets DatumDovoza
        /// </summary>
        [DataMember(Name="DatumDovoza", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "DatumDovoza")]
        public DateTime? DatumDovoza { get; set; }

        /// <summary>
        /// Gets or Sets ObracunskoMjestoId
        /// </summary>
        [DataMember(Name="ObracunskoMjestoId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoId")]
        public int? ObracunskoMjestoId { get; set; }

        /// <summary>
        /// Gets or Sets ObracunskoMjestoNaziv
        /// </summary>
        [DataMember(Name="ObracunskoMjestoNaziv", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "ObracunskoMjestoNaziv")]
        public string ObracunskoMjestoNaziv { get; set; }

        /// <summary>
        /// Gets or Sets Stavke
        /// </summary>
        [DataMember(Name="Stavke", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Stavke")]
        public List<DovozOtpadaUReciklaznoDvoristeStavka> Stavke { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class DovozOtpadaUReciklaznoDvoriste {\n");
            // Nullable values are appended as they are, so a null Id or date prints as an empty
            // value after the label rather than the word null.
            sb.Append("  ReciklaznoDvoristeId: ").Append(ReciklaznoDvoristeId).Append("\n");
            sb.Append("  ReciklaznoDvoristeNaziv: ").Append(ReciklaznoDvoristeNaziv).Append("\n");
            // DatumDovoza is formatted with the current culture's date format, so this text
            // differs between machines and is not meant for parsing.
            sb.Append("  DatumDovoza: ").Append(DatumDovoza).Append("\n");
            sb.Append("  ObracunskoMjestoId: ").Append(ObracunskoMjestoId).Append("\n");
            sb.Append("  ObracunskoMjestoNaziv: ").Append(ObracunskoMjestoNaziv).Append("\n");
            // Appending a List prints its type name, not the line items, so the items in Stavke
            // never appear in this output; use ToJson to see them.
            sb.Append("  Stavke: ").Append(Stavke).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson()
        {
            // Indented formatting is for reading; Newtonsoft still includes null properties here
            // unless serializer settings say otherwise, so JSON and data-contract output can
            // differ for nulls.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
