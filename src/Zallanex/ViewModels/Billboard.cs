/*
 * Each frame, after updates, turns this object to face the same way as Target, if one is set.
 */
using TalriTec.Mvvm;
using UnityEngine;

namespace Zallanex.ViewModels
{
	public class Billboard : ViewModelBase
	{
		public Transform Target;

		private void LateUpdate()
		{
			if (Target == null) return ;

		    var forward = Target.forward;

		    transform.forward = forward;
		}
	}
}
