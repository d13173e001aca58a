/*
 * Builds the game-scene tower from pooled objects: floors stacked downward FloorHeight apart under
 * a "Platform" holder carrying a RotateCtrl, grounds on each floor with props and obstacles in
 * their child slots, fog between floors under "FogHolder", and a centre column. Level rows are
 * strings with one '|' entry per floor, split by ';' per ground and '&' per item. CreateLevel
 * builds a whole level at once, while CreateInfiniteLevel starts a coroutine that appends sessions
 * of random floors whenever InfiniteFloorCount nears the built total. DestroyLevelObjects removes
 * the tower and stops that coroutine.
 */
using UnityEngine;
using System.Collections;
using EvriDor.Pool;
using EvriDor.Managers;
using System.Collections.Generic;
using PathologicalGames;
using System;
using EvriDor.Modules;
using EvriDor.Game;

namespace EvriDor.Managers
{
    /// <summary>
    /// Create ground and other relative objects \n
    /// Note that the calls in this scripts should only be called in game scene.
    /// </summary>
    public class TerrainManager : WSingleton<TerrainManager>
    {
        /// <summary>
        /// Supplies the random ranges used by GenerateRandomSession and is set only in Start, so
        /// starting the infinite level before Start has run fails on it.
        /// </summary>
        private DataSetter dataSetter;
        /// <summary>
        /// Floors are placed downward from y 0 by this amount, and the column size and fog heights
        /// are computed from it.
        /// </summary>
        private float _FloorHeight = 35;
        public float FloorHeight { get { return _FloorHeight; } set { _FloorHeight = value; } }
        /// <summary>
        /// GenerateRandomSession waits on this value; this class only resets it to zero and never
        /// advances it.
        /// </summary>
        public int InfiniteFloorCount { get; set; }
        public int FloorDiff { get; set; }

        // Use this for initialization
        void Start()
        {
            dataSetter = WSingleton<DataSetter>.Instance;
        }

        /// <summary>
        /// Get separated string array
        /// </summary>
        /// <param name="unprocessedData"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        string[] GetStringArray(string unprocessedData, char separator)
        {
            // Split keeps empty entries, so "a||b" gives three items and "" gives one empty item;
            // callers compare entries against string.Empty to detect "nothing here".
            return unprocessedData.Split(separator);
        }

        /// <summary>
        /// Get separated int array
        /// </summary>
        /// <param name="unprocessedData"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        int[] GetIntArray(string unprocessedData, char separator)
        {
            string[] parsingArray = unprocessedData.Split(separator);
            bool isParse = false;
            int[] result = new int[parsingArray.Length];
            for (int i = 0; i < parsingArray.Length; i++)
            {
                // On failure TryParse leaves 0 in the slot, so a bad token becomes 0 after the
                // error is logged and the build continues.
                isParse = int.TryParse(parsingArray[i], out result[i]);
                if (!isParse)
                {
                    Debug.LogError("Cannot parse " + parsingArray[i] + " into Int");
                }
            }
            return result;
        }

        /// <summary>
        /// Get separated float array
        /// </summary>
        /// <param name="unprocessedData"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        float[] GetFloatArray(string unprocessedData, char separator)
        {
            string[] parsingArray = unprocessedData.Split(separator);
            bool isParse = false;
            float[] result = new float[parsingArray.Length];
            for (int i = 0; i < parsingArray.Length; i++)
            {
                // Parsing uses the current culture, so the decimal separator in the data must
                // match it; a failed entry is logged and left at 0.
                isParse = float.TryParse(parsingArray[i], out result[i]);
                if (!isParse)
                {
                    Debug.LogError("Cannot parse " + parsingArray[i] + " into Float");
                }
            }
            return result;
        }

        /// <summary>
        /// Create Object Node
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        GameObject CreateHolder(string name, bool isPlatform)
        {
            GameObject holder = new GameObject();
            // The holder sits at the origin with no rotation, so children placed in world space
            // keep the same values as local coordinates.
            holder.transform.position = Vector3.zero;
            holder.transform.rotation = Quaternion.identity;
            if (isPlatform)
            {
                // Only the "Platform" holder gets a RotateCtrl; the fog holder is a plain
                // container.
                holder.AddComponent<RotateCtrl>();
            }
            holder.name = name;
            return holder;
        }

        /// <summary>
        /// Create Object Floor
        /// </summary>
        /// <param name="YPosOffset">The Y position offset</param>
        /// <param name="floorNum">floor number indicator</param>
        /// <param name="holder">parent node</param>
        /// <returns></returns>
        GameObject CreateFloorObject(float YPosOffset, int floorNum, GameObject holder)
        {
            // Position is set in world space before parenting; because the holder sits at the
            // origin, the floor's local Y also equals YPosOffset.
            Transform floor = PoolManager.Pools["Floors"].Spawn(WObjectPool.Instance.GetPrefab("Floor_Empty"));
            floor.position = new Vector3(0, YPosOffset, 0);
            floor.rotation = Quaternion.identity;
            floor.name = "Floor " + floorNum;
            floor.SetParent(holder.transform);
            return floor.gameObject;
        }

        /// <summary>
        /// Create Ground Object
        /// </summary>
        /// <param name="typeName"></param>
        /// <param name="floor">Floor that contains this ground</param>
        /// <param name="rotationY"></param>
        GameObject CreateGroundObject(string typeName, Transform floor, float rotationY)
        {
            // After parenting, a zero local position centres the ground on its floor, and only the
            // Y rotation comes from the level data.
            Transform ground = PoolManager.Pools["Grounds"].Spawn(WObjectPool.Instance.GetPrefab(typeName));
            ground.SetParent(floor);
            ground.localPosition = Vector3.zero;
            ground.localEulerAngles = new Vector3(0, rotationY, 0);
            ground.name = typeName;
            return ground.gameObject;
        }

        /// <summary>
        /// Create object on ground(e.g. props/obstacles)
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="objSlots">Free slots of the ground; the one used is removed</param>
        void CreateObjectOnGround(string objName, List<Transform> objSlots)
        {
            Transform obj = PoolManager.Pools["GroundObjs"].Spawn(WObjectPool.Instance.GetPrefab(objName));

            // Random.Range with ints excludes the upper bound. With an empty list it returns 0 and
            // the indexing throws, so a ground needs at least as many slots as items placed on it.
            int slotIndex = UnityEngine.Random.Range(0, objSlots.Count);
            Transform slot = objSlots[slotIndex];
            obj.SetParent(slot);
            obj.localPosition = Vector3.zero;
            obj.localRotation = Quaternion.identity;
            obj.name = objName;

            //The following code to ensure the object created only in one of the slot
            objSlots.Remove(slot);
        }

        /// <summary>
        /// Get Slot list made of all children of the ground except the last one
        /// </summary>
        /// <param name="groundTransform">Transform of current ground</param>
        /// <returns></returns>
        public List<Transform> GetGroundSlotList(Transform groundTransform)
        {
            List<Transform> slotList = new List<Transform>();
            // The last child is left out because callers treat it as the debris mesh and replace
            // its material; a ground with 5 children yields 4 slots, and one with none yields an
            // empty list.
            for (int i = 0; i < groundTransform.childCount - 1; i++)
            {
                slotList.Add(groundTransform.GetChild(i));
            }
            return slotList;
        }
        
        /// <summary>
        /// Create level after settled start-playing rule
        /// </summary>
        public void CreateInfiniteLevel()
        {
            // Resetting the counter makes the coroutine's first wait compare against a fresh
            // total.
            InfiniteFloorCount = 0;
            // The integer upper bound is exclusive, so the background is "gamepage_background1",
            // "2" or "3".
            int level = UnityEngine.Random.Range(1, 4);
            WSingleton<DataManager>.Instance.CurrentBgFiles = "gamepage_background" + level;
            WSingleton<DataManager>.Instance.SetBgRelatedMat();
            // The coroutine keeps generating until DestroyLevelObjects calls StopAllCoroutines.
            StartCoroutine(GenerateRandomSession());
        }

        /// <summary>
        /// Each outer pass draws a base level, a step between level IDs and a session size. It then
        /// builds one session of randomly chosen floors from each level ID base, base+step, and so
        /// on, up to the level count, pausing after each session until the player counter catches
        /// up.
        /// </summary>
        IEnumerator GenerateRandomSession()
        {
            int levelAmount = WSingleton<DataManager>.Instance.GetLevelAmount();
            int totalFloorAmount = 0;
            // The next session is built once the counter is this many floors short of everything
            // built so far.
            int offsetCheckAmount = 5;
            float columnYPosOffset = 0;
            GameObject platform = CreateHolder("Platform", true);
            GameObject fogHolder = CreateHolder("FogHolder", false);
            // A single column is reused and rescaled and moved each session rather than spawned
            // again.
            GameObject centerColumn = WObjectPool.Instance.GetObj("column_01");
            centerColumn.transform.SetParent(null);
            centerColumn.GetComponent<MeshRenderer>().material = WSingleton<DataManager>.Instance.CurrentColumnMat;

            // Never exits on its own; when the level IDs pass levelAmount, a new pass starts from
            // a fresh random base.
            while (true)
            {
                int loopTimes = 0;
                int baseLevelID = UnityEngine.Random.Range(dataSetter.baseLevelIdRangeMin, dataSetter.baseLevelIdRangeMax);
                int levelID = baseLevelID;
                int intervalNum = UnityEngine.Random.Range(dataSetter.intervalNumRangeMin, dataSetter.intervalNumRangeMax);
                int sessionFloorAmount = UnityEngine.Random.Range(dataSetter.sessionFloorAmountRangeMin, dataSetter.sessionFloorAmountRangeMax);
                // Scales the column to cover the session plus the look-ahead margin; with 6
                // floors, a margin of 5 and a height of 35, the Y scale is (6+5)*35+100 = 485.
                centerColumn.transform.localScale = new Vector3(1, (sessionFloorAmount + offsetCheckAmount) * FloorHeight + 100, 1);
                while (levelID <= levelAmount)
                {
                    Level levelData = (Level)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Level, levelID.ToString());

                    List<int> floorIndices = new List<int>();
                    // Candidates exclude the level's last floor; with FloorAmount 10 they are
                    // 0..8. sessionFloorAmount must not exceed FloorAmount-1, or drawing from the
                    // emptied list throws.
                    for (int i = 0; i < levelData.FloorAmount - 1; i++)
                    {
                        floorIndices.Add(i);
                    }
                    int[] selectedFloors = new int[sessionFloorAmount];

                    for (int i = 0; i < selectedFloors.Length; i++)
                    {
                        // Removing each pick makes the draw run without replacement, so no floor
                        // repeats within a session.
                        selectedFloors[i] = floorIndices[UnityEngine.Random.Range(0, floorIndices.Count)];
                        floorIndices.Remove(selectedFloors[i]);
                    }

                    if (levelID == baseLevelID)
                    {
                        // The first session's first floor is always the level's starting floor;
                        // if floor 0 was picked later, it swaps places with the first pick.
                        int zeroIndex = Array.IndexOf(selectedFloors, 0);
                        // If floor 0 was never drawn, IndexOf gives -1 and the first pick is
                        // simply overwritten: {4,0,7} becomes {0,4,7}, while {4,2,7} becomes
                        // {0,2,7}.
                        if (zeroIndex > 0)
                        {
                            selectedFloors[zeroIndex] = selectedFloors[0];
                        }
                        selectedFloors[0] = 0;
                    }

                    // The same selected floor index reads the matching '|' entry from every
                    // column, so each column needs an entry for every candidate floor.
                    string[] groundTypeArray = GetStringArray(levelData.GroundType, '|');
                    string[] groundRotationArray = GetStringArray(levelData.GroundRotation, '|');
                    string[] propPlacementArray = GetStringArray(levelData.PropPlacement, '|');
                    string[] obstaclePlacementArray = GetStringArray(levelData.ObstaclePlacement, '|');
                    string[] fogPlacementArray = GetStringArray(levelData.FogPlacement, '|');
                    int fogArrayIndex = 0;

                    for (int j = 0; j < selectedFloors.Length; j++)
                    {
                        //ground
                        string[] perFloorGroundTypeArray = GetStringArray(groundTypeArray[selectedFloors[j]], ';');
                        float[] perFloorGroundRotationArray = GetFloatArray(groundRotationArray[selectedFloors[j]], ';');
                        //prop
                        string[] perFloorPropPlacementArray = GetStringArray(propPlacementArray[selectedFloors[j]], ';');
                        //obstacle
                        string[] perFloorObstaclePlacementArray = GetStringArray(obstaclePlacementArray[selectedFloors[j]], ';');

                        // Floor numbers and heights carry on across sessions; after a first
                        // session of 6 floors, the next one builds floors 7 onward below the
                        // previous ones.
                        GameObject levelFloor = CreateFloorObject(columnYPosOffset, totalFloorAmount + j + 1, platform);
                        for (int i = 0; i < perFloorGroundTypeArray.Length; i++)
                        {
                            // The data stores the GroundType value as an integer, and Enum.GetName
                            // turns it into the member name used as the prefab name; an undefined
                            // number yields null.
                            string typeName = Enum.GetName(typeof(GroundType), int.Parse(perFloorGroundTypeArray[i]));
                            GameObject ground = CreateGroundObject(typeName, levelFloor.transform, perFloorGroundRotationArray[i]);
                            // Each ground needs a ChildCollider somewhere in its hierarchy, or
                            // this call throws.
                            ground.GetComponentInChildren<ChildCollider>().GetFloorScript();
                            // The last child, the one left out of the slot list, receives the
                            // current debris material.
                            ground.transform.GetChild(ground.transform.childCount - 1).GetComponent<MeshRenderer>().material = WSingleton<DataManager>.Instance.CurrentDebrisMat;
                            List<Transform> slotList = GetGroundSlotList(ground.transform);
                            // Props and obstacles draw from separate slot lists, so a prop and an
                            // obstacle can land in the same slot.
                            List<Transform> slotListObstacle = GetGroundSlotList(ground.transform);
                            // An empty entry means no props on this ground. Item IDs are joined by
                            // '&' and have dashes stripped before lookup, so "1-02" is looked up
                            // as "102".
                            if (perFloorPropPlacementArray[i] != string.Empty)
                            {
                                string[] perGroundPropPlacementArray = GetStringArray(perFloorPropPlacementArray[i], '&');
                                for (int k = 0; k < perGroundPropPlacementArray.Length; k++)
                                {
                                    Prop propData = (Prop)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Prop, perGroundPropPlacementArray[k].Replace("-", string.Empty));
                                    string propType = Enum.GetName(typeof(PropType), propData.PropType);
                                    CreateObjectOnGround(propType, slotList);
                                }
                            }
                            if (perFloorObstaclePlacementArray[i] != string.Empty)
                            {
                                string[] perGroundObstaclePlacementArray = GetStringArray(perFloorObstaclePlacementArray[i], '&');
                                for (int k = 0; k < perGroundObstaclePlacementArray.Length; k++)
                                {
                                    Obstacle obstacleData = (Obstacle)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Obstacle, perGroundObstaclePlacementArray[k].Replace("-", string.Empty));
                                    string obstacleType = Enum.GetName(typeof(ObstacleType), obstacleData.ObstacleType);
                                    CreateObjectOnGround(obstacleType, slotListObstacle);
                                }
                            }
                        }
                        // Moves down to the next floor's height after each floor is finished.
                        columnYPosOffset -= FloorHeight;

                        //fog(avoided the last type of fog array)
                        fogArrayIndex = selectedFloors[j];
                        // The level's last floor would read the previous fog entry; in this mode
                        // that floor is never selected, so the index is already below it.
                        if (fogArrayIndex == levelData.FloorAmount - 1)
                        {
                            fogArrayIndex--;
                        }
                        if (fogPlacementArray[fogArrayIndex] == "1")
                        {
                            // After the step down, columnYPosOffset holds the next floor's height,
                            // so adding half a floor puts the fog midway; for a floor at 0 with
                            // height 35, the fog sits at -17.5.
                            float parYPos = columnYPosOffset + FloorHeight / 2;
                            Transform fog = PoolManager.Pools["Particles"].Spawn(WObjectPool.Instance.GetPrefab(FogType.Fog_Adjusted.ToString()));
                            fog.SetParent(fogHolder.transform);
                            fog.localPosition = new Vector3(0, parYPos, 0);
                            fog.localRotation = Quaternion.identity;
                        }
                    }

                    // Adding back one FloorHeight undoes the last step, placing the column at the
                    // lowest floor built; after 6 floors from 0, it sits at -175.
                    centerColumn.transform.position = new Vector3(0, columnYPosOffset + FloorHeight, 0);
                    Debug.Log("Session from level" + levelID + " created");

                    loopTimes++;
                    totalFloorAmount += sessionFloorAmount;
                    // Steps through spaced level IDs; with base 3 and step 4, the IDs are 3, 7,
                    // 11, and so on.
                    levelID = baseLevelID + loopTimes * intervalNum;

                    // With totals of 6 and 12, the waits are for the counter to reach 1 and then
                    // 7. The test is equality, so the counter must pass through that exact value.
                    yield return new WaitUntil(() => InfiniteFloorCount == (totalFloorAmount - offsetCheckAmount));
                }
            }
        }

        /// <summary>
        /// Create level upon levelID
        /// </summary>
        /// <param name="levelID"></param>
        public void CreateLevel(string levelID)
        {
            // Every per-floor column is indexed by i from 0 to FloorAmount-1, so each needs
            // FloorAmount '|' entries, except the fog column, which needs one fewer.
            Level levelData = (Level)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Level, levelID);
            float columnYPosOffset = 0;

            string[] groundTypeArray = GetStringArray(levelData.GroundType, '|');
            string[] groundRotationArray = GetStringArray(levelData.GroundRotation, '|');
            string[] eventIDArray = GetStringArray(levelData.EventID, '|');
            string[] propPlacementArray = GetStringArray(levelData.PropPlacement, '|');
            string[] obstaclePlacementArray = GetStringArray(levelData.ObstaclePlacement, '|');
            string[] fogPlacementArray = GetStringArray(levelData.FogPlacement, '|');
            int fogArrayIndex = 0;

            if (WSingleton<GameController>.Instance.CurrentGameMode == GameController.GameMode.Story)
            {
                // Only story mode records the level ID, and it must be numeric or int.Parse
                // throws.
                WSingleton<DataManager>.Instance.CurrentLevelID = int.Parse(levelID);
            }
            WSingleton<DataManager>.Instance.CurrentBgFiles = levelData.BgFileName;
            WSingleton<DataManager>.Instance.CurrentFloorAmount = levelData.FloorAmount;
            // The background name is set before SetBgRelatedMat, and CurrentDebrisMat and
            // CurrentColumnMat are read only after that call.
            WSingleton<DataManager>.Instance.SetBgRelatedMat();
            GameObject platform = CreateHolder("Platform", true);
            GameObject fogHolder = CreateHolder("FogHolder", false);
            for (int i = 0; i < levelData.FloorAmount; i++)
            {
                string[] perFloorGroundTypeArray = GetStringArray(groundTypeArray[i], ';');
                float[] perFloorGroundRotationArray = GetFloatArray(groundRotationArray[i], ';');
                string[] perFloorEventIDArray = null;
                // When the level has no EventID data, perFloorEventIDArray stays null and no
                // ground gets an event.
                if (!string.IsNullOrEmpty(levelData.EventID))
                {
                    perFloorEventIDArray = GetStringArray(eventIDArray[i], ';');
                }
                string[] perFloorPropPlacementArray = GetStringArray(propPlacementArray[i], ';');
                string[] perFloorObstaclePlacementArray = GetStringArray(obstaclePlacementArray[i], ';');

                GameObject levelFloor = CreateFloorObject(columnYPosOffset, i + 1, platform);
                for (int j = 0; j < perFloorGroundTypeArray.Length; j++)
                {
                    string typeName = Enum.GetName(typeof(GroundType), int.Parse(perFloorGroundTypeArray[j]));
                    // In story mode, every ground on the last floor is swapped for the
                    // "ground_End_Story" prefab, whatever the data says.
                    if (i == levelData.FloorAmount - 1 && WSingleton<GameController>.Instance.CurrentGameMode == GameController.GameMode.Story)
                    {
                        typeName = "ground_End_Story";
                    }

                    GameObject ground = CreateGroundObject(typeName, levelFloor.transform, perFloorGroundRotationArray[j]);
                    // The last floor skips the ChildCollider call and the debris material.
                    if (i < levelData.FloorAmount - 1)
                    {
                        ground.GetComponentInChildren<ChildCollider>().GetFloorScript();
                        ground.transform.GetChild(ground.transform.childCount - 1).GetComponent<MeshRenderer>().material = WSingleton<DataManager>.Instance.CurrentDebrisMat;
                    }

                    // A non-empty event ID enables the ground's Ground component and hands it the
                    // ID; grounds without that component are skipped silently.
                    if (perFloorEventIDArray != null && perFloorEventIDArray[j] != string.Empty)
                    {
                        Ground groundComponent = ground.GetComponent<Ground>();
                        if (groundComponent != null)
                        {
                            groundComponent.enabled = true;
                            groundComponent.SetEventID(perFloorEventIDArray[j]);
                        }
                    }

                    List<Transform> slotList = GetGroundSlotList(ground.transform);
                    List<Transform> slotListObstacle = GetGroundSlotList(ground.transform);
                    if (perFloorPropPlacementArray[j] != string.Empty)
                    {
                        string[] perGroundPropPlacementArray = GetStringArray(perFloorPropPlacementArray[j], '&');
                        for (int k = 0; k < perGroundPropPlacementArray.Length; k++)
                        {
                            Prop propData = (Prop)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Prop, perGroundPropPlacementArray[k].Replace("-", string.Empty));
                            string propType = Enum.GetName(typeof(PropType), propData.PropType);
                            CreateObjectOnGround(propType, slotList);
                            if (WSingleton<GameController>.Instance.CurrentGameMode == GameController.GameMode.Story)
                            {
                                // Records the 1-based floor holding the girl ball prop; if several
                                // floors have one, the last floor built wins.
                                if (propType == PropType.Prop_GirlBall.ToString())
                                {
                                    WSingleton<DataManager>.Instance.CurrentFloorOfGirl = i + 1;
                                }
                            }
                        }
                    }
                    if (perFloorObstaclePlacementArray[j] != string.Empty)
                    {
                        string[] perGroundObstaclePlacementArray = GetStringArray(perFloorObstaclePlacementArray[j], '&');
                        for (int k = 0; k < perGroundObstaclePlacementArray.Length; k++)
                        {
                            Obstacle obstacleData = (Obstacle)WSingleton<DataManager>.Instance.GetCurrentData(GameDataType.Obstacle, perGroundObstaclePlacementArray[k].Replace("-", string.Empty));
                            string obstacleType = Enum.GetName(typeof(ObstacleType), obstacleData.ObstacleType);
                            CreateObjectOnGround(obstacleType, slotListObstacle);
                        }
                    }
                }

                FloorCtrl floorController = levelFloor.GetComponent<FloorCtrl>();
                // The last floor is untagged and loses its BoxCollider and FloorCtrl.
                // DestroyObject defers removal until the end of the frame.
                if (i >= levelData.FloorAmount - 1)
                {
                    levelFloor.tag = "Untagged";
                    DestroyObject(levelFloor.GetComponent<BoxCollider>());
                    DestroyObject(floorController);
                }

                columnYPosOffset -= FloorHeight;

                //fog(avoided the last type of fog array)
                fogArrayIndex = i;
                // The last floor reads the previous fog entry; with FloorAmount 8, floor index 7
                // uses entry 6.
                if (fogArrayIndex == levelData.FloorAmount - 1)
                {
                    fogArrayIndex--;
                }
                if (fogPlacementArray[fogArrayIndex] == "1")
                {
                    // Places the fog halfway down to the next floor position; for floor index 0 at
                    // height 35, it sits at -17.5.
                    float parYPos = columnYPosOffset + FloorHeight / 2;
                    Transform fog = PoolManager.Pools["Particles"].Spawn(WObjectPool.Instance.GetPrefab(FogType.Fog_Adjusted.ToString()));
                    fog.SetParent(fogHolder.transform);
                    fog.localPosition = new Vector3(0, parYPos, 0);
                    fog.localRotation = Quaternion.identity;
                    Debug.Log("Fog created between floor " + (i + 1) + " and " + (i + 2));
                }
            }

            //column creation
            GameObject columnPillar = WObjectPool.Instance.GetObj("column_01");
            // For 10 floors of height 35 the offset ends at -350, so the column is placed at -315
            // with a Y scale of 350-35+50 = 365.
            columnPillar.transform.position = new Vector3(0, columnYPosOffset + FloorHeight, 0);
            columnPillar.transform.localScale = new Vector3(1, -columnYPosOffset - FloorHeight + 50, 1);
            columnPillar.GetComponent<MeshRenderer>().material = WSingleton<DataManager>.Instance.CurrentColumnMat;
        }

        public void CreateStoryLevel()
        {
            List<string> storyLevelList = WSingleton<DataManager>.Instance.GetStoryLevelIDs();
            // An empty story list makes Range return 0, and the indexing throws.
            string levelID = storyLevelList[UnityEngine.Random.Range(0, storyLevelList.Count)];
            CreateLevel(levelID);
            Debug.Log("Generated story levelID: " + levelID);
        }

        public void DestroyLevelObjects()
        {
            //NOTICE:Although it seems destroy parent of ground and level-column also destroy their children, it actually affect the position of the origin ground(Have to use Pathological Game to fix this problem).
            //Column need to be recycled firstly to avoid the accident that PoolManager accidentally destroy its first layer children.
            GameObject column = GameObject.Find("column_01");
            // GameObject.Find returns a single active object by name, so this teardown handles one
            // column, platform, fog holder and "parPoint" each.
            if (column != null)
            {
                WObjectPool.Instance.RecycleObj(column);
            }
            DestroyObject(GameObject.Find("Platform"));
            DestroyObject(GameObject.Find("FogHolder"));
            DestroyObject(GameObject.Find("parPoint"));
            // Stops the infinite-generation coroutine so it does not resume after its holders are
            // destroyed.
            StopAllCoroutines();
        }
    }
}
