/*
 * Supplies general-purpose JsTree combinators: a conditional branch, weighted random choice among
 * sub-expressions, and a lookup into AmfContext data. Branches run through the registry's current
 * Context. Weighted choice is built in two layers: the weightItem methods return float/method
 * pairs, and Weight invokes its children to collect those pairs.
 */
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using Ninject;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zallanex.DataLayer.JsTree {
	[JsTreeClass("generic")]
	public class Generic : IInitializable {
	    private IJsTreeRegistry registry_;
        private AmfContext context_;

		[Inject]
        public Generic(IJsTreeRegistry registry, AmfContext context) {
			registry_ = registry;
            context_ = context;
        }

		public void Initialize() {
			registry_.RegisterJsTreeObject(this);
		}

		[JsTreeMethod("cif")]
		public object If(bool condition, JsTreeMethod onTrue, JsTreeMethod onFalse) {
		    var ctx = registry_.Context;
			// Only the chosen branch is invoked; the other is never evaluated.
			if (condition)
				return onTrue.Invoke(ctx).Value;

		    return onFalse.Invoke(ctx).Value;
		}

		[JsTreeMethod("weight")]
		public object Weight(JsTreeMethod[] weightItems) {
			var totalWeight = 0.0f;
		    var ctx = registry_.Context;
			var list = new List<TalriTec.Utils.Pair<float, JsTreeMethod>>();
			JsTreeMethod defaultMethod = null;
			foreach(var item in weightItems) {
				// A child that fails or returns null, such as a weightItemCond whose condition was
				// false, is skipped.
				var weightItem = item.Invoke<TalriTec.Utils.Pair<float, JsTreeMethod>>().Ok.ValueOrDefault();
				if (weightItem == null) continue;

				// An infinite weight marks the default; if several appear, the last one wins, and
				// it never enters the draw.
				if (float.IsPositiveInfinity(weightItem.First))
					defaultMethod = weightItem.Second;
				else {
					totalWeight += weightItem.First;
					list.Add(weightItem);
				}
			}

			// The default runs only when no finite-weight item was collected.
			if (list.Count == 0 && defaultMethod != null)
				return defaultMethod.Invoke(ctx).Value;

			var randWeight = UnityEngine.Random.Range(0, totalWeight);
			var sumWeight = 0.0f;
			// Example: weights 1 and 3 give a total of 4; a draw of 2.5 passes the first
			// cumulative bound 1 and stops at 4, selecting the second item.
			foreach (var item in list) {
				sumWeight += item.First;
				if (randWeight < sumWeight) 
					return item.Second.Invoke(ctx).Value;
			}

			// Something went wrong
	        return null;
		}

		[JsTreeMethod("weightItem")]
		public object WeightItem(float weight, JsTreeMethod method) {
			// Plain pair consumed by Weight; it is not invoked here.
			return new TalriTec.Utils.Pair<float, JsTreeMethod>(weight, method);
		}

		[JsTreeMethod("weightItemCond")]
		public object ConditionalWeightItem(JsTreeMethod condition, float weight, JsTreeMethod method) {
			// A null result drops the item from Weight's draw.
			if (condition.Invoke<bool>().Value)
				return new TalriTec.Utils.Pair<float, JsTreeMethod>(weight, method);

			return null;
		}

		[JsTreeMethod("weightItemDefault")]
		public object ConditionalWeightItem(JsTreeMethod method) {
			return new TalriTec.Utils.Pair<float, JsTreeMethod>(float.PositiveInfinity, method);
		}

        [JsTreeMethod("clink")]
        public object LinkToData(string template, int objectId, string field) {
            return context_.GetValue(template, objectId, field);
        }
    }
}
