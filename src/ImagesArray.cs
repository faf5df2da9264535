/*
 * Keys each Image in the inherited array by its object name.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImagesArray : UnityObjectsArray<Image>
{
    protected override string GetTitle(Image source)
    {
        return source.name;
    }
}
