using D = TGInAppsCustomData.MaxDistanceEnum;

/// <summary>
/// The in-app catalogue: the aircraft families the code and the missions name (titles for
/// AirplaneBoughtCallBack's message), the custom route bundles and the unlock of all missions.
/// The custom helicopter bundle is short-distance, which FlightMissionButton takes as the
/// helicopter's own routes.
/// </summary>
public static class TGInApps
{
    public static TGInApp[] INAPPS =
    {
        Item("cezna172", "Cessna 172", D.short_distance),
        Item("leerjet", "Learjet", D.medium_distance),
        Item("baron", "Baron", D.short_distance),
        Item("arbus320", "Airbus A320", D.long_distance),
        Item("arbus380", "Airbus A380", D.very_long_distance),
        Item("b747", "Boeing 747", D.very_long_distance),
        Item("b757", "Boeing 757", D.long_distance),
        Item("b777", "Boeing 777", D.very_long_distance),
        Item("embrear170", "Embraer 170", D.medium_distance),
        Item("embrear190", "Embraer 190", D.medium_distance),
        Item("ww1fighters", "WW1 Fighters", D.short_distance),
        Item("ww2fighters", "WW2 Fighters", D.short_distance),
        Item("modernfighters", "Modern Fighters", D.medium_distance),
        Item("uavdrones", "UAV Drones", D.short_distance),
        Item("spaceshuttle", "Space Shuttle", D.very_long_distance),
        Item("customplayermission", null, D.medium_distance),
        Item("customplayermissionhelicopter", null, D.short_distance),
        new TGInApp { bundle = "unlockmissions" }
    };

    static TGInApp Item(string bundle, string title, D distance)
    {
        return new TGInApp { bundle = bundle, title = title, customData = new TGInAppsCustomData { maxdistance = distance } };
    }
}
