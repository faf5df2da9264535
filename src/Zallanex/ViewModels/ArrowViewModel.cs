/*
 * Gives an arrow one of four random directions and rotates its RectTransform about Z to match, and
 * exposes its Image and RectTransform to the arrow control.
 */
using System.Collections.Generic;
using TalriTec.Mvvm;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(Image))]
    public class ArrowViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds the Z rotation in degrees for each direction: Up is the unrotated sprite, and each
        /// following direction adds 90.
        /// </summary>
        private static Dictionary<Directions, Vector3> DirectionDefaultSetting = new Dictionary<Directions, Vector3>
                                                                                     {
                                                                                         { Directions.Up, new Vector3(0F, 0F, 0F) },
                                                                                         { Directions.Left, new Vector3(0F, 0F, 90F) },
                                                                                         { Directions.Down, new Vector3(0F, 0F, 180F) },
                                                                                         { Directions.Right, new Vector3(0F, 0F, 270F) }
                                                                                     };

        public Image Image
        {
            get { return GetComponent<Image>(); }
        }

        public RectTransform RectTransform
        {
            get { return GetComponent<RectTransform>(); }
        }

        public Directions Direction { get; set; }

        public void RandomizeDirection()
        {
            // Random.Range with int arguments excludes the upper bound, so with four entries this
            // yields 0 to 3. The cast value must be one of the dictionary's keys for the lookup
            // below.
            var next = Random.Range(0, DirectionDefaultSetting.Count);
            Direction = (Directions)next;
            // Rotate adds to the current rotation, so calling this twice on one arrow stacks both
            // angles.
            RectTransform.Rotate(DirectionDefaultSetting[Direction]);
        }
    }
}
