/*
 * Accepts only digits and formats them, as they are typed, into the pattern (XXX) XXX-XXXX by
 * appending to the end of text. Each call looks only at the current length of text, adds the digit
 * plus any separator that belongs at that length, and moves pos past it. Any other character
 * returns (char)0 and leaves text and pos unchanged.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");
            if (ch >= '0' && ch <= '9')
            {
                int length = text.Length;


                // Every pass overwrites pos, but text changes only on the pass where i equals the
                // length, so the last case decides the result. A trace from empty text gives "(5"
                // at pos 2, "(55" at pos 3, "(555) " at pos 6, then "(555) 123-" at pos 10, up to
                // "(555) 123-4567" at pos 14.
                for (int i = 0; i < length + 1; i++)
                {
                    switch (i)
                    {
                        // Area code
                        case 0:
                            if (i == length) text = "(" + ch;
                            pos = 2;
                            break;
                        case 1:
                            if (i == length) text = text + ch;
                            pos = 2;
                            break;
                        case 2:
                            if (i == length) text = text + ch;
                            pos = 3;
                            break;
                        case 3:
                            if (i == length) text = text + ch + ") ";
                            pos = 6;
                            break;
                        // First part of number
                        case 4:
                            // Lengths 4, 5 and 9 occur when text ends where a separator belongs,
                            // so the missing ") ", " " or "-" is added before the digit.
                            if (i == length) text = text + ") " + ch;
                            pos = 7;
                            break;
                        case 5:
                            if (i == length) text = text + " " + ch;
                            pos = 7;
                            break;
                        case 6:
                            if (i == length) text = text + ch;
                            pos = 7;
                            break;
                        case 7:
                            if (i == length) text = text + ch;
                            pos = 8;
                            break;
                        case 8:
                            if (i == length) text = text + ch + "-";
                            pos = 10;
                            break;
                        // Second part of number
                        case 9:
                            if (i == length) text = text + "-" + ch;
                            pos = 11;
                            break;
                        case 10:
                            if (i == length) text = text + ch;
                            pos = 11;
                            break;
                        case 11:
                            if (i == length) text = text + ch;
                            pos = 12;
                            break;
                        case 12:
                            if (i == length) text = text + ch;
                            pos = 13;
                            break;
                        case 13:
                            if (i == length) text = text + ch;
                            pos = 14;
                            break;
                    }
                }

                // With 14 or more characters no case matches at i == length, so text stays as it
                // is, pos ends at 14 from case 13, and the digit is still returned.
                return ch;
            }

            return (char)0;
        }
    }
}
