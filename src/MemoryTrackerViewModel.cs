/*
 * Shows a memory summary in this object's Text. About every two seconds it refreshes a
 * MemoryTracker and shows texture memory in megabytes and the mesh vertex count, coloured by
 * thresholds. A click toggles a details frame with one generated label per active texture. Hiding
 * the frame destroys those labels.
 */
using System.Collections.Generic;
using TalriTec.Mvvm;
using UnityEngine;
using UnityEngine.UI;
using Zallanex.Models;

public class MemoryTrackerViewModel : ViewModelBase
{
	private UnityEngine.UI.Text label_;

	MemoryTracker tracker_;
	public GameObject detailsFrame;

	List<Text> infosList_;

	public MemoryTrackerViewModel ()
	{ }

	protected override void OnStart ()
	{
		label_ = GetComponent<UnityEngine.UI.Text>();
		infosList_ = new List<Text>();
		// Update skips refreshing until this runs, because it checks that the tracker is not null.
		tracker_ = new MemoryTracker();
	}

	public bool ShowDetails {
		get {return detailsFrame.activeInHierarchy;}
		set {
			detailsFrame.SetActive( value );
			if( ShowDetails ){
				ShowDetails_();
			}else{
				HideDetails_();
			}
		}
	}

	public void HandleClick()
	{
		ShowDetails = !ShowDetails;
	}

	void ShowDetails_()
	{
		foreach (var td in tracker_.ActiveTextures){
			var go = new GameObject();
			go.transform.parent = detailsFrame.transform;
			var lab = go.AddComponent<Text>();
			// Kilobytes divided by 1024 give megabytes. For example, 3072 KB shows as 3.00 Mb and,
			// being between 1 and 4, is coloured yellow.
			float mb = td.memSizeKB / 1024f;
			lab.text = string.Format("{0:F2} Mb - {1}", mb, td.texture.name);
			lab.font = label_.font;
			lab.fontSize = 22;
			if( mb < 1 ){
				lab.color = Color.green;
			}else if( mb < 4 ){
				lab.color = Color.yellow;
			}else{
				lab.color = Color.red;
			}
			infosList_.Add(lab);
		}
	}

	void HideDetails_()
	{
		foreach (var i in infosList_){
			Destroy(i.gameObject);
		}
		infosList_.Clear();
	}

	float sinceUpdate_ = 0;
	void Update()
	{
		sinceUpdate_ += Time.deltaTime;
		// The timer resets only when a refresh actually happens.
		if( sinceUpdate_ > 2.0f && tracker_ != null ){
			tracker_.CheckResources();
			sinceUpdate_ = 0;
			// The total is divided by 1024 before being shown as Mb. For example, 51200 gives
			// 50.0, which is below 60 and shows yellow.
			var texMem = tracker_.TotalTextureMemory / 1024f;
			label_.text = string.Format("Tex.: {0:F1} Mb\nVerts.: {1}", texMem, tracker_.TotalMeshVertices);
			if( texMem < 40 ){
				label_.color = Color.green;
			}else if( texMem < 60 ){
				label_.color = Color.yellow;
			}else{
				label_.color = Color.red;
			}
		}
	}
}
