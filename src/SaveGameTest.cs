/*
 * Runs once when the component starts: it reads the saves/mhl.game file under Unity's persistent
 * data path, deserializes it into SaveData through FancyAmf, and logs the associative and dense
 * element counts of each NetworkData entry.
 */
using System;
using System.IO;
using System.Linq;
using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.DataLayer.Persistence;
using UnityEngine;

public class SaveGameTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var saveFile = Path.Combine(Application.persistentDataPath, "saves");
		saveFile = Path.Combine(saveFile, "mhl.game");
		// ReadAllBytes throws if the file is missing, which ends Start before anything is logged.
		var bytes = File.ReadAllBytes(saveFile);
	    var save = FancyAmf.Deserialize<SaveData>(bytes);
	    foreach (var netSave in save.NetworkData)
	    {
	        Log.Info(string.Format("{0} - {1}", netSave.AssociativeElements.Count, netSave.DenseElements.Count));
	    }
    }

    private int VeryRandomInt
	{
		get { return UnityEngine.Random.Range(Int32.MinValue, Int32.MaxValue); }
	}

	// Update is called once per frame
	void Update () {
		
	}
}
