namespace TalriTec.Threading.ThreadSafeContainers
{
    /// <summary>
    /// The state a quest is saved with when it starts (EQuestState.eQS_START).
    /// </summary>
    public enum QuestState
    {
        /// <summary>
        /// Set to 1, so no member has the value 0 and default(QuestState) is not New.
        /// </summary>
        New = 1
    }
}
