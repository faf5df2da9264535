/*
 * Builds a TelbezoVideo record from an AMF associative array, one key per field. The constructor
 * calls Deserialize, which converts id, projectId, episode and videoTime to int. Each of the nine
 * string fields gets its value, or string.Empty when absent, and quality goes through FancyAmf
 * into a Dictionary<int, string>. None of the steps is guarded, so an unconvertible value throws
 * out of the constructor.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class TelbezoVideo
	{
		public int id;
		public string baseUrlTracks;
		public int projectId;
		public int episode;
		/// <summary>
		/// Keyed by int; stays null when the "quality" key is missing, unlike the strings.
		/// </summary>
		public Dictionary<int, string> quality;
		public string videoTitle;
		public string videoPreview;
		public string videoDescription;
		public int videoTime;
		public string appTitle;
		public string videoUrl;
		public string appDescription;
		public string appIcon;
		public string appUrl;

		public TelbezoVideo(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// Labelled by id alone, e.g. "[5]", even though videoTitle exists.
				return string.Format("[{0}]", id);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			// Strings are stored as given; baseUrlTracks and the URL fields are not validated or
			// combined here.
			if (amf.AssociativeElements.TryGetValue("baseUrlTracks", out value))
			{
				this.baseUrlTracks = Convert.ToString(value);
			}
			else
			{
				this.baseUrlTracks = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("projectId", out value))
			{
				this.projectId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("episode", out value))
			{
				this.episode = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("quality", out value))
			{
				// FancyAmf gets a fresh empty dictionary and the nested array; the cast throws if
				// the value is not an AmfArray.
				this.quality = FancyAmf.DeserializeDictionary<int, string>(new Dictionary<int, string>(), (AmfArray)value);
			}
			if (amf.AssociativeElements.TryGetValue("videoTitle", out value))
			{
				this.videoTitle = Convert.ToString(value);
			}
			else
			{
				this.videoTitle = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("videoPreview", out value))
			{
				this.videoPreview = Convert.ToString(value);
			}
			else
			{
				this.videoPreview = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("videoDescription", out value))
			{
				this.videoDescription = Convert.ToString(value);
			}
			else
			{
				this.videoDescription = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("videoTime", out value))
			{
				// Convert.ToInt32 throws OverflowException for a number outside the int range.
				this.videoTime = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("appTitle", out value))
			{
				this.appTitle = Convert.ToString(value);
			}
			else
			{
				this.appTitle = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("videoUrl", out value))
			{
				this.videoUrl = Convert.ToString(value);
			}
			else
			{
				this.videoUrl = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("appDescription", out value))
			{
				this.appDescription = Convert.ToString(value);
			}
			else
			{
				this.appDescription = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("appIcon", out value))
			{
				this.appIcon = Convert.ToString(value);
			}
			else
			{
				this.appIcon = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("appUrl", out value))
			{
				this.appUrl = Convert.ToString(value);
			}
			else
			{
				this.appUrl = string.Empty;
			}
		}
	}
}
