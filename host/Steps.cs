using System;
using System.Collections.Generic;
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
            foreach (var text in t.GetComponents<Text>())
            {
                if (!string.IsNullOrEmpty(text.text))
                {
                    line += " \"" + text.text.Replace("\n", "\\n") + "\"";
                }
            }
            output.WriteLine(line);
            foreach (var child in Children(t))
            {
                Tree(child, depth + 1, output);
            }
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
                data.position = UnityPlayer.Pointer = ScreenPoint(target, out camera);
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
