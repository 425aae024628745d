using UnityEngine;

// Holder of miscellaneous global utility features
public class GameUtilities
{

    /// <summary>
    /// Read by the sensitivity slider and input field; the slider's limits bound any value that is
    /// typed in.
    /// </summary>
    public static float MouseSensitivity = 4f;
}
