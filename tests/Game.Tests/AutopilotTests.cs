/*
 * Checks that the autopilot, once switched on in flight, brings speed, altitude and heading to the
 * set targets, and that its allowed ranges depend on the aircraft type.
 */
using UnityEngine;
using Xunit;
using static TGAircraftBuilder;

public class AutopilotTests : SceneTest
{
    [Theory]
    [InlineData(160f, 40f, 70f)]  // slower, descending, turning left
    [InlineData(170f, 160f, 130f)] // climbing, turning right
    public void TheAutopilotTakesTheAircraftToItsSpeedAltitudeAndHeading(float speed, float altitude, float heading)
    {
        TGAircraft a = Flight.Start();
        Flight.Airborne(a, 100f, 50f);
        TGAircraftFacade.turnAutoPilotOn(true);
        TGAircraftFacade.setAutoSpeed(speed);
        TGAircraftFacade.setAutoAltitude(altitude);
        TGAircraftFacade.setAutoHeading(heading);
        // The largest allowed vertical speed lets both cases reach their altitude within the 30 s
        // run.
        TGAircraftFacade.setAutoVerticalSpeed(TGAircraftFacade.autoPilotMinMaxVerticalSpeed[1]);
        Scenes.Run(30f);
        // Speed and altitude must be within 5 units of the target, heading within 1 degree.
        Assert.Equal(speed, TGAircraftFacade.IAS, 5f);
        Assert.Equal(altitude, TGAircraftFacade.altimeterAltitude, 5f);
        Assert.Equal(heading, a.transform.eulerAngles.y, 1f);
        Assert.Empty(StandInHost.Exceptions);
    }

    [Theory]
    [InlineData(AircraftPadrao.Cessna, 1400, 350, 800)]
    [InlineData(AircraftPadrao.WW2, 1400, 350, 800)]
    [InlineData(AircraftPadrao.Jato, 3000, 800, 2800)]
    [InlineData(AircraftPadrao.Fighter, 3000, 800, 2800)]
    public void TheAutopilotRangesFollowTheAircraftType(AircraftPadrao type, int altitude, int speed, int verticalSpeed)
    {
        // The type is set through Flight.Start's dress callback, and the ranges are read right
        // after, with no time run.
        Flight.Start(dress: p => p.GetComponent<TGAircraftInfo>().aircraftType = type);
        Assert.Equal(new[] { 0, altitude }, TGAircraftFacade.autoPilotMinMaxAltitude);
        Assert.Equal(new[] { 0, speed }, TGAircraftFacade.autoPilotMinMaxSpeed);
        Assert.Equal(new[] { -verticalSpeed, verticalSpeed }, TGAircraftFacade.autoPilotMinMaxVerticalSpeed);
    }
}
