/*
 * Rebuilds the livery toggles when an aircraft is selected. Old buttons are destroyed, and one
 * button is created for each livery in the aircraft's cargo or airline list, in sorted order, with
 * a matching sprite. The remembered livery is switched on and the list is scrolled to it. The
 * subscription made in Start is removed in OnDestroy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LiveryScrollManager : MonoBehaviour {

	public Transform content;
	public Sprite[] liverySprites;
	string lastAircraftInfoSelected;
	public GameObject liveryButtonPrefab;
	public ToggleGroup tgroup;
	public GameObject viewPort;
    public GameObject header;

    void Start () {
		AirplanesTypeButton.OnAircraftSelected += OnAircraftSelected;
	}

	void OnDestroy () {
		AirplanesTypeButton.OnAircraftSelected -= OnAircraftSelected;
	}

	void OnAircraftSelected(TGAircraftInfo aircraftInfo) {

		// Selecting the same aircraft again rebuilds nothing, except for Space Shuttle or on
		// return from flight school. The return flag is cleared, so it allows only one rebuild.
		if (aircraftInfo.aircraftName == lastAircraftInfoSelected && aircraftInfo.aircraftName != "Space Shuttle") {
			if (!FSGoToFlightSchool.backFromFS) return;
			FSGoToFlightSchool.backFromFS = false;
		}

		lastAircraftInfoSelected = aircraftInfo.aircraftName;
		ClearContents();
		UpdateContents(aircraftInfo);
	}

	void UpdateContents (TGAircraftInfo aircraftInfo) {

		LiveryButton selected = null;
		string lastSelection = string.Empty;

		string[] liveryArray = aircraftInfo.isCargoAirplane ? aircraftInfo.liveryCargo : aircraftInfo.liveryAirlines;

		// With one livery or none there is nothing to choose, so the viewport and header hide.
		viewPort.SetActive(liveryArray.Length > 1);
		header.SetActive(viewPort.activeSelf);
				
		string family = aircraftInfo.family.ToLower().Trim();

		// Sorts the aircraft info's own array in place.
		Array.Sort(liveryArray);
		for (int i = 0; i < liveryArray.Length; i++)
		{
		    string liveryName = liveryArray[i];

			// Only the first pass can find this key empty, so without a saved choice the
			// alphabetically first livery becomes the selection.
			if (PlayerPrefs.GetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName).Trim().Length == 0) {
				PlayerPrefs.SetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName, liveryName);
				PlayerPrefs.Save();
			}

			lastSelection = PlayerPrefs.GetString("LAST_AIRPLANE_LIVERY_SELECTED_" + aircraftInfo.aircraftName);

			GameObject go = Instantiate(liveryButtonPrefab, content);
			LiveryButton liveryToggle = go.GetComponent<LiveryButton>();
			Toggle toggle = liveryToggle.GetComponent<Toggle>();

			liveryToggle.transform.localScale = Vector3.one;
			liveryToggle.name = liveryName;
			liveryToggle.myAircraftName = aircraftInfo.aircraftName;
			liveryToggle.myFamily = aircraftInfo.family;
			toggle.group = tgroup;

			foreach (Sprite liverySprite in liverySprites)
			{
				// Sprites are matched by the case-insensitive suffix family_livery; if several
				// match, the last one in liverySprites wins.
				if (liverySprite.name.ToLower().Trim().EndsWith(family + "_" + liveryName.ToLower().Trim())) {
					liveryToggle.liveryImage.sprite = liverySprite;
				}
			}

			if (lastSelection == liveryName) {
				toggle.isOn = true;
				selected = liveryToggle;
			}

			// The index is the place in this list: Destroy only takes effect at frame end, so old
			// children still count in content if the list was rebuilt this frame.
			liveryToggle.Initialize (i);
		}

	if (selected != null) SnapTo(selected.GetComponent<RectTransform>());
	}

	public void SnapTo (RectTransform target) {
		// Forces layout so the positions read below include the new buttons. The ScrollRect is
		// looked up three levels above the button.
		Canvas.ForceUpdateCanvases();

		ScrollRect scroll = target.parent.parent.parent.GetComponent<ScrollRect>();
		RectTransform contentRect = target.parent.GetComponent<RectTransform>();

		// Item is here        
Vector2 itempos = (Vector2)scroll.transform.InverseTransformPoint(contentRect.position);
		// But must be here    
Vector2 targetpos = (Vector2)scroll.transform.InverseTransformPoint(target.position);
		// So it must move this distance (Difference) 
Vector2 diff = itempos - targetpos;
		// Then move content back by that distance, so item will be in the desired position.    

		contentRect.anchoredPosition = new Vector2(diff.x + (contentRect.sizeDelta.magnitude / 2) - 310, contentRect.anchoredPosition.y);
	}

  void ClearContents() {
      for(int i = content.childCount - 1; i > -1; i--) {
		  Destroy(content.GetChild(i).gameObject);
      }
  }
}
