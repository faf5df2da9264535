/*
 * Builds and drives the room editor's uGUI panel. The constructor scans a parent object's
 * ActiveGUIControl children and keeps references to titles, inputs and toggles, chosen by each
 * control's type, value, action and identifier. It routes every control's event into HandleGUI,
 * which turns clicks, slider moves, toggles and edited fields into calls on RoomEditorMain or
 * RoomEditorContentSync. ReadPos parses the four numeric fields and pushes them to main, and
 * UpdatePos, FillData and UpdatePosInfo write main's values back. The mode stored by SetTitles
 * decides whether the z and r fields carry depth and rotation or width and height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TalriTec.EventModel;
using Zallanex.Utils;

public class RoomEditorGUI 
{
    private Text cellPositionText;
    private Text worldPositionText;
    private Text conflictsText;

    private Text objectTitle;
    private Text enterTitle;
    private GameObject roomIDPanel;


    public InputField idInput;
    private InputField xInput;
    private InputField yInput;
    private InputField zInput;
    private InputField rInput;
    /// <summary>
    /// Rotation preset fields keyed by their control identifier. Loading and saving index this
    /// dictionary with 0..Count-1, so the preset identifiers are expected to run from 0 without
    /// gaps.
    /// </summary>
    private Dictionary<int,InputField> rotationPresets;

    private InputField loginInput;
    private InputField passwordInput;
    private ActiveGUIControl loginBlock;

    private RoomEditorMain main;
    private Toggle moveCameraToggle;
    private Toggle snapToGrid;
    private List<Toggle> editorModeToggles;
    private List<Toggle> snapAnchors;
    /// <summary>
    /// Screen regions that CanGetTrough treats as covered by the panel.
    /// </summary>
    private List<RectTransform> blockPanels;
    /// <summary>
    /// Field label titles. SetTitles relabels those with identifier 2 and 3 per mode.
    /// </summary>
    private List<ActiveGUIControl> posSizeTitles;
    /// <summary>
    /// Last mode passed to SetTitles. ReadPos reads it to decide how to interpret the z and r
    /// fields.
    /// </summary>
    private RoomEditorMode mode;
    /// <summary>
    /// Identifier of the snap anchor toggle that is currently on. It starts at 0, so at start only
    /// the anchor with identifier 0 is checked.
    /// </summary>
    public int snapAnchor = 0;
    /// <summary>
    /// Set while ResetToggles switches other toggles off, so HandleGUI ignores the events those
    /// changes raise.
    /// </summary>
    private bool ignore;
    /// <summary>
    /// Labels for the third and fourth numeric fields in each mode. Visual, NPC and Mask share one
    /// array.
    /// </summary>
    private Dictionary<RoomEditorMode, string[]> modeTitles;

    public RoomEditorGUI(RoomEditorMain main, GameObject parent)
    {
        modeTitles = new Dictionary<RoomEditorMode, string[]>();
        modeTitles.Add(RoomEditorMode.CameraBorder, new string[] { "Width", "Height" });
        modeTitles.Add(RoomEditorMode.Job, new string[] { "StandX", "StandY" });
        var r = new string[] { "posZ", "rotate" };
        modeTitles.Add(RoomEditorMode.Visual, r);
        modeTitles.Add(RoomEditorMode.NPC, r);
        modeTitles.Add(RoomEditorMode.Mask, r);
        blockPanels = new List<RectTransform>();
        snapAnchors = new List<Toggle>();
        editorModeToggles = new List<Toggle>();
        posSizeTitles = new List<ActiveGUIControl>();
        rotationPresets = new Dictionary<int, InputField>();
        // Login results arrive through this event and are shown by CheckAccount.
        GlobalEvents.GetEvent<AdminkaEvent>().Subscribe(CheckAccount);
        this.main = main;

        // Each control is classified in turn. Its widget event is wired to item.EventHandler, and
        // then its EventHappend is wired to HandleGUI.
        foreach(var item in parent.GetComponentsInChildren<ActiveGUIControl>())
        {
            switch(item.type)
            {
                case ActiveGUIControlType.Title:
                    var text = item.GetComponent<Text>();
                    switch(item.value)
                    {
                        case ActiveGUIControlValue.ID:
                            roomIDPanel = item.gameObject;
                            break;
                        case ActiveGUIControlValue.Version:
                            // Shows the text of the EditorVersion TextAsset loaded from Resources.
                            var version = Resources.Load<TextAsset>("EditorVersion");
                            item.GetComponent<Text>().text = "Version: " + version.text;
                            break;
                        case ActiveGUIControlValue.None:
                            objectTitle = text;
                            break;
                        case ActiveGUIControlValue.Password:
                            enterTitle = text;
                            break;
                        case ActiveGUIControlValue.Position:
                            // Identifier 0 marks the cell-position label. Any other identifier
                            // marks the world-position label.
                            if (item.identifier == 0)
                            {
                                cellPositionText = text;
                            }
                            else
                            {
                                worldPositionText = text;
                            }
                            break;
                        case ActiveGUIControlValue.Conflict:
                            conflictsText = text;
                            break;
                        case ActiveGUIControlValue.EditorState:
                            posSizeTitles.Add(item);
                            break;
                    }
                    break;
                case  ActiveGUIControlType.Image:
                    switch(item.action)
                    {
                        case ActiveGUIControlAction.Block:
                            // The login overlay is kept separately so it can be hidden at the end.
                            // Every other Block image becomes a region checked by CanGetTrough.
                            if(item.value == ActiveGUIControlValue.Login)
                            {
                                loginBlock = item;
                            }
                            else
                            {
                                blockPanels.Add(item.GetComponent<RectTransform>());
                            }
                            break;
                    }
                    break;
                case ActiveGUIControlType.Input:
                    var input = item.GetComponent<InputField>();
                    input.onEndEdit.AddListener(item.EventHandler);
                    switch (item.value)
                    {
                        case ActiveGUIControlValue.X:
                            xInput = input;
                            break;
                        case ActiveGUIControlValue.Y:
                            yInput = input;
                            break;
                        case ActiveGUIControlValue.Z:
                            zInput = input;
                            break;
                        case ActiveGUIControlValue.Rotation:
                            // Select rotation inputs are the editable presets. The Change one is
                            // the live rotation field that ReadPos parses.
                            if (item.action == ActiveGUIControlAction.Select)
                            {
                                rotationPresets.Add(item.identifier, input);
                            }
                            else if (item.action == ActiveGUIControlAction.Change)
                            {
                                rInput = input;                                
                            }
                            break;
                        case ActiveGUIControlValue.ID:
                            idInput = input;
                            break;
                        case ActiveGUIControlValue.Login:
                            loginInput = input;
                            break;
                        case ActiveGUIControlValue.Password:
                            passwordInput = input;
                            break;
                    }
                    break;
                case ActiveGUIControlType.Slider:
                    var slider = item.GetComponent<Slider>();
                    slider.onValueChanged.AddListener(item.EventHandler);
                    break;
                case ActiveGUIControlType.Button:
                    var button = item.GetComponent<Button>();
                    button.onClick.AddListener(item.EventHandler);
                    break;
                case ActiveGUIControlType.Toggle:
                    var toggle = item.GetComponent<Toggle>();
                    toggle.onValueChanged.AddListener(item.EventHandler);
                    switch (item.value)
                    {
                        case ActiveGUIControlValue.Control:
                            moveCameraToggle = toggle;
                            break;
                        case ActiveGUIControlValue.EditorState:
                            editorModeToggles.Add(toggle);
                            // Mode toggles start unchecked. HandleGUI is only attached to this
                            // item at the end of the loop body, so this change does not reach
                            // HandleGUI.
                            toggle.isOn = false;
                            break;
                        case ActiveGUIControlValue.Snap:
                            switch (item.action)
                            {
                                case ActiveGUIControlAction.Change:
                                    snapToGrid = toggle;
                                    break;
                                case ActiveGUIControlAction.Select:
                                    toggle.isOn = item.identifier == snapAnchor;
                                    snapAnchors.Add(toggle);
                                    break;
                            }
                            break;
                    }
                    break;
                default:
                    break;
            }
            // Every control, whatever its type, reports to HandleGUI.
            item.EventHappend += HandleGUI;
        }
     
        // Saved values are restored only after the loop, because the input fields are only known
        // once every control has been classified.
        if (PlayerPrefs.HasKey("EditorLogin"))
        {
            SetText(loginInput, PlayerPrefs.GetString("EditorLogin"));
        }

        if (PlayerPrefs.HasKey("EditorPassword"))
        {
            SetText(passwordInput, PlayerPrefs.GetString("EditorPassword"));
        }
        
        if(PlayerPrefs.HasKey("EditorLastRoomID"))
        {
            SetText(idInput, PlayerPrefs.GetInt("EditorLastRoomID").ToString());
        }

        // Presets are stored as numbers joined by semicolons. Part i goes to the preset with
        // identifier i, and parts that do not parse as float are skipped, leaving that preset's
        // text unchanged.
        if (PlayerPrefs.HasKey("EditorRotationPresets"))
        {
            var pref = PlayerPrefs.GetString("EditorRotationPresets");
            var separators = new string[] { ";"};
            var parts = pref.Split(separators,System.StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                float v;
                if (float.TryParse(parts[i], out v))
                {
                    rotationPresets[i].text = v.ToString();
                }
            }
        }
        else
        {
            // With no saved presets, they are spaced 45 degrees apart from -135. For example,
            // eight presets get -135, -90, -45, 0, 45, 90, 135, 180.
            var value = -135f;
            for (int i = 0; i <  rotationPresets.Count; i++)
            {
                rotationPresets[i].text = value.ToString();
                value += 45;
            }
        }

        loginBlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Whether the camera-control toggle is on.
    /// </summary>
    public bool MoveCamera { get { return moveCameraToggle.isOn; } }
    /// <summary>
    /// Current state of the snap-to-grid toggle.
    /// </summary>
    public bool Snap { get { return snapToGrid.isOn; } }

    /// <summary>
    /// Returns false when pos falls inside the bounds that uGUITools.GetBounds reports for any
    /// block panel, and true otherwise, including when there are no panels.
    /// </summary>
    public bool CanGetTrough(Vector2 pos)
    {
        for (int i = 0; i < blockPanels.Count; i++)
        {                    
            if(BRARIMEX.Utility.uGUITools.GetBounds(blockPanels[i]).Contains(pos))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Writes each preset that parses as float, followed by ';'. Unparsable entries are dropped,
    /// which shifts later values down on reload: texts "10", "abc", "30" save as "10;30;", and on
    /// load give preset 0 = 10 and preset 1 = 30.
    /// </summary>
    void SaveRotationPresets()
    {
        var pref = string.Empty;
        for (int i = 0; i < rotationPresets.Count; i++)
        {
            float v;
            if (float.TryParse(rotationPresets[i].text, out v))
            {
                pref += v.ToString() + ";";
            }
        }
        PlayerPrefs.SetString("EditorRotationPresets", pref);
    }

    void SetText(Text textComponent, string text)
    {
        textComponent.text = text;
    }

    /// <summary>
    /// Writes through the InputField extension SetText rather than the text property.
    /// </summary>
    void SetText(InputField input, string text)
    {
        input.SetText(text);
    }

    public void UpdateConflicts(string text)
    {
        SetText(conflictsText, text);
    }

    /// <summary>
    /// The int casts truncate toward zero: 3.7 becomes 3 and -0.5 becomes 0.
    /// </summary>
    public void UpdatePosInfo(float isoX, float isoY, float worldX, float worldY)
    {
        SetText(cellPositionText, string.Format("{0} x {1}", (int)isoX, (int)isoY));
        SetText(worldPositionText, string.Format("{0} x {1}", (int)worldX, (int)worldY));
    }


    //Login
    void CheckAccount(AdminkaEventArgs eventArgs)
    {
        // Shows the outcome of the login attempt. On success it switches main from the login panel
        // to the room panel.
        SetText(enterTitle, eventArgs.success ? "Ok!" : "Failed!");
        if(eventArgs.success)
        {
            main.loginPanel.SetActive(false);
            main.roomPanel.SetActive(true);
        }
    }

    void HandleInputs(ActiveGUIControl control)
    {
    }

    void HandleGUI(ActiveGUIControl control)
    {
        // Events raised while ResetToggles is unchecking the other toggles in a group stop here.
        if(ignore)
        {
            return;
        }

        switch(control.type)
        {
            case ActiveGUIControlType.Slider:                
                // The slider's identifier selects the layer whose alpha main changes.
                main.SetAlpha(control.identifier, control.sliderValue);
                break;
            case ActiveGUIControlType.Button:
                switch (control.value)
                {
                    case ActiveGUIControlValue.Direction:
                        main.SetDirection(control.identifier);
                        break;
                    case ActiveGUIControlValue.Conflict:
                        main.SelectFirstConflict();
                        break;
                    case ActiveGUIControlValue.ID:
                        switch(control.action)
                        {
                            case ActiveGUIControlAction.Restore:
                                main.Restore();
                                break;
                            case ActiveGUIControlAction.Save:
                                // Room loading needs an integer ID. The ID panel is hidden only if
                                // main.LoadRoom reports success.
                                int roomId;
                                if(int.TryParse(idInput.text, out roomId) && main.LoadRoom(roomId))
                                {
                                    roomIDPanel.SetActive(false);
                                }
                                break;
                        }
                        break;
                    case ActiveGUIControlValue.Basis:
                        switch (control.action)
                        {
                            case ActiveGUIControlAction.Decrease:
                                main.ClearBasis(main.selectedRoomVisualInfo);
                                break;
                            case ActiveGUIControlAction.Increase:
                                main.AutoBasis(main.selectedRoomVisualInfo);
                                break;
                            case ActiveGUIControlAction.ChangeAll:
                                main.AutoBasisAll();
                                break;
                        }
                        break;
                    case ActiveGUIControlValue.Z:
                        // A non-negative identifier is a fixed Z value that is written into the
                        // field. Main is also told whether that value is 0.
                        if(control.identifier >= 0)
                        {
                            main.UpdateZ(control.identifier, control.identifier == 0);
                            SetText(zInput, control.identifier.ToString());
                        }
                        else
                        {
                            // Negative identifiers step the field by one. For example, "5" with
                            // Decrease gives 4. If the field does not parse, z stays 0, the text
                            // is left as is, and UpdateZ(0) is still called.
                            var sign = control.action == ActiveGUIControlAction.Increase ? 1 : -1;
                            var z = 0;
                            if (int.TryParse(zInput.text, out z))
                            {
                                z += sign;
                                SetText(zInput, z.ToString());
                            }
                            main.UpdateZ(z);
                        }
                        break;
                    case ActiveGUIControlValue.Password:
                        // If either field is exactly "root", the click does nothing.
                        if(loginInput.text == "root" || passwordInput.text == "root")
                        {
                            return;
                        }

                        // Credentials are copied to RoomEditorContentSync's static fields and to
                        // PlayerPrefs before Login, and the constructor restores them from
                        // PlayerPrefs on the next run.
                        RoomEditorContentSync.login = loginInput.text;
                        RoomEditorContentSync.password = passwordInput.text;
                        PlayerPrefs.SetString("EditorLogin", RoomEditorContentSync.login);
                        PlayerPrefs.SetString("EditorPassword", RoomEditorContentSync.password);
                        RoomEditorContentSync.Login();
                        break;
                    default:
                        switch (control.action)
                        {
                            case ActiveGUIControlAction.Save:
                                // Disabling the button after BeginSave blocks repeat clicks on it.
                                RoomEditorContentSync.BeginSave();
                                var button = control.GetComponent<Button>();
                                button.interactable = false;
                                break;
                            case ActiveGUIControlAction.Flip:
                                // Only value X flips horizontally. Any other value flips
                                // vertically.
                                if (control.value == ActiveGUIControlValue.X)
                                {
                                    main.FlipX();
                                }
                                else
                                {
                                    main.FlipY();
                                }
                                break;

                            case ActiveGUIControlAction.Increase:
                            case ActiveGUIControlAction.Decrease:

                                // Steps X, Y or the rotation field by one using integer parsing. A
                                // rotation such as "22.5" fails to parse, so it is left unchanged,
                                // but ReadPos still runs.
                                var sign = control.action == ActiveGUIControlAction.Increase ? 1 : -1;
                                var input = default(InputField);
                                switch (control.value)
                                {
                                    case ActiveGUIControlValue.X:
                                        input = xInput;
                                        break;
                                    case ActiveGUIControlValue.Y:
                                        input = yInput;
                                        break;
                                    case ActiveGUIControlValue.Rotation:
                                        input = rInput;
                                        break;
                                }

                                var pos = 0;
                                if (int.TryParse(input.text, out pos))
                                {
                                    pos += sign;
                                    SetText(input, pos.ToString());
                                }
                                // Pushes every field to main, not only the one that changed.
                                ReadPos();
                                break;

                            case ActiveGUIControlAction.Change:
                                switch (control.value)
                                {
                                    case ActiveGUIControlValue.Rotation:
                                        // Copies the clicked preset into the rotation field,
                                        // applies it through ReadPos, and saves all presets, so
                                        // edits made to preset fields persist once any preset is
                                        // used.
                                        SetText(rInput, rotationPresets[control.identifier].text);
                                        ReadPos();
                                        SaveRotationPresets();
                                        break;
                                }
                                break;
                        }
                    break;
                }
                break;
            case ActiveGUIControlType.Input:
                // Any edited input field reapplies all fields through ReadPos.
                ReadPos();
                break;
            case ActiveGUIControlType.Toggle:
                var toggle = control.GetComponent<Toggle>();
                switch (control.value)
                {
                    case ActiveGUIControlValue.EditorState:
                        // Unchecking a mode toggle, or an identifier outside Mask, CameraBorder
                        // and Job, falls back to Visual mode.
                        var modeToSwitch = RoomEditorMode.Visual;
                        if (toggle.isOn)
                        {
                            switch ((EditorModeIndex)control.identifier)
                            {
                                case EditorModeIndex.Mask:
                                    modeToSwitch = RoomEditorMode.Mask;
                                    break;
                                case EditorModeIndex.CameraBorder:
                                    modeToSwitch = RoomEditorMode.CameraBorder;
                                    break;
                                case EditorModeIndex.Job:
                                    modeToSwitch = RoomEditorMode.Job;
                                    break;
                            }
                            // Keeps the mode toggles exclusive by switching the others off.
                            ResetToggles(toggle, editorModeToggles);
                        }
                        // Titles are set before main switches, and SetTitles also stores the mode
                        // that ReadPos depends on.
                        SetTitles(modeToSwitch);
                        main.SwitchMode(modeToSwitch);
                        break;
                    case ActiveGUIControlValue.Snap:
                        switch (control.action)
                        {
                            case ActiveGUIControlAction.Change:
                                // Syncs main.dragUtil with the grid-snap toggle.
                                main.dragUtil.Snap = snapToGrid.isOn;
                                break;
                            case ActiveGUIControlAction.Select:
                                // Only the anchor being switched on acts. It records its
                                // identifier, tells main to update snap rotation, and unchecks the
                                // other anchors. Switching an anchor off changes nothing.
                                if (toggle.isOn)
                                {
                                    snapAnchor = control.identifier;
                                    main.UpdateSnapRotation();
                                    ResetToggles(toggle, snapAnchors);
                                }
                                break;
                        }
                        break;
                }
                break;
        }
    }

    void SetTitles(RoomEditorMode mode)
    {
        this.mode = mode;
        // Every mode SetTitles receives from HandleGUI (Visual, Mask, CameraBorder or Job) has an
        // entry in modeTitles.
        var titles = modeTitles[mode];
        for(int i = 0; i < posSizeTitles.Count; i++)
        {
            var item = posSizeTitles[i];
            var text = item.GetComponent<Text>();
            // Identifiers 0 and 1 keep fixed labels. Only the third and fourth field labels depend
            // on the mode.
            switch(item.identifier)
            {
                case 0:
                case 1:
                    break;
                case 2:
                    text.text = titles[0];
                    break;
                case 3:
                    text.text = titles[1];
                    break;
            }
        }
    }

    /// <summary>
    /// Each uncheck can raise a toggle event. The ignore flag is cleared only after the loop, so
    /// the whole group is reset without re-entering HandleGUI.
    /// </summary>
    void ResetToggles(Toggle selectedToggle, List<Toggle> toggles)
    {
        ignore = true;
        for(int i = 0; i < toggles.Count; i++)
        {
            if(toggles[i] != selectedToggle)
            {
                toggles[i].isOn = false;
            }
        }
        ignore = false;
    }

    void ReadPos()
    {       
        var x = 0;
        var y = 0;
        // In CameraBorder mode, the z and r fields hold width and height. Nothing is sent unless
        // all four parse as integers.
        if (mode == RoomEditorMode.CameraBorder)
        {
            var w = 0;
            var h = 0;
            if (int.TryParse(xInput.text, out x) &&
                int.TryParse(yInput.text, out y) &&
                int.TryParse(zInput.text, out w) &&
                int.TryParse(rInput.text, out h))
            {
                main.HandleInputChange(x, y, w, h);
            }
        }
        else
        {
            // Outside CameraBorder, Z and rotation are applied on their own first, so either can
            // take effect even if X or Y does not parse.
            var z = 0;
            if (int.TryParse(zInput.text, out z))
            {
                main.UpdateZ(z);
            }

            var r = 0f;
            if (float.TryParse(rInput.text, out r))
            {
                main.UpdateRotation(r);
            }            

            if(int.TryParse(xInput.text, out x)
                && int.TryParse(yInput.text, out y))
            {
                // A z or r that failed to parse reaches main as 0, because TryParse sets its out
                // value to 0 on failure.
                main.HandleInputChange(x, y, z, r);
            }
        }
    }

    /// <summary>
    /// Mirrors CameraBorder layout: width goes into the z field and height into the rotation field.
    /// </summary>
    public void UpdatePos(float x, float y, float w, float h)
    {
        SetText(xInput, x.ToString());
        SetText(yInput, y.ToString());
        SetText(zInput, w.ToString());
        SetText(rInput, h.ToString());
    }

    public void UpdatePos(Rect rect)
    {
        UpdatePos(rect.x, rect.y, rect.width, rect.height);
    }

    /// <summary>
    /// Point variant. It fills X and Y and shows the selected visual's forced Z order. The Z field
    /// is cleared when no visual is selected, and the rotation field is left untouched.
    /// </summary>
    public void UpdatePos(Vector2 vector2)
    {
        SetText(xInput, vector2.x.ToString());
        SetText(yInput, vector2.y.ToString());
        if(main.selectedRoomVisualInfo == null)
        {
            SetText(zInput, string.Empty);
        }
        else
        {
            SetText(zInput, main.selectedRoomVisualInfo.forcedZOrder.ToString());
        }
    }

    /// <summary>
    /// Centred by default. Pass left to align the title to the left.
    /// </summary>
    public void SetTitle(string title, bool left = false)
    {
        SetText(objectTitle, title);
        objectTitle.alignment = left? TextAnchor.MiddleLeft : TextAnchor.MiddleCenter;
    }

    /// <summary>
    /// Sets the title centred and fills all four fields, using the same field mapping as UpdatePos.
    /// </summary>
    public void FillData(string title, float x, float y, float w, float h)
    {
        SetTitle(title);
        SetText(xInput, x.ToString());
        SetText(yInput, y.ToString());
        SetText(zInput, w.ToString());
        SetText(rInput, h.ToString());
    }
}

/// <summary>
/// Composite event type that carries EditorGUIRequsetArgs.
/// </summary>
public class EditorGUIRequset : CompositeEvent<EditorGUIRequsetArgs> { };

public class EditorGUIRequsetArgs
{
    /// <summary>
    /// The GUI control the request came from.
    /// </summary>
    public ActiveGUIControl source;
}
