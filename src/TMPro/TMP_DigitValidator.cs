using UnityEngine;


namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        // Custom text input validation function
        override public char Validate(ref string text, ref int pos, char ch)
        {
            // Allow digits to be entered. Increment insertion position to next character.
            if (ch >= '0' && ch <= '9')
            {
                // Appends at the end whatever pos is, then advances pos by one. Returning (char)0
                // rejects the character.
                text = text + ch;
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }
}
