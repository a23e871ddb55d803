// Stand-in for the text package TMPro: a text label, a dropdown and the input validator base.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text;
    }

    public class TMP_Dropdown : Behaviour
    {
        public int value { get; set; }
        public List<string> options = new List<string>();
        public string captionText;

        public void ClearOptions() => options.Clear();
        public void AddOptions(List<string> newOptions) => options.AddRange(newOptions);
        public void RefreshShownValue() => captionText = value >= 0 && value < options.Count ? options[value] : "";
    }

    public abstract class TMP_InputValidator
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }
}
