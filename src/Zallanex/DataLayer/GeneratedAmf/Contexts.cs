/*
 * Reads one context row from an AMF associative array. Deserialize copies the title, code, label,
 * icon, path and binaryPath values, then six integer keys that point at translation context,
 * group, resolution, bundle type, video type and audio type rows. Only those integers are set
 * here, and the six matching object references stay null after construction. Absent strings become
 * empty and absent integers stay 0, so a key holding 0 cannot be told apart from a missing one.
 */
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Contexts
    {
        public int id; // UID
        public string title;
        public int code;
        public string label;
        public string icon;
        public string path;
        public string binaryPath;
        public int translationContext;
        public int group;
        public int resolution;
        public int bundleType;
        public int videoType;
        public int audioType;
		public AudioTypes AudioType;
		public BundleTypes BundleType;
		public ContextGroups Group;
		public ContextResolutions Resolution;
		public TranslationContexts TranslationContext;
		public VideoTypes VideoType;
		
		public Contexts(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				// Labels by code, so code 10 with title Lobby gives [10] Lobby.
				return string.Format("[{0}] {1}",code,title);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("code", out buffer))
				this.code = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("label", out buffer))
				this.label = Convert.ToString(buffer);
			else
				this.label = string.Empty;
			if (amf.AssociativeElements.TryGetValue("icon", out buffer))
				this.icon = Convert.ToString(buffer);
			else
				this.icon = string.Empty;
			if (amf.AssociativeElements.TryGetValue("path", out buffer))
				this.path = Convert.ToString(buffer);
			else
				this.path = string.Empty;
			if (amf.AssociativeElements.TryGetValue("binaryPath", out buffer))
				this.binaryPath = Convert.ToString(buffer);
			else
				this.binaryPath = string.Empty;
			// Each link key is converted on its own, and none of these reads is in a try block. A
			// non-numeric string makes Convert.ToInt32 throw FormatException, which aborts the
			// constructor.
			if (amf.AssociativeElements.TryGetValue("translationContext", out buffer))
				this.translationContext = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("group", out buffer))
				this.group = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("resolution", out buffer))
				this.resolution = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("bundleType", out buffer))
				this.bundleType = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("videoType", out buffer))
				this.videoType = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("audioType", out buffer))
				this.audioType = Convert.ToInt32(buffer);
        }
    }
}
