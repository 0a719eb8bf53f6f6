/*
 * One message at a time is shown in panel. ShowMessage takes the text from messages by the
 * MessageType's position and picks the buttons by type, while ShowRouteSavedMessage shows a plain
 * notice with a route name. Awake wires each button once. New, Overwrite and Yes close the panel
 * and then call saveButton, so saveButton must be set before one of those questions is answered.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The GPS screen's message box. Refusals and notices close with OK; the save question answers
/// "new" or "overwrite" and the delete question "yes" or "no", calling back into saveButton.
/// </summary>
public class MessageBox : MonoBehaviour
{
    public enum MessageType
    {
        TwoAirports,
        FirstAirport,
        LastAirport,
        DifferentAirport,
        SaveNewOrOverwrite,
        ConfirmDelete,
        MissionDeleted
    }

    /// <summary>
    /// Entries line up with MessageType by position, so a new type needs its text at the same
    /// place; ConfirmDelete, for example, is 5 and reads the sixth entry.
    /// </summary>
    static readonly string[] messages =
    {
        "A route needs at least two points.",
        "The route must start at an airport or heliport.",
        "The route must end at an airport or heliport.",
        "The route must end at another airport.",
        "Save as a new route or overwrite the selected route?",
        "Delete this route?",
        "Route deleted."
    };

    public GameObject panel;
    public TextMeshProUGUI messageText;
    public Button okButton;
    public Button newButton;
    public Button overwriteButton;
    public Button yesButton;
    public Button noButton;

    [HideInInspector]
    public SaveCustomRoute saveButton;

    void Awake()
    {
        Listen(okButton, Close);
        Listen(newButton, SaveAsNew);
        Listen(overwriteButton, Overwrite);
        Listen(yesButton, Delete);
        Listen(noButton, Close);
    }

    public void ShowMessage(MessageType type)
    {
        Show(messages[(int)type], type == MessageType.SaveNewOrOverwrite, type == MessageType.ConfirmDelete);
    }

    public void ShowRouteSavedMessage(string route)
    {
        Show(route + " saved.", false, false);
    }

    public void SaveAsNew()
    {
        // The panel closes before the save runs, so if the save shows another message here, that
        // message stays open.
        Close();
        saveButton.SaveCurrentAsNewMission();
    }

    public void Overwrite()
    {
        Close();
        saveButton.OverwriteCustomMission();
    }

    public void Delete()
    {
        Close();
        saveButton.DeleteMission();
    }

    public void Close()
    {
        panel.SetActive(false);
    }

    void Show(string text, bool saveQuestion, bool deleteQuestion)
    {
        if (messageText != null)
            messageText.text = text;
        // Exactly one set of buttons shows: OK for notices, New and Overwrite for
        // SaveNewOrOverwrite, Yes and No for ConfirmDelete; buttons left unset are skipped.
        SetShown(okButton, !saveQuestion && !deleteQuestion);
        SetShown(newButton, saveQuestion);
        SetShown(overwriteButton, saveQuestion);
        SetShown(yesButton, deleteQuestion);
        SetShown(noButton, deleteQuestion);
        panel.SetActive(true);
    }

    static void Listen(Button button, UnityEngine.Events.UnityAction action)
    {
        if (button != null)
            button.onClick.AddListener(action);
    }

    static void SetShown(Button button, bool shown)
    {
        if (button != null)
            button.gameObject.SetActive(shown);
    }
}
