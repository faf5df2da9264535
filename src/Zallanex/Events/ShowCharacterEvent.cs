/*
 * Payload naming a character id with a position and scale, which the constructor defaults to the
 * origin and unit scale.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using UnityEngine;

    public class ShowCharacterEventArgs
    {
        public ShowCharacterEventArgs()
        {
            this.Position = Vector3.zero;
            this.Scale = Vector3.one;
        }

        public int CharacterId { get; set; }
        public Vector3 Position { get; set; }
        public Vector3 Scale { get; set; }
    }

    public class ShowCharacterEvent : CompositeEvent<ShowCharacterEventArgs> { }
}
