/*
 * One save slot: a click passes its file name to the save manager and plays a sound, while two
 * methods toggle its highlight.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSaved : MonoBehaviour {
    public int saveID;
    public string saveFileName;
    public UIBitmapFont title,hour,plane;
    public Image selectedBorder;
    public SaveGameManager saveGameManager;
    public bool isSelected;

    public void onClick()
    {
        saveGameManager.SelectSaveGame(saveFileName);
        HUDClickSound.timerSound = 5;
        HUDClickSound.playClickSound();
        print("clicou");
    }

    public void isEnable()
    {
        selectedBorder.enabled = true;
        title.color = Color.yellow;
        // Keeps isSelected matching the border and title colour, and isDisable resets all three.
        isSelected = true;
    }

    public void isDisable()
    {
        selectedBorder.enabled = false;
        title.color = Color.white;
        isSelected = false;
    }
}
