/*
 * Serializable holder for a list of GameObject points; lists of these are passed to
 * ActionToNextState.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zallanex.ViewModels
{
    [System.Serializable]
    public class PositionPoints
    {
        public List<GameObject> points;
    }
}
