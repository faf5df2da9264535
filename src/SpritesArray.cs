/*
 * Keys each Sprite by its name, and a null entry gets the empty-string key.
 */
using UnityEngine;

public class SpritesArray : UnityObjectsArray<Sprite>
{
    protected override string GetTitle(Sprite source)
    {
	    if (source != null)
	    {
            return source.name;
        }
		return string.Empty;
    }
}
