/*
 * Tags a GUI element with type, action and value enums plus an int identifier, and funnels its
 * callbacks into one EventHappend event whose argument is the component itself. The overloads fit
 * bool, float, string and text-validation callback shapes. Only the float overload stores
 * sliderValue and only the validation overload stores actualText, so listeners read those fields
 * off the sender.
 */
using System;
using UnityEngine;

public enum ActiveGUIControlValue { None, SwitchGUI, ID, Version, Password, Position, Conflict, EditorState, Login, X, Y, Z, Rotation, Control, Snap, Direction, Basis }
public enum ActiveGUIControlType
{
	Unknown = 0,
	UnityButton, UnitySlider,
	USEDynamicButton, USECheckBox, USESlicedRadioGroup, USESlider, USEUnityTextField, USEDynamicTextField, USEButton,
	NGUIButton, NGUISlider, SelectionCell, SortableListItem, BoardCell, BoardPiece, WordPlate, FBButton,
	Title, Image, Input, Slider, Button, Toggle
}

public enum ActiveGUIControlAction { None, Click, OpenNextScene, OpenNextGUI, Back, Process, ToggleValue, SetValue, AddText, Close, BackSpace, Block, Select, Change, Restore, Save, Decrease, Increase, ChangeAll, Flip }

public class ActiveGUIControl : MonoBehaviour
{
	public ActiveGUIControlType type;
	public ActiveGUIControlAction action;
	public ActiveGUIControlValue value;
	[EnumValue]public int identifier;
	public float sliderValue;
	public string actualText;

    public event Action<ActiveGUIControl> EventHappend;

    public void EventHandler(bool value)
    {
        this.EventHandler();
    }

    public void EventHandler(float value)
    {
        this.sliderValue = value;
        this.EventHandler();
    }

    public void EventHandler(string str)
    {
        this.EventHandler();
    }

    public void EventHandler()
    {
        if (this.EventHappend != null)
        {
            this.EventHappend(this);
        }
    }

    /// <summary>
    /// Has the signature of an input-field validation callback; returning addedChar unchanged lets
    /// every typed character through.
    /// </summary>
    public char EventHandler(string text, int charIndex, char addedChar)
    {
        this.actualText = text;
        if (this.EventHappend != null)
        {
            this.EventHappend(this);
        }
        return addedChar;
    }
}
