/*
 * When the aircraft is on the scene, multiplies its engine power by 1.5, pitch effect by 2.5 and
 * roll effect by 2; calling it again compounds these.
 */
using UnityEngine;

public class TGWW2ChangeFlight : TGAircraftDependency
{
    public override void  aircraftOnScene()
    {
        TGAircraft.aircraft.m_MaxEnginePower = TGAircraft.aircraft.m_MaxEnginePower * 1.5f;
        TGAircraft.aircraft.m_PitchEffect = TGAircraft.aircraft.m_PitchEffect * 2.5f;
        TGAircraft.aircraft.m_RollEffect = TGAircraft.aircraft.m_RollEffect * 2.0f;
    }
}
