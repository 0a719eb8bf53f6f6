/*
 * Builds the mission list at Start. The bundled text asset is split on the --- MISSION --- marker
 * into default missions. An optional CustomMissions.bytes file in persistent data is then read
 * line by line into custom missions placed ahead of the defaults.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlightMissionManager : MonoBehaviour
{
	public TextAsset missionTxtFile;
	public List<FlightMission> missions;
	public string customMissionFileName;

	// Use this for initialization
	public void Start ()
	{
		customMissionFileName = Path.Combine(Application.persistentDataPath, "CustomMissions.bytes");
		ParseMissionsFile();
		ParseCustomMissionsFile();
	}

	private void ParseMissionsFile ()
	{
		string[] missionBlocks = missionTxtFile.text.Split(new string[] {"--- MISSION ---"}, StringSplitOptions.None);
		// Capacity assumes one block per marker; blank blocks, such as any text before the first
		// marker, are skipped in ParseMissionBlock.
		missions = new List<FlightMission>(missionBlocks.Length - 1);
		foreach (string missionString in missionBlocks) {
			ParseMissionBlock (missionString.Trim ());
		}
	}

	private void ParseMissionBlock (string missionString)
	{
		if (missionString.Trim ().Length > 0) {
			missions.Add(new FlightMission(missionString, FlightMission.MissionTypes.Default));
		}
	}

	private void ParseCustomMissionsFile () {
		
		if (File.Exists(customMissionFileName)) {
			
			List<FlightMission> customMissions = new List<FlightMission>();
			// Disposed when the block ends, even when parsing throws.
			using StreamReader sr = new StreamReader(customMissionFileName);
			string missionString = string.Empty;
			
			while(sr.Peek() != -1) {
				string currLine = sr.ReadLine ();
				// A marker line closes the current block, and whitespace-only blocks are dropped.
				// The last block has no closing marker, so it is added after the loop.
				if (currLine.Contains("--- MISSION ---")) {
					if (missionString.Trim () != string.Empty) {
						customMissions.Add(new FlightMission(missionString, FlightMission.MissionTypes.Custom));
						missionString = string.Empty;
					}					
				}
				else {
					missionString += currLine + "\n";
				}
			}
			
			sr.Close();
			if (missionString.Trim () != string.Empty) {
				customMissions.Add(new FlightMission(missionString, FlightMission.MissionTypes.Custom));
			}
			
			// Custom missions come first, in file order.
			missions.InsertRange(0, customMissions);
			
		}
		
	}	
}
