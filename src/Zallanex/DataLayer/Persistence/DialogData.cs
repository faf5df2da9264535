/*
 * Stores a dialog id and a minigame id. The shorter constructors chain down and fill 0 for the ids
 * they omit.
 */
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    public class DialogData
    {
        public DialogData() : this(0) { }
        public DialogData(int dialogId) : this(dialogId, 0) { }
        public DialogData(int dialogId, int minigameId)
        {
            DialogId = dialogId;
            MinigameId = minigameId;
        }
        /// <summary>
        /// The setter is private, so the dialog id is fixed once the constructor has run.
        /// </summary>
        public int DialogId { get; private set; }
        public int MinigameId { get; set; }
    }
}
