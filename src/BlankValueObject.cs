/*
 * Holds a single public float value and has no behaviour.
 */
using Holoville.HOTween.Core;

public class BlankValueObject
{
	public float value;
}
