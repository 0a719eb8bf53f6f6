using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Requires a Button on the same GameObject. The button shows, or turns interactable, with its click
/// wired once social information arrives and recording is available; it listens until it is destroyed.
/// </summary>
public class TGRecGamePlayButton : MonoBehaviour
{    
    public enum ButtonStyle
    {
        /// <summary>
        /// hide button instantly
        /// </summary>
        HIDE_BUTTON,        
        /// <summary>
        /// disable button 
        /// </summary>
        DISABLE_BUTTON          
    }
    public TGRecGamePlay.TGRecGamePlayPosition cameraPosition;    
    public ButtonStyle ifRecodingNotSupported = ButtonStyle.HIDE_BUTTON; 
    private void Start () {
    
    }
    void Awake(){
        if (TGTools.Social != null) {
            // Starts in the unavailable state until the social update arrives.
            UpdateButtonState(false);
            TGTools.Social.onUpdatedSocialInformation += onUpdatedSocialInformation;
        }
    }
    
    void onUpdatedSocialInformation (Texture2D userAvatar, string userName)
    {
        UpdateButtonState(TGTools.RecordGameplay.RecordingAvailable());    
    }
    
    void UpdateButtonState(bool recordingAvailable) {
        Button btn = GetComponent<Button>();
        if(recordingAvailable) {
            btn.interactable = true;
            gameObject.SetActive(true);
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener( () => {StartRecording();});            
        }else {
            if(ifRecodingNotSupported == ButtonStyle.DISABLE_BUTTON){
                btn.interactable = false;
            }else {
                gameObject.SetActive(false);
            }
        }
    }
    void OnDestroy(){
        if (TGTools.Social != null) {
            TGTools.Social.onUpdatedSocialInformation -= onUpdatedSocialInformation;
        }
        Button btn = GetComponent<Button>();
        btn.onClick.RemoveAllListeners();       
    }
    
    private void StartRecording(){
        TGTools.RecordGameplay.ShowRecGamePlay(cameraPosition);
    }
}
