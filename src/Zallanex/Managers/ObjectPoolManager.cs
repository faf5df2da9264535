/*
 * Exposes one scene instance that holds prefab references for map and isometric room views, and
 * prepares the isometric object pool when the scene starts.
 */
using System;
using UnityEngine;

using TalriTec.Managers;
using Zallanex.ViewModels.World;
using Zallanex.ViewModels.World.CityMap;
using Zallanex.ViewModels.World.IsometricRoom;

namespace Zallanex.Managers
{
    [Serializable]
    public class ObjectPoolManager : MonoBehaviour
    {
        private static ObjectPoolManager instance_;

        public GameObject mapSettings;
    	
		public IsometricObject isometricObjectPrefab;
	    public MapRoomViewModel mapRoomPrefab;
        public IsometricRoomViewModel isometricRoomPartPrefab;
  
    	
		public static ObjectPoolManager Instance
		{
			get { return instance_; }
		}

       	/// <summary>
       	/// Instance stays null until this runs, so earlier callers get no manager.
       	/// </summary>
       	private void Start()
		{
			instance_ = this;

			isometricObjectPrefab.CreatePool();
		}
    }
}
