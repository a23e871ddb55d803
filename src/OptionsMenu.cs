/*
 * Fills a resolution dropdown from Screen.resolutions at Start and preselects the entry matching
 * the current screen size; the public setters write quality level and fullscreen straight to
 * Unity.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class OptionsMenu : MonoBehaviour
{
    public TMP_Dropdown resolutionDropdown;
    Resolution[] resolutions;
    // Start is called before the first frame update
    void Start()
    {
        // The 144 cap is applied whenever this menu starts.
        Application.targetFrameRate = 144;
        SetUpResolutions();
    }

    void SetUpResolutions()
    {
        resolutions = Screen.resolutions;

        resolutionDropdown.ClearOptions();
        List<string> resOptions = new List<string>();

        int selectedResIdx = 0;
        for (int i = 0; i < resolutions.Length; i++)
        {
            string option = resolutions[i].width + " X " + resolutions[i].height;
            resOptions.Add(option);

            // Only width and height are compared, so among sizes listed at several refresh rates
            // the last match wins; with no match index 0 stays selected.
            if (resolutions[i].width == Screen.currentResolution.width 
                && resolutions[i].height == Screen.currentResolution.height)
            {
                selectedResIdx = i;
            }
        }

        resolutionDropdown.AddOptions(resOptions);
        resolutionDropdown.value = selectedResIdx;
        resolutionDropdown.RefreshShownValue();
    }

    public void SetQuality(int qualityIdx)
    {
        QualitySettings.SetQualityLevel(qualityIdx);
        Debug.Log("Quality set to: " + qualityIdx);
    }

    public void SetFullscreen(bool isFullscreen)
    {
        Screen.fullScreen = isFullscreen;
        Debug.Log("Is fullscreen? " + isFullscreen);
    }
}
