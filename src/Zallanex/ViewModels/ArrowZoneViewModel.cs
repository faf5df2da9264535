/*
 * A zone whose BoxCollider world-space bounds decide whether a point, such as an arrow's position,
 * lies inside it; the arrow control reads its score, color and bonus when a click lands here.
 */
using TalriTec.Mvvm;
using UnityEngine;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(BoxCollider))]
    public class ArrowZoneViewModel : ViewModelBase
    {
        public int score;
        public Color color;
        public bool bonus;

        public BoxCollider BoxCollider
        {
            get { return GetComponent<BoxCollider>(); }
        }

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        public bool Contains(Vector3 vector3)
        {
            var insideOfZone = BoxCollider.bounds.Contains(vector3);
            return insideOfZone;
        }
    }
}
