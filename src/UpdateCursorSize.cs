using System;
using UnityEngine;

/// <summary>
/// Handles Updating the scale of the cursor (when the barcode length shrinks, we want to update
/// the size of the cursor to match it)
/// </summary>
public class UpdateCursorSize : MonoBehaviour {
    /// <summary>
    /// The minimum scale that the x,y, and z local scale value can be
    /// </summary>
    private float minScale = .5f;
    /// <summary>
    /// The maximum scale that the x,y, and z local scale value can be
    /// </summary>
    private float maxScale = 2f;
    private RectTransform cursorScale;
    private Subscription<RaycastOffsetChanged> subROC;

    private void Start() {
        //Save the rect transform of this gameobject
        cursorScale = GetComponent<RectTransform>();
        subROC = EventBus.Subscribe<RaycastOffsetChanged>(_OnScaleChange);
    }

    private void OnDestroy() {
        EventBus.Unsubscribe<RaycastOffsetChanged>(subROC);
    }

    /// <summary>
    /// Respond to the event issued by ray manager when
    /// new data is generated
    /// </summary>
    /// <param name="roc">The payload from the emitted event</param>
    private void _OnScaleChange(RaycastOffsetChanged roc) {
        // localScale is a struct, so it is copied, changed and assigned back as a whole.
        Vector3 temp = cursorScale.localScale;
        //perform linear interpolation between the maximum and minimum scale to make the player increasingly aware
        //of the shrinking squares
        temp.x = ((maxScale - minScale) * roc.newModifier) + minScale;
        temp.y = ((maxScale - minScale) * roc.newModifier) + minScale;
        temp.z = ((maxScale - minScale) * roc.newModifier) + minScale;

        cursorScale.localScale = temp;
    }
}
