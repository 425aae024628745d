/*
 * Holds the color list set in the inspector; getColor returns that list itself, which CastRays
 * passes on with the hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class hasColor : MonoBehaviour
{
    [SerializeField] private List<Color> color;
    public List<Color> getColor()
    {
        return color;
    }
}
