/*
 * Builds one room menu entry for a Unity UI: a 750×202 sliced panel that works as a button, with a
 * round icon on its left edge, a bold outlined title and a wrapped description. BuildInitial only
 * creates the bare root and stores it in the inherited gameobject field. BuildHierarchy reads that
 * field, so it must run second: it attaches components to the root, creates four child objects and
 * configures every component. It also hands the icon image and both text components to the
 * RoomMenuItemViewModel on the root, whose CallPostAwake runs only after all of this is in place.
 */
namespace Services.GUIGenClass.Prefabs
{
    public class GenClassRoomMenuItem : GenClassTextPrefab
    {
        public GenClassRoomMenuItem()
        {
        }

        /// <summary>
        /// Creates only the root, with no components and no children; everything else waits for
        /// BuildHierarchy, which reads the gameobject field set here.
        /// </summary>
        public override void BuildInitial()
        {
            #region Add and setup GameObjects

            gameobject = new UnityEngine.GameObject("roomMenuItem");

            #endregion

        }

        public override void BuildHierarchy()
        {
            #region Get (and add) GameObject components
            // Root components: r1 is the panel background, r3 the clickable button over it, r2
            // reports the panel size to a parent layout, and r4 is the view model that later
            // receives the child widgets.
            UnityEngine.CanvasRenderer r0 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(gameobject);
            UnityEngine.UI.Image r1 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(gameobject);
            UnityEngine.UI.LayoutElement r2 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.LayoutElement>(gameobject);
            UnityEngine.UI.Button r3 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Button>(gameobject);
            Zallanex.ViewModels.RoomMenuItemViewModel r4 = TalriTec.Utils.GameObjectUtils.GetOrSet<Zallanex.ViewModels.RoomMenuItemViewModel>(gameobject);
            UnityEngine.RectTransform r5 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(gameobject);
            //--
            UnityEngine.GameObject go6 = new UnityEngine.GameObject("icon");
            go6.layer = 5;
            // The parent is set before any RectTransform values are written, so the explicit
            // anchor and offset values further down decide where each child finally sits.
            go6.transform.parent = gameobject.transform;
            UnityEngine.CanvasRenderer r7 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(go6);
            UnityEngine.UI.Image r8 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(go6);
            UnityEngine.RectTransform r9 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(go6);
            //--
            UnityEngine.GameObject go10 = new UnityEngine.GameObject("iconFrame");
            go10.layer = 5;
            // iconFrame is parented to icon, not to the root, so it stays centred on the icon
            // wherever the icon is placed.
            go10.transform.parent = go6.transform;
            UnityEngine.CanvasRenderer r11 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(go10);
            UnityEngine.UI.Image r12 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Image>(go10);
            UnityEngine.RectTransform r13 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(go10);
            //--
            UnityEngine.GameObject go14 = new UnityEngine.GameObject("title");
            go14.layer = 5;
            go14.transform.parent = gameobject.transform;
            UnityEngine.CanvasRenderer r15 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(go14);
            UnityEngine.UI.Text r16 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(go14);
            UnityEngine.UI.Outline r17 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Outline>(go14);
            UnityEngine.RectTransform r18 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(go14);
            //--
            UnityEngine.GameObject go19 = new UnityEngine.GameObject("description");
            go19.layer = 5;
            go19.transform.parent = gameobject.transform;
            UnityEngine.CanvasRenderer r20 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.CanvasRenderer>(go19);
            UnityEngine.UI.Text r21 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.UI.Text>(go19);
            UnityEngine.RectTransform r22 = TalriTec.Utils.GameObjectUtils.GetOrSet<UnityEngine.RectTransform>(go19);

            #endregion

            #region Add and setup GUI Event Handlers
            // Pointing the button at the root image makes the ColorTint transition set below tint
            // the whole panel, not one child.
            r3.targetGraphic = r1;
            r3.image = r1;
            // The view model gets the icon image and both texts as references, while the button
            // and background stay on the root only.
            r4.icon = r8;
            r4.title = r16;
            r4.description = r21;
            #endregion

            #region Setup GameObject components
            r0.isMask = false;
            r1.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.RoomMenuPanel3SliceHd);
            // Sliced type lets the panel sprite stretch to 750×202 while keeping its borders; the
            // fill settings that follow only matter for the Filled type and have no effect here.
            r1.type = UnityEngine.UI.Image.Type.Sliced;
            r1.preserveAspect = false;
            r1.fillCenter = true;
            r1.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
            r1.fillAmount = 1;
            r1.fillClockwise = true;
            r1.fillOrigin = 0;
            r1.eventAlphaThreshold = 1;
            r1.maskable = true;
            r1.useGUILayout = true;
            r2.ignoreLayout = false;
            // In LayoutElement a negative value leaves that size unset, so only the preferred
            // 750×202 is reported to a parent layout.
            r2.minWidth = -1;
            r2.minHeight = -1;
            r2.preferredWidth = 750;
            r2.preferredHeight = 202;
            r2.flexibleWidth = -1;
            r2.flexibleHeight = -1;
            r2.useGUILayout = true;
            r3.transition = UnityEngine.UI.Selectable.Transition.ColorTint;
            r3.interactable = true;
            r3.useGUILayout = true;
            r5.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            // Zero anchors and zero sizeDelta give the root no size of its own; its size is
            // carried by r2 instead.
            r5.anchorMax = new UnityEngine.Vector2(0, 0);
            r5.anchorMin = new UnityEngine.Vector2(0, 0);
            r5.offsetMax = new UnityEngine.Vector2(0, 0);
            r5.offsetMin = new UnityEngine.Vector2(0, 0);
            r5.sizeDelta = new UnityEngine.Vector2(0, 0);
            r5.anchoredPosition = new UnityEngine.Vector2(0, 0);
            r5.anchoredPosition3D = new UnityEngine.Vector3(0, 0, 0);
            r5.localScale = new UnityEngine.Vector3(1, 1, 1);
            //--
            r7.isMask = false;
            r8.type = UnityEngine.UI.Image.Type.Simple;
            r8.preserveAspect = false;
            r8.fillCenter = true;
            r8.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
            r8.fillAmount = 1;
            r8.fillClockwise = true;
            r8.fillOrigin = 0;
            r8.eventAlphaThreshold = 1;
            r8.maskable = true;
            r8.useGUILayout = true;
            r9.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            // Anchored to the middle of the item's left edge; with anchorMin equal to anchorMax,
            // sizeDelta is offsetMax minus offsetMin, 25 - (-25) = 50, and position 0 puts the
            // icon's centre on that edge point.
            r9.anchorMax = new UnityEngine.Vector2(0, 0.5f);
            r9.anchorMin = new UnityEngine.Vector2(0, 0.5f);
            r9.offsetMax = new UnityEngine.Vector2(25, 25);
            r9.offsetMin = new UnityEngine.Vector2(-25, -25);
            r9.sizeDelta = new UnityEngine.Vector2(50, 50);
            r9.anchoredPosition = new UnityEngine.Vector2(0, 0);
            r9.anchoredPosition3D = new UnityEngine.Vector3(0, 0, 0);
            r9.localScale = new UnityEngine.Vector3(1, 1, 1);
            //--
            r11.isMask = false;
            r12.sprite = GetSprite(Zallanex.Infrastructure.MainGuiHdAtlas.RoomMenuCircleHd);
            r12.type = UnityEngine.UI.Image.Type.Simple;
            r12.preserveAspect = false;
            r12.fillCenter = true;
            r12.fillMethod = UnityEngine.UI.Image.FillMethod.Radial360;
            r12.fillAmount = 1;
            r12.fillClockwise = true;
            r12.fillOrigin = 0;
            r12.eventAlphaThreshold = 1;
            r12.maskable = true;
            r12.useGUILayout = true;
            r13.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            // Centred on the icon and sized 112 - (-112) = 224 square, far larger than the 50 px
            // icon it surrounds; nothing here clips it to the icon.
            r13.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
            r13.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
            r13.offsetMax = new UnityEngine.Vector2(112, 112);
            r13.offsetMin = new UnityEngine.Vector2(-112, -112);
            r13.sizeDelta = new UnityEngine.Vector2(224, 224);
            r13.anchoredPosition = new UnityEngine.Vector2(0, 0);
            r13.anchoredPosition3D = new UnityEngine.Vector3(0, 0, 0);
            r13.localScale = new UnityEngine.Vector3(1, 1, 1);
            //--
            r15.isMask = false;
            r16.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
            r16.text = @"Название комнаты";
            r16.supportRichText = true;
            // Best fit is off, so the 10–40 range is ignored and the title always uses size 50;
            // lines beyond the rect height are cut by Truncate.
            r16.resizeTextForBestFit = false;
            r16.resizeTextMinSize = 10;
            r16.resizeTextMaxSize = 40;
            r16.alignment = UnityEngine.TextAnchor.MiddleCenter;
            r16.fontSize = 50;
            r16.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
            r16.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
            r16.lineSpacing = 1;
            r16.fontStyle = UnityEngine.FontStyle.Normal;
            r16.maskable = true;
            r16.useGUILayout = true;
            r17.effectColor = new UnityEngine.Color(0f, 0f, 0f, 1f);
            // Black outline offset by 2 px on each axis around the title glyphs, fading with the
            // text's own alpha.
            r17.effectDistance = new UnityEngine.Vector2(2f, -2f);
            r17.useGraphicAlpha = true;
            r17.useGUILayout = true;
            r18.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            // Stretched horizontally, point-anchored at mid height. Offsets (49.5, 34.5) to (0.5,
            // 101.5) give sizeDelta (0.5 - 49.5, 101.5 - 34.5) = (-49, 67), i.e. item width minus
            // 49 and 67 px tall, and anchoredPosition ((49.5 + 0.5) / 2, (34.5 + 101.5) / 2) =
            // (25, 68); the later assignments restate the same rect.
            r18.anchorMax = new UnityEngine.Vector2(1f, 0.5f);
            r18.anchorMin = new UnityEngine.Vector2(0f, 0.5f);
            r18.offsetMax = new UnityEngine.Vector2(0.5f, 101.5f);
            r18.offsetMin = new UnityEngine.Vector2(49.5f, 34.5f);
            r18.sizeDelta = new UnityEngine.Vector2(-49, 67);
            r18.anchoredPosition = new UnityEngine.Vector2(25f, 68f);
            r18.anchoredPosition3D = new UnityEngine.Vector3(25f, 68f, 0f);
            r18.localScale = new UnityEngine.Vector3(1, 1, 1);
            //--
            r20.isMask = false;
            r21.font = LoadAsset<UnityEngine.Font>("fonts/ttf/officinasanswincttbold");
            r21.text = @"Здесь можно перекусить в буфете и пообщаться с девушками из группы поддержки";
            r21.supportRichText = true;
            // Unlike the title, the description shrinks from 36 down to 20 to fit its 619×127 box
            // before truncation applies.
            r21.resizeTextForBestFit = true;
            r21.resizeTextMinSize = 20;
            r21.resizeTextMaxSize = 36;
            r21.alignment = UnityEngine.TextAnchor.UpperLeft;
            r21.fontSize = 36;
            r21.horizontalOverflow = UnityEngine.HorizontalWrapMode.Wrap;
            r21.verticalOverflow = UnityEngine.VerticalWrapMode.Truncate;
            r21.lineSpacing = 1;
            r21.fontStyle = UnityEngine.FontStyle.Normal;
            r21.maskable = true;
            r21.color = new UnityEngine.Color(0f, 0f, 0f, 1f);
            r21.useGUILayout = true;
            r22.pivot = new UnityEngine.Vector2(0.5f, 0.5f);
            // Point anchor at the centre: size (367.5 + 251.5, 30.5 + 96.5) = (619, 127), centre
            // at ((367.5 - 251.5) / 2, (30.5 - 96.5) / 2) = (58, -33); in a 750 px wide item this
            // starts 123.5 px in from the left edge, clear of the frame, and sits below the
            // title's 34.5–101.5 band.
            r22.anchorMax = new UnityEngine.Vector2(0.5f, 0.5f);
            r22.anchorMin = new UnityEngine.Vector2(0.5f, 0.5f);
            r22.offsetMax = new UnityEngine.Vector2(367.5f, 30.5f);
            r22.offsetMin = new UnityEngine.Vector2(-251.5f, -96.5f);
            r22.sizeDelta = new UnityEngine.Vector2(619, 127);
            r22.anchoredPosition = new UnityEngine.Vector2(58, -33);
            r22.anchoredPosition3D = new UnityEngine.Vector3(58, -33, 0);
            r22.localScale = new UnityEngine.Vector3(1, 1, 1);
            #endregion

            // Called last, after every reference and property assignment, so the view model starts
            // from the finished hierarchy; placing it before the reference assignments would leave
            // its icon, title and description unset when it runs.
            r4.CallPostAwake();
        }
    }
}
