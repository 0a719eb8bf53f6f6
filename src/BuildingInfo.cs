/*
 * Describes one placed building as a serializable record: an int type plus position, rotation and
 * scale, alongside two static tables that translate between building names and index numbers. The
 * transform values live in nine private floats and are exposed as Vector3 properties that split a
 * vector on set and rebuild it on get.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

[Serializable]
public class BuildingInfo
{
    /// <summary>
    /// Plain public int; nothing in this class checks it against the name tables.
    /// </summary>
    public int buildingType;

    /// <summary>
    /// Each axis is its own float; the Position, Rotation and LocalScale properties are the only
    /// way to read or write them from outside the class.
    /// </summary>
    private float positionX;
    private float positionY;
    private float positionZ;

    /// <summary>
    /// Stored as three floats with no conversion, so whatever angle convention the caller passes in
    /// comes back unchanged.
    /// </summary>
    private float rotationX;
    private float rotationY;
    private float rotationZ;

    private float localScaleX;
    private float localScaleY;
    private float localScaleZ;

    /// <summary>
    /// Get builds a new Vector3 each time, so changing one axis needs a read, an edit and a write
    /// back, e.g. var p = info.Position; p.y = 2f; info.Position = p.
    /// </summary>
    public Vector3 Position
    {
        get
        {
            return new Vector3(this.positionX, this.positionY, this.positionZ);
        }
        // Set copies the three components, so later changes to the caller's vector don't reach the
        // stored values.
        set
        {
            this.positionX = value.x;
            this.positionY = value.y;
            this.positionZ = value.z;
        }
    }

    public Vector3 Rotation
    {
        get
        {
            return new Vector3(this.rotationX, this.rotationY, this.rotationZ);
        }
        set
        {
            this.rotationX = value.x;
            this.rotationY = value.y;
            this.rotationZ = value.z;
        }
    }

    /// <summary>
    /// Same split-and-rebuild scheme as Position; a new instance starts with all fields at zero, so
    /// LocalScale reads (0, 0, 0) until it is set.
    /// </summary>
    public Vector3 LocalScale
    {
        get
        {
            return new Vector3(this.localScaleX, this.localScaleY, this.localScaleZ);
        }
        set
        {
            this.localScaleX = value.x;
            this.localScaleY = value.y;
            this.localScaleZ = value.z;
        }
    }

    /// <summary>
    /// Maps each of 59 names to an index from 0 to 58; lookups are exact and case-sensitive, spaces
    /// and the "_1" suffixes included, and the indexer throws KeyNotFoundException for an unknown
    /// name, so TryGetValue suits names that may be missing.
    /// </summary>
    public static Dictionary<string, int> BuildingIndexByName = new Dictionary<string, int>()
        {
        {"antena03", 0 },
        {"antenaradar", 1 },
        {"caixadaguafina", 2 },
        {"caixadaguagrossa", 3 },
        {"casacinza", 4 },
        {"casatijolotetocinza", 5 },
        {"casatijolotetocinza_1", 6 },
        {"casatijolotetoverm", 7 },
        {"casatijolotetoverm_1", 8 },
        {"cisterna", 9 },
        {"container", 10 },
        {"feno", 11 },
        {"feno_1", 12 },
        {"tree02_lod01", 13 },
        {"antena_armmetal", 14 },
        {"antena_cilind", 15 },
        {"casinhapredioclaro01", 16 },
        {"casinhaquadradab02", 17 },
        {"casinhaquadradinhaverm02", 18 },
        {"casinhatetobranco01", 19 },
        {"casinhatetocinzamet01", 20 },
        {"casinhatetoescvermelho02", 21 },
        {"casinhatijolinha02", 22 },
        {"indexbuilding", 23 },
        {"predinhocasapubli01", 24 },
        {"prediobig4", 25 },
        {"prediobig3002", 26 },
        {"predioescuro02", 27 },
        {"prediohorizontal02", 28 },
        {"prediopreto01", 29 },
        {"teto cinza telhado084", 30 },
        {"teto vermlaranja", 31 },
        {"tetobranco023", 32 },
        {"tetometalico02", 33 },
        {"antenagrade", 34 },
        {"box051", 35 },
        {"casaquadradatetoescuro001", 36 },
        {"casinhaclara01", 37 },
        {"igreja", 38 },
        {"praiaazul04", 39 },
        {"predinhobaixo01", 40 },
        {"predinhoclaro02", 41 },
        {"predinhotijolinho01", 42 },
        {"predinhoverm", 43 },
        {"prediobig3046", 44 },
        {"prediobig3054", 45 },
        {"prediobig3057", 46 },
        {"prediobig3191", 47 },
        {"predioconstru1", 48 },
        {"predioconstrub", 49 },
        {"predioespelhado", 50 },
        {"predioespelhadob01", 51 },
        {"predioespelhadod01", 52 },
        {"predioespelhadoe01", 53 },
        {"predioespelhadof02", 54 },
        {"quadradatetoclaro", 55 },
        {"teto vermelho173", 56 },
        {"tetocinzaclaro091", 57 },
        {"tetometalico02_1", 58 }
        };

    /// <summary>
    /// Inverse of BuildingIndexByName with the same 59 pairs; the two tables must be edited
    /// together so that, for example, BuildingIndexByName["igreja"] is 38 and
    /// BuildingNameByIndex[38] is "igreja" again.
    /// </summary>
    public static Dictionary<int, string> BuildingNameByIndex = new Dictionary<int, string>()
        {
        {0, "antena03" },
        {1, "antenaradar" },
        {2, "caixadaguafina" },
        {3, "caixadaguagrossa" },
        {4, "casacinza" },
        {5, "casatijolotetocinza" },
        {6, "casatijolotetocinza_1" },
        {7, "casatijolotetoverm" },
        {8, "casatijolotetoverm_1" },
        {9, "cisterna" },
        {10, "container" },
        {11, "feno" },
        {12, "feno_1" },
        {13, "tree02_lod01" },
        {14, "antena_armmetal" },
        {15, "antena_cilind" },
        {16, "casinhapredioclaro01" },
        {17, "casinhaquadradab02" },
        {18, "casinhaquadradinhaverm02" },
        {19, "casinhatetobranco01" },
        {20, "casinhatetocinzamet01" },
        {21, "casinhatetoescvermelho02" },
        {22, "casinhatijolinha02" },
        {23, "indexbuilding" },
        {24, "predinhocasapubli01" },
        {25, "prediobig4" },
        {26, "prediobig3002" },
        {27, "predioescuro02" },
        {28, "prediohorizontal02" },
        {29, "prediopreto01" },
        {30, "teto cinza telhado084" },
        {31, "teto vermlaranja" },
        {32, "tetobranco023" },
        {33, "tetometalico02" },
        {34, "antenagrade" },
        {35, "box051" },
        {36, "casaquadradatetoescuro001" },
        {37, "casinhaclara01" },
        {38, "igreja" },
        {39, "praiaazul04" },
        {40, "predinhobaixo01" },
        {41, "predinhoclaro02" },
        {42, "predinhotijolinho01" },
        {43, "predinhoverm" },
        {44, "prediobig3046" },
        {45, "prediobig3054" },
        {46, "prediobig3057" },
        {47, "prediobig3191" },
        {48, "predioconstru1" },
        {49, "predioconstrub" },
        {50, "predioespelhado" },
        {51, "predioespelhadob01" },
        {52, "predioespelhadod01" },
        {53, "predioespelhadoe01" },
        {54, "predioespelhadof02" },
        {55, "quadradatetoclaro" },
        {56, "teto vermelho173" },
        {57, "tetocinzaclaro091" },
        {58, "tetometalico02_1" }
        };
}
