/*
 * Drives a native library through P/Invoke. Start initialises it with the screen size and then
 * draws once at the end of every frame. OnGUI forwards the first touch as down, move, up or cancel
 * codes, and the lifecycle methods pause, resume or destroy the native side.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

namespace PelraRel {
public class FunzayGL : MonoBehaviour {

const string funzayNativeModule = "funzay";

/// <summary>
/// Set when a touch begins and cleared when FzDirector_touch returns 0. Touches are forwarded only
/// while it is set.
/// </summary>
private bool inTouch;

[System.Runtime.InteropServices.DllImport (funzayNativeModule, EntryPoint = "FzDirector_init")]
private static extern void FzDirector_init (int width, int height);

[System.Runtime.InteropServices.DllImport (funzayNativeModule, EntryPoint = "FzDirector_draw")]
private static extern void FzDirector_draw ();

[System.Runtime.InteropServices.DllImport (funzayNativeModule, EntryPoint = "FzDirector_touch")]
private static extern int FzDirector_touch(int touchEvent, float x, float y);

[System.Runtime.InteropServices.DllImport (funzayNativeModule, EntryPoint = "FzDirector_state")]
private static extern int FzDirector_state(int state);

[System.Runtime.InteropServices.DllImport (funzayNativeModule, EntryPoint = "FzDirector_destroy")]
private static extern void FzDirector_destroy();
	
	
	IEnumerator Start() {
		FzDirector_init(Screen.width, Screen.height);
	    while (true) {
	        yield return new WaitForEndOfFrame();
	        FzDirector_draw();
	    }
	}

	void OnGUI() {
		// Uses only the first touch, and only during mouse-type GUI events.
		if (Event.current.isMouse && Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);

			int motionEvent = -1;
			switch (touch.phase) {
				case TouchPhase.Began: {
					motionEvent = 0; // down
					inTouch = true;
				} break;
				case TouchPhase.Moved: {
					motionEvent = 1; // move
				} break;
				case TouchPhase.Ended: {
					motionEvent = 2; // up
				} break;
				case TouchPhase.Canceled: {
					motionEvent = 3; // cancel
				} break;
				// Stationary touches are not forwarded.
				default: {
					return;
				}
			}

			if (inTouch) {
				// Y is flipped because Unity touch positions start at the bottom-left; e.g. on a
				// 1920-pixel-high screen, y=100 is sent as 1820.
				int result = FzDirector_touch(motionEvent, touch.position.x, Screen.height - touch.position.y);
				if (result == 0) {
					inTouch = false;
				}
			}
		}
	}

	void OnDestroy() {
		FzDirector_destroy();
	}

	void OnPauseGame() {
		FzDirector_state(1); // pause
	}

	void OnResumeGame() {
		FzDirector_state(0); // resume
	}
	
	private bool isInTouch() {
		return inTouch;
	}
}
} // PelraRel
