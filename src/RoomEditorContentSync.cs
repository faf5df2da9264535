/*
 * Saves editor state through one shared form-posting handler as a chain of steps. BeginSave
 * subscribes HandleComplete and logs in if needed. Each time the handler's queued requests all
 * finish, Complete fires and HandleComplete runs the next CollectData step: visuals, tiles, room
 * mask, npcs, then visual assets. After those it quits the application. Update must be called
 * every frame, because the handler's polling is what raises Complete.
 */
using System;
using TalriTec.EventModel;
using TalriTec.FancyTools;
using AdminkaTools;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using UnityEngine;

public class AdminkaEventArgs
{
    public bool success;
}

public class AdminkaEvent : CompositeEvent<AdminkaEventArgs>
{
}

public class RoomEditorContentSync
{
	/// <summary>
	/// Created lazily on first access and shared by all static members, so the login cookie
	/// survives between saves.
	/// </summary>
	private static AdminkaHandler tools;
	private static AdminkaHandler Tools
	{
		get
		{
			if (tools == null)
			{
				string host = string.Format("http://{0}/admin/", MhlSettings.DataUrls.ReleaseCandidate);
				tools = new AdminkaHandler(host);
			}

			return tools;
		}
	}

	private static int actionCount;

    public static string login = string.Empty;
    public static string password = string.Empty;

    public static void BeginSave()
    {
        actionCount = 0;
        Tools.Complete += HandleComplete;
        // With a cookie already held, login is skipped and step 0 starts straight away.
        if (!Tools.HasCookie)
        {
            Tools.Login(login, password);
        }
        else
        {
            HandleComplete();
        }
    }

    public static void Login()
    {
        Tools.Complete += ReportLogin;
        Tools.Login(login, password);

    }

    private static void ReportLogin()
    {
        AdminkaEventArgs eventArgs = new AdminkaEventArgs();
        eventArgs.success = Tools.HasCookie;
        GlobalEvents.GetEvent<AdminkaEvent>().Publish(eventArgs);
    }

	private static void HandleComplete()
	{
	    Debug.Log("HandleComplete " + actionCount);
		// Reached after a login that produced no cookie: the chain stops and a failure is
		// published.
		if (actionCount == 0 && !Tools.HasCookie)
		{
			Tools.Complete -= HandleComplete;
			ReportLogin();
			return;
		}
		try
		{
			// actionCount picks the step and is only incremented after a step succeeds, so each
			// Complete advances by exactly one.
			switch (actionCount)
			{
                case 0:
                case 1:
                case 2:
                case 3:
                case 4:
                    CollectData(actionCount);
                    break;
                case 5:
                    Debug.Log("All send!");
                    Application.Quit();
                    break;
			}

			actionCount++;
		}
		catch (Exception e)
		{
			// Any step error, such as a missing cell key in step 2, unsubscribes and ends the
			// chain, so later Completes do nothing.
			Tools.Complete -=  HandleComplete;
			Debug.LogError(e);
		}
	}

	private static void CollectData(int step)
	{
		switch (step)
		{
			case 0:
				Tools.AddObject("roomVisuals");
				foreach (RoomVisualInfo editorObject in RoomEditorMain.objectsMap.Values)
				{
					int id = editorObject.roomVisual.id;

					Tools.EditValue(id, "json", editorObject.ToJSON().print());
			        Tools.EditValue(id, "jsonEditor", editorObject.ToJSONEditor().print());

					Vector3 position = editorObject.gameObject.transform.position;
					Tools.EditValue(id, "posX", Mathf.FloorToInt(position.x).ToString());
					// y is floored, then its sign flipped: position.y -12.3 floors to -13 and is
					// sent as "13"; posX 5.7 is sent as "5".
					Tools.EditValue(id, "posY", (-Mathf.FloorToInt(position.y)).ToString());
					Tools.EditValue(id, "rotate", editorObject.gameObject.transform.localEulerAngles.z.ToString());
					Tools.EditValue(id, "flipX", editorObject.roomVisual.flipX ? "1" : "0");
					Tools.EditValue(id, "flipY", editorObject.roomVisual.flipY ? "1" : "0");

					Tools.EditValue(id, "standX", editorObject.roomVisual.standX.ToString());
					Tools.EditValue(id, "standY", editorObject.roomVisual.standY.ToString());
					Tools.EditValue(id, "standDirection", editorObject.roomVisual.standDirection.ToString());
				}
				Tools.SendValues();
				break;
			case 1:
				Tools.AddObject("roomTiles");
				foreach (RoomTiles editorObject in RoomEditorMain.tilesMap.Values)
				{
					int id = editorObject.id;
					Tools.EditValue(id, "posX", editorObject.posX.ToString());
					Tools.EditValue(id, "posY", editorObject.posY.ToString());
				}
				Tools.SendValues();
				break;
			case 2:
				Tools.AddObject("rooms");

				// Generate Cell Mask
				JSONObject mapJsonObject = new JSONObject(JSONObject.Type.OBJECT);
				mapJsonObject.AddField("sizeX", RoomEditorMain.maskSize.x);
				mapJsonObject.AddField("sizeY", RoomEditorMain.maskSize.y);
				mapJsonObject.AddField("borderX", RoomEditorMain.CameraBorderSize.x);
				mapJsonObject.AddField("borderY", RoomEditorMain.CameraBorderSize.y);
				mapJsonObject.AddField("borderW", RoomEditorMain.CameraBorderSize.width);
				mapJsonObject.AddField("borderH", RoomEditorMain.CameraBorderSize.height);

				JSONObject mapArrayObject = new JSONObject(JSONObject.Type.ARRAY);
				mapJsonObject.AddField("map", mapArrayObject);
				// Row-major order with y outer: cell (x, y) lands at index y*sizeX + x, and each
				// entry is 0 if occupied and 1 if free.
				for (int y = 0; y < RoomEditorMain.maskSize.y; y++)
				{
					for (int x = 0; x < RoomEditorMain.maskSize.x; x++)
					{
						mapArrayObject.Add(RoomEditorMain.cellsMap[new Vector2(x, y)].ocupated ? 0 : 1);
				    }
				}

			    Tools.EditValue(RoomEditorMain.room.id, "playerStartX", RoomEditorMain.room.playerStartX.ToString());
                Tools.EditValue(RoomEditorMain.room.id, "playerStartY", RoomEditorMain.room.playerStartY.ToString());

				Tools.EditValue(RoomEditorMain.room.id, "json", mapJsonObject.print());
				Tools.SendValues();
				break;
			case 3:
				Tools.AddObject("npcs");
				foreach (Npcs editorObject in RoomEditorMain.npcMap.Values)
				{
					int id = editorObject.id;

                    // Npcs whose id is zero or negative get no fields.
                    if (id > 0)
                    {
                        Tools.EditValue(id, "posX", editorObject.posX.ToString());
                        Tools.EditValue(id, "posY", editorObject.posY.ToString());
                        Tools.EditValue(id, "flipX", editorObject.flipX ? "1" : "0");
                    }
				}
				Tools.SendValues();
				break;
            case 4:
                Tools.AddObject("visualAssets");

                foreach (RoomVisualInfo visualAsset in RoomEditorMain.objectsMap.Values)
                {
                    // Visuals sharing one asset add the same asset id's fields again.
                    VisualAssets editorObject = visualAsset.roomVisual.VisualAsset;
                    int id = editorObject.id;
                    Tools.EditValue(id, "baseWorkX", editorObject.baseWorkX.ToString());
                    Tools.EditValue(id, "baseWorkY", editorObject.baseWorkY.ToString());
                }
                Tools.SendValues();
                break;
		}
	}

	public static void Update()
	{
        // Polls the handler's oldest request; this is what eventually raises Complete.
        if (Tools != null) Tools.Update();
	}
}
