using System.Linq;
using TalriTec.EventModelUtils;
using TalriTec.FancyAmf;
using TalriTec.FancyTools;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zallanex;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Services;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World.IsometricRoom;

namespace Host
{
    // The scenes the game starts from, with the root objects a scene file would hold (no scene files exist).
    // Components are listed in the game's script execution order: PrioritySetupService binds the kernel first.
    public static class Scenes
    {
        // Every scene the code loads by name, built when it is loaded.
        public static void Register()
        {
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.Start, BuildStart);
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.Editorroom, BuildEditorRoom);
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.Empty, () => { });
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.Room, BuildRoom);
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.DebugsSavegametests, BuildSaveGameTests);
            UnityPlayer.RegisterScene(Zallanex.Infrastructure.Scenes.Adminkaexample, BuildAdminkaExample);
        }

        public static void BuildStart()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();

            var audio = new GameObject("_AudioManager");
            audio.AddComponent<AudioSource>();
            var music = new GameObject("music");
            music.transform.SetParent(audio.transform, false);
            music.AddComponent<AudioSource>();

            var env = new GameObject("_GlobalEnv");
            var splash = new GameObject("splashScreenCanvas");
            splash.transform.SetParent(env.transform, false);
            splash.AddComponent<RectTransform>();
            splash.AddComponent<Canvas>();
            splash.AddComponent<CanvasScaler>();

            var video = new GameObject("logoVideo");
            video.transform.SetParent(splash.transform, false);
            video.AddComponent<RectTransform>();
            foreach (var name in new[] { "videoLayer", "videoPreview" })
            {
                var layer = new GameObject(name);
                layer.transform.SetParent(video.transform, false);
                layer.AddComponent<RawImage>();
            }

            env.AddComponent<PrioritySetupService>();
            env.AddComponent<MainPrototypeScript>();
            env.AddComponent<DownloadService>();
            env.AddComponent<NeverDestroy>();
            env.AddComponent<SpriteManagerProxy>().sprites = new System.Collections.Generic.List<Sprite>();
            var analytics = new GameObject("GAv3");
            analytics.transform.SetParent(env.transform, false);
            env.AddComponent<MarketingSDKProxy>().googleAnalytics = analytics.AddComponent<GoogleAnalyticsV3>();
            env.AddComponent<GICenterProxy>();
            env.AddComponent<PelraRel.Funzay>();
            env.AddComponent<GameLocalNotifications>();
            env.AddComponent<GameRemoteNotifications>();
            env.AddComponent<UnityEventsPublisher>();
            video.AddComponent<PlayFullScreenVideo>();
            // The sound packer's clips (Audioclips) as blank placeholders; the music plays through a second source.
            audio.AddComponent<NeverDestroy>();
            var manager = audio.AddComponent<AudioManager>();
            manager.sounds = typeof(Audioclips).GetFields().Select(f => new AudioClip { name = (string)f.GetValue(null) }).ToList();
            manager.m_musicSource = music.GetComponent<AudioSource>();
        }

        // The playfield's scene, loaded by Playfield on every switch once the data is ready: the event system and the
        // GUI. The GUI's root holds the camera that shows it and the canvas "GUI Foreground", whose TextPrefabLoader
        // builds every window, with the instances of the prefabs _sceneInput (the scene's clicks under the windows)
        // and _worldProjections (icons over the world). GuiViewModel's DontDestroyOnLoad does not keep a child object,
        // so the GUI is built anew with the scene.
        public static void BuildRoom()
        {
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var root = new GameObject("GUI");
            root.layer = 5;
            var gui = Child(root, "GUI Foreground");
            gui.layer = 5;
            gui.AddComponent<RectTransform>();
            var guiCamera = Child(root, "uGUI Camera");
            guiCamera.layer = 5;
            var camera = guiCamera.AddComponent<Camera>();
            camera.orthographic = true;
            camera.cullingMask = 1 << 5;
            camera.depth = 10;
            var canvas = gui.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera;
            gui.AddComponent<CanvasScaler>();
            gui.AddComponent<GraphicRaycaster>();
            var input = Child(gui, "_sceneInput");
            input.AddComponent<RectTransform>();
            input.AddComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            input.AddComponent<SceneInputProxy>();
            Child(gui, "_worldProjections").AddComponent<RectTransform>().gameObject.AddComponent<WorldProjectionsViewModel>();
            gui.AddComponent<GuiViewModel>();
            gui.AddComponent<GuiForegroundViewModel>();
            gui.AddComponent<TextPrefabLoader>().font = new Font();
            gui.AddComponent<GUIForeground>();
            // The debug menu's instance (Prefabs.GuiWidgetsDebugDebuggui) over the windows: DebugGuiViewModel destroys it
            // unless the build shows runtime debugging tools (fancySettings' RuntimeDebugInfo).
            var debugMenu = Child(gui, "debugGUI");
            debugMenu.SetActive(false);
            debugMenu.AddComponent<RectTransform>();
            var debugContent = Child(debugMenu, "content");
            debugContent.SetActive(false);
            debugMenu.AddComponent<DebugGuiViewModel>().content = debugContent;
            debugMenu.SetActive(true);

            // The object pool with the prefabs the rooms are made of: an isometric object (its sprite), a room part (its
            // camera with the scene's raycaster, the floor's batcher, the actor prefab) and the map's settings.
            var pool = new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
            var mapSettings = new GameObject("mapSettings");
            Child(mapSettings, "Bounds").AddComponent<MeshCollider>();
            pool.mapSettings = UnityPlayer.Prefab(mapSettings);

            var isometricObject = new GameObject("isometricObject");
            var sprite = isometricObject.AddComponent<tk2dSprite>();
            pool.isometricObjectPrefab = isometricObject.AddComponent<IsometricObject>();
            pool.isometricObjectPrefab.sprite = sprite;
            UnityPlayer.Prefab(isometricObject);

            var room = new GameObject("isometricRoom");
            pool.isometricRoomPartPrefab = room.AddComponent<IsometricRoomViewModel>();
            var roomCamera = Child(room, "camera");
            var lens = roomCamera.AddComponent<Camera>();
            lens.orthographic = true;
            lens.nearClipPlane = -1000f;
            lens.farClipPlane = 1000f;
            pool.isometricRoomPartPrefab.isometricCamera = roomCamera.AddComponent<tk2dCamera>();
            pool.isometricRoomPartPrefab.sceneRaycaster = roomCamera.AddComponent<PhysicsRaycaster>();
            pool.isometricRoomPartPrefab.backgroundBatcher = Child(room, "background").AddComponent<tk2dStaticSpriteBatcher>();
            pool.isometricRoomPartPrefab.actorPrefab = ActorPrefab();
            UnityPlayer.Prefab(room);
        }

        // An actor of a room: its skeleton's renderer, the loader that dresses it, the collider a click hits, its voice.
        static IsometricActor ActorPrefab()
        {
            var go = new GameObject("isometricActor");
            var actor = go.AddComponent<IsometricActor>();
            actor.isometricActorLoader = go.AddComponent<IsometricActorLoader>();
            actor.actorRenderer = actor.isometricActorLoader.actorRenderer = go.AddComponent<ActorRenderer>();
            go.AddComponent<MeshFilter>();
            go.AddComponent<MeshRenderer>();
            var collider = go.AddComponent<BoxCollider>();
            collider.center = new Vector3(-27f, 191f, 0f);
            collider.size = new Vector3(151f, 369f, 0f);
            go.AddComponent<AudioSource>();
            UnityPlayer.Prefab(go);
            return actor;
        }

        // The room editor's scene: the kernel and downloads (_GlobalEnv), and the editor's canvas: its panel of controls
        // (RoomEditorGUI finds each by its ActiveGUIControl), the login panel, the room list and the job pointer.
        public static void BuildEditorRoom()
        {
            var env = new GameObject("_GlobalEnv");
            var editor = new GameObject("RoomEditor");
            editor.AddComponent<RectTransform>();
            editor.AddComponent<Canvas>();
            var controls = Child(editor, "controls").AddComponent<RectTransform>();
            var panel = controls.gameObject;
            Control(panel, "title", ActiveGUIControlType.Title, ActiveGUIControlValue.None);
            Control(panel, "cell", ActiveGUIControlType.Title, ActiveGUIControlValue.Position, ActiveGUIControlAction.None, 0);
            Control(panel, "world", ActiveGUIControlType.Title, ActiveGUIControlValue.Position, ActiveGUIControlAction.None, 1);
            Control(panel, "conflicts", ActiveGUIControlType.Title, ActiveGUIControlValue.Conflict);
            Control(panel, "firstConflict", ActiveGUIControlType.Button, ActiveGUIControlValue.Conflict);
            Control(panel, "x", ActiveGUIControlType.Input, ActiveGUIControlValue.X);
            Control(panel, "y", ActiveGUIControlType.Input, ActiveGUIControlValue.Y);
            Control(panel, "zTitle", ActiveGUIControlType.Title, ActiveGUIControlValue.EditorState, ActiveGUIControlAction.None, 2);
            Control(panel, "z", ActiveGUIControlType.Input, ActiveGUIControlValue.Z);
            Control(panel, "rotateTitle", ActiveGUIControlType.Title, ActiveGUIControlValue.EditorState, ActiveGUIControlAction.None, 3);
            Control(panel, "rotate", ActiveGUIControlType.Input, ActiveGUIControlValue.Rotation, ActiveGUIControlAction.Change);
            Control(panel, "flipX", ActiveGUIControlType.Button, ActiveGUIControlValue.X, ActiveGUIControlAction.Flip);
            Control(panel, "flipY", ActiveGUIControlType.Button, ActiveGUIControlValue.Y, ActiveGUIControlAction.Flip);
            Control(panel, "object", ActiveGUIControlType.Button, ActiveGUIControlValue.Z, ActiveGUIControlAction.None, 0);
            Control(panel, "floor", ActiveGUIControlType.Button, ActiveGUIControlValue.Z, ActiveGUIControlAction.None, 1);
            Control(panel, "wall", ActiveGUIControlType.Button, ActiveGUIControlValue.Z, ActiveGUIControlAction.None, 2);
            Control(panel, "zUp", ActiveGUIControlType.Button, ActiveGUIControlValue.Z, ActiveGUIControlAction.Increase, -1);
            Control(panel, "zDown", ActiveGUIControlType.Button, ActiveGUIControlValue.Z, ActiveGUIControlAction.Decrease, -1);
            Control(panel, "restore", ActiveGUIControlType.Button, ActiveGUIControlValue.ID, ActiveGUIControlAction.Restore);
            Control(panel, "save", ActiveGUIControlType.Button, ActiveGUIControlValue.None, ActiveGUIControlAction.Save);
            Control(panel, "snap", ActiveGUIControlType.Toggle, ActiveGUIControlValue.Snap, ActiveGUIControlAction.Change);
            Control(panel, "moveCamera", ActiveGUIControlType.Toggle, ActiveGUIControlValue.Control);
            foreach (EditorModeIndex mode in System.Enum.GetValues(typeof(EditorModeIndex)))
            {
                Control(panel, mode + "Mode", ActiveGUIControlType.Toggle, ActiveGUIControlValue.EditorState, ActiveGUIControlAction.None, (int)mode);
            }
            for (int direction = 0; direction < 4; direction++)
            {
                Control(panel, "direction" + direction, ActiveGUIControlType.Button, ActiveGUIControlValue.Direction, ActiveGUIControlAction.None, direction);
            }
            Control(panel, "loginBlock", ActiveGUIControlType.Image, ActiveGUIControlValue.Login, ActiveGUIControlAction.Block);
            var login = Child(panel, "loginPanel");
            Control(login, "login", ActiveGUIControlType.Input, ActiveGUIControlValue.Login);
            Control(login, "password", ActiveGUIControlType.Input, ActiveGUIControlValue.Password);
            Control(login, "enter", ActiveGUIControlType.Button, ActiveGUIControlValue.Password);
            Control(login, "status", ActiveGUIControlType.Title, ActiveGUIControlValue.Password);
            var room = Control(panel, "room", ActiveGUIControlType.Title, ActiveGUIControlValue.ID);
            Control(room, "id", ActiveGUIControlType.Input, ActiveGUIControlValue.ID);
            Control(room, "load", ActiveGUIControlType.Button, ActiveGUIControlValue.ID, ActiveGUIControlAction.Save);

            var rooms = Child(editor, "roomPanel");
            Child(rooms, "Rooms").AddComponent<GridLayoutGroup>();
            var roomButton = Child(rooms, "Button");
            roomButton.AddComponent<Button>();
            Child(roomButton, "Text").AddComponent<Text>();
            var jobPointer = Child(editor, "jobPointer");
            jobPointer.SetActive(false);

            env.AddComponent<PrioritySetupServiceEditor>();
            env.AddComponent<EditorDataServer>();
            env.AddComponent<DownloadService>();
            var main = editor.AddComponent<RoomEditorMain>();
            main.controls = controls;
            main.loginPanel = login;
            main.roomPanel = rooms;
            main.jobPointerPrefab = jobPointer;
            main.blockedCell = main.freeCell = main.dot = main.playerJobFront = main.playerJobBack = new Texture2D(1, 1);
            main.caracter = new Texture2D(64, 128);
        }

        // The editor's data server and admin panel are those of the settings the game reads (fancySettings.amf): set
        // once the kernel is bound, before the editor's Start loads its data.
        sealed class EditorDataServer : MonoBehaviour
        {
            void Awake()
            {
                var dataUrl = FancySettingsProvider.Settings.DataUrl.Value;
                MhlSettings.DataUrls.ReleaseCandidate = dataUrl;
                NiftyInsert.Get<IEditorConfig>();
                GlobalCommands.SetDataUrl.Execute("http://" + dataUrl + "/");
            }
        }

        // A control of the editor's panel: its uGUI component and the ActiveGUIControl the editor reads.
        static GameObject Control(GameObject parent, string name, ActiveGUIControlType type, ActiveGUIControlValue value,
            ActiveGUIControlAction action = ActiveGUIControlAction.None, int identifier = 0)
        {
            var control = Child(parent, name);
            control.AddComponent<RectTransform>();
            switch (type)
            {
                case ActiveGUIControlType.Title:
                    control.AddComponent<Text>();
                    break;
                case ActiveGUIControlType.Image:
                    control.AddComponent<Image>();
                    break;
                case ActiveGUIControlType.Input:
                    control.AddComponent<InputField>();
                    break;
                case ActiveGUIControlType.Button:
                    control.AddComponent<Button>();
                    break;
                case ActiveGUIControlType.Toggle:
                    control.AddComponent<Toggle>();
                    break;
            }
            var active = control.AddComponent<ActiveGUIControl>();
            active.type = type;
            active.value = value;
            active.action = action;
            active.identifier = identifier;
            return control;
        }

        // The scene that logs the save's network data (SaveGameTest reads the save in Start).
        public static void BuildSaveGameTests()
        {
            new GameObject("SaveGameTest").AddComponent<SaveGameTest>();
        }

        // The admin panel's example (AdminkaToolsExample logs into the host it names and edits a value).
        public static void BuildAdminkaExample()
        {
            new GameObject("AdminkaToolsExample").AddComponent<AdminkaToolsExample>();
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
