/*
 * Draws a score with sprite digits. SetScore splits the number into decimal digits, least
 * significant first, and pairs them with the digit slots in list order. It adds an Image to a slot
 * that lacks one, and Reset removes those Images.
 */
using System.Collections.Generic;

using TalriTec.Mvvm;

using UnityEngine;
using UnityEngine.UI;

using Ninject;

namespace Zallanex.ViewModels {
    public class ScoreCounterViewModel: ViewModelBase {
        public List<RectTransform> digits;

        public List<Sprite> numbers;

        [Inject]
        private Zallanex.Infrastructure.ISpriteManager SpriteManager { get; set; }

        public void SetScore(int score) {
            int[] nums = GetIntArray(score);
            // Zip stops at the shorter sequence. 305 becomes 5, 0, 3 for slots 0 to 2, digits
            // beyond the slot count are dropped, and unpaired slots keep their old sprite. numbers
            // is indexed by digit value, so it needs entries for 0 to 9.
            var possibleUpdates = nums.Zip(digits, (s, n) => new { number = s, target = n });
            foreach(var u in possibleUpdates) {
                Image image = u.target.GetComponent<Image>();
                if(image == null) {
                    image = u.target.gameObject.AddComponent<Image>();
                }
                image.sprite = numbers[u.number];
            }
        }

        private int[] GetIntArray(int num) {
            List<int> listOfInts = new List<int>();
            // Zero or a negative number yields an empty array, so SetScore(0) changes no slot.
            while(num > 0) {
                listOfInts.Add(num % 10);
                num = num / 10;
            }
            return listOfInts.ToArray();
        }

        /// <summary>
        /// Removes every slot's Image. SetScore adds a new Image to any slot it writes to
        /// afterwards.
        /// </summary>
        public void Reset() {
            foreach(RectTransform digit in digits) {
                Destroy(digit.GetComponent<Image>());
            }
        }
    }
}
