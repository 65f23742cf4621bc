using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Fennedor.Common;
using MimeKit;
using Solterix.MailClient;

namespace Fennedor.Windows.Fennedor
{
    /// <summary>
    /// Wraps a mail item so that an encrypted FENNEDOR message is read decrypted: a plain message
    /// whose only attachment is named *.fennedor carries the encrypted MIME message.
    /// </summary>
    public class FennedorMailItem : IMailItem
    {
        private readonly IMailItem _mailItem;

        public FennedorMailItem(IMailItem mailItem)
        {
            _mailItem = mailItem;
        }

        public string Id => _mailItem.Id;
        public string From => _mailItem.From;
        public string Subject => _mailItem.Subject;
        public DateTimeOffset Date => _mailItem.Date;
        public bool HasAttachments => _mailItem.HasAttachments;

        /// <summary>
        /// Decrypts on the calling thread, since the key provider may ask the user for a passphrase.
        /// </summary>
        public async Task<MimeMessage> GetMimeMessage()
        {
            var message = await _mailItem.GetMimeMessage();

            var attachments = message.Attachments.ToList();
            var encrypted = attachments.Count == 1 ? attachments[0] as MimePart : null;

            if (encrypted?.FileName == null || !encrypted.FileName.EndsWith(FennedorEncoder.FileExtension, StringComparison.OrdinalIgnoreCase))
            {
                return message;
            }

            using (var input = new MemoryStream())
            {
                await encrypted.Content.DecodeToAsync(input);
                input.Position = 0;

                var output = new MemoryStream();
                await new FennedorDecoder(FennedorKeyProvider.Instance).DecodeAsync(input, output);

                return MimeMessage.Load(output);
            }
        }
    }
}
