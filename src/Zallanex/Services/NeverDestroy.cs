/*
 * Component that keeps its GameObject alive across scene loads.
 */
using UnityEngine;

namespace Zallanex.Services
{
    public class NeverDestroy : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
