/*
 * Event arguments that carry one Clothes value to its handlers.
 */
using System;
using Zallanex.DataLayer.GeneratedAmf;

public class ClothLoadedEventArgs : EventArgs
{
	public Clothes Cloth { get; set; }
}
