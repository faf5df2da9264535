/*
 * A responder reports success or failure. A splash screen starts loading toward a total with
 * pretendAsync defaulting to true, then updates progress and hides.
 */
using UnityEngine;
using Zallanex.ViewModels.World;

public interface IResponder
{
	void Result();
	void Fail();
}

public interface ISplashScreen
{
	float CurrentProgress { get; set; }
	string Title { get; set; }
	void BeginLoading(float totalProgress, PlayfieldStateType type, bool pretendAsync = true);
	void UpdateProgress(float currentProgress);
	void Hide();
}
