/*
 * Builds the version label text. With debugging tools on, Awake posts a task that writes the label
 * and subscribes to GameStartedEvent, whose handler reads the content timestamp from the data
 * context and writes the label again. With debugging tools off, this class leaves the label
 * untouched.
 */
using System;
using System.Xml.Serialization;
using TalriTec.FancyTools;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.ViewModels.World;
using UnityEngine;
using UnityEngine.UI;
using TalriTec;
using TalriTec.Threading;

namespace Zallanex.ViewModels
{
	public class VersionInfoViewModel : MonoBehaviour
	{
		#region public fields
		public string versionMajor;
		public string versionMinor;
		public string versionBuild;
		public string versionHotfix;
		public string bundleIdentifier;
		public string context;

		DateTime epoch_;
		TimeSpan contentTimeStamp;
		#endregion

		#region public properties
		public string DataContextName
		{
			get { return context; }
		}

		MhlAmfTestDataContext Context { get; set; }

		/// <summary>
		/// The major part goes through an int conversion, so "07" with minor "3" and build "12"
		/// gives "7.3.12"; a non-numeric major throws.
		/// </summary>
		public string VersionFull
		{
			get
			{
				return string.Format(
					"{0}.{1}.{2}",
					Convert.ToInt32(versionMajor), versionMinor, versionBuild);
			}
		}

		public string Version
		{
			// The debug form reorders its arguments through the placeholders: data URL, context,
			// connection text, an optional hotfix, the content update time (left out for a zero
			// timestamp, otherwise added to the epoch in local time) and the device speed and
			// resolution flags. The release form is the version, the data URL in brackets, then
			// any hotfix.
			get
			{
				string versionTotal;
				var dataUrl = FancySettingsProvider.Settings.DataUrl;
				if (MhlUtils.ShowRuntimeDebuggingTools)
				{
					versionTotal = string.Format(
						"Molodezhka ({3} [{7}] {6}) v{0}.{1}.{2}{4}{5} {8} {9}", 
					versionMajor,
					versionMinor,
					versionBuild,
                    dataUrl,
                    string.IsNullOrEmpty(versionHotfix) ? string.Empty : string.Format(" Hotfix {0}", versionHotfix),
                    contentTimeStamp.Equals(default(TimeSpan)) ? string.Empty : string.Format(", content updated - {0}", epoch_.Add(contentTimeStamp).ToString("MM/dd/yy HH:mm:ss")),
					"Online",
					context, 
					MhlUtils.isSlowDevice()?"slow":"fast",
					MhlUtils.IsSdDevice()?"sd":"hd");

					if (!string.IsNullOrEmpty(versionHotfix))
					{
						versionTotal += string.Format (" Hotfix {0}", versionHotfix); 
					}

				}
				else
				{
					versionTotal = string.Format("v{0}.{1}.{2} - [{3}]",
												 versionMajor, versionMinor, versionBuild, dataUrl); 

					if (!string.IsNullOrEmpty(versionHotfix))
					{
						versionTotal += string.Format (" Hotfix {0}", versionHotfix); 
					}
				}
				return versionTotal;
			}
		}

		void OnDataReady_(GameStartedEventArgs args)
		{
            Context = Zallanex.Infrastructure.NiftyInsert.Get<MhlAmfTestDataContext>();


			contentTimeStamp = Context.ContextTimestamp;
			versionLabel.text = this.Version;
		}

		#endregion

		public Text versionLabel;
		bool initialized = false;

        private void Awake()
        {
            // initialized stops a second run on the same instance.
            if (initialized || !MhlUtils.ShowRuntimeDebuggingTools) return;
            initialized = true;

			epoch_ = new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();

			Dispatcher.Current.PostTask(() =>
			{
				// The first label has no content timestamp; the real one arrives with
				// GameStartedEvent.
				contentTimeStamp = TimeSpan.Zero;
				versionLabel.text = this.Version;

				Zallanex.Infrastructure.NiftyInsert.Get<TalriTec.EventModel.IEventAggregator>().GetEvent<Zallanex.Events.GameStartedEvent>().Subscribe(OnDataReady_);
				System.Log.Info ("Subscribed to data ready in version");
            });
		}
	}
}
