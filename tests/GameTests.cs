/*
 * Drives the game through the engine stubs: each test calls PlaceholderScene.Build for a mode,
 * advances frames with Host.Step, and then checks what the managers left in the scene by finding
 * objects by name and walking their transforms. The Story test tries seeds until three different
 * levels have been built and checks each tower against the level's data strings. The Endless test
 * makes floors report OnTriggerExit until a new session appears, then tears the level down and
 * checks that the pool and the log stay quiet. The remaining tests cover platform dragging, saved
 * and messaged sound volume, and start-page snapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using EvriDor.Game;
using EvriDor.Managers;
using EvriDor.Modules;
using EvriDor.Pool;

/// <summary>
/// Each job run from the game's start in the placeholder scene, frame by frame. One class, so the tests
/// run one after another on the one scene.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Vertical spacing the tests expect between floors: floor i sits at y = -35 * i, so floor 2 is
    /// at -70.
    /// </summary>
    const float FloorHeight = 35;

    [Fact]
    public void StoryBuildsEachShippedLevelAsItsDataSays()
    {
        HashSet<int> levelsBuilt = new HashSet<int>();
        // Stops after 50 seeds or once three distinct level IDs are seen; the final assert fails
        // if 50 seeds give fewer than three.
        for (int seed = 0; seed < 50 && levelsBuilt.Count < 3; seed++)
        {
            PlaceholderScene.Build(GameController.GameMode.Story);
            // The seed is set after Build and before the first Step, and the level that frame
            // picks is the one read back below.
            UnityEngine.Random.InitState(seed);
            Host.Step();
            DataManager data = WSingleton<DataManager>.Instance;
            levelsBuilt.Add(data.CurrentLevelID);
            // The cast relies on GetCurrentData returning a Level for GameDataType.Level.
            AssertTower((Level)data.GetCurrentData(GameDataType.Level, data.CurrentLevelID.ToString()), data);
        }
        Assert.Equal(3, levelsBuilt.Count);
    }

    static void AssertTower(Level level, DataManager data)
    {
        int floorAmount = level.FloorAmount;
        Transform platform = GameObject.Find("Platform").transform;
        Assert.Equal(floorAmount, platform.childCount);
        Assert.Equal(floorAmount, data.CurrentFloorAmount);
        int girlFloor = 0;
        for (int i = 0; i < floorAmount; i++)
        {
            Transform floor = platform.GetChild(i);
            // The last floor is the end piece: untagged, with no BoxCollider or FloorCtrl, and its
            // grounds are named ground_End_Story instead of from GroundType.
            bool last = i == floorAmount - 1;
            Assert.Equal(-FloorHeight * i, floor.position.y);
            Assert.Equal(last ? "Untagged" : "Floor", floor.gameObject.tag);
            Assert.Equal(!last, floor.GetComponent<BoxCollider>() != null);
            Assert.Equal(!last, floor.GetComponent<FloorCtrl>() != null);
            for (int j = 0; j < floor.childCount; j++)
            {
                Transform ground = floor.GetChild(j);
                // The field's number is cast to GroundType and its enum member name is expected as
                // the ground's name.
                Assert.Equal(last ? "ground_End_Story" : ((GroundType)int.Parse(Field(level.GroundType, i, j))).ToString(), ground.name);
                // An EventID string that is empty for the whole level means no events; otherwise
                // an empty field means that ground has none. A ground is enabled only when it has
                // an event.
                string eventID = level.EventID == "" || Field(level.EventID, i, j) == "" ? null : Field(level.EventID, i, j);
                Assert.Equal(eventID != null, ground.GetComponent<Ground>().enabled);
                Assert.Equal(eventID, ground.GetComponent<Ground>().EventID);
                List<string> placed = new List<string>();
                // The last child of each ground is skipped; only children 0 to childCount - 2 are
                // counted as slots.
                for (int k = 0; k < ground.childCount - 1; k++)
                {
                    string[] names = Names(ground.GetChild(k));
                    // Props keep to distinct slots, and so do obstacles.
                    Assert.InRange(names.Count(name => name.StartsWith("Prop_")), 0, 1);
                    Assert.InRange(names.Count(name => name.StartsWith("Obstacle_")), 0, 1);
                    placed.AddRange(names);
                }
                // With prop field "3&5" and an empty obstacle field, ids is "3&5&", which splits
                // to 2 entries, so exactly 2 named children must be placed.
                string ids = Field(level.PropPlacement, i, j) + "&" + Field(level.ObstaclePlacement, i, j);
                Assert.Equal(ids.Split('&', StringSplitOptions.RemoveEmptyEntries).Length, placed.Count);
                if (placed.Contains("Prop_GirlBall"))
                {
                    // One-based: a girl ball on floor index 2 gives 3. It stays 0 when no ground
                    // has one, and a later floor overwrites an earlier one.
                    girlFloor = i + 1;
                }
            }
        }
        Assert.Equal(girlFloor, data.CurrentFloorOfGirl);

        // Fog sits halfway below a floor whose entry is "1"; the last floor reads the entry before it.
        string[] fog = level.FogPlacement.Split('|');
        List<float> fogYs = new List<float>();
        for (int i = 0; i < floorAmount; i++)
        {
            // With 5 floors and fog "0|1|0|1", floor 3 reads "1" and gets y = -140 + 17.5 =
            // -122.5, and floor 4 reads fog[3] as well.
            if (fog[Math.Min(i, floorAmount - 2)] == "1")
            {
                fogYs.Add(-FloorHeight * (i + 1) + FloorHeight / 2);
            }
        }
        Transform fogHolder = GameObject.Find("FogHolder").transform;
        // The children must be in floor order, since the lists are compared as sequences.
        Assert.Equal(fogYs, Enumerable.Range(0, fogHolder.childCount).Select(i => fogHolder.GetChild(i).position.y));

        Transform column = GameObject.Find("column_01").transform;
        // The column stands at the lowest floor. With 5 floors it sits at y = -140 and is scaled
        // to 140 + 50 = 190.
        Assert.Equal(-FloorHeight * (floorAmount - 1), column.position.y);
        Assert.Equal(FloorHeight * (floorAmount - 1) + 50, column.localScale.y);
        Assert.Same(data.CurrentColumnMat, column.GetComponent<MeshRenderer>().material);
    }

    /// <summary>
    /// The field of floor i, ground j in a level's placement string.
    /// </summary>
    static string Field(string value, int i, int j)
    {
        // Splits into floors on '|' and then into grounds on ';'. "a;b|c;d" with i = 1, j = 0
        // gives "c"; an index out of range throws and fails the test.
        return value.Split('|')[i].Split(';')[j];
    }

    static string[] Names(Transform parent)
    {
        return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).name).ToArray();
    }

    [Fact]
    public void EndlessAddsASessionFiveFloorsAboveTheBottomUntilTornDown()
    {
        PlaceholderScene.Build(GameController.GameMode.Infinite);
        Host.Step();
        TerrainManager terrain = WSingleton<TerrainManager>.Instance;
        Transform platform = GameObject.Find("Platform").transform;
        int firstSession = platform.childCount;
        Assert.InRange(firstSession, 6, 7);
        // Each floor from 0 up to six above the bottom is exited in turn. With 7 floors, floors 0
        // and 1 are exited, and the count must not change until the last of them.
        for (int i = 0; i < firstSession - 5; i++)
        {
            Assert.Equal(firstSession, platform.childCount);
            // Calls OnTriggerExit on every component of that floor that has the method, as leaving
            // its trigger would.
            platform.GetChild(i).gameObject.SendMessage("OnTriggerExit", null);
            Host.Step();
        }
        Assert.Equal(firstSession - 5, terrain.InfiniteFloorCount);
        Assert.InRange(platform.childCount, firstSession + 6, firstSession + 7);
        Transform lowest = platform.GetChild(platform.childCount - 1);
        // Floors are named "Floor " plus their one-based position, so with 13 children the lowest
        // is "Floor 13" at y = -420.
        Assert.Equal("Floor " + platform.childCount, lowest.name);
        Assert.Equal(-FloorHeight * (platform.childCount - 1), lowest.position.y);

        GameObject column = GameObject.Find("column_01");
        terrain.DestroyLevelObjects();
        Assert.Null(GameObject.Find("Platform"));
        Assert.Null(GameObject.Find("FogHolder"));
        Assert.Null(GameObject.Find("column_01"));
        // After teardown, the pool hands back the very same column instance.
        Assert.Same(column, WObjectPool.Instance.GetObj("column_01"));

        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Console output is captured to check that no session is logged, and it is restored in
        // finally even if a frame throws.
        Console.SetOut(log);
        try
        {
            for (int i = 0; i < 30; i++)
            {
                terrain.InfiniteFloorCount++;
                Host.Step();
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Session from level", log.ToString());

        // A session of all but the last floor of level 1 builds each of those floors once.
        PlaceholderScene.Build(GameController.GameMode.Infinite);
        // These limits are set between Build and Step so that the first frame reads them.
        WSingleton<DataSetter>.Instance.baseLevelIdRangeMax = 2;
        WSingleton<DataSetter>.Instance.sessionFloorAmountRangeMin = 7;
        UnityEngine.Random.InitState(1);
        Host.Step();
        platform = GameObject.Find("Platform").transform;
        // Each floor's descendant names, sorted and joined, form a signature; 7 distinct
        // signatures mean that no floor was built twice.
        Assert.Equal(7, Enumerable.Range(0, 7).Select(i => string.Join(",", Descendants(platform.GetChild(i)).OrderBy(name => name))).Distinct().Count());
    }

    /// <summary>
    /// The names of everything under t, whichever slot holds it.
    /// </summary>
    static IEnumerable<string> Descendants(Transform t)
    {
        // Recurses depth-first, listing a child's descendants before the child's own name.
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i)).SelectMany(child => Descendants(child).Append(child.name));
    }

    [Fact]
    public void PlatformTurnsOnlyWhileTheMouseIsDragged()
    {
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        Transform platform = GameObject.Find("Platform").transform;
        // One dragged frame with input 2 turns the platform to 10 degrees about y. The released
        // frame after it must leave that angle unchanged.
        Host.SetInput(true, 2);
        Host.Step();
        Assert.Equal(10, platform.localEulerAngles.y);
        Host.SetInput(false, 2);
        Host.Step();
        Assert.Equal(10, platform.localEulerAngles.y);
    }

    [Fact]
    public void SoundAppliesTheSavedVolumeThenTheSetSoundMessage()
    {
        // Saved before Build so that the sound manager finds it when the scene starts.
        PlayerPrefs.SetFloat("SET_SOUND", 0.25f);
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        AudioSource source = WSingleton<SoundManager_Deprecated>.Instance.sfxSource;
        Assert.Equal(0.25f, source.volume);
        // No Step follows, so the message must change the volume at once.
        MsgDispatcher.SendLogicMsg("EVENTNAME_SET_SOUND", 0.75f);
        Assert.Equal(0.75f, source.volume);
    }

    [Fact]
    public void StartPageRestsOnTheNearestPageWhenADragEnds()
    {
        PlaceholderScene.Build(GameController.GameMode.Story);
        Host.Step();
        GameObject startPage = GameObject.Find("StartPage");
        ScrollRect scrollRect = startPage.GetComponent<ScrollRect>();
        IEndDragHandler handler = startPage.GetComponent<StartPageScrollView>();
        // 0.3 must settle at 0 and 0.7 at 1, whichever end is nearer.
        scrollRect.horizontalNormalizedPosition = 0.3f;
        handler.OnEndDrag(new PointerEventData());
        Assert.Equal(0, scrollRect.horizontalNormalizedPosition);
        scrollRect.horizontalNormalizedPosition = 0.7f;
        handler.OnEndDrag(new PointerEventData());
        Assert.Equal(1, scrollRect.horizontalNormalizedPosition);
    }
}
