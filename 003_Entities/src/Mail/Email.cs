/*
 * Email record stored in SQLite, tracking when it was created, its send status and its failed send
 * attempts.
 */
using Newtonsoft.Json;
using SQLite;
using System;

namespace Entities.Mail
{
    public class Email
    {
        [JsonIgnore]
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }

        [JsonIgnore]
        public DateTime DateCreated { get; set; }

        [JsonIgnore]
        public EmailStatus Status { get; set; }

        [JsonIgnore]
        public int FailedSendingCount { get; set; }

        /// <summary>
        /// Only property that JSON serialization includes; all others are marked JsonIgnore.
        /// </summary>
        public string Mail { get; set; }

    }
}
