using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OnSensitivityChange : MonoBehaviour
{
    private Slider slider;
    private TMP_InputField input;

    // Start is called before the first frame update
    void Start()
    {
        slider = GetComponent<Slider>();
        input = GetComponentInChildren<TMP_InputField>();

        input.onEndEdit.AddListener(InputSensitivityChanged);
        slider.onValueChanged.AddListener(SensitivityChanged);

        // The text and the slider are set without notifying, which avoids calling back into the
        // handlers; both show the sensitivity in force, not the values set in the scene.
        input.SetTextWithoutNotify(GameUtilities.MouseSensitivity.ToString("0.00"));
        slider.SetValueWithoutNotify(GameUtilities.MouseSensitivity);
    }

    private void SensitivityChanged(float newSensitivity)
    {
        // Updates global sensitivity and the text
        GameUtilities.MouseSensitivity = newSensitivity;
        input.SetTextWithoutNotify(GameUtilities.MouseSensitivity.ToString("0.00"));
    }

    /// <summary>
    /// Handles a typed value when editing ends: values outside the range are clamped to the
    /// slider's limits and applied, and text that won't parse is reset to the current value.
    /// </summary>
    private void InputSensitivityChanged(string newSensitivity)
    {
        float val = 0;
        // TryParse uses the current culture, so the decimal separator follows the system's locale.
        if(float.TryParse(newSensitivity, out val)) // Only update if the inputted sensitivity is a float
        {
            val = Mathf.Clamp(val, slider.minValue, slider.maxValue);

            // Update the text box and slider, then update the global sensitivity value
            input.SetTextWithoutNotify(val.ToString("0.00"));
            // The value is set without notifying, which stops SensitivityChanged from firing and
            // overwriting the text a second time.
            slider.SetValueWithoutNotify(val);
            GameUtilities.MouseSensitivity = val;
        }
        else
        {
            Debug.Log("User entered non float sensitivity");
            input.SetTextWithoutNotify(GameUtilities.MouseSensitivity.ToString("0.00"));
        }

    }
}
