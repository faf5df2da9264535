/*
 * Starts building an asset bundle from the file's bytes, then checks the request on each
 * MainUpdate event. When it is done, the check stops, the bundle and its main asset go onto the
 * file, and the command completes. Destroy stops a pending check.
 */
using TalriTec.EventModelUtils;
using TalriTec.FileSystem;
using UnityEngine;

namespace TalriTec.Commands.FileSystem
{
	// Makes the asset bundle of a file from its loaded bytes.
	public class ConvertBundleCmd : GetFileCmd
	{
		private AssetBundleCreateRequest request;

		public ConvertBundleCmd(AssetFile file) : base(file)
		{
			file.convertBundleCmd = this;
		}

		public override void Execute()
		{
			request = AssetBundle.CreateFromMemory(file.bytes);
			OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
		}

		private void Update()
		{
			if (request.isDone)
			{
				OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
				file.assetBundle = request.assetBundle;
				// A failed build leaves a null bundle; the command still completes without being
				// marked failed.
				if (file.assetBundle != null)
				{
					file.bundle = file.assetBundle.mainAsset;
				}
				request = null;
				Complete();
			}
		}

		public void Destroy()
		{
			if (request != null)
			{
				OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(Update);
				request = null;
			}
		}
	}
}
