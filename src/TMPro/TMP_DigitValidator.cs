using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Example custom Input Validator to only allow digits.
    /// </summary>
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {

        public override char Validate(ref string text, ref int pos, char ch)
        {
            // Only ASCII 0 to 9 pass; the digit is appended at the end and the caret moves one
            // place. Returning 0 rejects the key.
            if (ch >= '0' && ch <= '9')
            {
                text += ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
