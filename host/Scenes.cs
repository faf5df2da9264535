using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zallanex;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.ViewModels;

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
            // The sound packer's clips (Audioclips) as blank placeholders; the music plays through a second source.
            audio.AddComponent<AudioSource>();
            var manager = audio.AddComponent<AudioManager>();
            manager.sounds = typeof(Audioclips).GetFields().Select(f => new AudioClip { name = (string)f.GetValue(null) }).ToList();
            manager.m_musicSource = Child(audio, "music").AddComponent<AudioSource>();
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
