/*
 * Builds and drives the city map camera. The constructor replaces the cameras under sceneTopLevel
 * with a new mapCamera and places it from the map's cameraPos string. It also hooks up pointer
 * input, the per-frame MainUpdate and the focus events. While nothing locks it, each update lets
 * StrategicCameraMove move the camera, and every tween sets lockManualUpdate to suspend that. A
 * LocationClickedEvent starts a focus tween that tilts the camera down, drives the perspective
 * switcher and publishes progress and completion events, and the BackToMap command plays the
 * reverse. Dispose removes the update and pointer handlers and destroys the created objects.
 */
namespace Zallanex.ViewModels.World.CityMap
{
    using System;
    using System.Globalization;

    using TalriTec.EventModel;
    using TalriTec.EventModelUtils;
    using TalriTec.CameraTools;
    using TalriTec.Interactive;
    using TalriTec.Utils;

    using Holoville.HOTween;
    using Holoville.HOTween.Core;

    using Zallanex.Infrastructure;
    using Zallanex.Events;
    using Zallanex.Managers;

    using UnityEngine;
    using UnityEngine.EventSystems;

    public class MapCameraController : IDisposable, ICameraController
    {
        /// <summary>
        /// Duration in seconds shared by the move tweens and the focus tweens.
        /// </summary>
        private float tweenDuration = 0.75f;
        /// <summary>
        /// The constructor overwrites this with the pitch from the map data; with minRotation it
        /// bounds the pitch that OrbitCamera_ sets.
        /// </summary>
        private float maxRotation = 50.58f;
        private float minRotation = 30.0f;
        private float startOrtSize = 1;

        /// <summary>
        /// Location widths in this range map linearly onto endOrtSize between endOrtSizeMin and
        /// endOrtSizeMax.
        /// </summary>
        private float locationWidthMax = 2.2f;
        private float locationWidthMin = 0.5f;

        private float endOrtSizeMin = 0.4f;
        private float endOrtSizeMax = 0.95f;

        /// <summary>
        /// Holds the 0..1 focus progress that the focus tween animates and that OrbitCamera_ and
        /// FocusCameraStep read.
        /// </summary>
        private FloatAnimator anime_;
        private ISceneInput sceneInput_;
        private IAudioManager audioManager_;
        private Transform cameraTransform_;
        private GameObject cameraGameObject_;
        private StrategicCameraMove strategicCamera;
        private Tweener moveTween_;
        private Tweener focusTween_;
        /// <summary>
        /// Set by every tween, and cleared only by FocusCameraStep after a zoom-out, so manual
        /// camera movement stays off while a location is focused.
        /// </summary>
        private bool lockManualUpdate;
        private bool externalLock;
        private bool willGotFocus;
        private IPersistenceService persistenceService_;
        private IEventAggregator eventAggregator_;
        private Playfield playfield_;

        private float deltaRotation;
        /// <summary>
        /// Map-view position saved before flying to a location; the zoom-out blends back to it.
        /// </summary>
        private Vector3 lastCameraPos;
        private Vector3 startCameraPos;
        /// <summary>
        /// True only for the lose-focus tween, when the camera height is blended back as well.
        /// </summary>
        private bool restoreHeight;

        /// <summary>
        /// Size reached at full focus; each TweenCameraTo(pos, size) call recomputes it.
        /// </summary>
        private float endOrtSize = 0.6f;
        private CameraPerspectiveSwitcher perspectiveSwitcher_;

        private GameObject mapSettings;
        
        private ICommand backToMapRequset;

        /// <summary>
        /// A helper pair that finds a point 10 units behind a target along a 30-degree pitch.
        /// </summary>
        Transform distanceCalculatorBase;
        Transform distanceCalculatorTarget;

        public MapCameraController(Zallanex.DataLayer.GeneratedAmf.Maps map)
        {
            distanceCalculatorBase = new GameObject("distanceCalculatorBase").transform;
            distanceCalculatorTarget = new GameObject("distanceCalculatorTarget").transform;
            // Parenting the target to the base makes the target's world position follow the base's
            // rotation.
            distanceCalculatorTarget.parent = distanceCalculatorBase;

            this.anime_ = new FloatAnimator();
            this.eventAggregator_ = NiftyInsert.Get<IEventAggregator>();
            this.sceneInput_ = NiftyInsert.Get<ISceneInput>();
            this.audioManager_ = NiftyInsert.Get<IAudioManager>();
            this.playfield_ = NiftyInsert.Get<Playfield>();

            var root = GameObject.Find("sceneTopLevel");
            if (root != null)
            {
                root.transform.parent = this.playfield_.gameObject.transform;
            }

            distanceCalculatorBase.parent = root.transform;

            var cameras = root.GetComponentsInChildren<Camera>();
            
            //Destroy other cameras
            foreach (var subCamera in cameras)
            {
                // Cameras that came with the scene are destroyed at once, so mapCamera is the only
                // camera under the root.
                UnityEngine.Object.DestroyImmediate(subCamera.gameObject);
            }

            cameraGameObject_ = new GameObject("mapCamera");
            cameraTransform_ = cameraGameObject_.transform;
            cameraTransform_.parent = root.transform;

            var camera = cameraGameObject_.AddComponent<Camera>();
            camera.depth = 25;

            var switcher = cameraGameObject_.AddComponent<CameraPerspectiveSwitcher>();

            this.sceneInput_.SceneRaycaster =
                cameraGameObject_.AddComponent<PhysicsRaycaster>();

            // Starts at 0, the same value the zoom-out tween returns it to.
            switcher.OrthographicPower = 0;
            this.playfield_.GameCamera = camera;

            // cameraPos holds six comma-separated numbers that may carry 'f' suffixes: the x, y
            // and z position, then the x, y and z Euler angles. For example,
            // "1.5f,10f,-3f,50f,0f,0f" gives position (1.5, 10, -3) and pitch 50. Invariant
            // culture makes '.' the decimal point in any locale, and fewer than six entries
            // throws.
            var posString = map.cameraPos.Replace("f", string.Empty);
            var row = posString.Split(new[] { "," }, StringSplitOptions.None);
            this.cameraTransform_.position = new Vector3(
                float.Parse(row[0], CultureInfo.InvariantCulture), 
                float.Parse(row[1], CultureInfo.InvariantCulture), 
                float.Parse(row[2], CultureInfo.InvariantCulture));
            this.cameraTransform_.localEulerAngles = new Vector3(
                float.Parse(row[3], CultureInfo.InvariantCulture), 
                float.Parse(row[4], CultureInfo.InvariantCulture), 
                float.Parse(row[5], CultureInfo.InvariantCulture));

            // With a map pitch of 50, deltaRotation is 20, which is the tilt span used by
            // OrbitCamera_.
            maxRotation = cameraTransform_.localEulerAngles.x;
            
            deltaRotation = maxRotation - minRotation;

            this.persistenceService_ = NiftyInsert.Get<IPersistenceService>();
            // A saved position is used only when it is non-zero and its y exactly equals the map
            // camera's height, so positions saved at another height are ignored.
            if (persistenceService_.Data.MapData.CameraPosition != Vector3.zero)
            {
                var pPos = persistenceService_.Data.MapData.CameraPosition;
                if (pPos.y == cameraTransform_.position.y)
                {
                    cameraTransform_.position = pPos;
                }
            }

            this.perspectiveSwitcher_ = switcher;
            this.perspectiveSwitcher_.OrthographicPower = 0;

            camera.fieldOfView = 60;
            // Each line clears one named layer's bit so the camera does not draw it. NameToLayer
            // returns -1 for an unknown name, -1 % 32 stays -1, and C# masks the shift count, so
            // the result is 1 << 31.
            camera.cullingMask = camera.cullingMask & (int)(~(1 << (LayerMask.NameToLayer("UI") % 32)));
            camera.cullingMask = camera.cullingMask & (int)(~(1 << (LayerMask.NameToLayer("Avatar") % 32)));
            camera.cullingMask = camera.cullingMask & (int)(~(1 << (LayerMask.NameToLayer("Particle Layer") % 32)));
            camera.cullingMask = camera.cullingMask & (int)(~(1 << (LayerMask.NameToLayer("Logic") % 32)));

            this.sceneInput_.PointerDown += this.HandleMouseDown;
            this.sceneInput_.PointerUp += this.HandleMouseUp;

            // Paired with GlobalUnsubscribe in Dispose.
            OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(this.HandleUpdate);

            // An existing mapSettings object is reused, otherwise one is instantiated from the
            // pool's prefab; either way Dispose destroys it.
            var currentMap = GameObject.Find("mapSettings");
            if (currentMap == null)
            {
                mapSettings = (GameObject)GameObject.Instantiate(ObjectPoolManager.Instance.mapSettings);
            }
            else
            {
                mapSettings = currentMap;
            }

            this.strategicCamera = new StrategicCameraMove(camera, cameraTransform_, 13);

            strategicCamera.BoundsCollider = GameObjectUtils.FindChild(mapSettings, "Bounds").GetComponent<MeshCollider>();

            this.eventAggregator_.GetEvent<LocationClickedEvent>().Subscribe(this.PlayGotFocusAnimation);
            this.eventAggregator_.GetEvent<ChangeLockUserInterface>().Subscribe(ChangeLock);

            // The command is registered globally and unregistered in Dispose.
            this.backToMapRequset = new DelegateCommand(OnBackToMapRequest);
            
            GlobalCommands.BackToMap.RegisterCommand(this.backToMapRequset);
        }

        private void OnBackToMapRequest()
        {
            this.PlayLostFocusAnimation();
        }

        private void HandleMouseDown(object sender, PointerEventArgs e)
        {
            this.strategicCamera.Pressed = true;
        }

        private void HandleMouseUp(object sender, PointerEventArgs e)
        {
            if (strategicCamera != null)
            {
                strategicCamera.Pressed = false;
            }
        }

        private void HandleUpdate()
        {
            // Manual movement is skipped during tweens and focus, while the user interface lock is
            // on, and after Dispose has cleared the camera object.
            if (this.lockManualUpdate || externalLock || cameraGameObject_ == null)
            {
                return;
            }
            strategicCamera.AutoUpdate();
        }


        public void TweenCameraTo(GameObject gameObject, Action onComplete = null)
        {
            // A size of 0 takes the projecting branch, keeping the current pitch. It also yields
            // endOrtSize 0.4 + 0.55 * (-0.5 / 1.7), about 0.24.
            TweenCameraTo(gameObject.transform.position, 0);
            // Registers HandleTweenComplete again, passing onComplete as its parameter;
            // HandleTweenComplete then runs it.
            moveTween_.ApplyCallback(CallbackType.OnComplete, HandleTweenComplete, onComplete);
        }

        public void TweenCameraTo(Vector3 pos, float size)
        {
            // Examples: size 2.2 gives camSize 1 and endOrtSize 0.95, size 0.5 gives 0.4, and size
            // 1.35 gives 0.675. Sizes outside the range extrapolate.
            var deltaCamSize = locationWidthMax - locationWidthMin;
            var camSize = (size - locationWidthMin) / deltaCamSize;
            var deltaEndSize = endOrtSizeMax - endOrtSizeMin;
            endOrtSize = endOrtSizeMin + deltaEndSize * camSize;

            Vector3 targetPoint;
            // Focusing a location first saves the current map position, which the zoom-out
            // restores. The base is then placed at pos with a 30-degree pitch, and the target is
            // read 10 units back along its local -z. A camera at that point with pitch 30, the
            // pitch OrbitCamera_ reaches at full focus, looks at pos.
            if (size > 0) 
            {
                lastCameraPos = cameraTransform_.position;
                persistenceService_.Data.MapData.CameraPosition = lastCameraPos;
                persistenceService_.Dirty();

                distanceCalculatorBase.transform.position = pos;
                distanceCalculatorBase.transform.eulerAngles = new Vector3(30, 0, 0);
                distanceCalculatorTarget.localPosition = new Vector3(0, 0, -10);

                targetPoint = distanceCalculatorTarget.position;
            }
            else 
            {
                // Steps back along the current view ray from pos until the height equals the
                // camera's height, so the camera looks at pos without tilting. This needs a
                // non-zero forward.y.
                targetPoint = pos + (cameraTransform_.forward * (cameraTransform_.position.y - pos.y) / cameraTransform_.forward.y);
                persistenceService_.Data.MapData.CameraPosition = targetPoint;
                persistenceService_.Dirty();
            }

            TweenCameraTo(targetPoint);
        }

        public void TweenCameraTo(Vector3 pos)
        {
            // Any earlier move tween is killed first, so only one tween drives the position.
            lockManualUpdate = true;

            if (moveTween_ != null)
            {
                moveTween_.Kill();
                moveTween_ = null;
            }

            moveTween_ = HOTween.To(
                 this.cameraTransform_,
                 tweenDuration,
                 new TweenParms()
                    .Prop("position", pos)
                    .Ease(EaseType.EaseInOutQuad)
                    .OnComplete(HandleTweenComplete));
        }

        private void HandleTweenComplete(TweenEvent evt)
        {
            strategicCamera.Reset(true);

            // The Action given through ApplyCallback arrives as the first parameter and runs only
            // when present.
            if (((object[])evt.parms).Length > 0 && ((object[])evt.parms)[0] != null)
            {
                var action = (Action)((object[])evt.parms)[0];
                action();
            }
        }

        private void PlayLostFocusAnimation()
        {
            lockManualUpdate = true;
            FocusTween(false);
        }

        private void PlayGotFocusAnimation(LocationClickedEventArgs obj)
        {
            lockManualUpdate = true;
            FocusTween(true);
        }

        private void FocusTween(bool toGotFocus)
        {
            willGotFocus = toGotFocus;
            // Captured as the start point for the height blend in OrbitCamera_.
            startCameraPos = cameraTransform_.position;

            // A sound failure is only logged, so the tween still starts.
            try
            {
                audioManager_.PlaySoundByCode("general_zoom_out_1");
            }
            catch (System.Exception e)
            {
                Log.Error(Exceptions.FullMessage(e));
                Log.Error("Alex, pocheni offline blyeat'");
            }

            // anime_ tweens from its current value to this target, so a reversal in mid-zoom
            // continues from where the previous tween stopped.
            float value = toGotFocus ? 1 : 0;

            restoreHeight = !toGotFocus;

            // The previous focus tween is killed so two tweens never drive anime_ at once.
            if (focusTween_ != null)
                focusTween_.Kill();

            var parms = new TweenParms()
                .Prop("value", value)
                .Ease(EaseType.EaseInOutQuad)
                .OnComplete(FocusCameraStep)
                .OnUpdate(OrbitCamera_);

            focusTween_ = HOTween.To(anime_, tweenDuration, parms);
        }

        private void ChangeLock(ChangeLockUserInterfaceArgs obj)
        {
            externalLock = obj.Lock;
        }

        public void Dispose()
        {
            Debug.Log("Dispose MapCameraController");

            OneSceneOnlyEvent<MainUpdate>.GlobalUnsubscribe(this.HandleUpdate);

            // Cleared first, so calls from a still-running focus tween return early in
            // OrbitCamera_.
            cameraTransform_ = null;

            strategicCamera.Destroy();
            strategicCamera = null;

            UnityEngine.Object.DestroyImmediate(mapSettings);
            mapSettings = null;

            UnityEngine.Object.DestroyImmediate(cameraGameObject_);
            cameraGameObject_ = null;

            this.sceneInput_.PointerDown -= this.HandleMouseDown;
            this.sceneInput_.PointerUp -= this.HandleMouseUp;

            GlobalCommands.BackToMap.UnregisterCommand(this.backToMapRequset);
        }

        public void SetCameraPosition(Vector3 pos)
        {
            this.cameraTransform_.position = pos;
        }

        private void FocusCameraStep(TweenEvent data)
        {
            // A value of 1 means the zoom-in finished. The lock then stays on while focused and is
            // released after a zoom-out. The published flag is read by MapLocationViewModel as
            // GotFocus.
            var willFocusOut = anime_.value == 1;

            strategicCamera.Reset(true);
            lockManualUpdate = willFocusOut;
            eventAggregator_
                .GetEvent<MapLocationFocusChangeEvent>()
                .Publish(new MapLocationFocusChangeEventArgs(willFocusOut));
        }

        private void OrbitCamera_(TweenEvent data)
        {
            if (cameraTransform_ == null)
                return;

            var value = anime_.value;
            // With maxRotation 50, value 0 gives a pitch of 50, 0.5 gives 40 and 1 gives 30.
            cameraTransform_.eulerAngles = new Vector3(minRotation + deltaRotation * (1 - value), 0, 0);
            if (restoreHeight)
            {
                // During the zoom-out the position blends from where the tween started back to
                // lastCameraPos as the value falls from 1 to 0.
                cameraTransform_.position = Vector3.Lerp(startCameraPos, lastCameraPos, 1 - value);
            }

            float deltaSize = startOrtSize - endOrtSize;
            // With endOrtSize 0.675, value 0.5 gives 1 - 0.325 * 0.5 = 0.8375.
            float newSize = startOrtSize - deltaSize * value;

            this.perspectiveSwitcher_.OrthographicPower = value;
            this.perspectiveSwitcher_.OrthographicSize = newSize;

            this.eventAggregator_
                .GetEvent<MapLocationFocusUpdateEvent>()
                .Publish(new MapLocationFocusUpdateEventArgs(anime_.value, willGotFocus));
        }
    }
}
