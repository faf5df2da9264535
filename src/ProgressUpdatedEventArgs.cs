/*
 * Event data that carries one progress value, fixed by the constructor.
 */
using System;

public class ProgressUpdatedEventArgs : EventArgs
{
	public ProgressUpdatedEventArgs(float currentProgress)
	{
		this.PartProgress = currentProgress;
	}

	#region Properties
	public float PartProgress { get; private set; }
	#endregion
}
