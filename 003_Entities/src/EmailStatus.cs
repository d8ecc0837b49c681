/*
 * Tracks an email's delivery state: created, failed sending, or sent.
 */
namespace Entities
{
    public enum EmailStatus
    {
        Created,

        UnsuccessfullySent,

        Sent,
    }
}
