/*
 * A MonoBehaviour that receives Unity EventSystem pointer, drag and move callbacks and hands each
 * one, unchanged, to the injected ISceneInput. Scene input handling therefore lives in that
 * service, not in the component.
 */
using Zallanex.Infrastructure;
using Ninject;
using Ninject.Parameters;
using UnityEngine;
using UnityEngine.EventSystems;


    public class SceneInputProxy : MonoBehaviour, IDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IMoveHandler {
        public static float clickPixelError = 15;
        public static float clickDuration = 0.45f;
        
		[Inject] private ISceneInput SceneInput { get; set; }

        private void Awake() {
            // Unity creates this component rather than the kernel, so injection is requested here;
            // SceneInput is null until Awake runs.
            NiftyInsert.Get<IKernel>().Inject(this);
        }

        public void OnPointerClick(PointerEventData eventData) {
            SceneInput.ProcessPointerClick(eventData);
        }

        public void OnDrag(PointerEventData eventData) {
            SceneInput.ProcessPointerDrag(eventData);
        }

        public void OnMove(AxisEventData eventData) {
            SceneInput.ProcessPointerMove(eventData);
        }

        public void OnPointerDown(PointerEventData eventData) {
            SceneInput.ProcessPointerDown(eventData);
        }

        public void OnPointerUp(PointerEventData eventData) {
            SceneInput.ProcessPointerUp(eventData);
        }
	}
