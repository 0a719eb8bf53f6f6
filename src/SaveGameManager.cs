using UnityEngine;

/// <summary>
/// The saved-games list: selecting a save highlights its entry and clears the others.
/// </summary>
public class SaveGameManager : MonoBehaviour
{
    [HideInInspector]
    public string selectedSaveGame;

    public void SelectSaveGame(string fileName)
    {
        selectedSaveGame = fileName;
        foreach (ItemSaved item in FindObjectsOfType<ItemSaved>())
        {
            if (item.saveFileName == fileName)
                item.isEnable();
            else
                item.isDisable();
        }
    }
}
