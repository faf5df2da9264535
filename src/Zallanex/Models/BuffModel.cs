namespace Zallanex.Models {
    using DataLayer.GeneratedAmf;
    /// <summary>
    /// Localy used buff model.
    /// </summary>
    public class BuffModel {

        public BuffModel(Buffs buff) {
            Buff = buff;
            DurationLeft = Buff.duration;
            StackSize = 1;
        }

        /// <summary>
        /// server buff data
        /// </summary>
        public Buffs Buff {
            get;
            private set;
        }

        /// <summary>
        /// left duration time
        /// </summary>
        public float DurationLeft { get; set; }

        /// <summary>
        /// Instance of current buff stack size
        /// </summary>
        public int StackSize { get; set; }

        /// <summary>
        /// buff maximum stack size
        /// </summary>
        public int MaxStack {
            get { return this.Buff.stackSize > 0 ? this.Buff.stackSize : 1; }
        }
    }
}
