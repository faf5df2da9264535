/*
 * Easing delegate that maps a progress value t to an eased value.
 */
using UnityEngine;

public delegate float OneEase(float t);
