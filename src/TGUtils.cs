/*
 * Static helpers for a Unity scene: they read a city's position bounds from a file into shared
 * static fields, build paths, clamp values, spawn debug cubes, append log lines and measure meshes
 * in world space. LoadCityPositions must run before the degree and meter fields are read, or they
 * stay at zero. The mesh helpers turn local vertices into world points with TransformPoint and
 * keep the per-axis minimum and maximum. They then return either the size or the midpoint of that
 * box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TGUtils
{
    /// <summary>
    /// Bounds of the current city, filled by LoadCityPositions. A field keeps its last value when
    /// the file has no entry for it, even a value from an earlier city.
    /// </summary>
    public static double topDegrees;
    public static double bottomDegrees;
    public static double leftDegrees;
    public static double rightDegrees;
    public static double topMeters;
    public static double bottomMeters;
    public static double leftMeters;
    public static double rightMeters;

    /// <summary>
    /// Splits path on forward slashes and joins each piece onto root with Path.Combine, so the
    /// result uses the platform separator. For example, root "Assets" with "a/b" gives "Assets\a\b"
    /// on Windows. Empty pieces from doubled, leading or trailing slashes leave the result
    /// unchanged.
    /// </summary>
    public static string ProperPathCombine(string root, string path)
    {
        string[] pathParts = path.Split('/');

        string ret = root;
        for (int i = 0; i < pathParts.Length; i++)
        {
            ret = Path.Combine(ret, pathParts[i]);
        }

        return ret;
    }

    //  the objects spawns on environment has the position as reference (the 0,0,0)
    // since City world has a weird position, and I don't know why, this method made to fix
    // the objects position on the city
    public static void LoadCityPositions()
    {
        // The scene name is read as the city name, then an underscore and anything else: "A_Day"
        // yields "A". A name with no underscore is used whole.
        string cityName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Split('_')[0];

        // If the file is missing, the constructor throws before any field changes.
        StreamReader reader = new StreamReader(UnityEngine.Application.dataPath + "/world/" + cityName + "/rawassets/" + cityName + "_position.bytes");
        // When isDegrees is true, values go to the Degrees fields. It starts true, so values
        // that come before any section line count as degrees.
        bool isDegrees = true;
        while (reader.Peek() != -1)
        {
            string line = reader.ReadLine().Trim().ToLower();
            if (line.Contains("degrees"))
                isDegrees = true;
            else if (line.Contains("meters"))
                isDegrees = false;

            if (line.StartsWith("top"))
            {
                // The key is removed and the rest is parsed with the invariant culture, so a dot
                // is the decimal point: "Top 12.5" becomes "top 12.5" and gives 12.5. Text that is
                // not a number throws.
                double value = Double.Parse(line.Replace("top", string.Empty).Trim(), CultureInfo.InvariantCulture);
                if (isDegrees)
                    topDegrees = value;
                else
                    topMeters = value;
            }
            else if (line.StartsWith("left"))
            {
                double value = Double.Parse(line.Replace("left", string.Empty).Trim(), CultureInfo.InvariantCulture);
                if (isDegrees)
                    leftDegrees = value;
                else
                    leftMeters = value;
            }
            else if (line.StartsWith("bottom"))
            {
                double value = Double.Parse(line.Replace("bottom", string.Empty).Trim(), CultureInfo.InvariantCulture);
                if (isDegrees)
                    bottomDegrees = value;
                else
                    bottomMeters = value;
            }
            else if (line.StartsWith("right"))
            {
                double value = Double.Parse(line.Replace("right", string.Empty).Trim(), CultureInfo.InvariantCulture);
                if (isDegrees)
                    rightDegrees = value;
                else
                    rightMeters = value;
            }
        }
        reader.Close();
    }

    /// <summary>
    /// min is tested first. With range 0 to 10, -3 gives 0, 12 gives 10 and 4 stays 4.
    /// </summary>
    public static double ClampDouble(double value, double min, double max)
    {
        if (value < min)
            return min;
        else if (value > max)
            return max;
        else
            return value;
    }

    public static void CreateTestCube(string name, Vector2 position)
    {
        // Puts the cube at height 1000, with the vector's x as world x and its y as world z.
        CreateTestCube(name, new Vector3(position.x, 1000, position.y));
    }

    /// <summary>
    /// Makes a half-size cube and parents it under one container, which is found or created by
    /// name, so repeated calls gather all cubes in one place. The cube keeps its world position
    /// when it is parented.
    /// </summary>
    public static void CreateTestCube(string name, Vector3 position)
    {
        GameObject parent = GameObject.Find("DEBUGCUBESPARENT");
        if (parent == null)
            parent = new GameObject("DEBUGCUBESPARENT");

        GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
        cube.transform.position = position;
        cube.name = name;
        cube.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        cube.transform.SetParent(parent.GetComponent<Transform>());
    }

    public static void WriteLog(string line)
    {
        // Opens in append mode and closes on every call, so each line is written out before the
        // method returns.
        StreamWriter writter = new StreamWriter(@"c:\GameDev\log.txt", true);
        writter.WriteLine(line);
        writter.Flush();
        writter.Close();
    }

    /// <summary>
    /// Fills a new list in reverse order. The input is left unchanged, and an empty list gives an
    /// empty result.
    /// </summary>
    public static List<T> InvertList<T>(List<T> list)
    {
        List<T> invert = new List<T>();
        for (int i = list.Count - 1; i > -1; i--)
        {
            invert.Add(list[i]);
        }
        return invert;
    }

    /// <summary>
    /// Linear search for the first vertex within 0.01 units of the given one. Returns -1 when none
    /// is that close, and the lowest index when several are.
    /// </summary>
    public static int FindVerticeInList(Vector3 vertice, List<Vector3> verticesList)
    {
        for (int i = 0; i < verticesList.Count; i++)
        {
            if (Vector3.Distance(vertice, verticesList[i]) < 0.01f)
                return i;
        }
        return -1;
    }

    public static string GetCityName()
    {
        return SceneManager.GetActiveScene().name.Split('_')[0];
    }
    
    /// <summary>
    /// World-space width along x and depth along z of all meshes on parent and its active children.
    /// Vertices are reached through the triangle indices, so a vertex that no triangle uses is
    /// skipped. With no mesh filters, both sizes come out as infinity.
    /// </summary>
    public static Vector2 MeasureObjectSize(Transform parent)
    {
        MeshFilter[] meshFilters = parent.GetComponentsInChildren<MeshFilter>();

        float minX = float.MaxValue;
        float maxX = float.MinValue;
        float minZ = float.MaxValue;
        float maxZ = float.MinValue;

        for (int i = 0; i < meshFilters.Length; i++)
        {
            Mesh mesh = meshFilters[i].sharedMesh;
            for (int j = 0; j < mesh.triangles.Length; j++)
            {
                Vector3 v_wrld = meshFilters[i].transform.TransformPoint(mesh.vertices[mesh.triangles[j]]);
                if (v_wrld.x < minX)
                    minX = v_wrld.x;
                if (v_wrld.x > maxX)
                    maxX = v_wrld.x;
                if (v_wrld.z < minZ)
                    minZ = v_wrld.z;
                if (v_wrld.z > maxZ)
                    maxZ = v_wrld.z;
            }
        }

        return new Vector2(Mathf.Abs(maxX - minX), Mathf.Abs(maxZ - minZ));
    }

    /// <summary>
    /// Writes the world-space points back into the caller's array, then returns the center of their
    /// box. For example, (0,0,0) and (2,4,6) under an untransformed parent give (1,2,3). An empty
    /// array yields NaN on every axis.
    /// </summary>
    public static Vector3 GetTriMiddle(Transform parent, Vector3[] vertices)
    {
        Vector3 minPoint = Vector3.positiveInfinity;
        Vector3 maxPoint = Vector3.negativeInfinity;

        // Check each vertex to see if its the min or max for (x,y,z)
        for (int v = 0; v < vertices.Length; v++)
        {
            vertices[v] = parent.TransformPoint(vertices[v]);

            minPoint.x = Mathf.Min(minPoint.x, vertices[v].x);
            minPoint.y = Mathf.Min(minPoint.y, vertices[v].y);
            minPoint.z = Mathf.Min(minPoint.z, vertices[v].z);
            maxPoint.x = Mathf.Max(maxPoint.x, vertices[v].x);
            maxPoint.y = Mathf.Max(maxPoint.y, vertices[v].y);
            maxPoint.z = Mathf.Max(maxPoint.z, vertices[v].z);
        }

        return (minPoint + maxPoint) / 2;
    }
    
    /// <summary>
    /// Uses only this object's own MeshFilter, which it must have; child meshes are ignored.
    /// </summary>
    public static Vector3 GetMiddle(GameObject objectToGetMiddle)
    {
        Vector3 minPoint = Vector3.positiveInfinity;
        Vector3 maxPoint = Vector3.negativeInfinity;

        Mesh mesh = objectToGetMiddle.GetComponent<MeshFilter>().sharedMesh;

        // Check each vertex to see if its the min or max for (x,y,z)
        for (int v = 0; v < mesh.vertices.Length; v++)
        {
            Vector3 transformedv_wrld = objectToGetMiddle.transform.TransformPoint(mesh.vertices[v]);

            if (minPoint.x > transformedv_wrld.x)
                minPoint.x = transformedv_wrld.x;
            if (minPoint.y > transformedv_wrld.y)
                minPoint.y = transformedv_wrld.y;
            if (minPoint.z > transformedv_wrld.z)
                minPoint.z = transformedv_wrld.z;
            if (maxPoint.x < transformedv_wrld.x)
                maxPoint.x = transformedv_wrld.x;
            if (maxPoint.y < transformedv_wrld.y)
                maxPoint.y = transformedv_wrld.y;
            if (maxPoint.z < transformedv_wrld.z)
                maxPoint.z = transformedv_wrld.z;
        }

        return (maxPoint + minPoint) / 2;
    }

    /// <summary>
    /// Builds one box around the meshes of parent and its active children and returns its center,
    /// rather than averaging the centers of the separate meshes.
    /// </summary>
    public static Vector3 FindMiddleChildrenAndParent(GameObject parent)
    {
        MeshFilter[] meshFilters = parent.GetComponentsInChildren<MeshFilter>();
        
        Vector3 minPoint = Vector3.positiveInfinity;
        Vector3 maxPoint = Vector3.negativeInfinity;

        for (int i = 0; i < meshFilters.Length; i++)
        {
            Mesh mesh = meshFilters[i].sharedMesh;

            // Check each vertex to see if its the min or max for (x,y,z)
            for (int v = 0; v < mesh.vertices.Length; v++)
            {
                Vector3 transformedv_wrld = meshFilters[i].transform.TransformPoint(mesh.vertices[v]);

                if (minPoint.x > transformedv_wrld.x)
                    minPoint.x = transformedv_wrld.x;
                if (minPoint.y > transformedv_wrld.y)
                    minPoint.y = transformedv_wrld.y;
                if (minPoint.z > transformedv_wrld.z)
                    minPoint.z = transformedv_wrld.z;
                if (maxPoint.x < transformedv_wrld.x)
                    maxPoint.x = transformedv_wrld.x;
                if (maxPoint.y < transformedv_wrld.y)
                    maxPoint.y = transformedv_wrld.y;
                if (maxPoint.z < transformedv_wrld.z)
                    maxPoint.z = transformedv_wrld.z;
            }
        }

        return (maxPoint + minPoint) / 2;
    }
}
