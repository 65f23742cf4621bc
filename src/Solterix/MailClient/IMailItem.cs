/*
 * Contract for one message: the fields needed to list it, plus the full MIME message, fetched
 * asynchronously on request.
 */
using System;
using System.Threading.Tasks;
using MimeKit;

namespace Solterix.MailClient
{
    public interface IMailItem
    {
        /// <summary>
        /// Unique across accounts and folders.
        /// </summary>
        string Id { get; }
        string From { get; }
        string Subject { get; }
        DateTimeOffset Date { get; }
        bool HasAttachments { get; }

        Task<MimeMessage> GetMimeMessage();
    }
}
