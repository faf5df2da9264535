using Services.GUIGenClass.Prefabs;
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
        }

        public static void BuildStart()
        {
            var camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<AudioListener>();

            var audio = new GameObject("_AudioManager");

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
            video.AddComponent<PlayFullScreenVideo>();
            audio.AddComponent<AudioManager>();
        }

        // The playfield's scene, loaded by Playfield on every switch: the GUI canvas (its TextPrefabLoader builds the
        // windows), the camera that shows it, the event system, the scene input and the world projections layer.
        public static void BuildRoom()
        {
            var guiCamera = new GameObject("uGUI Camera");
            guiCamera.layer = 5;
            var camera = guiCamera.AddComponent<Camera>();
            camera.orthographic = true;
            camera.cullingMask = 1 << 5;
            camera.depth = 10;

            new GameObject("EventSystem").AddComponent<EventSystem>();

            var gui = new GameObject("GUI Foreground");
            gui.layer = 5;
            gui.AddComponent<RectTransform>();
            var canvas = gui.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = camera;
            gui.AddComponent<CanvasScaler>();
            gui.AddComponent<GraphicRaycaster>();
            Prefab<GenClass_sceneInput>(gui);
            Prefab<GenClass_worldProjections>(gui);
            gui.AddComponent<GuiForegroundViewModel>();
            gui.AddComponent<TextPrefabLoader>().font = new Font();
            gui.AddComponent<GUIForeground>();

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

        static void Prefab<T>(GameObject parent) where T : GenClassTextPrefab, new()
        {
            var prefab = new T();
            prefab.BuildInitial();
            prefab.gameobject.transform.SetParent(parent.transform, false);
            prefab.BuildHierarchy();
        }

        public static void BuildEditorRoom()
        {
            var env = new GameObject("_GlobalEnv");
            var editor = new GameObject("RoomEditor");
            var controls = Child(editor, "controls").AddComponent<RectTransform>();
            var login = Child(editor, "loginPanel");
            var rooms = Child(editor, "roomPanel");
            Child(rooms, "Rooms").AddComponent<GridLayoutGroup>();
            Child(rooms, "Button").AddComponent<Button>();
            var jobPointer = Child(editor, "jobPointer");
            jobPointer.SetActive(false);

            env.AddComponent<PrioritySetupServiceEditor>();
            env.AddComponent<DownloadService>();
            var main = editor.AddComponent<RoomEditorMain>();
            main.controls = controls;
            main.loginPanel = login;
            main.roomPanel = rooms;
            main.jobPointerPrefab = jobPointer;
            main.blockedCell = main.freeCell = main.dot = main.caracter = main.playerJobFront = main.playerJobBack = new Texture2D(1, 1);
        }

        static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
