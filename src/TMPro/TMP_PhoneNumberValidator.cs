/*
 * Accepts only digit characters and formats them as they are typed into the shape "(123)
 * 456-7890". The slot for the new digit is the current text length. The case for that slot appends
 * the digit together with any punctuation that belongs around it, and sets the caret position to
 * just past the added text.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator {        
        /// <summary>
        /// Custom Text Input Validator for US Phone numbers.
        /// </summary>      
        /// <returns></returns>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Validate Inputs
            if (ch < '0' || ch > '9')
                return (char)0;
                        
                                    
            // Format input on the fly.
            int length = text.Length;
            // Every iteration sets pos, but only the case where i equals length appends text, so
            // the last iteration alone decides the result. When length is 14 or more, no case
            // matches that last iteration, so the text is left unchanged and pos ends at 14.
            for (int i = 0; i < length+1; i++)
            {
                switch (i)
                {
                    case 0:
                        // The first digit starts the text with "(". For example, '1' gives "(1"
                        // and pos 2.
                        if (i == length)
                            text = "(" + ch.ToString();
                        pos = 2;
                        break;
                    case 1:
                        if (i == length)
                            text = text + ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length)
                            text = text + ch;
                        pos = 3;
                        break;
                    case 3:
                        // Closes the area code. For example, "(12" plus '3' gives "(123) " and pos
                        // 6.
                        if (i == length)
                            text = text + ch + ") ";
                        pos = 6;
                        break;
                    case 4:
                        // Handles text that ends at "(123" without ") ", adding the missing ") "
                        // before the digit.
                        if (i == length)
                            text = text + ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length)
                            text = text + " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length)
                            text = text + ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length)
                            text = text + ch;
                        pos = 8;
                        break;
                    case 8:
                        // "(123) 45" plus '6' gives "(123) 456-" and pos 10. Case 9 adds the dash
                        // when it is missing.
                        if (i == length)
                            text = text + ch + "-";
                        pos = 10;
                        break;
                    case 9:
                        if (i == length)
                            text = text + "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length)
                            text = text + ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length)
                            text = text + ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length)
                            text = text + ch;
                        pos = 13;
                        break;
                    case 13:
                        if (i == length)
                            text = text + ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }

    }
}
