/*
 * Serializable records for a world: named thresholds with a position and a rotation, and a world
 * record with corner positions, terrain entries and airport thresholds. Each position is stored as
 * three private floats and exposed as a Vector3 property. On read the property builds a new
 * vector, and on write it copies the components.
 */
using System;
using UnityEngine;

[Serializable]
public class ThresholdInfos
{
    public string thresholdName;
    private float positionX;
    private float positionY;
    private float positionZ;
    public float rotation;

    /// <summary>
    /// Reading returns a copy, so the stored position changes only when a whole Vector3 is
    /// assigned.
    /// </summary>
    public Vector3 Position
    {
        get
        {
            return new Vector3(positionX, positionY, positionZ);
        }
        set
        {
            positionX = value.x;
            positionY = value.y;
            positionZ = value.z;
        }
    }
}

[Serializable]
public class WorldInfo
{

    /// <summary>
    /// Renaming any of these private fields, including those spelled with a lowercase p, changes
    /// the names that field-based serializers read and write.
    /// </summary>
    private float topRightPositionX;
    private float topRightpositionY;
    private float topRightpositionZ;

    private float bottomLeftPositionX;
    private float bottomLeftPositionY;
    private float bottomLeftPositionZ;

    private float bottomLeftReferencePositionX;
    private float bottomLeftReferencePositionY;
    private float bottomLeftReferencePositionZ;

    public TerrainInfo[] terrains;

    public ThresholdInfos[] airports;

    public Vector3 TopRightPosition
    {
        get { return new Vector3(topRightPositionX, topRightpositionY, topRightpositionZ); }
        set
        {
            topRightPositionX = value.x;
            topRightpositionY = value.y;
            topRightpositionZ = value.z;
        }
    }

    public Vector3 BottomLeftPosition
    {
        get { return new Vector3(bottomLeftPositionX, bottomLeftPositionY, bottomLeftPositionZ); }
        set
        {
            bottomLeftPositionX = value.x;
            bottomLeftPositionY = value.y;
            bottomLeftPositionZ = value.z;
        }
    }

    public Vector3 BottomLeftReferencePosition
    {
        get { return new Vector3(bottomLeftReferencePositionX, bottomLeftReferencePositionY, bottomLeftReferencePositionZ); }
        set
        {
            bottomLeftReferencePositionX = value.x;
            bottomLeftReferencePositionY = value.y;
            bottomLeftReferencePositionZ = value.z;
        }
    }

}
