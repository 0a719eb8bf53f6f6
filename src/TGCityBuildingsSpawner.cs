/*
 * Holds per-city building lists and sets up pooled building spawning that is sized by the current
 * quality level. TGCityBuildingsData carries float and int lists for large and small buildings.
 * The spawner's constructor picks per-pool and overall limits from QualitySettings and creates a
 * count and a pool list for every name in BuildingInfo.BuildingNameByIndex. It also loads one
 * prefab per name from Resources. SpawnBuilding then removes a random pending entry from the
 * queue.
 */
using System.Collections.Generic;
using UnityEngine;

public class TGCityBuildingsData : MonoBehaviour
{
    public List<float> largeBuildingsInfos;
    public List<float> smallBuildingsInfos;

    public List<int> largeMeshNames;
    public List<int> smallMeshNames;
}

public class TGCityBuildingsSpawner
{
    int toSpawnIndex;
    List<BuildingInfo> buildingsToSpawn;

    Dictionary<int, int> spawnedBuildingCount;
    Dictionary<int, List<GameObject>> buildingpools;

    int buildingscount;
    private int maxBuildingsPerPool = int.MaxValue;
    private int maxBuildingsAllPools = int.MaxValue;
    // prefabs cache to instantiate instead of load them separately
    GameObject[] prefabs;

    Transform buildingTransform;

    Transform parentTransform;
    Transform childTransform;

    public TGCityBuildingsSpawner()
    {
        // Level 1 allows 5 buildings per pool and 50 in all, rising by 5 and 50 per level up to
        // level 4; level 5 is unlimited. Level 0 and any other level get 0, so no buildings are
        // allowed.
        switch(QualitySettings.GetQualityLevel())
        {
            case 1:
                this.maxBuildingsPerPool = 5;
                this.maxBuildingsAllPools = 50;
                break;

            case 2:
                this.maxBuildingsPerPool = 10;
                this.maxBuildingsAllPools = 100;
                break;

            case 3:
                this.maxBuildingsPerPool = 15;
                this.maxBuildingsAllPools = 150;
                break;

            case 4:
                this.maxBuildingsPerPool = 20;
                this.maxBuildingsAllPools = 200;
                break;

            case 5:
                this.maxBuildingsPerPool = int.MaxValue;
                this.maxBuildingsAllPools = int.MaxValue;
                break;

            default:
                this.maxBuildingsPerPool = 0;
                this.maxBuildingsAllPools = 0;
                break;
        }

        this.buildingsToSpawn = new List<BuildingInfo>();
        this.spawnedBuildingCount = new Dictionary<int, int>();
        this.buildingpools = new Dictionary<int, List<GameObject>>();
        // Keys run from 0 to Count-1, matching the name indices, so one index looks up both the
        // count and the pool for a building.
        for(int i=0;i<BuildingInfo.BuildingNameByIndex.Count;i++)
        {
            this.spawnedBuildingCount.Add(i, 0);
            this.buildingpools.Add(i, new List<GameObject>());
        }

        this.prefabs = new GameObject[BuildingInfo.BuildingNameByIndex.Count];
        for (int i = 0; i < this.prefabs.Length; i++)
        {
            // Resources.Load returns null when nothing is found at the path, which leaves a null
            // entry in the prefab array.
            this.prefabs[i] = Resources.Load<GameObject>("Terrain/IndividualPrefabs/" + BuildingInfo.BuildingNameByIndex[i]);
        }

        this.buildingscount = 0;
    }

    public void SpawnBuilding()
    {
        if(this.buildingsToSpawn.Count > 0)
        {
            // The int overload of Random.Range excludes its maximum, so the index is always valid.
            // Removing the entry means each queued building is picked only once.
            toSpawnIndex = Random.Range(0, this.buildingsToSpawn.Count);
            this.buildingsToSpawn.RemoveAt(toSpawnIndex);
        }
    }

    public void DespawnBuildings(GameObject parent)
    {
    }

    public void AddBuildingToSpawn(TGCityBuildingsData buildingsData, Transform parent)
    {
    }
}
