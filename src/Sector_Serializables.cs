/*
 * Plain serializable records for a sector's roads, buildings, airports and terrain pieces.
 * TerrainInfo keeps every vector as separate float fields and exposes them through Vector3 and
 * Vector2 properties. Each getter builds a new vector from the fields, and each setter splits the
 * incoming vector back into them.
 */
using System;
using UnityEngine;

[Serializable]
public class RoadInfo
{
    public string meshname;
    public int roadType;
}

[Serializable]
public class SectorInfo
{
    /// <summary>
    /// Array fields start as null until assigned, so readers should check for null before
    /// iterating.
    /// </summary>
    public RoadInfo[] roads;
    public BuildingInfo[] buildings;
    public AirportInfoSerializable[] airports;
}

[Serializable]
public class TerrainInfo
{
    public string meshName;
    /// <summary>
    /// These floats are the stored state behind the Position, Rotation and LocalScale properties,
    /// which are the only way to reach them from outside the class.
    /// </summary>
    private float positionX, positionY, positionZ;
    private float rotationX, rotationY, rotationZ;
    private float localScaleX, localScaleY, localScaleZ;
    public int materialIndex;
    public float edgeDistance;
    /// <summary>
    /// Each land-cover group holds a tiling pair and an offset pair, read and written through two
    /// separate Vector2 properties.
    /// </summary>
    private float developedHighTilingX, developedHighTilingY, developedHighOffsetX, developedHighOffsetY;
    private float cultivatedCropsTilingX, cultivatedCropsTilingY, cultivatedCropsOffsetX, cultivatedCropsOffsetY;
    private float developedLowTilingX, developedLowTilingY, developedLowOffsetX, developedLowOffsetY;
    private float wetlandsTilingX, wetlandsTilingY, wetlandsOffsetX, wetlandsOffsetY;

    public Vector3 Position
    {
        // Vector3 is a struct, so the getter returns a copy; to change one component, read the
        // vector, edit it, and assign the whole vector back through the setter.
        get { return new Vector3(positionX, positionY, positionZ); }
        set { positionX = value.x; positionY = value.y; positionZ = value.z; }
    }

    public Vector3 Rotation
    {
        get { return new Vector3(rotationX, rotationY, rotationZ); }
        set { rotationX = value.x; rotationY = value.y; rotationZ = value.z; }
    }

    public Vector3 LocalScale
    {
        get { return new Vector3(localScaleX, localScaleY, localScaleZ); }
        set { localScaleX = value.x; localScaleY = value.y; localScaleZ = value.z; }
    }

    public Vector2 DevelopedHighTiling
    {
        get { return new Vector2(developedHighTilingX, developedHighTilingY); }
        // The setter writes only the x and y fields, leaving the offset fields for this group
        // unchanged.
        set { developedHighTilingX = value.x; developedHighTilingY = value.y; }
    }

    public Vector2 DevelopedHighOffset
    {
        get { return new Vector2(developedHighOffsetX, developedHighOffsetY); }
        set { developedHighOffsetX = value.x; developedHighOffsetY = value.y; }
    }

    public Vector2 CultivatedCropsTiling
    {
        get { return new Vector2(cultivatedCropsTilingX, cultivatedCropsTilingY); }
        set { cultivatedCropsTilingX = value.x; cultivatedCropsTilingY = value.y; }
    }

    public Vector2 CultivatedCropsOffset
    {
        get { return new Vector2(cultivatedCropsOffsetX, cultivatedCropsOffsetY); }
        set { cultivatedCropsOffsetX = value.x; cultivatedCropsOffsetY = value.y; }
    }

    public Vector2 DevelopedLowTiling
    {
        get { return new Vector2(developedLowTilingX, developedLowTilingY); }
        set { developedLowTilingX = value.x; developedLowTilingY = value.y; }
    }

    public Vector2 DevelopedLowOffset
    {
        get { return new Vector2(developedLowOffsetX, developedLowOffsetY); }
        set { developedLowOffsetX = value.x; developedLowOffsetY = value.y; }
    }

    public Vector2 WetlandsTiling
    {
        get { return new Vector2(wetlandsTilingX, wetlandsTilingY); }
        set { wetlandsTilingX = value.x; wetlandsTilingY = value.y; }
    }

    public Vector2 WetlandsOffset
    {
        get { return new Vector2(wetlandsOffsetX, wetlandsOffsetY); }
        set { wetlandsOffsetX = value.x; wetlandsOffsetY = value.y; }
    }
}
