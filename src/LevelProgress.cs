/*
 * Shows a loading screen while a scene loads in the background. Start picks a random background
 * sprite and a random text object, resets the time scale and bar, then starts loading the static
 * scene name, falling back to "Menu" when none was set. Update turns the load progress into the
 * bar fill and percentage text each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class LevelProgress : MonoBehaviour
{
    public Text loadingText;
    public Image ProgressBar;
    public Image loadingBG;

    AsyncOperation async;
    public static string loadLevelName;

    public GameObject[] textDisplay;
    public Sprite[] _images;

    void Start()
    {
        loadingBG.sprite = _images[Random.Range(0, _images.Length)];
       textDisplay[Random.Range(0, textDisplay.Length)].SetActive( true);
        Time.timeScale = 1;
        if (loadLevelName == null)
        {
            loadLevelName = "Menu";
        }
        ProgressBar.fillAmount = 0;
        StartCoroutine(LoadLevel(loadLevelName));
        
    }

    IEnumerator LoadLevel(string Level)
    {
        async = Application.LoadLevelAsync(Level);
        yield return async;
    }

    void Update()
    {
        if (async != null)
        {
            if (async.progress >= 0.8f)
            {
                // From 0.8 upward, multiplying by 10 takes the fill past 1, which Image clamps, so
                // the bar and text read 100%.
                ProgressBar.fillAmount = async.progress * 10;
            }
            else
            {
                ProgressBar.fillAmount = async.progress;
            }
            loadingText.text = "Loading " + (int)(ProgressBar.fillAmount * 100) + "%";
        }
    }
}
