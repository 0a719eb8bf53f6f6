/*
 * Chooses the first scene. On the first run, when LOAD_TUTORIAL is not 69, it stores and saves 69
 * and loads TutorialScene; on later runs it loads MenuScene.
 */
using UnityEngine;

public class TutorialLoader : MonoBehaviour
{
    void Awake()
    {
        int load_flag = PlayerPrefs.GetInt("LOAD_TUTORIAL");

        if (load_flag != 69)
        {
            PlayerPrefs.SetInt("LOAD_TUTORIAL", 69);
            PlayerPrefs.Save();

            TGTools.LoadScene("TutorialScene");
        }
        else
        {
            TGTools.LoadScene("MenuScene");
        }
    }
}
