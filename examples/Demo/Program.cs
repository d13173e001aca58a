using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using EvriDor.Game;
using EvriDor.Managers;
using EvriDor.Modules;

/// <summary>
/// Plays the engine's part for one job: loads the placeholder scene, sets what a player would, steps
/// frames and prints what the game's own code built. The game's start builds the level.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        switch (args.Length > 0 ? args[0] : string.Empty)
        {
            case "story":
                Story();
                return 0;
            case "endless" when args.Length > 1:
                Endless(int.Parse(args[1]));
                return 0;
            case "sound" when args.Length > 2:
                Sound(float.Parse(args[1]), float.Parse(args[2]));
                return 0;
            case "scroll" when args.Length > 1:
                Scroll(float.Parse(args[1]));
                return 0;
        }
        Console.WriteLine("usage: Demo story | endless N | sound SAVED NEW | scroll POS");
        return 2;
    }

    static void Story()
    {
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        Transform platform = GameObject.Find("Platform").transform;
        foreach (Transform floor in Children(platform))
        {
            Console.WriteLine($"{floor.name}: y={floor.position.y} tag={floor.gameObject.tag} BoxCollider={floor.GetComponent<BoxCollider>() != null} FloorCtrl={floor.GetComponent<FloorCtrl>() != null}");
            foreach (Transform ground in Children(floor))
            {
                string eventID = ground.GetComponent<Ground>().EventID;
                string slots = string.Join(" ", Children(ground).SkipLast(1).Select(slot => "[" + string.Join(",", Children(slot).Select(obj => obj.name)) + "]"));
                Console.WriteLine($"  {ground.name} rotY={ground.localEulerAngles.y}{(eventID == null ? string.Empty : " event=" + eventID)} slots {slots}");
            }
        }
        Console.WriteLine("fog y: " + string.Join(", ", Children(GameObject.Find("FogHolder").transform).Select(fog => fog.position.y)));
        Transform column = GameObject.Find("column_01").transform;
        Console.WriteLine($"column_01: position=({column.position.x}, {column.position.y}, {column.position.z}) height={column.localScale.y} material={column.GetComponent<MeshRenderer>().material.name}");
        DataManager data = WSingleton<DataManager>.Instance;
        Console.WriteLine($"CurrentLevelID={data.CurrentLevelID} CurrentFloorAmount={data.CurrentFloorAmount} CurrentFloorOfGirl={data.CurrentFloorOfGirl} CurrentBgFiles={data.CurrentBgFiles}");

        Host.SetInput(true, 3);
        Host.Step();
        Console.WriteLine($"mouse held, Mouse X 3 for a frame: Platform rotY={platform.localEulerAngles.y}");
        WSingleton<TerrainManager>.Instance.DestroyLevelObjects();
        Console.WriteLine($"after DestroyLevelObjects: Platform found={GameObject.Find("Platform") != null} FogHolder found={GameObject.Find("FogHolder") != null} column_01 found={GameObject.Find("column_01") != null}");
    }

    static void Endless(int floorsLeft)
    {
        PlaceholderScene.Build(GameController.GameMode.Infinite);
        Host.Step();
        TerrainManager terrain = WSingleton<TerrainManager>.Instance;
        Transform platform = GameObject.Find("Platform").transform;
        Console.WriteLine("floors built: " + string.Join(", ", Children(platform).Select(floor => $"{floor.name} (y={floor.position.y})")));
        for (int i = 0; i < floorsLeft && i < platform.childCount; i++)
        {
            int built = platform.childCount;
            platform.GetChild(i).gameObject.SendMessage("OnTriggerExit", null);
            Host.Step();
            if (platform.childCount > built)
            {
                Console.WriteLine($"left {i + 1} floors: session added, floors={platform.childCount} InfiniteFloorCount={terrain.InfiniteFloorCount}");
            }
        }
        terrain.DestroyLevelObjects();
        Host.Step();
        Console.WriteLine($"after DestroyLevelObjects and a frame: Platform found={GameObject.Find("Platform") != null} InfiniteFloorCount={terrain.InfiniteFloorCount}");
    }

    static void Sound(float saved, float volume)
    {
        PlayerPrefs.SetFloat("SET_SOUND", saved);
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        AudioSource source = WSingleton<SoundManager_Deprecated>.Instance.sfxSource;
        Console.WriteLine($"effects volume after Start: {source.volume}");
        MsgDispatcher.SendLogicMsg("EVENTNAME_SET_SOUND", volume);
        Console.WriteLine($"after EVENTNAME_SET_SOUND {volume}: {source.volume}");
    }

    static void Scroll(float position)
    {
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        GameObject startPage = GameObject.Find("StartPage");
        ScrollRect scrollRect = startPage.GetComponent<ScrollRect>();
        scrollRect.horizontalNormalizedPosition = position;
        startPage.GetComponent<StartPageScrollView>().OnEndDrag(new PointerEventData());
        Console.WriteLine($"drag ended at {position}: the start page rests at {scrollRect.horizontalNormalizedPosition}");
    }

    static Transform[] Children(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(parent.GetChild).ToArray();
    }
}
