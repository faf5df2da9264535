/*
 * Builds each generated prefab class on Awake and parents its object under this loader. The whole
 * pass is timed with DebugTimer. The inspector font is first published as a static default.
 */
using TalriTec.Utils;
using Services.GUIGenClass.Prefabs;
using UnityEngine;

public class TextPrefabLoader : MonoBehaviour {
	
	public Font font;
	public static Font defaultFont;
	
	void Awake () {
		// The static font is assigned before any prefab is built. The last loader to run Awake
		// sets it for every reader.
		defaultFont = this.font;
		
		// The timer covers every CreateT call below and is stopped once they finish.
		DebugTimer timer = new DebugTimer("Prefab generation");
		
		CreateT<GenClassBackButtons>();
		CreateT<GenClassQuestJournal>();
		
		CreateT<GenClassHomeInfo>();
		CreateT<GenClassShopCloth>();
		CreateT<GenClassShopFurniture>();
		CreateT<GenClassInventory>();
		CreateT<GenClassProfile>();
		
		CreateT<GenClassSmartphone>();
		CreateT<GenClassSmartphoneButton>();
		
		CreateT<GenClassMatchController>();
		CreateT<GenClassMinigameController>();
		
		CreateT<GenClassTelbezoContent> ();
		CreateT<GenClassPremiumContent> ();
		
		CreateT<GenClassCheerleaderController>();
		CreateT<GenClassDialogController>();
		CreateT<GenClassQuizController>();
		
		CreateT<GenClassBank>();
		CreateT<GenClassResources>();
		CreateT<GenClassDonate>();
		CreateT<GenClassCharacterInfo>();
		CreateT<GenClassCinematicFrame>();
		CreateT<GenClassStatPopup>();
		CreateT<GenClassCharacterSwitchScreen>();
		
		CreateT<GenClassRacketeer>();
		
		CreateT<GenClassPremiumPlayer>();
		CreateT<GenClassRook>();
		CreateT<GenClassTextViewer>();
		CreateT<GenClassComicsPlayer>();
		CreateT<GenClassFlashLight>();
		CreateT<GenClassPrison>();
		CreateT<GenClassSaveLoadDlg>();
		CreateT<GenClassUpdateDialog>();
		CreateT<GenClass_foreground>();
		CreateT<GenClass_sizeDetector>();
		
		timer.Stop();
	}
	
	/// <summary>
	/// CreateT builds one prefab in a set order. BuildInitial runs first because gameobject is read
	/// right after it. The object is then reparented under the loader, and BuildHierarchy runs only
	/// once the object sits in place.
	/// </summary>
	void CreateT<T> () where T : GenClassTextPrefab, new()
	{
		T button = new T();
		button.BuildInitial();
		
		button.gameobject.transform.parent = this.transform;
		
		button.BuildHierarchy();
	}
}
