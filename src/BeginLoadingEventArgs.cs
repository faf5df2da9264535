/*
 * Event data that carries a loading total and a title, both fixed by the constructor.
 */
using System;

public class BeginLoadingEventArgs : EventArgs
{
	public BeginLoadingEventArgs(float loadingTotal, string title)
	{
		this.LoadingTotal = loadingTotal;
		this.Title = title;
	}

	#region Properties
	public float LoadingTotal { get; private set; }
	public string Title { get; private set; }
	#endregion
}
