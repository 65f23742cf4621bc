using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solterix.MailClient
{
    public interface IMailFolder
    {
        string Name { get; }
        NodeType Type { get; }

        /// <summary>
        /// The items of the last LoadMailsAsync, newest first; empty before the first load.
        /// </summary>
        IReadOnlyList<IMailItem> MailItems { get; }

        Task LoadMailsAsync();

        /// <summary>
        /// Moves the items (matched by Id among MailItems) to Trash, or removes them for good when
        /// this folder is Trash.
        /// </summary>
        Task DeleteMailsAsync(IEnumerable<IMailItem> mailItems);
    }
}
