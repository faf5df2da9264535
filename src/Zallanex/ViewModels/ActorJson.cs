/*
 * Parses skeleton JSON text in one pass. Each attachment under every skin and slot goes to the
 * attachment loader according to its type, and each animation is added to a new SkeletonData by
 * name, with a duration found by searching its whole timeline tree for the largest time value.
 * Missing skins or animations sections are skipped.
 */
using System;
using System.IO;
using System.Text.Json;
using Spine;

namespace Zallanex.ViewModels
{
	// Reads an actor's skeleton from Spine's JSON: its animations, and the attachments of its skins through the loader.
	public class ActorJson
	{
		private readonly AttachmentLoader attachmentLoader_;

		public ActorJson(AttachmentLoader attachmentLoader)
		{
			// A null loader is refused at construction, so attachment reads never have to check
			// it.
			if (attachmentLoader == null)
			{
				throw new ArgumentNullException("attachmentLoader");
			}
			attachmentLoader_ = attachmentLoader;
		}

		public SkeletonData ReadSkeletonData(TextReader reader)
		{
			using (JsonDocument document = JsonDocument.Parse(reader.ReadToEnd()))
			{
				JsonElement root = document.RootElement;
				var skeletonData = new SkeletonData();

				JsonElement skins;
				if (root.TryGetProperty("skins", out skins))
				{
					foreach (JsonProperty skinMap in skins.EnumerateObject())
					{
						var skin = new Skin(skinMap.Name);
						foreach (JsonProperty slotMap in skinMap.Value.EnumerateObject())
						{
							foreach (JsonProperty attachmentMap in slotMap.Value.EnumerateObject())
							{
								ReadAttachment_(skin, attachmentMap.Name, attachmentMap.Value);
							}
						}
					}
				}

				JsonElement animations;
				if (root.TryGetProperty("animations", out animations))
				{
					foreach (JsonProperty animationMap in animations.EnumerateObject())
					{
						skeletonData.Animations.Add(new Spine.Animation(animationMap.Name, Duration_(animationMap.Value)));
					}
				}
				return skeletonData;
			}
		}

		private void ReadAttachment_(Skin skin, string name, JsonElement map)
		{
			// The attachment's own name field overrides its key, and path defaults to the
			// resulting name: key "head" with name "face" and no path reads name and path "face".
			name = GetString_(map, "name", name);
			string path = GetString_(map, "path", name);
			switch (GetString_(map, "type", "region"))
			{
				case "region":
					attachmentLoader_.NewRegionAttachment(skin, name, path);
					return;
				case "mesh":
					attachmentLoader_.NewMeshAttachment(skin, name, path);
					return;
				case "skinnedmesh":
					attachmentLoader_.NewSkinnedMeshAttachment(skin, name, path);
					return;
				case "boundingbox":
					attachmentLoader_.NewBoundingBoxAttachment(skin, name);
					return;
			}
			// Reached only when no case matched, so any other type string throws.
			throw new Exception("Unknown attachment type: " + GetString_(map, "type", "region"));
		}

		private static string GetString_(JsonElement map, string name, string defaultValue)
		{
			JsonElement value;
			// Falls back to the default when the key is missing or its value is not a JSON string,
			// such as a number or null.
			return map.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : defaultValue;
		}

		// An animation lasts until the last key of its timelines.
		private static float Duration_(JsonElement map)
		{
			float duration = 0f;
			if (map.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty property in map.EnumerateObject())
				{
					if (property.Name == "time" && property.Value.ValueKind == JsonValueKind.Number)
					{
						// Example: {"rotate":[{"time":0},{"time":1.5}]} recurses through the array
						// and its objects and gives 1.5; a time that is not a number is searched
						// as a nested value and adds nothing.
						duration = Math.Max(duration, property.Value.GetSingle());
					}
					else
					{
						duration = Math.Max(duration, Duration_(property.Value));
					}
				}
			}
			else if (map.ValueKind == JsonValueKind.Array)
			{
				foreach (JsonElement item in map.EnumerateArray())
				{
					duration = Math.Max(duration, Duration_(item));
				}
			}
			return duration;
		}
	}
}
