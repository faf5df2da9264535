/*
 * Extends ClothParts: the base constructor consumes the same AMF array first, then emotionId is
 * read, staying 0 if absent.
 */
using System;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class EmotionParts : ClothParts
	{
		public int emotionId;

		public ActorEmotes Emotion;

		public EmotionParts(AmfArray amf) : base(amf)
		{
			Deserialize(amf);
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			if (amf.AssociativeElements.TryGetValue("emotionId", out value))
			{
				this.emotionId = Convert.ToInt32(value);
			}
		}
	}
}
