// Stand-in for the assets that the Unity editor would hold: the prefabs and the game scene, built as
// blank placeholders with just the components that the game's scripts look up. Compiled by the tests
// and the example, not by stubs/Stubs.csproj.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using EvriDor.Game;
using EvriDor.Managers;
using EvriDor.Modules;
using EvriDor.Pool;

public static class PlaceholderScene
{
    /// <summary>
    /// Clears the scene and loads the game scene; the game starts on the next Host.Step.
    /// </summary>
    public static void Build(GameController.GameMode mode)
    {
        Host.ClearScene();
        GameObject floor = Prefab("Floor_Empty");
        floor.tag = "Floor";
        floor.AddComponent<BoxCollider>();
        floor.AddComponent<FloorCtrl>();
        GameObject column = Prefab("column_01");
        column.AddComponent<MeshRenderer>();
        List<GameObject> prefabs = new List<GameObject> { floor, column, GroundPrefab("ground_End_Story") };
        foreach (string name in Enum.GetNames(typeof(GroundType)))
        {
            prefabs.Add(GroundPrefab(name));
        }
        foreach (Type type in new[] { typeof(PropType), typeof(ObstacleType), typeof(FogType) })
        {
            foreach (string name in Enum.GetNames(type))
            {
                prefabs.Add(Prefab(name));
            }
        }

        new GameObject("DataManager").AddComponent<DataManager>();
        new GameObject("DataSetter").AddComponent<DataSetter>();
        new GameObject("WObjectPool").AddComponent<WObjectPool>().prefabs = prefabs;
        new GameObject("TerrainManager").AddComponent<TerrainManager>();
        GameObject sound = new GameObject("SoundManager");
        sound.AddComponent<SoundManager_Deprecated>().sfxSource = sound.AddComponent<AudioSource>();
        new GameObject("GameController").AddComponent<GameController>().CurrentGameMode = mode;
        GameObject startPage = new GameObject("StartPage");
        startPage.AddComponent<ScrollRect>();
        startPage.AddComponent<StartPageScrollView>();
    }

    /// <summary>
    /// An inactive object, so that Find does not see it.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent);
        return child;
    }

    /// <summary>
    /// A ground: a disabled Ground, three slots, and last the debris with its mesh and collider.
    /// </summary>
    static GameObject GroundPrefab(string name)
    {
        GameObject ground = Prefab(name);
        ground.AddComponent<Ground>().enabled = false;
        for (int i = 1; i <= 3; i++)
        {
            Child("slot_" + i, ground.transform);
        }
        GameObject debris = Child("debris", ground.transform);
        debris.AddComponent<MeshRenderer>();
        debris.AddComponent<ChildCollider>();
        return ground;
    }
}
