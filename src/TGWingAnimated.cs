/*
 * Implements TGExtra's initExtra, Off and On with empty bodies.
 */
using UnityEngine;

public class TGWingAnimated : TGExtra
{
    public override void initExtra()
    {
    }

    public override void Off()
    {
    }

    public override void On()
    {
    }
}
