using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    // The player's hand and eyes: the steps the host reads from standard input, one a line.
    //   tree            the active objects, indented, with the text of each Text component
    //   click <path>    a click as the EventSystem delivers it: pointer down, up and click to the first handler on the
    //                   object or its parents; an object in the world (no Canvas above it) is clicked through
    //                   `_sceneInput` at its screen point under the camera that shows it
    //   type <path> <text>  the text typed into the InputField at the path: its value changes, then its edit ends
    //   point <x> <y>   the pointer moves to a point of the screen (pixels from the bottom left; Input.mousePosition)
    //   press / release the left button goes down / up, felt for one frame (Input.GetMouseButtonDown / Up)
    //   key <KeyCode>   a key goes down and, a frame later, up (Input.GetKeyDown, then GetKeyUp)
    //   listen          what the player hears: each playing AudioSource with its clip and volume
    //   pause <seconds> the player leaves the game (home button) and comes back <seconds> later by the servers'
    //                   clock; the device's clock is this machine's and stays, as if set back by as much
    // `tree` shows the text of a Text or InputField in quotes.
    public static class Steps
    {
        public static void Run(string line, TextWriter output)
        {
            var parts = line.Trim().Split(new[] { ' ' }, 2);
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (parts[0])
            {
                case "":
                    break;
                case "tree":
                    Tree(output);
                    break;
                case "click":
                    var target = Find(rest);
                    if (target == null)
                    {
                        output.WriteLine("no active object at " + rest);
                        break;
                    }
                    Click(target);
                    break;
                case "type":
                    Type(rest, output);
                    break;
                case "point":
                    float x, y;
                    var xy = rest.Split(' ');
                    if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                    {
                        output.WriteLine("point takes <x> <y>");
                        break;
                    }
                    Input.StandInPoint(x, y);
                    break;
                case "press":
                case "release":
                    Input.StandInKey(KeyCode.Mouse0, parts[0] == "press");
                    break;
                case "key":
                    KeyCode key;
                    if (!Enum.TryParse(rest, out key))
                    {
                        output.WriteLine("no key " + rest);
                        break;
                    }
                    Input.StandInKey(key, true);
                    Program.Frame();
                    Input.StandInKey(key, false);
                    break;
                case "listen":
                    foreach (var source in UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(a => a.isPlaying))
                    {
                        output.WriteLine(PathOf(source.transform) + " plays " + source.clip.name + (source.loop ? ", looped" : "") + ", volume " + AudioListener.volume * source.volume);
                    }
                    break;
                case "pause":
                    double seconds;
                    double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds);
                    UnityPlayer.Pause(true);
                    GameServerStandIn.GameServer.MoveClock(seconds);
                    UnityPlayer.Pause(false);
                    break;
                default:
                    output.WriteLine("unknown step: " + line);
                    break;
            }
        }

        static IEnumerable<Transform> Roots()
        {
            return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
        }

        static IEnumerable<Transform> Children(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                if (t.GetChild(i).gameObject.activeSelf)
                {
                    yield return t.GetChild(i);
                }
            }
        }

        static void Tree(TextWriter output)
        {
            foreach (var root in Roots())
            {
                Tree(root, 0, output);
            }
        }

        static void Tree(Transform t, int depth, TextWriter output)
        {
            var line = new string(' ', depth * 2) + t.name;
            var texts = t.GetComponents<Text>().Select(c => c.text).Concat(t.GetComponents<InputField>().Select(c => c.text));
            foreach (var text in texts)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    line += " \"" + text.Replace("\n", "\\n") + "\"";
                }
            }
            output.WriteLine(line);
            foreach (var child in Children(t))
            {
                Tree(child, depth + 1, output);
            }
        }

        // Types into the InputField at the longest path that names one; the rest of the line is the text.
        static void Type(string line, TextWriter output)
        {
            var words = line.Split(' ');
            for (int n = words.Length; n > 0; n--)
            {
                var target = Find(string.Join(" ", words.Take(n)));
                var input = target == null ? null : target.GetComponent<InputField>();
                if (input != null)
                {
                    var text = string.Join(" ", words.Skip(n));
                    try
                    {
                        input.text = text;
                        input.onEndEdit.Invoke(text);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e); // as the EventSystem logs what a control's listener throws
                    }
                    return;
                }
            }
            output.WriteLine("no input field at " + line);
        }

        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }

        // An active object by its path of names from a root, as `tree` shows it.
        public static GameObject Find(string path)
        {
            var names = path.Trim('/').Split('/');
            foreach (var root in Roots())
            {
                var found = Find(root, names, 0);
                if (found != null)
                {
                    return found.gameObject;
                }
            }
            return null;
        }

        static Transform Find(Transform t, string[] names, int index)
        {
            if (t.name != names[index])
            {
                return null;
            }
            if (index == names.Length - 1)
            {
                return t;
            }
            return Children(t).Select(c => Find(c, names, index + 1)).FirstOrDefault(f => f != null);
        }

        public static void Click(GameObject target)
        {
            var data = new PointerEventData(EventSystem.current) { button = PointerEventData.InputButton.Left };
            if (target.GetComponentInParent<Canvas>() == null)
            {
                Camera camera;
                data.position = ScreenPoint(target, out camera);
                Input.StandInPoint(data.position.x, data.position.y);
                target = GameObject.Find("_sceneInput");
                if (target == null)
                {
                    return;
                }
            }
            data.pressPosition = data.position;
            var pressed = Handler<IPointerDownHandler>(target);
            if (pressed != null)
            {
                ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerDownHandler);
            }
            var released = pressed ?? Handler<IPointerUpHandler>(target);
            if (released != null)
            {
                ExecuteEvents.Execute(released, data, ExecuteEvents.pointerUpHandler);
            }
            var clicked = Handler<IPointerClickHandler>(target);
            if (clicked != null)
            {
                ExecuteEvents.Execute(clicked, data, ExecuteEvents.pointerClickHandler);
            }
        }

        // Where an object of the world lies on the screen: the centre of its collider (or its position) under the
        // nearest-drawn camera that shows its layer.
        public static Vector2 ScreenPoint(GameObject target, out Camera shownBy)
        {
            var collider = target.GetComponent<Collider>() ?? target.GetComponentInChildren<Collider>();
            var point = collider != null ? collider.bounds.center : target.transform.position;
            shownBy = Camera.allCameras
                .Where(c => (c.cullingMask & (1 << target.layer)) != 0 && c.WorldToViewportPoint(point).z > (c.orthographic ? c.nearClipPlane : 0f))
                .OrderByDescending(c => c.depth).FirstOrDefault();
            return shownBy == null ? Vector2.zero : (Vector2)shownBy.WorldToScreenPoint(point);
        }

        static GameObject Handler<T>(GameObject target) where T : IEventSystemHandler
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                if (t.GetComponents<Component>().Any(c => c is T && (!(c is Behaviour) || ((Behaviour)c).enabled)))
                {
                    return t.gameObject;
                }
            }
            return null;
        }
    }
}
