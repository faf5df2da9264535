/*
 * Each frame this moves a cube to the mouse position, mapped into the square from -5 to 5 and
 * passed through a RubberDrag bounded by that square. Start must run before Update because Update
 * uses the drag object it creates.
 */
using System;
using TalriTec.Utils;
using UnityEngine;


public class RubberDragExample : MonoBehaviour
{
    private Transform cube;
    RubberDrag drag;
    public float force;
    public float maxRubber;
    void Start()
    {
        cube = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
        Rect rect = new Rect(-5f, -5f, 10f, 10f);
        drag = new RubberDrag(rect, 1, 1);
    }

    // Update is called once per frame
    void Update ()
    {
        // These are copied every frame, so changes made in the inspector take effect while the
        // scene runs.
        drag.Force = force;
        drag.MaxRubber = maxRubber;
        // Both axes are divided by the screen width. On a 1920 by 1080 screen, the mouse at
        // (960,540) maps to (5,2.8125), and after the shifts below it becomes (0,-2.1875).
        Vector2 position = Input.mousePosition / Screen.width * 10;
        position.x -= 5;
        position.y -= 5;
        Vector2 newPosition = drag.Apply(position);
        Log.Info("position {0},{1} => {2},{3}", position.x, position.y, newPosition.x, newPosition.y);
        cube.position = new Vector3(newPosition.x, newPosition.y, 0);
    }
}
