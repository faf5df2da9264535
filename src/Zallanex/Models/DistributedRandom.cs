/*
 * Picks an index with odds proportional to its weight; the constructor turns the array into
 * running totals in place, and GetRandom returns the first total above a draw in [0, sum).
 */
using System;
using TalriTec.Extensions;
using TalriTec.Utils;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using UnityEngine;

namespace Zallanex.Models {
    public class DistributedRandom {
      	private int[] arrayProbabilities;
		private int sum;
	
		public DistributedRandom(int[] arrayProbabilities) {
		    this.arrayProbabilities = arrayProbabilities;
		    this.sum = 0;
	
		    for (var i = 0; i < arrayProbabilities.Length; i++) {
			    var tmp = this.sum;
			    this.sum += arrayProbabilities[i];
			    // Weights {1,3} become {1,4}, so a draw of 0 gives index 0 and draws 1 to 3 give
			    // index 1.
			    arrayProbabilities[i] += tmp;
		    }
	    }
	
		public int GetRandom() {
		    var i = 0;
		    var n = arrayProbabilities.Length;
		    var rnd = UnityEngine.Random.Range(0, sum);

		    for (; i < n; i++) {
			    if (rnd < arrayProbabilities[i])
				    break;
		    }
		    return i;
	    }
    }
}
