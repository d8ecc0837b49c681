using System;
using System.Text;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace ZaltaFen.Model
{ 
    /// <summary>
    /// Payload for recording one container reading. Unset members are omitted from the serialized
    /// request rather than sent as null, so the service sees them as absent.
    /// </summary>
    [DataContract]
    public class OcitanjeInsert {
        /// <summary>
        /// EPC uređaja, obavezno osim ako nije postavljen barkod
        /// </summary>
        /// <value>EPC uređaja, obavezno osim ako nije postavljen barkod</value>
        [DataMember(Name="Epc", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Epc")]
        public string Epc { get; set; }

        /// <summary>
        /// Barkod uređaja, obavezno osim ako nije postavljen epc
        /// </summary>
        /// <value>Barkod uređaja, obavezno osim ako nije postavljen epc</value>
        [DataMember(Name="Barkod", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Barkod")]
        public string Barkod { get; set; }

        /// <summary>
        /// Identifikator operatera, ukoliko aplikacija ima ulogiranog operatera, mora se provjeriti postoji li operater na poslužitelju te postaviti identifikator operatera
        /// </summary>
        /// <value>Identifikator operatera, ukoliko aplikacija ima ulogiranog operatera, mora se provjeriti postoji li operater na poslužitelju te postaviti identifikator operatera</value>
        [DataMember(Name="OperaterId", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OperaterId")]
        public int? OperaterId { get; set; }

        /// <summary>
        /// GPS koordinata po X osi, opcionalno
        /// </summary>
        /// <value>GPS koordinata po X osi, opcionalno</value>
        [DataMember(Name="GpsLokacijeX", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeX")]
        public string GpsLokacijeX { get; set; }

        /// <summary>
        /// GPS koordinata po Y osi, opcionalno
        /// </summary>
        /// <value>GPS koordinata po Y osi, opcionalno</value>
        [DataMember(Name="GpsLokacijeY", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeY")]
        public string GpsLokacijeY { get; set; }

        /// <summary>
        /// GPS koordinata po Z osi, opcionalno
        /// </summary>
        /// <value>GPS koordinata po Z osi, opcionalno</value>
        [DataMember(Name="GpsLokacijeZ", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "GpsLokacijeZ")]
        public string GpsLokacijeZ { get; set; }

        /// <summary>
        /// Datum prvog očitanja, ukoliko je ovo polje prazno uzima se datum unosa
        /// </summary>
        /// <value>Datum prvog očitanja, ukoliko je ovo polje prazno uzima se datum unosa</value>
        [DataMember(Name="VrijemeOcitanja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VrijemeOcitanja")]
        public DateTime? VrijemeOcitanja { get; set; }

        /// <summary>
        /// Korisnička oznaka uređaja koji je zadnji očitao uređaj, opcionalno
        /// </summary>
        /// <value>Korisnička oznaka uređaja koji je zadnji očitao uređaj, opcionalno</value>
        [DataMember(Name="OznakaTerminala", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "OznakaTerminala")]
        public string OznakaTerminala { get; set; }

        /// <summary>
        /// Opcijska zabilješka
        /// </summary>
        /// <value>Opcijska zabilješka</value>
        [DataMember(Name="Napomena", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Napomena")]
        public string Napomena { get; set; }

        /// <summary>
        /// Battery state is carried as free text. It is not typed as a number here, unlike
        /// StanjeBaterije on the wristband record.
        /// </summary>
        [DataMember(Name="StanjeBaterije", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "StanjeBaterije")]
        public string StanjeBaterije { get; set; }

        /// <summary>
        /// Nullable code that is omitted when unset. A value of 0 is still sent, because only null
        /// counts as the default for int?.
        /// </summary>
        [DataMember(Name="Alarm", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "Alarm")]
        public int? Alarm { get; set; }

        /// <summary>
        /// Nullable code that is omitted when null. The meaning of individual values is not defined
        /// in this class.
        /// </summary>
        [DataMember(Name="NacinPraznjenja", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "NacinPraznjenja")]
        public int? NacinPraznjenja { get; set; }

        /// <summary>
        /// Trenutna verzija aplikacije
        /// </summary>
        /// <value>Trenutna verzija aplikacije</value>
        [DataMember(Name="VerzijaAplikacije", EmitDefaultValue=false)]
        [JsonProperty(PropertyName = "VerzijaAplikacije")]
        public string VerzijaAplikacije { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Text dump for logging. Nulls print as empty values, and times use the current
            // culture's format.
            StringBuilder sb = new StringBuilder();
            sb.Append("class OcitanjeInsert {\n");
            // Either Epc or Barkod may be empty, so one of these two lines can legitimately print
            // blank.
            sb.Append("  Epc: ").Append(Epc).Append("\n");
            sb.Append("  Barkod: ").Append(Barkod).Append("\n");
            sb.Append("  OperaterId: ").Append(OperaterId).Append("\n");
            sb.Append("  GpsLokacijeX: ").Append(GpsLokacijeX).Append("\n");
            sb.Append("  GpsLokacijeY: ").Append(GpsLokacijeY).Append("\n");
            sb.Append("  GpsLokacijeZ: ").Append(GpsLokacijeZ).Append("\n");
            // VrijemeOcitanja is printed with no offset. A blank here means the service will fall
            // back to the time of entry, as the property comment states.
            sb.Append("  VrijemeOcitanja: ").Append(VrijemeOcitanja).Append("\n");
            sb.Append("  OznakaTerminala: ").Append(OznakaTerminala).Append("\n");
            sb.Append("  Napomena: ").Append(Napomena).Append("\n");
            sb.Append("  StanjeBaterije: ").Append(StanjeBaterije).Append("\n");
            sb.Append("  Alarm: ").Append(Alarm).Append("\n");
            sb.Append("  NacinPraznjenja: ").Append(NacinPraznjenja).Append("\n");
            sb.Append("  VerzijaAplikacije: ").Append(VerzijaAplikacije).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
        
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public string ToJson() {
            // Only the members that are set appear in the JSON. Leaving VrijemeOcitanja null omits
            // the key entirely instead of sending null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

    }
}
