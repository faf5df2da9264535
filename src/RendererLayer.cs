/*
 * A Unity component with no fields, callbacks or behavior of its own.
 */
using UnityEngine;

public class RendererLayer: MonoBehaviour {}
