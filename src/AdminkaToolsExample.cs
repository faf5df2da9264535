/*
 * Logs in on Start, and on the first Complete edits two fields of roomVisuals model 1604 and sends
 * them; later Completes do nothing. Update must forward every frame, since polling there raises
 * Complete.
 */
using UnityEngine;

public class AdminkaToolsExample : MonoBehaviour
{
	
	AdminkaTools.AdminkaHandler tools;
	void Start()
	{
		tools = new AdminkaTools.AdminkaHandler("http://game.example/admin/");
		tools.Complete += HandleComplete;
		tools.Login("LOGIN_PLACEHOLDER", "PASSWORD_PLACEHOLDER");
	}

	private int actionCount = 0;

	void HandleComplete()
	{
		if (actionCount == 0)
		{
			tools.AddObject("roomVisuals");
			tools.EditValue(1604, "split", "^_^");
			tools.EditValue(1604, "cells", "O_O");
			tools.SendValues();
		}
		actionCount++;
	}

	void Update()
	{
		tools.Update();
	}
}
