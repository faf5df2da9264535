using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ninject;
using Zallanex.DataLayer.Amf;
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec.Mvvm;
using UnityEngine;
using Zallanex.Managers;
using Zallanex.Events;
using UnityEngine.UI;
using TalriTec.Utils;
using TalriTec.EventModelUtils;

public class RoomEditorMain : ViewModelBase {
    const int tilesZOrderStart = 7500;
    const int forcedZOrderStart = 5000;
    const int gridZOrderStart = 2500;
    const int jobZOrderStart = -500;
    const int cameraBoundsZOrderStart = -1000;
    const int zOrderCrate = 10;

    RoomEditorMode mode;
    string server;
    bool flipByUV = false;

    int loadCount, loadTotal;
    public static Rooms room;
    public static RoomEditor roomEditor;
    Dictionary<object, AssetHandle<Texture2D>> roomVisualAssetHandles;
    bool builded = false;

    RoomEditorGUI gui;

    Camera sceneCamera;

    [Inject]
    MhlEditorAmfDataContext EditorContext { get; set; }

    [Inject]
    MhlAmfTestDataContext Context { get; set; }

    [Inject]
    IAssetManager assetManager { get; set; }

    KeyCode[] keyCodes;

    private Material activeCellMaterial;
    private Material passiveCellMaterial;
    private float cellSize;
    private float cellWidth = 256f;
    private float cellHeight = 128f;

    //Basic Assets
    public Texture2D blockedCell;
    public Texture2D freeCell;
    public Texture2D dot;
    public Texture2D caracter;
    public Texture2D playerJobFront;
    public Texture2D playerJobBack;
    public RectTransform controls;
    public GameObject loginPanel;
    public GameObject roomPanel;
    public GameObject jobPointerPrefab;
    GameObject jobPointerInstance;

    GameObject playerJobFrontInstance, playerJobBackInstance;

    float objectAlpha = 1f;
    float floorAlpha = 1f;
    float wallAlpha = 1f;
    float gridAlpha = 1f;

    //Layers
    int gameObjectsLayer = 8;
    int gridLayer = 11;
    int characterLayer = 10;

    Shader defaultShader;

    bool visibleDots = true;
    GameObject gridConteiner;
    public DragUtil dragUtil;

    public static DoubleDictionary<GameObject, Npcs> npcMap;
    public static Dictionary<GameObject, RoomVisualInfo> objectsMap;
    public static Dictionary<GameObject, RoomTiles> tilesMap;
    public static Dictionary<Vector2, CellInfo> cellsMap;
    public static List<EditorZOrederConflict> conflicts;
    public static Dictionary<Npcs, CellInfo> cellsMapByNpc;
    public static Vector2 maskSize;
    public static Rect CameraBorderSize;

    float globalScale = 1f;

    GameObject cameraBorderGameObject;

    string coloredShaderName = "Transparent/Cutout/Soft Edge Unlit";
    string staticShaderName = "Unlit/Transparent";



    GameObject selectedGameObject;
    GameObject selectedNPCGameObject;
    Npcs selectedNPC;

    public RoomVisualInfo selectedRoomVisualInfo;

    protected override void OnAwake () {
        keyCodes = new KeyCode[] { KeyCode.Alpha0, KeyCode.Alpha1, KeyCode.Alpha2, KeyCode.Alpha3, KeyCode.Alpha4,
            KeyCode.Alpha5, KeyCode.Alpha6, KeyCode.Alpha7, KeyCode.Alpha8, KeyCode.Alpha9, };
        loginPanel.SetActive (true);
        roomPanel.SetActive (true);

        objectsMap = new Dictionary<GameObject, RoomVisualInfo> ();
        tilesMap = new Dictionary<GameObject, RoomTiles> ();

        EventAggregator.GetEvent<DataReadyEvent> ().Subscribe (LoadStuff);


        GameObject cameraObject = new GameObject ("Scene Camera");
        sceneCamera = cameraObject.AddComponent<Camera> ();
        sceneCamera.orthographic = true;
        sceneCamera.transform.position = new Vector3 (0f, 0f, -4000f);

        dragUtil = new DragUtil (sceneCamera);
        dragUtil.snapX = 128;
        dragUtil.snapY = 64;
        dragUtil.roundToInt = true;
        dragUtil.OnDrag += OnDragUpdate;

        defaultShader = Shader.Find (coloredShaderName);
        passiveCellMaterial = new Material (defaultShader);
        Color color = Color.white;
        color.a = 0.5f;
        passiveCellMaterial.color = color;
        passiveCellMaterial.mainTexture = freeCell;

        activeCellMaterial = new Material (defaultShader);
        color = Color.red;
        color.a = 0.5f;
        activeCellMaterial.mainTexture = blockedCell;
        activeCellMaterial.color = color;
    }

    void LoadStuff () {
        gui = new RoomEditorGUI (this, controls.gameObject);

        //Add items to room selection panel
        GridLayoutGroup roomList = GameObjectUtils.FindChild (roomPanel.gameObject, "Rooms").GetComponent<GridLayoutGroup> ();
        Button roomButton = GameObjectUtils.FindChild (roomPanel.gameObject, "Button").GetComponent<Button> ();
        foreach (var room in Context.rooms.Values.OrderBy (it => it.locationId)) {
            if (!Context.locations.ContainsKey (room.locationId)) {
                continue;
            }

            GameObject buttonInstance = (GameObject)Instantiate (roomButton.gameObject);
            buttonInstance.transform.parent = roomList.gameObject.transform;
            Button button = buttonInstance.GetComponent<Button> ();
            int roomId = room.id;
            button.onClick.AddListener (() => {
                string roomIdString = roomId.ToString ();
                if (!this.gui.idInput.text.Equals (roomIdString)) {
                    this.gui.idInput.text = roomIdString;
                } else {
                    LoadRoom (roomId);
                }
            });
            Text text = buttonInstance.GetComponentInChildren<Text> ();
            Locations location = Context.locations[room.locationId];
            text.text = string.Format ("{0}: {1} ({2})", location.title, room.title, room.id);
        }
    }

#region Load

    public bool LoadRoom (int id) {
        if (!Context.rooms.ContainsKey (id))
            return false;
        room = Context.rooms[id];

        PlayerPrefs.SetInt ("EditorLastRoomID", id);

        roomPanel.SetActive (false);

        roomVisualAssetHandles = new Dictionary<object, AssetHandle<Texture2D>> ();

        loadTotal = room.RoomVisualsRoom.Count + room.RoomTilesRoom.Count;

        for (int i = 0; i < room.RoomVisualsRoom.Count; i++) {
            RoomVisuals roomVisual = room.RoomVisualsRoom.ElementAt (i);
            VisualAssets visualAsset = roomVisual.VisualAsset;
            AssetHandle<Texture2D> handle = (AssetHandle<Texture2D>)assetManager.Get<Texture2D> (visualAsset.image);
            roomVisualAssetHandles.Add (roomVisual, handle);
            handle.LazyCallOnAssetLoaded (HandleAssetLoaded);
        }
        for (int i = 0; i < room.RoomTilesRoom.Count; i++) {
            RoomTiles tile = room.RoomTilesRoom.ElementAt (i);
            RoomTileImages roomTilesImage = tile.Tile;
            AssetHandle<Texture2D> handle = (AssetHandle<Texture2D>)assetManager.Get<Texture2D> (roomTilesImage.image);
            roomVisualAssetHandles.Add (tile, handle);
            handle.LazyCallOnAssetLoaded (HandleAssetLoaded);
        }

        return true;
    }

    void HandleAssetLoaded (Texture2D fuckit) {
        loadCount++;
        if (loadCount == loadTotal) {
            defaultShader = Shader.Find (staticShaderName);
            BuildGrid ();

            defaultShader = Shader.Find (coloredShaderName);
            BuildRoomStep1 ();
            CreateCharacters ();
            CreateJobPreviewCharacter ();
            builded = true;
        }
    }

#endregion

#region Object Creation

    GameObject BuildSprite (Texture2D texture, string name, RoomVisualInfo info = null, bool split = false, bool generateCollider = false) {
        Material material = new Material (defaultShader);
        material.mainTexture = texture;
        material.SetFloat ("_Cutoff", 0.9f);
        GameObject gameObject;

        GameObject placeholder = GameObject.CreatePrimitive (generateCollider ? PrimitiveType.Cube : PrimitiveType.Quad);

        if (split && info != null) {
            gameObject = new GameObject ();
            placeholder.transform.parent = gameObject.transform;
            placeholder.transform.localPosition = Vector3.zero;
            info.collisionDetector = placeholder;
            info.material = material;
            info.gameObject = gameObject;
            UnityEngine.Object.DestroyImmediate (placeholder.GetComponent<Renderer> ());
            GameObject section = SliceSprite (info, 0f, 1f);
            section.name = "Section 0";

            GameObject dotConteiner = new GameObject ("dots");
            dotConteiner.transform.parent = gameObject.transform;
            dotConteiner.transform.localPosition = Vector3.zero;

            info.dotContainer = dotConteiner;
        } else {
            gameObject = placeholder;
            ApplyMaterial (placeholder.renderer, material);
            gameObject.transform.localScale = new Vector3 (texture.width, texture.height, 1f);
        }

        if (generateCollider) {

            BoxCollider collider = placeholder.GetComponent<BoxCollider> ();
            UnityEngine.Object.DestroyImmediate (collider);

            MeshCollider meshCollider = placeholder.AddComponent<MeshCollider> ();
            RuntimeAlphaMeshCollider alseGen = placeholder.AddComponent<RuntimeAlphaMeshCollider> ();
            alseGen.mUseBinaryImageInsteadOfTexture = false;
            alseGen.mUsedTexture = texture;
            alseGen.mOutputColliderInNormalizedSpace = true;
            alseGen.mMaxPointCountPerIsland = 20;
            alseGen.mAlphaOpaqueThreshold = 0.55f;
            alseGen.mColliderThickness = 10f;
            alseGen.UpdateMeshCollider (1f);
            UnityEngine.Object.Destroy (alseGen);
            if (meshCollider.bounds.size.x < 0.1f || meshCollider.bounds.size.y < 0.1f) {
                UnityEngine.Object.DestroyImmediate (meshCollider);
                collider = placeholder.AddComponent<BoxCollider> ();
                collider.isTrigger = true;
            } else {
                meshCollider.convex = true;
                meshCollider.isTrigger = true;
            }
            placeholder.AddComponent<CollisionHolder> ();
        } else {
            MeshCollider meshCollider = placeholder.GetComponent<MeshCollider> ();
            meshCollider.sharedMesh = placeholder.GetComponent<MeshFilter> ().sharedMesh;
            meshCollider.isTrigger = true;
        }
        gameObject.name = name;
        return gameObject;
    }

    void ApplyMaterial (Renderer renderer, Material material) {
        renderer.sharedMaterial = material;
        renderer.castShadows = false;
        renderer.receiveShadows = false;
    }

    void ApplyFlip (GameObject gameObject, int width, int height, bool flipX, bool flipY) {
        int flipXValue = flipX ? -1 : 1;
        int flipYValue = flipY ? -1 : 1;

        gameObject.transform.localScale = new Vector3 (width * flipXValue, height * flipYValue, 1);
    }

    void BuildMainSprite (RoomVisuals roomVisual) {
        Debug.Log ("BuildSprite " + roomVisual.id);
        RoomVisualEditor visualEditor = mapSpriteData.editorRoomVisuals[roomVisual.id];
        AssetHandle<Texture2D> assetHandle = roomVisualAssetHandles[roomVisual];
        VisualAssets visualAsset = roomVisual.VisualAsset;
        if (visualAsset.baseWorkX == 0 && visualAsset.baseWorkY == 0) {
            visualAsset.baseWorkX = visualAsset.baseMiddleX;
            visualAsset.baseWorkY = visualAsset.baseMiddleY;
        }
        string name = string.Format ("[{0}] {1}", roomVisual.id, roomVisual.VisualAsset.title);
        Texture2D texture = assetHandle.Asset;
        RoomVisualInfo info = new RoomVisualInfo (texture, roomVisual);
        info.ParseJSON (roomVisual.json);
        if (!info.ParseJSONEditor (visualEditor.jsonEditor) && !info.ParseJSONEditor (roomVisual.jsonEditor)) {
            info.ParseJSONEditor (roomVisual.json);
        }

        GameObject gameObject = BuildSprite (texture, name, info, true, true);
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer> ();
        info.sections = new List<GameObject> ();
        for (int i = 0; i < renderers.Length; i++) {
            info.sections.Add (renderers[i].gameObject);
        }
        info.gameObject = gameObject;
        objectsMap.Add (info.collisionDetector, info);
        info.collisionDetector.layer = gameObjectsLayer;
        gameObject.transform.parent = mapSpriteData.objectConteiner.transform;
        ApplyFlip (gameObject, texture.width, texture.height, roomVisual.flipX, roomVisual.flipY);
        gameObject.transform.position = new Vector3 (roomVisual.posX, -roomVisual.posY, 0f);
        gameObject.transform.localEulerAngles = new Vector3 (0f, 0f, (float)roomVisual.rotate);

        float xMax = roomVisual.posX + gameObject.transform.localScale.x * 0.5f;
        float yMax = roomVisual.posY + gameObject.transform.localScale.y * 0.5f;
        if (mapSpriteData.xMax < xMax)
            mapSpriteData.xMax = xMax;
        if (mapSpriteData.yMax < yMax)
            mapSpriteData.yMax = yMax;

        float xMin = roomVisual.posX - gameObject.transform.localScale.x * 0.5f;
        float yMin = roomVisual.posY - gameObject.transform.localScale.y * 0.5f;
        if (mapSpriteData.xMin > xMin)
            mapSpriteData.xMin = xMin;
        if (mapSpriteData.yMin > yMin)
            mapSpriteData.yMin = yMin;

        BuildDefaultDots (info);
        spriteIsBuilding = false;
    }

#endregion

#region Characters

    void CreateJobPreviewCharacter () {
        playerJobFrontInstance = BuildSprite (playerJobFront, "jobFront");
        playerJobFrontInstance.SetActive (false);
        playerJobBackInstance = BuildSprite (playerJobBack, "jobBack");
        playerJobBackInstance.SetActive (false);
    }

    void CreateCharacters () {
        npcMap = new DoubleDictionary<GameObject, Npcs> ();
        cellsMapByNpc = new Dictionary<Npcs, CellInfo> ();

        foreach (var npc in room.NpcsRoom) {
            CreateCharacter (npc);
        }
        Npcs player = new Npcs (-1, "Player", 0, room.playerStartX, room.playerStartY, 0, false);
        CreateCharacter (player);

    }

    void CreateCharacter (Npcs npc) {
        Debug.Log (npc.title);
        GameObject characterInstance = BuildSprite (caracter, npc.title);
        Vector2 position = new Vector2 (npc.posX, npc.posY);
        CellInfo info = cellsMap.ContainsKey (position) ? cellsMap[position] : AddCellAt (position);
        Vector3 wordlPosition = info.gameObject.transform.position;
        wordlPosition.y += 180;
        wordlPosition.z = info.ZOrder * zOrderCrate;
        characterInstance.transform.position = wordlPosition;
        characterInstance.layer = characterLayer;

        int flipModifier = npc.flipX ? 1 : -1;

        characterInstance.transform.localScale = new Vector3 (caracter.width * flipModifier, caracter.height, 1);

        npcMap.Add (characterInstance, npc);
        info.npcs.Add (npc);
        cellsMapByNpc.Add (npc, info);
    }
#endregion

#region Objects Init

    void BuildRoomStep1 () {
        mapSpriteData = new MainSpriteData ();

        GameObject objectContainer = new GameObject ("Objects Conteiner");
        mapSpriteData.objectConteiner = objectContainer;

        for (int i = 0; i < room.RoomTilesRoom.Count; i++) {
            RoomTiles tile = room.RoomTilesRoom.ElementAt (i);
            AssetHandle<Texture2D> assetHandle = roomVisualAssetHandles[tile];
            string name = string.Format ("[{0}] {1}", tile.id, tile.Tile.title);
            Texture2D texture = assetHandle.Asset;
            GameObject gameObject = BuildSprite (texture, name, null, false, true);
            gameObject.layer = gameObjectsLayer;
            gameObject.transform.parent = objectContainer.transform;
            ApplyFlip (gameObject, texture.width, texture.height, tile.flipX, tile.flipY);
            gameObject.transform.position = new Vector3 ((float)tile.posX, -(float)tile.posY, tilesZOrderStart - tile.posY);
            gameObject.collider.enabled = false;
            tilesMap.Add (gameObject, tile);
        }

        roomEditor = EditorContext.rooms[room.id];
        mapSpriteData.editorRoomVisuals = new Dictionary<int, RoomVisualEditor> ();
        Debug.Log ("Count EditorContext " + EditorContext.roomVisuals.Count);
        Debug.Log ("Count Context " + Context.roomVisuals.Count);
        foreach (RoomVisualEditor vEditor in EditorContext.roomVisuals.Values) {
            mapSpriteData.editorRoomVisuals.Add (vEditor.id, vEditor);
        }

        buildSpriteAsync = true;
        currentSprite = 0;
    }

    void BuildRoomStep2 () {
        mapSpriteData.objectConteiner.transform.localScale = new Vector3 (globalScale, globalScale, globalScale);

        sceneCamera.transform.position = new Vector3 (
            ((mapSpriteData.xMax + mapSpriteData.xMin) * 0.5f),
            -((mapSpriteData.yMax + mapSpriteData.yMin) * 0.5f),
            -4000f);
        sceneCamera.orthographicSize = mapSpriteData.xMax * 0.25f * globalScale;
        sceneCamera.farClipPlane = 16000;

        foreach (var objectInfo in objectsMap.Values) {
            UpdateObject (objectInfo, true);
        }
        RefreshCells ();

        cameraBorderGameObject = BuildSprite (freeCell, "CameraBounds");
        cameraBorderGameObject.GetComponent<Renderer> ().sharedMaterial.color = Color.red;
        cameraBorderGameObject.SetActive (false);
    }

    private void BuildDefaultDots (RoomVisualInfo info) {
        ClearDots (info);
        for (int i = 0; i < info.dotsSource.Count; i++) {
            GameObject dotGO = CreateDot (info.dotsSource[i], false);
            dotGO.transform.parent = info.dotContainer.transform;
            dotGO.GetComponentInChildren<Renderer> ().enabled = false;
            info.dots.Add (dotGO);
        }
    }

    public void AutoBasisAll () {
        foreach (var objectInfo in objectsMap.Values) {
            AutoBasis (objectInfo);
            UpdateObject (objectInfo, true);
        }
    }

    public void ClearBasis (RoomVisualInfo info) {
        ClearDots (info);
        UpdateObject (info);
        RefreshCells ();
    }

    public void AutoBasis (RoomVisualInfo info) {
        info.forcedZOrder = 0;
        Texture2D texture = info.texture;
        GameObject placeholder = info.gameObject;

        Dictionary<int, int> dotMap = new Dictionary<int, int> ();

        Color[] pixels = texture.GetPixels ();
        float yMinValue = 0;
        for (int y = 0; y < texture.height; y++) {
            for (int x = 0; x < texture.width; x += zOrderCrate) {
                if (!dotMap.ContainsKey (x)) {
                    Color pixel = pixels[y * texture.width + x];
                    if (pixel.a > 0.8f) {
                        dotMap[x] = y;
                        if (yMinValue == 0) {
                            yMinValue = y;
                        }
                    }
                }
            }
        }
        Vector2 textureMiddlePoint = new Vector2 (texture.width * 0.5f, texture.height * 0.5f);
        List<GameObject> dots = new List<GameObject> ();
        foreach (var item in dotMap) {
            Vector3 position = placeholder.transform.position +
                new Vector3 ((item.Key - textureMiddlePoint.x) * (info.roomVisual.flipX ? -1f : 1f),
                    (item.Value - textureMiddlePoint.y) * (info.roomVisual.flipY ? -1f : 1f), 0);
            GameObject dotGO = CreateDot (position, info == selectedRoomVisualInfo);
            dotGO.transform.parent = info.dotContainer.transform;
            if (item.Value == yMinValue) {
                info.bottomDot = dotGO;
            }
            dots.Add (dotGO);
        }
        dots.Sort ((x, y) => x.transform.position.x.CompareTo (y.transform.position.x));
        GameObject prev = dots[0];
        List<List<GameObject>> groups = new List<List<GameObject>> ();
        List<GameObject> group = new List<GameObject> ();
        groups.Add (group);
        for (int i = 1; i < dots.Count; i++) {
            GameObject current = dots[i];
            current.name = current.name + " " + i;
            if (Mathf.Abs (prev.transform.position.y - current.transform.position.y) > 20f) {
                group = new List<GameObject> ();
                groups.Add (group);
            }
            group.Add (current);
            prev = current;
        }
        info.dots = new List<GameObject> ();
        for (int i = 0; i < groups.Count; i++) {
            group = groups[i];
            if (group.Count < zOrderCrate) {
                for (int j = 0; j < group.Count; j++) {
                    if (info.bottomDot != group[j])
                        UnityEngine.GameObject.Destroy (group[j]);
                }
                group.Clear ();
            } else {
                info.dots.AddRange (group);
            }
        }

        if (info.dots.Count == 0) {
            info.dots.Add (info.bottomDot);
        }

    }

#endregion

#region Modes

    public void SwitchMode (RoomEditorMode mode) {
        if (this.mode != mode) {
            EditJob (null);
            cameraBorderGameObject.SetActive (false);
            this.mode = mode;
            switch (mode) {
                case RoomEditorMode.Mask:
                    DeselectVisual ();
                    gui.UpdatePos (maskSize);
                    HandleInputChange ((int)maskSize.x, (int)maskSize.y);
                    ResetColorForVisuals (0.6f);
                    break;
                case RoomEditorMode.CameraBorder:
                    DeselectVisual ();
                    gui.UpdatePos (CameraBorderSize);
                    HandleInputChange (CameraBorderSize);
                    ResetColorForVisuals (1f);
                    cameraBorderGameObject.SetActive (true);
                    break;
                case RoomEditorMode.Job:
                    UpdateAlpha ();
                    EditJob (selectedRoomVisualInfo);
                    break;
                default:
                    UpdateAlpha ();
                    break;
            }
            RefreshCells ();
        }
    }

    private void ResetColorForVisuals (float alpha) {
        Color color = Color.white;
        color.a = alpha;
        foreach (var item in objectsMap.Values) {
            if (item.isObject) {
                item.material.color = color;
            } else {
                item.material.color = Color.white;
            }
        }
    }

    public void HandleInputChange (Rect rect) {
        HandleInputChange ((int)rect.x, (int)rect.y, (int)rect.width, (int)rect.height);
    }

    public void HandleInputChange (int xValue, int yValue, int width = 0, float height = 0) {
        switch (mode) {
            case RoomEditorMode.Mask:
                maskSize.x = xValue;
                maskSize.y = yValue;
                for (int y = 0; y < maskSize.y; y++) {
                    for (int x = 0; x < maskSize.x; x++) {
                        Vector2 point = new Vector2 (x, y);
                        if (!cellsMap.ContainsKey (point)) {
                            AddCellAt (point);
                        }
                    }
                }
                foreach (var cell in cellsMap.Values) {
                    cell.gameObject.renderer.enabled = cell.x < xValue && cell.x >= 0 && cell.y < yValue && cell.y >= 0;
                }
                break;
            case RoomEditorMode.CameraBorder:
                CameraBorderSize.x = xValue;
                CameraBorderSize.y = yValue;
                CameraBorderSize.width = width;
                CameraBorderSize.height = height;
                UpdateCameraBorder ();
                break;
            case RoomEditorMode.Visual:
                if (selectedGameObject != null) {
                    Vector3 position = selectedGameObject.transform.position;
                    position.x = xValue;
                    position.y = yValue;
                    selectedGameObject.transform.position = position;
                }
                break;
            case RoomEditorMode.Job:
                if (selectedGameObject != null) {
                    selectedRoomVisualInfo.roomVisual.VisualAsset.baseWorkX = xValue;
                    selectedRoomVisualInfo.roomVisual.VisualAsset.baseWorkY = yValue;
                    selectedRoomVisualInfo.roomVisual.standX = width;
                    selectedRoomVisualInfo.roomVisual.standY = (int)height;
                    EditJob (selectedRoomVisualInfo);
                }
                break;
            case RoomEditorMode.NPC:
                Vector2 cellPosition = new Vector2 (xValue, yValue);
                CellInfo info;
                if (cellsMap.ContainsKey (cellPosition)) {
                    info = cellsMap[cellPosition];
                    cellsMapByNpc[selectedNPC] = info;
                    Vector3 wordlPosition = info.gameObject.transform.position;
                    if (selectedNPC.id == -1) {
                        room.SetPlayerStart (info.x, info.y);
                    } else {
                        Vector2 prevPosition = new Vector2 (selectedNPC.posX, selectedNPC.posY);
                        CellInfo prevInfo = cellsMap[prevPosition];
                        if (prevInfo.npcs.Contains (selectedNPC)) {
                            prevInfo.npcs.Remove (selectedNPC);
                        }
                        selectedNPC.SetPosition (info.x, info.y);
                    }
                    info.npcs.Add (selectedNPC);
                    if (info.npcs.Count + info.objects.Count > 1) {
                        AddConflict (info);
                    }
                    wordlPosition.y += 180;
                    wordlPosition.z = info.ZOrder * zOrderCrate;
                    selectedNPCGameObject.transform.position = wordlPosition;
                } else {
                    info = cellsMapByNpc[selectedNPC];
                    gui.UpdatePos (new Vector2 (info.x, info.y));
                }
                break;
        }
        UpdateConflicts ();
    }

    private void UpdateCameraBorder () {
        if (cameraBorderGameObject != null) {
            cameraBorderGameObject.transform.position = new Vector3 (CameraBorderSize.x + CameraBorderSize.width * 0.5f,
                CameraBorderSize.y - CameraBorderSize.height * 0.5f, cameraBoundsZOrderStart);
            cameraBorderGameObject.transform.localScale = new Vector3 (CameraBorderSize.width, CameraBorderSize.height, 1f);
        }
    }

#endregion

#region Dots

    GameObject CreateDot (Vector3 globalPosition, bool visible) {
        GameObject plane;
        if (visibleDots) {
            plane = BuildSprite (dot, "dot");
            plane.transform.localScale = Vector3.one * 10;
            plane.GetComponentInChildren<Renderer> ().enabled = visible;
        } else {
            plane = new GameObject ("dot");
        }
        globalPosition.z = sceneCamera.transform.position.z + 10;

        plane.transform.position = globalPosition;

        return plane;
    }
#endregion

#region Interactions

    private GameObject GetGameObjectAt (Vector2 point, int layer, int index) {
        Ray ray = sceneCamera.ScreenPointToRay (new Vector3 (point.x, point.y));
        RaycastHit[] objects = Physics.RaycastAll (ray, sceneCamera.farClipPlane, 1 << layer);
        if (objects.Length > 0) {
            List<RaycastHit> list = new List<RaycastHit> (objects);
            list.Sort ((x, y) => {
                GameObject obj1 = x.collider.gameObject, obj2 = y.collider.gameObject;
                if (objectsMap.ContainsKey (obj1) && objectsMap.ContainsKey (obj2)) {
                    if (objectsMap[obj1].isObject) {
                        if (objectsMap[obj2].isObject) {
                            return objectsMap[obj1].AverageSectionsZOrder.CompareTo (objectsMap[obj2].AverageSectionsZOrder);
                        } else {
                            return 1;
                        }
                    } else {
                        if (objectsMap[obj2].isObject) {
                            return -1;
                        } else {
                            return objectsMap[obj2].forcedZOrder.CompareTo (objectsMap[obj1].forcedZOrder);
                        }
                    }
                }else{
                    return 0;
                }
            });
            if (index >= objects.Length)
                index = 0;
            return list[index].collider.gameObject;
        }
        return null;
    }

    CellInfo GetCellUnderPoint (Vector2 screenPosition, bool autoCreate = true) {
        Vector3 screenToWolrd = sceneCamera.ScreenToWorldPoint (screenPosition);
        Vector2 cellPosition = new Vector2 (Mathf.RoundToInt (screenToWolrd.x / cellWidth - screenToWolrd.y / cellHeight),
                                            Mathf.RoundToInt (screenToWolrd.y / cellHeight + screenToWolrd.x / cellWidth));
        if (cellsMap.ContainsKey (cellPosition)) {
            return cellsMap[cellPosition];
        } else if (mode != RoomEditorMode.Mask && autoCreate) {
            return AddCellAt (cellPosition);
        } else {
            return null;
        }

    }

    private GameObject GetGameObjectUnderCursor (int index) {
        return GetGameObjectAt (Input.mousePosition, gameObjectsLayer, index);
    }

    private bool ConfirmGameObjectUnderCursor () {
        Ray ray = sceneCamera.ScreenPointToRay (new Vector3 (Input.mousePosition.x, Input.mousePosition.y));
        RaycastHit[] objects = Physics.RaycastAll (ray, sceneCamera.farClipPlane, 1 << gameObjectsLayer);
        for (int i = 0; i < objects.Length; i++) {
            if (objects[i].collider.gameObject == selectedRoomVisualInfo.collisionDetector)
                return true;
        }
        return false;
    }

    private void DeselectVisual () {
        selectedNPC = null;
        if (selectedGameObject != null) {
            for (int i = 0; i < selectedRoomVisualInfo.dots.Count; i++) {
                selectedRoomVisualInfo.dots[i].GetComponentInChildren<Renderer> ().enabled = false;
            }
            selectedRoomVisualInfo.material.color = Color.white;
        }
        selectedGameObject = null;
        selectedRoomVisualInfo = null;
        UpdateAlpha ();

    }

    private void Select (int index) {
        DeselectVisual ();

        GameObject gameObject = GetGameObjectUnderCursor (index);
        if (gameObject != null)
            Select (objectsMap[gameObject]);
    }

    private void Select (RoomVisualInfo info) {
        if (selectedRoomVisualInfo != null) {
            DeselectVisual ();
        }
        selectedRoomVisualInfo = info;
        selectedGameObject = info.gameObject;

        Vector3 position = selectedGameObject.transform.position;

        if (mode == RoomEditorMode.Job) {
            EditJob (selectedRoomVisualInfo);
        } else if (mode == RoomEditorMode.Visual) {
            mode = RoomEditorMode.Visual;
            gui.FillData (selectedRoomVisualInfo.title, (int)position.x, (int)position.y,
                selectedRoomVisualInfo.forcedZOrder, selectedGameObject.transform.localEulerAngles.z);
        }
        for (int i = 0; i < selectedRoomVisualInfo.dots.Count; i++)
            selectedRoomVisualInfo.dots[i].GetComponentInChildren<Renderer> ().enabled = selectedRoomVisualInfo.isObject;

        Color color = Color.red;
        color.a = GetAlpha (selectedRoomVisualInfo);
        selectedRoomVisualInfo.material.color = color;

        RefreshCells ();
        UpdateSnapRotation ();
    }

    private void SelectNPC (Npcs npc) {
        mode = RoomEditorMode.NPC;
        DeselectVisual ();
        selectedNPC = npc;
        selectedNPCGameObject = npcMap[npc];
        gui.FillData (string.Format ("[{0}]\n{1}", selectedNPC.id, selectedNPC.title), selectedNPC.posX, selectedNPC.posY, 0, 0);
    }

#endregion

#region Update

    private void UpdateNormalInput () {
        if (canGetTrough) {
            //Controls selection
            for (int i = 0; i < keyCodes.Length; i++) {
                if (Input.GetKeyUp (keyCodes[i])) {
                    Select (i);
                    break;
                }
            }

            if (Input.GetKeyUp (KeyCode.N)) {
                selectedNPCGameObject = GetGameObjectAt (Input.mousePosition, characterLayer, 0);
                if (selectedNPCGameObject != null)
                    SelectNPC (npcMap[selectedNPCGameObject]);
            }
            //Frame content updates
            if (selectedRoomVisualInfo != null) {
                if (ConfirmGameObjectUnderCursor ()) {
                    if (Input.GetMouseButtonDown (0)) {
                        dragUtil.StartDrag (selectedGameObject);
                    }
                    if (Input.GetMouseButtonUp (0)) {
                        if (!dragUtil.StopDrag ()) {
                            if (mode == RoomEditorMode.Visual) {
                                AddDot (selectedRoomVisualInfo);
                            } else if (mode == RoomEditorMode.Job) {
                                EditJob (selectedRoomVisualInfo, GlobalMousePosition);
                            }
                        }
                    }
                } else {
                    if (Input.GetMouseButtonUp (0) && mode == RoomEditorMode.Job) {
                        EditJob (selectedRoomVisualInfo, GlobalMousePosition);
                    }
                }

                if (Input.GetKeyUp (KeyCode.C))
                    ClearBasis (selectedRoomVisualInfo);
                if (Input.GetKeyUp (KeyCode.E))
                    AddDot (selectedRoomVisualInfo);

            }
        }
    }

    private void EditJob (RoomVisualInfo selectedRoomVisualInfo, Vector3? position = null) {
        if (selectedRoomVisualInfo != null) {
            VisualAssets asset = selectedRoomVisualInfo.roomVisual.VisualAsset;

            if (position.HasValue) {
                if (ConfirmGameObjectUnderCursor ()) {
                    Vector3 xy = position.Value - selectedRoomVisualInfo.gameObject.transform.position;
                    asset.baseWorkX = (int)(xy.x + selectedRoomVisualInfo.texture.width * 0.5f);
                    asset.baseWorkY = -(int)(xy.y - selectedRoomVisualInfo.texture.height * 0.5f);
                } else {
                    CellInfo info = GetCellUnderPoint (Input.mousePosition);

                    selectedRoomVisualInfo.roomVisual.standX = info.x;
                    selectedRoomVisualInfo.roomVisual.standY = info.y;
                }

            }

            if (jobPointerInstance == null) {
                jobPointerInstance = (GameObject)Instantiate (jobPointerPrefab);
            }
            jobPointerInstance.transform.position = selectedRoomVisualInfo.gameObject.transform.position +
                new Vector3 (asset.baseWorkX - selectedRoomVisualInfo.texture.width * 0.5f, -asset.baseWorkY + selectedRoomVisualInfo.texture.height * 0.5f, jobZOrderStart);

            gui.FillData (selectedRoomVisualInfo.title, asset.baseWorkX, asset.baseWorkY, selectedRoomVisualInfo.roomVisual.standX, selectedRoomVisualInfo.roomVisual.standY);

            Vector2 npcPointerPosition = new Vector2 ((float)selectedRoomVisualInfo.roomVisual.standX, (float)selectedRoomVisualInfo.roomVisual.standY);
            CellInfo info2 = cellsMap.ContainsKey (npcPointerPosition) ? cellsMap[npcPointerPosition] : AddCellAt (npcPointerPosition);
            Vector3 wordlPosition = info2.gameObject.transform.position;
            wordlPosition.y += 180;
            wordlPosition.z = info2.ZOrder * zOrderCrate;

            if (selectedRoomVisualInfo.roomVisual.standDirection == 0) {
                selectedRoomVisualInfo.roomVisual.standDirection = 1;
            }

            int direction = selectedRoomVisualInfo.roomVisual.standDirection;
            bool behind = direction == 2 || direction == 3;
            bool right = direction == 1 || direction == 3;

            playerJobFrontInstance.SetActive (behind);
            playerJobBackInstance.SetActive (!behind);

            GameObject instance = behind ? playerJobFrontInstance : playerJobBackInstance;
            Vector3 scale = instance.transform.localScale;
            scale.x = Math.Abs (scale.x) * (right ? -1f : 1f);
            instance.transform.position = wordlPosition;
            instance.transform.localScale = scale;
        } else if (jobPointerInstance != null) {
            Destroy (jobPointerInstance);
            jobPointerInstance = null;
            playerJobFrontInstance.SetActive (false);
            playerJobBackInstance.SetActive (false);
        }

    }

    private void UpdateCommon () {
        RoomEditorContentSync.Update ();
        if (builded) {
            //Camera
            float horizontalAxis = Input.GetAxisRaw ("Horizontal");
            float verticalAxis = Input.GetAxisRaw ("Vertical");
            if ((horizontalAxis != 0) || (verticalAxis != 0)) {
                bool uberScroll = Input.GetKey (KeyCode.LeftShift);

                float mod = uberScroll ? 1f : zOrderCrate;
                if (!gui.MoveCamera) {
                    Vector3 xyz = new Vector3 ((int)(horizontalAxis * mod), (int)(verticalAxis * mod), 0);
                    switch (mode) {
                        case RoomEditorMode.CameraBorder:
                            mod *= 10;
                            int xAnchor, yAnchor;
                            GetAnchor (out xAnchor, out yAnchor);

                            if (xAnchor == 0)
                                CameraBorderSize.x += xyz.x;
                            else
                                CameraBorderSize.width += xyz.x;

                            if (yAnchor == 0)
                                CameraBorderSize.y += xyz.y;
                            else
                                CameraBorderSize.height -= xyz.y;

                            gui.UpdatePos (CameraBorderSize);
                            HandleInputChange (CameraBorderSize);
                            break;
                        default:
                            //Moving objects
                            foreach (var visual in objectsMap.Values) {
                                Vector3 position = visual.gameObject.transform.position + xyz;
                                visual.gameObject.transform.position = position;
                                visual.roomVisual.SetPosition ((int)position.x, -(int)position.y);
                            }
                            foreach (var tile in tilesMap) {
                                Vector3 position = tile.Key.gameObject.transform.position + xyz;
                                tile.Key.gameObject.transform.position = position;
                                tile.Value.SetPosition ((int)position.x, -(int)position.y);
                            }

                            break;
                    }
                } else {
                    sceneCamera.transform.Translate (horizontalAxis * mod * 4, verticalAxis * mod * 4, 0);
                }
            }
            float zoom = Input.GetAxis ("Mouse ScrollWheel");
            sceneCamera.orthographicSize -= zoom * 200;

            //Display position under mouse
            Vector2 mousePosition = Input.mousePosition;
            CellInfo info = GetCellUnderPoint (mousePosition, false);
            Vector3 world = sceneCamera.ScreenToWorldPoint (mousePosition);
            if (info == null)
                gui.UpdatePosInfo (-1, -1, world.x, world.y);
            else
                gui.UpdatePosInfo (info.x, info.y, world.x, world.y);
        }
    }

    private CellInfo AddCellAt (Vector2 point) {
        GameObject objInstance = GameObject.CreatePrimitive (PrimitiveType.Quad);
        objInstance.name = string.Format ("cell {0}x{1}", point.x, point.y);
        objInstance.renderer.sharedMaterial = passiveCellMaterial;
        objInstance.transform.parent = gridConteiner.transform;
        objInstance.transform.localRotation = Quaternion.identity;
        objInstance.transform.localScale = new Vector3 (cellSize, cellSize, 1);
        objInstance.transform.localPosition = new Vector3 (point.x * cellSize, point.y * cellSize, 0);
        objInstance.layer = gridLayer;

        MeshCollider meshCollider = objInstance.AddComponent<MeshCollider> ();
        meshCollider.sharedMesh = objInstance.GetComponent<MeshFilter> ().sharedMesh;

        CellInfo info = new CellInfo ();
        info.objects = new List<RoomVisualInfo> ();
        info.npcs = new List<Npcs> ();
        info.gameObject = objInstance;
        info.x = (int)point.x;
        info.y = (int)point.y;
        info.ZOrder = (int)(point.y - point.x);

        cellsMap.Add (point, info);
        return info;
    }

    private void UpdateMaskInput () {
        if (canGetTrough && Input.GetMouseButtonUp (0)) {
            CellInfo info = GetCellUnderPoint (Input.mousePosition);
            if (info != null) {
                info.ocupated = !info.ocupated;
                info.gameObject.renderer.sharedMaterial = info.ocupated ? activeCellMaterial : passiveCellMaterial;
            }
        }
    }

    MainSpriteData mapSpriteData;
    bool canGetTrough;
    void Update () {
        if (builded)
            canGetTrough = gui.CanGetTrough (Input.mousePosition);

        UpdateAsyncSpriteBuild ();

        OneSceneOnlyEvent<MainUpdate>.GlobalPublish ();

        switch (mode) {
            case RoomEditorMode.Mask:
                UpdateMaskInput ();
                break;

            case RoomEditorMode.Visual:
            case RoomEditorMode.NPC:
            case RoomEditorMode.Job:
                UpdateNormalInput ();
                break;

            default:
                break;
        }
        UpdateCommon ();


    }
    int currentSprite;
    bool buildSpriteAsync = false;
    bool spriteIsBuilding = false;
    private void UpdateAsyncSpriteBuild () {
        if (buildSpriteAsync && !spriteIsBuilding) {
            spriteIsBuilding = true;
            RoomVisuals roomVisual = room.RoomVisualsRoom.ElementAt (currentSprite);
            double percent = ((float)currentSprite / (float)room.RoomVisualsRoom.Count);
            percent = Math.Round (percent * 100);
            gui.SetTitle (percent.ToString () + "% " + currentSprite + " " + roomVisual.title, true);

            BuildMainSprite (roomVisual);
            currentSprite++;
            if (currentSprite == room.RoomVisualsRoom.Count) {
                buildSpriteAsync = false;
                BuildRoomStep2 ();
            }
        }
    }

    private Vector4 GlobalMousePosition {
        get {
            return sceneCamera.ScreenToWorldPoint (Input.mousePosition);
        }
    }

    private void AddDot (RoomVisualInfo info) {
        GameObject plane = CreateDot (GlobalMousePosition, true);
        plane.transform.parent = info.dotContainer.transform;
        info.dots.Add (plane);
        UpdateObject (info, true);
        RefreshCells ();
    }

    private void ClearDots (RoomVisualInfo info) {
        for (int i = 0; i < info.dots.Count; i++)
            GameObject.Destroy (info.dots[i]);
        info.dots.Clear ();
    }


    private void OnDragUpdate (Vector3 newPos) {
        gui.UpdatePos ((Vector2)newPos);
        UpdateObject (selectedRoomVisualInfo, true);
        RefreshCells ();
        if (mode == RoomEditorMode.Job) {
            EditJob (selectedRoomVisualInfo);
        }
    }

#endregion

#region Conflicts

    private void AddConflict (RoomVisualInfo decor1, RoomVisualInfo decor2) {
        for (int i = 0; i < conflicts.Count; i++) {

            EditorZOrederConflict zOrederConflict = conflicts[i];
            if (!zOrederConflict.isObject) {
                if (zOrederConflict.decor1 == decor1 || zOrederConflict.decor1 == decor2
                    || zOrederConflict.decor2 == decor1 || zOrederConflict.decor2 == decor2)
                    return;
            }
        }

        EditorZOrederConflict conflict = new EditorZOrederConflict ();
        conflict.isObject = false;
        conflict.decor1 = decor1;
        conflict.decor2 = decor2;
        conflicts.Add (conflict);
    }

    private void AddConflict (CellInfo cell) {
        for (int i = 0; i < conflicts.Count; i++) {
            if (conflicts[i].isObject) {
                if (conflicts[i].cell == cell)
                    return;
            }
        }

        EditorZOrederConflict conflict = new EditorZOrederConflict ();
        conflict.isObject = true;
        conflict.cell = cell;
        conflicts.Add (conflict);
    }

#endregion

#region Z-order for items

    /// <summary>
    /// (Re)Calculate forced by points and Z-order by cells
    /// </summary>
    /// <param name="objectInfo"> RoomVisualInfo component attached via BuiildSprite</param>
    /// <param name="split">In additional to default z-order assignment to prevent clipping by cells</param>
    private void UpdateObject (RoomVisualInfo objectInfo, bool split = false) {

        for (int i = 0; i < objectInfo.cells.Count; i++) {
            objectInfo.cells[i].objects.Remove (objectInfo);
        }
        objectInfo.cells.Clear ();
        for (int i = 0; i < objectInfo.sections.Count; i++) {
            Destroy (objectInfo.sections[i]);
        }
        objectInfo.sections.Clear ();
        ApplyFlip (objectInfo.gameObject, objectInfo.texture.width, objectInfo.texture.height, objectInfo.roomVisual.flipX, objectInfo.roomVisual.flipY);
        if (objectInfo.dots.Count > 0) {
            bool isObject = objectInfo.isObject;
            bool gotRigid = false;
            for (int i = 0; i < objectInfo.dots.Count; i++) {
                GameObject dot = objectInfo.dots[i];

                dot.GetComponentInChildren<Renderer> ().enabled = isObject && objectInfo == selectedRoomVisualInfo;

                if (isObject) {
                    gotRigid = true;
                    Vector3 screenPoint = sceneCamera.WorldToScreenPoint (dot.transform.position);
                    CellInfo info2 = GetCellUnderPoint (screenPoint, true);
                    if (info2 != null) {
                        info2.gameObject.renderer.sharedMaterial = activeCellMaterial;
                        if (!objectInfo.cells.Contains (info2)) {
                            objectInfo.cells.Add (info2);
                            info2.objects.Add (objectInfo);
                            if (info2.npcs.Count > 0) {
                                AddConflict (info2);
                            } else {
                                if (info2.objects.Count > 1) {
                                    List<int> zOrders = new List<int> ();
                                    for (int j = 0; j < info2.objects.Count; j++) {
                                        int zOrder = info2.objects[j].forcedZOrder;
                                        if (zOrders.Contains (zOrder)) {
                                            AddConflict (info2);
                                            break;
                                        } else {
                                            zOrders.Add (zOrder);
                                        }
                                    }
                                }
                            }
                        }
                    }
                } else {
                    if (objectInfo.forcedZOrder >= 2) {
                        Rigidbody rigidbody = objectInfo.collisionDetector.GetComponent<Rigidbody> ();
                        if (rigidbody == null)
                            rigidbody = objectInfo.collisionDetector.AddComponent<Rigidbody> ();
                        rigidbody.useGravity = false;
                        CollisionHolder holder = objectInfo.collisionDetector.GetComponent<CollisionHolder> ();
                        if (holder != null && holder.connected != null) {
                            for (int j = 0; j < holder.connected.Count; j++) {
                                GameObject connected = holder.connected[j];
                                if (objectsMap.ContainsKey (connected)) {
                                    RoomVisualInfo other = objectsMap[connected];
                                    if (!other.isObject && other.forcedZOrder == objectInfo.forcedZOrder) {
                                        AddConflict (objectInfo, other);
                                    }
                                }
                            }
                        }
                    } else {
                        gotRigid = true;
                    }

                }
            }
            if (gotRigid) {
                Rigidbody rigidbody = objectInfo.collisionDetector.GetComponent<Rigidbody> ();
                if (rigidbody != null)
                    Destroy (rigidbody);
            }

            if (split && objectInfo.cells.Count > 0 && objectInfo.isObject) {
                List<float> cellX = new List<float> ();
                List<Segment> segments = new List<Segment> ();
                for (int i = 0; i < objectInfo.cells.Count; i++) {
                    CellInfo cInfo = objectInfo.cells[i];
                    float cWidth = cellWidth;
                    Vector3 gPos = cInfo.gameObject.transform.position;

                    if (cellX.Contains (gPos.x)) {
                        continue;
                    } else {
                        cellX.Add (gPos.x);
                    }
                    float cMinX = gPos.x - cellWidth * 0.5f;
                    float cMaxX = cMinX + cWidth;

                    float oMinX = objectInfo.gameObject.transform.position.x - (objectInfo.texture.width * 0.5f);
                    float oMaxX = oMinX + objectInfo.texture.width;

                    Segment segment = new Segment ();
                    segments.Add (segment);
                    segment.ZOrder = cInfo.ZOrder;
                    if (cMinX < oMinX) {
                        segment.comment = "most left cell";
                        segment.from = 0;
                        segment.to = cMaxX - oMinX;
                    } else if (cMaxX > oMaxX) {
                        segment.comment = "most right cell";
                        segment.from = cMinX - oMinX;
                        segment.to = objectInfo.texture.width;
                    } else {
                        segment.comment = "any middle cell";
                        segment.from = cMinX - oMinX;
                        segment.to = cMaxX - oMinX;
                    }
                    segment.from = Mathf.Clamp01 (segment.from / objectInfo.texture.width);
                    segment.to = Mathf.Clamp01 (segment.to / objectInfo.texture.width);
                }
                segments.Sort ((x, y) => y.ZOrder.CompareTo (x.ZOrder));
                List<Segment> finalSegments = new List<Segment> ();
                for (int i = 0; i < segments.Count; i++) {
                    bool save = true;
                    Segment s = segments[i];
                    for (int j = 0; j < finalSegments.Count; j++) {
                        Segment f = finalSegments[j];

                        bool from = s.from >= f.from && s.from <= f.to;
                        bool to = s.to <= f.to && s.to >= f.from;

                        if (from && to) { //completly overlay
                            save = false;
                            break;
                        }
                        if (from) {
                            s.from = f.to;
                        }
                        if (to) {
                            s.to = f.from;
                        }
                        if (s.from == s.to) {
                            save = false;
                            break;
                        }
                    }
                    if (save) {
                        finalSegments.Add (s);
                    }
                }
                finalSegments.Sort ((x, y) => x.from.CompareTo (y.from));
                List<float> newSectionPoints = new List<float> ();
                List<float> newSectionZOrder = new List<float> ();
                for (int i = 0; i < finalSegments.Count; i++) {
                    Segment s = finalSegments[i];

                    if (i == 0 && s.from > 0) {
                        s.from = 0;
                    }

                    if (i == finalSegments.Count - 1 && s.to < 1) {
                        s.to = 1;
                    }

                    newSectionPoints.Add (s.from);
                    newSectionZOrder.Add (s.ZOrder);
                    GameObject slice = SliceSprite (objectInfo, s.from, s.to);
                    slice.name = string.Format ("{2} {0}>{1}", s.from, s.to, s.comment);
                    Vector3 position = slice.transform.position;
                    position.z = s.ZOrder * zOrderCrate - objectInfo.forcedZOrder;
                    slice.transform.position = position;
                    slice.transform.localEulerAngles = Vector3.zero;
                    objectInfo.sections.Add (slice);
                }
                objectInfo.sectionsPoints = newSectionPoints.ToArray ();
                objectInfo.sectionsZorder = newSectionZOrder.ToArray ();

            } else {
                SingleSprite (objectInfo);
            }

        } else {
            SingleSprite (objectInfo);
        }
        UpdateConflicts ();

    }

    private GameObject SliceSprite (RoomVisualInfo objectInfo, float from, float to) {
        GameObject section = new GameObject ();
        section.transform.parent = objectInfo.gameObject.transform;
        section.transform.localPosition = Vector3.zero;
        section.transform.localScale = Vector3.one;

        List<Vector3> vertices = new List<Vector3> ();
        List<Vector2> uv = new List<Vector2> ();
        List<int> triangles = new List<int> ();
        Renderer renderer = section.AddComponent<MeshRenderer> ();
         MeshFilter meshFilter = section.AddComponent<MeshFilter> ();
        ApplyMaterial (renderer, objectInfo.material);

        Mesh mesh = new Mesh ();

        float minValue = Mathf.Min (from, to);
        float maxValue = Mathf.Max (from, to);
        float hMinValue = 0;
        float hMaxValue = 1;

        float xMinValue = !flipByUV || !objectInfo.roomVisual.flipX ? minValue : 1 - minValue;
        float xMaxValue = !flipByUV || !objectInfo.roomVisual.flipX ? maxValue : 1 - maxValue;
        float yMinValue = !flipByUV || !objectInfo.roomVisual.flipY ? hMinValue : 1 - hMinValue;
        float yMaxValue = !flipByUV || !objectInfo.roomVisual.flipY ? hMaxValue : 1 - hMaxValue;

        uv.Add (new Vector2 (xMinValue, yMinValue));
        uv.Add (new Vector2 (xMaxValue, yMinValue));
        uv.Add (new Vector2 (xMaxValue, yMaxValue));
        uv.Add (new Vector2 (xMinValue, yMaxValue));

        float xMinPosition = minValue - 0.5f;
        float xMaxPosition = maxValue - 0.5f;
        float yMinPosition = hMinValue - 0.5f;
        float yMaxPosition = hMaxValue - 0.5f;
        vertices.Add (new Vector3 (xMinPosition, yMinPosition, 0));
        vertices.Add (new Vector3 (xMaxPosition, yMinPosition, 0));
        vertices.Add (new Vector3 (xMaxPosition, yMaxPosition, 0));
        vertices.Add (new Vector3 (xMinPosition, yMaxPosition, 0));

        triangles.AddRange (new int[] { 2, 1, 0 });
        triangles.AddRange (new int[] { 0, 3, 2 });

        mesh.vertices = vertices.ToArray ();
        mesh.uv = uv.ToArray ();
        mesh.triangles = triangles.ToArray ();
        meshFilter.sharedMesh = mesh;

        return section;
    }

    private class Segment {
        public float from, to;
        public int ZOrder;
        public String comment;
    }

    private void UpdateConflicts () {
        EditorZOrederConflict[] conflictsArray = conflicts.ToArray ();
        for (int i = 0; i < conflictsArray.Length; i++) {
            EditorZOrederConflict conflict = conflictsArray[i];
            if (conflict.isObject) { // Fix objectToNpc conflicts
                if (conflict.TotalCount <= 1) {
                    conflicts.Remove (conflictsArray[i]);
                    continue;
                } else if (conflict.cell.npcs.Count == 0) {
                    List<int> zOrders = new List<int> ();
                    bool remove = true;
                    for (int j = 0; j < conflict.cell.objects.Count; j++) {
                        int zOrder = conflict.cell.objects[j].forcedZOrder;
                        if (zOrders.Contains (zOrder)) {
                            remove = false;
                            break;
                        } else {
                            zOrders.Add (zOrder);
                        }
                    }
                    if (remove) {
                        conflicts.Remove (conflictsArray[i]);
                        continue;
                    }
                }
            } else {
                CollisionHolder holder = conflict.decor1.collisionDetector.GetComponent<CollisionHolder> ();
                if (holder != null && holder.connected != null) {
                    if (!holder.connected.Contains (conflict.decor2.collisionDetector)) {
                        conflicts.Remove (conflictsArray[i]);
                        continue;
                    }
                } else if (conflict.decor1.forcedZOrder != conflict.decor2.forcedZOrder) {
                    conflicts.Remove (conflictsArray[i]);
                    continue;
                }
            }
        }

        if (conflicts.Count > 0) {
            StringBuilder sb = new StringBuilder ();
            sb.AppendLine (conflicts.Count + " conflicts dectected: ");
            for (int i = 0; i < conflicts.Count; i++) {
                EditorZOrederConflict conflict = conflicts[i];
                if (conflict.isObject) {
                    CellInfo cInfo = conflict.cell;
                    sb.AppendLine (string.Format ("Conflicts in {0}x{1}: ", cInfo.x, cInfo.y));
                    for (int j = 0; j < cInfo.objects.Count; j++) {
                        sb.Append (string.Format ("[{0}] {1},", cInfo.objects[j].roomVisual.id, cInfo.objects[j].roomVisual.VisualAsset.title));
                    }
                    for (int j = 0; j < cInfo.npcs.Count; j++) {
                        sb.Append (string.Format ("[{0}] {1},", cInfo.npcs[j].id, cInfo.npcs[j].title));
                    }
                } else {
                    sb.AppendLine (string.Format ("Conflicts between [{0}] {1} and [{2}] {3} ",
                        conflict.decor1.roomVisual.id, conflict.decor1.roomVisual.VisualAsset.title,
                        conflict.decor2.roomVisual.id, conflict.decor2.roomVisual.VisualAsset.title));
                }
            }
            gui.UpdateConflicts (sb.ToString ());
        } else {
            gui.UpdateConflicts ("Conflicts not detected");
        }
    }

    private void SingleSprite (RoomVisualInfo objectInfo) {
        GameObject slice = SliceSprite (objectInfo, 0, 1);
        slice.name = "sprite";
        Vector3 position = slice.transform.position;

       if (objectInfo.isObject) {
            if (objectInfo.cells.Count > 0){
                position.z = objectInfo.cells[0].ZOrder * zOrderCrate - objectInfo.forcedZOrder;
            }else{
                position.z = 0;
            }
        } else {
            position.z = forcedZOrderStart - objectInfo.forcedZOrder;
        }
        slice.transform.position = position;
        slice.transform.localEulerAngles = Vector3.zero;
        objectInfo.sections.Add (slice);
        objectInfo.sectionsPoints = new float[1] { 0 };
    }
#endregion

#region Grid

    void BuildGrid () {
        maskSize = new Vector2 (64f, 64f);
        JSONObject json = null;
        List<JSONObject> map = null;
        if (!string.IsNullOrEmpty (room.json)) {
            json = new JSONObject (room.json, false);
            maskSize.x = json["sizeX"].f;
            maskSize.y = json["sizeY"].f;
            map = json["map"].list;
            if (json.HasField ("borderX")) {
                CameraBorderSize.x = json["borderX"].f;
                CameraBorderSize.y = json["borderY"].f;
                CameraBorderSize.width = json["borderW"].f;
                CameraBorderSize.height = json["borderH"].f;
                UpdateCameraBorder ();
            }
        }

        GameObject gridRoot = new GameObject ("Grid Conteiner");
        gridConteiner = new GameObject ("Grid");
        gridConteiner.transform.parent = gridRoot.transform;

        cellsMap = new Dictionary<Vector2, CellInfo> ();
        conflicts = new List<EditorZOrederConflict> ();
        cellSize = Mathf.Sqrt (cellWidth * cellWidth / 2f);

        for (int y = 0; y < maskSize.y; y++) {
            for (int x = 0; x < maskSize.x; x++) {
                CellInfo info = AddCellAt (new Vector2 (x, y));
                if (json != null) {
                    int index = (int)(y * maskSize.x + x);
                    if (index < map.Count) {
                        info.ocupated = map[index].f == 0f;
                    }
                }
            }
        }

        gridConteiner.transform.localScale = new Vector3 (globalScale, globalScale, 0.001f);
        gridConteiner.transform.eulerAngles = new Vector3 (60f, 0f, -45f);
        gridConteiner.transform.localPosition = Vector3.zero;
        gridRoot.transform.position = new Vector3 (0f, 0f, gridZOrderStart);
        gridRoot.transform.localScale = new Vector3 (1f, 1f, 0.0001f);
    }

    void RefreshCells () {
        foreach (var item in cellsMap.Values) {
            if (mode != RoomEditorMode.Mask) {
                item.gameObject.renderer.sharedMaterial = item.objects.Contains (selectedRoomVisualInfo) ? activeCellMaterial : passiveCellMaterial;
                item.gameObject.renderer.enabled = true;
            } else {
                item.gameObject.renderer.sharedMaterial = item.ocupated ? activeCellMaterial : passiveCellMaterial;
            }
        }
    }

#endregion

#region GUI events

    public void UpdateZ (int forced, bool isObject) {
        selectedRoomVisualInfo.isObject = isObject;
        UpdateZ (forced);
    }

    public void UpdateZ (int forced) {
        if (mode == RoomEditorMode.Visual) {
            selectedRoomVisualInfo.forcedZOrder = forced;

            if (selectedRoomVisualInfo != null) {
                UpdateObject (selectedRoomVisualInfo, true);
            }
            RefreshCells ();
            UpdateAlpha ();
        }
    }

    private void GetAnchor (out int xAnchor, out int yAnchor) {
        yAnchor = gui.snapAnchor % zOrderCrate;
        xAnchor = (gui.snapAnchor - yAnchor) / zOrderCrate;
    }

    public void UpdateSnapRotation () {
        if (selectedRoomVisualInfo != null && mode == RoomEditorMode.Visual) {
            int xAnchor, yAnchor;
            GetAnchor (out xAnchor, out yAnchor);

            Texture2D texture = selectedRoomVisualInfo.texture;
            float xOffset = (xAnchor - 1) * texture.width * 0.5f;
            float yOffset = (yAnchor - 1) * texture.height * 0.5f;

            float radius = Mathf.Sqrt (xOffset * xOffset + yOffset * yOffset);
            float phi = Mathf.Atan2 (yOffset, xOffset) * Mathf.Rad2Deg;
            float theta = (phi - (float)selectedRoomVisualInfo.roomVisual.rotate) * Mathf.Deg2Rad;

            dragUtil.snapOffsetX = (int)(radius * Mathf.Cos (theta));
            dragUtil.snapOffsetY = -(int)(radius * Mathf.Sin (theta));
            dragUtil.Snap = gui.Snap;
        }
    }

    public void UpdateRotation (float r) {
        if (mode == RoomEditorMode.Visual) {
            selectedRoomVisualInfo.roomVisual.SetRotate (r);
            UpdateSnapRotation ();
            selectedGameObject.transform.localEulerAngles = new Vector3 (0, 0, r);
            if (selectedRoomVisualInfo != null) {
                UpdateObject (selectedRoomVisualInfo, true);
            }
            RefreshCells ();
            UpdateAlpha ();
        }
    }

    public void Restore () {
        if (selectedRoomVisualInfo != null) {
            selectedRoomVisualInfo.Restore ();
            selectedRoomVisualInfo.gameObject.transform.position = new Vector3 (selectedRoomVisualInfo.roomVisual.posX, -selectedRoomVisualInfo.roomVisual.posY, 0);
            BuildDefaultDots (selectedRoomVisualInfo);
            UpdateObject (selectedRoomVisualInfo, true);
            RefreshCells ();
        }
    }

    public void FlipY () {
        if (mode == RoomEditorMode.Visual) {
            if (selectedRoomVisualInfo != null) {
                RoomVisuals visual = selectedRoomVisualInfo.roomVisual;
                selectedRoomVisualInfo.roomVisual.SetFlip (visual.flipX, !visual.flipY);
                UpdateObject (selectedRoomVisualInfo, true);
            }
        }
    }

    public void FlipX () {
        switch (mode) {
            case RoomEditorMode.Visual:
                if (selectedRoomVisualInfo != null) {
                    RoomVisuals visual = selectedRoomVisualInfo.roomVisual;
                    visual.SetFlip (!visual.flipX, visual.flipY);
                    UpdateObject (selectedRoomVisualInfo, true);
                }
                break;
            case RoomEditorMode.NPC:
                if (selectedNPC != null) {
                    selectedNPC.SetFlipX (!selectedNPC.flipX);

                    int flipModifier = selectedNPC.flipX ? 1 : -1;

                    selectedNPCGameObject.transform.localScale = new Vector3 (caracter.width * flipModifier, caracter.height, 1);

                }
                break;
            default:
                break;
        }
    }

    public void SetAlpha (int identifier, float sliderValue) {
        switch (identifier) {
            case -1:
                gridAlpha = sliderValue;

                Color cellMaterialColor = Color.white;
                cellMaterialColor.a = 0.5f * gridAlpha;
                passiveCellMaterial.color = cellMaterialColor;
                cellMaterialColor.r = 1f;
                activeCellMaterial.color = cellMaterialColor;

                break;
            case 0:
                floorAlpha = sliderValue;
                break;
            case 1:
                wallAlpha = sliderValue;
                break;
            case 2:
                objectAlpha = sliderValue;
                break;
            default:
                break;
        }
        UpdateAlpha ();
    }

    float GetAlpha (RoomVisualInfo info) {
        if (info.isObject) {
            return objectAlpha;
        } else if (info.forcedZOrder == 1) {
            return floorAlpha;
        } else {
            return wallAlpha;
        }
    }

    private void UpdateAlpha () {
        if (builded) {
            foreach (var item in objectsMap.Values) {
                Color color = item.material.color;
                color.a = GetAlpha (item);
                item.material.color = color;
            }
            foreach (var item in npcMap.Keys) {
                Color color = item.GetComponentInChildren<Renderer> ().material.color;
                color.a = objectAlpha;
                item.GetComponentInChildren<Renderer> ().material.color = color;
            }
        }
    }

    public void SelectFirstConflict () {
        if (conflicts.Count > 0) {
            EditorZOrederConflict conflict = conflicts[0];
            if (conflict.isObject) {
                if (conflict.cell.objects.Count > 0) {
                    Select (conflict.cell.objects[0]);
                } else {
                    SelectNPC (conflict.cell.npcs[0]);
                }
            } else {
                Select (conflict.decor1);
            }
        }
    }

    public void SetDirection (int identifier) {
        if (mode == RoomEditorMode.Job) {
            if (selectedRoomVisualInfo != null) {
                selectedRoomVisualInfo.roomVisual.standDirection = identifier + 1;
            }
            EditJob (selectedRoomVisualInfo);
        }
    }

#endregion
}

#region Editor only structures

public class EditorZOrederConflict {
    public bool isObject;
    public CellInfo cell;
    public RoomVisualInfo decor1, decor2;

    public EditorZOrederConflict () {
    }

    public int TotalCount {
        get {
            return cell.objects.Count + cell.npcs.Count;
        }
    }
}

#if ROOM_EDITOR_SECOND_COPIES // the copy built is src/Scripts/RoomVisualInfo.cs
public class RoomVisualInfo : VisualInfoBase {
    public GameObject collisionDetector;

    public List<CellInfo> cells;

    public bool isObject { get; set; }

    public List<GameObject> dots;

    public GameObject bottomDot;

    public GameObject gameObject;

    public GameObject dotContainer;

    public int forcedZOrder;

    public float[] sectionsPoints;

    public float[] sectionsZorder;

    public List<GameObject> sections;

    public int AverageSectionsZOrder {
        get {
            int sum = 0;
            for (int i = 0; i < sectionsZorder.Length; i++) {
                sum += (int)sectionsZorder[i];
            }
            return sum / sectionsZorder.Length;
        }
    }

    public RoomVisualInfo (Texture2D texture, RoomVisuals roomVisual) : base (texture, roomVisual) {
        cells = new List<CellInfo> ();
        dots = new List<GameObject> ();
        sections = new List<GameObject> ();
    }
}
#endif

#if ROOM_EDITOR_SECOND_COPIES // the copy built is src/consoleScripts/MainSpriteData.cs
public class MainSpriteData {
    public float xMin, xMax, yMin, yMax;

    public GameObject objectConteiner;

    public Dictionary<int, RoomVisualEditor> editorRoomVisuals;
}
#endif

#endregion
