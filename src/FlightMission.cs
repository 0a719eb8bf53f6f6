/*
 * Turns one mission block of KEY = value lines into a FlightMission. Each line is matched by its
 * leading key, and most values are kept as trimmed strings. The MISSION_ROUTE value becomes a list
 * of FlightMissionPoint, and CALCULATED_DISTANCE yields the cash and time rewards. Lines are read
 * in order and stored in fields, so later lines can use earlier values: route endpoints take
 * FROM_ICAO and TO_ICAO, and the time reward looks up BUNDLE, so those keys must come before them
 * in the block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/* Content of a mission file:
 * --- MISSION --- 
 * INDEX                        = 3
 * BUNDLE                       = baron
 * FLIGHT_NUMBER                = 1001
 * CITY                         = LAS VEGAS
 * FROM_NAME                    = Las Vegas Airport
 * FROM_ICAO                    = KLAS
 * FROM_RUNWAY_NUMBER           = 10-28
 * FROM_RUNWAY_OBJECT           = runway_LAS_10L
 * TO_NAME                      = Henderson Executive Airport
 * TO_ICAO                      = KHND
 * TO_RUNWAY_NUMBER             = 17-35
 * TO_RUNWAY_OBJECT             = runway_LAS_17L
 * FLIGHT_HOUR                  = 13:42
 * MISSION_ROUTE                = KLAS|-1#UP001|0:48.6171875888491:-117.94252815644#UP004|0:48.1457226150991:-117.70979197096#UW001|0:48.3218207201747:-117.971076082595#UW003|0:47.9545193316507:-118.252929369455#UW005|0:47.9055713357002:-117.98935828057#UW007|0:47.7127198478752:-117.789458399334#UW009|0:47.8021438197287:-117.451374791885#UW011|0:47.5326683428014:-117.350772005592#KHND|-2
 * REAL_DISTANCE                = 322.18
 * CALCULATED_DISTANCE          = 280278.719257497
 */

public class FlightMission
{
	public int MISSION_INDEX;
	public string BUNDLE;
	public string FLIGHT_NUMBER;
	public string FLIGHT_HOUR;
	public string CITY;
	public string FROM_NAME;
	public string FROM_ICAO;
	public string FROM_RUNWAY_NUMBER;
	public string FROM_RUNWAY_OBJECT;
	public string TO_NAME;
	public string TO_ICAO;
	public string TO_RUNWAY_NUMBER;
	public string TO_RUNWAY_OBJECT;
	public string CASH_REWARD;
	public string TIME_REWARD;
	public string REAL_DISTANCE;
	public string GAME_DISTANCE;

	public enum MissionTypes { Default, Custom	}
	public MissionTypes MISSION_TYPE;

	public List<FlightMissionPoint> points;
	public  const float cashMultiplier = 1;
	/// <summary>
	/// Holds the whole MISSION_ROUTE line, key included; the mission button stores it unchanged in
	/// player preferences.
	/// </summary>
	public string routestring;

	public bool UNLOCKED;
	
	/// <summary>
	/// Only this constructor sets UNLOCKED; missions parsed from text leave it false.
	/// </summary>
	public FlightMission() {
		UNLOCKED = true;
	}

	public FlightMission(string missionString, MissionTypes missionType)
	{
		points = new List<FlightMissionPoint>();

		// Lines are not trimmed before the key test, so a line with leading spaces matches no key
		// and is ignored, as are unknown keys.
		string[] lines = missionString.Split('\n');
		foreach (var line in lines)
		{
			// No key is a prefix of another, so the order of these StartsWith tests never changes
			// which branch a line takes.
			if (line.StartsWith("INDEX")) {
				MISSION_INDEX = Int32.Parse(GetLineValue(line));
			}
			else if (line.StartsWith("BUNDLE")) {
				BUNDLE = GetLineValue(line);

			}
			else if (line.StartsWith("FLIGHT_NUMBER")) {
				FLIGHT_NUMBER = GetLineValue(line);

			}
			else if (line.StartsWith("CITY")) {
				CITY = GetLineValue(line);

			}
			else if (line.StartsWith("FROM_NAME")) {
				FROM_NAME = GetLineValue(line);

			}
			else if (line.StartsWith("FROM_ICAO")) {
				FROM_ICAO = GetLineValue(line);

			}
			else if (line.StartsWith("FROM_RUNWAY_NUMBER")) {
				FROM_RUNWAY_NUMBER = GetLineValue(line);

			}
			else if (line.StartsWith("FROM_RUNWAY_OBJECT")) {
				FROM_RUNWAY_OBJECT = GetLineValue(line);

			}
			else if (line.StartsWith("TO_NAME")) {
				TO_NAME = GetLineValue(line);

			}
			else if (line.StartsWith("TO_ICAO")) {
				TO_ICAO = GetLineValue(line);

			}
			else if (line.StartsWith("TO_RUNWAY_NUMBER")) {
				TO_RUNWAY_NUMBER = GetLineValue(line);

			}
			else if (line.StartsWith("TO_RUNWAY_OBJECT")) {
				TO_RUNWAY_OBJECT = GetLineValue(line);

			}
			else if (line.StartsWith("FLIGHT_HOUR")) {
				FLIGHT_HOUR = GetLineValue(line);

			}
			else if (line.StartsWith("MISSION_ROUTE")) {
				routestring = line;
				// Entries are split on '#', and empty entries are dropped. An entry with ':' is a
				// waypoint: UP001|0:48.61:-117.94 gives city UP001, index and type 0, and the two
				// coordinates. An entry without ':' is an airport such as KLAS|-1.
				string[] route = line.Split('=')[1].Trim().Split(new char[]{'#'},StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < route.Length; i++) {

					if (route[i].Contains(":")) {
						string routeCity = route[i].Split(new char[]{'|'})[0];
						string[] routePoint = route[i].Split(new char[]{'|'})[1].Split(new char[]{':'},StringSplitOptions.RemoveEmptyEntries);
						// On waypoints, index and type both take the first field. Coordinates are
						// written with a decimal point, whatever the device's culture.
						points.Add(new FlightMissionPoint() {
							index = Int32.Parse(routePoint[0]),
							latitude = float.Parse(routePoint[1], CultureInfo.InvariantCulture),
							longitude = float.Parse(routePoint[2], CultureInfo.InvariantCulture),
							type = Int32.Parse(routePoint[0]),
							city = routeCity
						});

					}
					else {
						string routeCity = route[i].Split(new char[]{'|'})[0];
						// -1 marks the departure and -2 the arrival, and they take FROM_ICAO or
						// TO_ICAO as name. KHND|-2 gives index -2, type -2, name TO_ICAO. Any
						// other number gets type 0 and an empty name.
						int index = Int32.Parse(route[i].Split(new char[]{'|'})[1]);
						points.Add(new FlightMissionPoint() {
							index = index,
							type = (index == -1 || index == -2) ? index : 0,
							city = routeCity,
							
							name = (index == -1) ? FROM_ICAO : (index == -2) ? TO_ICAO : string.Empty
						});
					}
				}
			}
			else if (line.StartsWith("REAL_DISTANCE")) {
				REAL_DISTANCE = GetLineValue(line);
			}
			else if (line.StartsWith("CALCULATED_DISTANCE")) {
				GAME_DISTANCE = GetLineValue(line);
				// Formatted with two decimals and the current culture's separators, so
				// 280278.719257497 becomes 280,278.72 under an English culture.
				CASH_REWARD = (float.Parse(GAME_DISTANCE, CultureInfo.InvariantCulture) * cashMultiplier).ToString("n2");

				// The speed factor stays 0 when no in-app product matches BUNDLE, which gives
				// the slowest speed of 150.
				float speedFactor = 0;
				for (int a = 0; a < TGInApps.INAPPS.Length; a++)
			    {
					if (TGInApps.INAPPS[a].bundle == BUNDLE)
					{

						// The first in-app product with this bundle decides the factor, and the
						// break below ends the search. A max distance outside these four cases
						// also leaves it 0.
						switch (TGInApps.INAPPS[a].customData.maxdistance)
					    {
					        case TGInAppsCustomData.MaxDistanceEnum.short_distance:
					            speedFactor = 0.5f;
					            break;
					        case TGInAppsCustomData.MaxDistanceEnum.medium_distance:
					            speedFactor = 1.0f;
					            break;
					        case TGInAppsCustomData.MaxDistanceEnum.long_distance:
					            speedFactor = 2.0f;
					            break;
					        case TGInAppsCustomData.MaxDistanceEnum.very_long_distance:
					            speedFactor = 3.0f;
					            break;
					    }
					    break;
					}
				}
					
			    // Distance in thousands divided by (150 + 50 * speedFactor), then scaled by 1.852. For example,
			    // 280278.72 with speedFactor = 1 gives 280.28 / 200 * 1.852 ≈ 2.60.
			    float flightTimeConversion = (float.Parse(GAME_DISTANCE, CultureInfo.InvariantCulture) / 1000) / (150 + speedFactor * 50) * 1.852f;
				TIME_REWARD = TGGameManager.GetFormattedTime(flightTimeConversion,false);



			}
		}

		MISSION_TYPE = missionType;
	}

	string GetLineValue(string line) {
		return line.Trim().Split('=')[1].Trim();
	}
}

/// <summary>
/// One route entry. For airports, type is -1, -2 or 0, and latitude and longitude stay 0. For
/// waypoints, index and type both hold the first numeric field.
/// </summary>
public class FlightMissionPoint
{
	public int index;
	public float latitude;
	public float longitude;
	public int type;
	public string city;
	public string name;
}
