/*
 * Lays scenery segments one after another along z, 90 units apart, by moving and showing prefab
 * instances that are created in advance rather than spawned per segment. Start reads the saved
 * atmosphere, creates one fence and the hidden pool copies for that atmosphere only, then lays the
 * first three segments. Each createNewTerrian call raises terrianCount, asks that atmosphere's
 * selector which pooled object fits the count, moves it to newpos, activates it and advances
 * newpos.z. The selectors walk a fixed repeating sequence keyed on terrianCount and may move the
 * single fence first. Bridge and valley getters lay extra pieces themselves, advancing both the
 * counter and the position, and round-robin cursors rotate the multi-copy pools.
 */
using UnityEngine;

[System.Serializable]
public class CreateTerrian_MyScript : MonoBehaviour
{

    /// <summary>
    /// Spacing along z between consecutive segments. Start overwrites any Inspector value with 90,
    /// and the 45 used in createFencing is half of that.
    /// </summary>
    public float borderlength;
    /// <summary>
    /// Where the next segment will be placed. After Start only its z changes, growing by
    /// borderlength for every slot filled, including the extra slots a bridge or valley lays inside
    /// one call.
    /// </summary>
    private Vector3 newpos;
    /// <summary>
    /// Place of the current segment in its atmosphere's repeating sequence. createNewTerrian raises
    /// it before selection, so the first segment sees 1, and each selector sets it back to 0 at the
    /// end of its cycle.
    /// </summary>
    public int terrianCount = 0;
    public int waterTerrianDivider = 10;
    public int waterTerrian = -1;
    /// <summary>
    /// Fence prefabs by atmosphere, as Start indexes them: 0 Day, 1 Desert, 2 Snow, 3 Night, 4
    /// Rain.
    /// </summary>
    public  GameObject[] fencings_env;
    public int envpos = 1;
    /// <summary>
    /// Set in Start. Exact, case-sensitive matches against Day, Rain, Night, Desert and Snow decide
    /// every atmosphere branch in this class.
    /// </summary>
    public string gameAtmosphere;
    /// <summary>
    /// Prefab lists are read by position in the intitialize methods. For Day, Rain and Night,
    /// entries 0 to 2 fill four-copy pools, 3 is the junction and 4 to 6 are the three bridge
    /// pieces.
    /// </summary>
    public  GameObject[] day_env;
    /// <summary>
    /// Desert entries: 0 trees, 1 bunk, 2 and 3 the two hill variants, 4 to 6 the three valley
    /// pieces.
    /// </summary>
    public  GameObject[] desert_env;
    /// <summary>
    /// Snow entries: 0 trees, 1 junction, 2 houses, 3 hill start, 4 hill continuation, 5 hill end.
    /// </summary>
    public  GameObject[] snow_env;
    public  GameObject[] night_env;
    public  GameObject[] rain_env;
    /// <summary>
    /// Four-slot pools are reused round-robin. Three-slot bridge pools are laid in order as one
    /// three-segment stretch.
    /// </summary>
    GameObject[] day_trees1_Pooled = new GameObject[4];
    GameObject[] day_trees2_Pooled = new GameObject[4];
    GameObject[] day_buildings_Pooled = new GameObject[4];
    GameObject day_junction_Pooled;
    GameObject[] day_bridges_Pooled = new GameObject[3];

    GameObject[] night_trees1_Pooled = new GameObject[4];
    GameObject[] night_trees2_Pooled = new GameObject[4];
    GameObject[] night_buildings_Pooled = new GameObject[4];
    GameObject night_junction_Pooled;
    GameObject[] night_bridges_Pooled = new GameObject[3];

    GameObject[] rain_trees1_Pooled = new GameObject[4];
    GameObject[] rain_trees2_Pooled = new GameObject[4];
    GameObject[] rain_buildings_Pooled = new GameObject[4];
    GameObject rain_junction_Pooled;
    GameObject[] rain_bridges_Pooled = new GameObject[3];

    /// <summary>
    /// Desert bridge slots hold the valley pieces laid by getDesertValleyEnv.
    /// </summary>
    GameObject[] desert_trees1_Pooled = new GameObject[4];
    GameObject desert_bunk_Pooled;
    GameObject[] desert_hills_Pooled = new GameObject[2];
    GameObject[] desert_bridges_Pooled = new GameObject[3];

    GameObject[] snow_trees1_Pooled = new GameObject[4];
    GameObject snow_junction_Pooled;
    GameObject[] snow_houses_Pooled = new GameObject[4];
    /// <summary>
    /// Slot 0 is the hill start, slots 1 to 3 are copies of the continuation piece, and slot 4 is
    /// the hill end.
    /// </summary>
    GameObject[] snow_hills_Pooled = new GameObject[5];

    /// <summary>
    /// Single fence instance. createFencing moves it, so only the latest fence position exists at
    /// any time.
    /// </summary>
    GameObject fencing_Pooled;
    /// <summary>
    /// Segment chosen by the most recent createDefaultTerrian call.
    /// </summary>
    GameObject temp_Environment;

    /// <summary>
    /// Round-robin cursors, each cycling 0 to 3. The tree1, tree2 and buildings cursors are shared
    /// by the Day, Night and Rain getters, and only the loaded atmosphere's getters are reached
    /// through createDefaultTerrian.
    /// </summary>
    int tree1_env_index;
    int tree2_env_index;
    int buildings_env_index;

    /// <summary>
    /// Desert cursors: trees cycle 0 to 3, hills alternate 0 and 1.
    /// </summary>
    int desert1_env_index;
    int deserthills_env_index;

    /// <summary>
    /// Snow cursors: trees and houses cycle 0 to 3, hill continuation cycles 0 to 2.
    /// </summary>
    int snowtree1_env_index;
    int snowhouse_env_index;
    int snowhillcont_env_index;

    // Use this for initialization
    public virtual void Start()
    {


        // Falls back to Day when no preference has been saved.
        gameAtmosphere = PlayerPrefs.GetString("Atmosphere", "Day");

        // Fixed here, overriding the Inspector value.
        borderlength = 90;

        // Starting point of the first segment. With spacing 90, the three initial segments land at
        // z -35.255, 54.745 and 144.745, leaving newpos.z at 234.745.
        newpos = new Vector3(52.97629f, -1.455f, -35.255f);



        // Only the chosen atmosphere's fence and pools are instantiated, so the other prefab
        // arrays are not used this run.
        if (gameAtmosphere == "Day")
        {
            // The fence is created at the start position and, unlike the pooled segments, is not
            // deactivated here. createFencing later moves this same instance.
            fencing_Pooled = (GameObject)Instantiate(fencings_env[0], newpos, Quaternion.Euler(0, 180, 0));
            // Every prefab entry is passed by index, and the intitialize method decides from the
            // index which pool it fills and how many copies it makes.
            for (int i = 0; i < day_env.Length; i++)
                intitializeDayEnvironment(i);

        }
        else if (gameAtmosphere == "Rain")
        {
            fencing_Pooled = (GameObject)Instantiate(fencings_env[4], newpos, Quaternion.Euler(0, 180, 0));
            for (int i = 0; i < rain_env.Length; i++)
                intitializeRainEnvironment(i);
        }
        else if (gameAtmosphere == "Night")
        {
            fencing_Pooled = (GameObject)Instantiate(fencings_env[3], newpos, Quaternion.Euler(0, 180, 0));
            for (int i = 0; i < night_env.Length; i++)
                intitializeNightEnvironment(i);

        }
        else if (gameAtmosphere == "Desert")
        {
            fencing_Pooled = (GameObject)Instantiate(fencings_env[1], newpos, Quaternion.Euler(0, 180, 0));
            for (int i = 0; i < desert_env.Length; i++)
                intitializeDesertEnvironment(i);

        }
        else if (gameAtmosphere == "Snow")
        {
            fencing_Pooled = (GameObject)Instantiate(fencings_env[2], newpos, Quaternion.Euler(0, 180, 0));
            for (int i = 0; i < snow_env.Length; i++)
                intitializeSnowEnvironment(i);

        }

        // Must follow pool creation, because each segment is taken from the pools. These calls see
        // counts 1 to 3, which in every atmosphere fall in the opening tree run.
        for (int i = 0; i < 3; i++)
            createNewTerrian();
    }

    /// <summary>
    /// Creates hidden copies of snow_env[i] at newpos, turned 180 degrees about y. Index 0 makes
    /// four trees and 1 the junction. Index 2 makes four houses. Index 3 fills hill slot 0, index 4
    /// three continuation copies for slots 1 to 3, and index 5 slot 4. Any other index creates
    /// nothing.
    /// </summary>
    public virtual void intitializeSnowEnvironment(int i)
    {
        GameObject obj = null;
        if (i == 0)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
                // Kept hidden until createDefaultTerrian moves and activates it.
                obj.SetActive(false);
                snow_trees1_Pooled[j] = obj;
            }
        }
        else if (i == 1)
        {
            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_junction_Pooled = obj;
        }
        else if (i == 2)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                snow_houses_Pooled[j] = obj;
            }
        }
        else if (i == 3)
        {
            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_hills_Pooled[0] = obj;
        }
        else if (i == 4)
        {
            // Three copies because getSnowHillContEnv rotates over slots 1 to 3 for the three
            // continuation segments in a row, counts 28 to 30.
            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_hills_Pooled[1] = obj;

            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_hills_Pooled[2] = obj;

            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_hills_Pooled[3] = obj;
        }
        else if (i == 5)
        {
            obj = (GameObject)Instantiate(snow_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            snow_hills_Pooled[4] = obj;
        }
    }

    /// <summary>
    /// Index 0 makes four tree copies, 1 the single bunk, 2 and 3 the two hill variants, and 4 to 6
    /// the valley pieces in the order getDesertValleyEnv lays them. Indices above 6 create nothing.
    /// </summary>
    public virtual void intitializeDesertEnvironment(int i)
    {
        GameObject obj = null;
        if (i == 0)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                desert_trees1_Pooled[j] = obj;
            }
        }
        else if (i == 1)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_bunk_Pooled = obj;
        }
        else if (i == 2)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_hills_Pooled[0] = obj;
        }
        else if (i == 3)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_hills_Pooled[1] = obj;
        }
        else if (i == 4)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_bridges_Pooled[0] = obj;
        }
        else if (i == 5)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_bridges_Pooled[1] = obj;
        }
        else if (i == 6)
        {
            obj = (GameObject)Instantiate(desert_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            desert_bridges_Pooled[2] = obj;
        }
    }

    /// <summary>
    /// Indices 0 and 1 fill the two tree pools and 2 the buildings pool, four copies each. Index 3
    /// is the junction, and 4 to 6 are the bridge pieces in the order getDayBridgeEnv lays them.
    /// Higher indices create nothing.
    /// </summary>
    public virtual void intitializeDayEnvironment(int i)
    {
        GameObject obj = null;
        if (i == 0)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
                // Hidden until a selector hands it to createDefaultTerrian or a bridge getter
                // activates it.
                obj.SetActive(false);
                day_trees1_Pooled[j] = obj;
            }
        }
        else if (i == 1)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                day_trees2_Pooled[j] = obj;
            }
        }
        else if (i == 2)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                day_buildings_Pooled[j] = obj;
            }
        }
        else if (i == 3)
        {
            obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            day_junction_Pooled = obj;
        }
        else if (i == 4)
        {
            obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            day_bridges_Pooled[0] = obj;
        }
        else if (i == 5)
        {
            obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            day_bridges_Pooled[1] = obj;
        }
        else if (i == 6)
        {
            obj = (GameObject)Instantiate(day_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            day_bridges_Pooled[2] = obj;
        }
    }

    /// <summary>
    /// Same index layout as intitializeDayEnvironment, filling the rain pools from rain_env.
    /// </summary>
    public virtual void intitializeRainEnvironment(int i)
    {
        GameObject obj = null;
        if (i == 0)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                rain_trees1_Pooled[j] = obj;
            }
        }
        else if (i == 1)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                rain_trees2_Pooled[j] = obj;
            }
        }
        else if (i == 2)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                rain_buildings_Pooled[j] = obj;
            }
        }
        else if (i == 3)
        {
            obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            rain_junction_Pooled = obj;
        }
        else if (i == 4)
        {
            obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            rain_bridges_Pooled[0] = obj;
        }
        else if (i == 5)
        {
            obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            rain_bridges_Pooled[1] = obj;
        }
        else if (i == 6)
        {
            obj = (GameObject)Instantiate(rain_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            rain_bridges_Pooled[2] = obj;
        }
    }

    /// <summary>
    /// Same index layout as intitializeDayEnvironment, filling the night pools from night_env.
    /// </summary>
    public virtual void intitializeNightEnvironment(int i)
    {
        GameObject obj = null;
        if (i == 0)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                night_trees1_Pooled[j] = obj;
            }
        }
        else if (i == 1)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                night_trees2_Pooled[j] = obj;
            }
        }
        else if (i == 2)
        {
            for (int j = 0; j < 4; j++)
            {
                obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
                obj.SetActive(false);
                night_buildings_Pooled[j] = obj;
            }
        }
        else if (i == 3)
        {
            obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            night_junction_Pooled = obj;
        }
        else if (i == 4)
        {
            obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            night_bridges_Pooled[0] = obj;
        }
        else if (i == 5)
        {
            obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            night_bridges_Pooled[1] = obj;
        }
        else if (i == 6)
        {
            obj = (GameObject)Instantiate(night_env[i], newpos, Quaternion.Euler(0, 180, 0));
            obj.SetActive(false);
            night_bridges_Pooled[2] = obj;
        }
    }

    /// <summary>
    /// Fills one slot. The count is raised before selection so the selectors see 1 on the first
    /// call, and newpos moves on afterwards so the next call starts one slot further.
    /// </summary>
    public virtual void createNewTerrian()
    {
        terrianCount++;

        createDefaultTerrian();

        // Bridge and valley getters already advanced newpos past the pieces they laid, so this
        // step only moves past the piece returned to createDefaultTerrian.
        newpos.z = newpos.z + borderlength;
    }

    /// <summary>
    /// Picks the segment for the current count through the atmosphere's selector, then moves it to
    /// newpos and shows it. Pooled objects are moved, not created, so a pick from a four-slot pool
    /// relocates whichever copy was laid four picks earlier.
    /// </summary>
    public virtual void createDefaultTerrian()
    {
        if (gameAtmosphere =="Day")
        temp_Environment = getDayEnvironment();
        else if(gameAtmosphere=="Rain")
            temp_Environment = getRainEnvironment();
        else if (gameAtmosphere == "Night")
            temp_Environment = getNightEnvironment();
        else if (gameAtmosphere == "Desert")
            temp_Environment = getDesertEnvironment();
        else if (gameAtmosphere == "Snow")
            temp_Environment = getSnowEnvironment();

        // newpos is read after the selector returns, so for a bridge or valley it already points
        // at the third slot of that stretch.
        temp_Environment.transform.position = newpos;
        temp_Environment.SetActive(true);
    }

    /// <summary>
    /// Snow cycle by count: 1-9 trees, 10 junction, 11-15 houses, 16-25 trees, 26 junction, 27 hill
    /// start, 28-30 hill continuation, 31 hill end, 32 junction. After that the count is 0, so the
    /// next segment is count 1 again.
    /// </summary>
    public virtual GameObject getSnowEnvironment()
    {
        GameObject temp;
        // The fence is moved before the segment is chosen, to half a slot behind newpos. That puts
        // it before the first house (11), the second tree run (16), the hill start (27) and the
        // closing junction (32).
        if (terrianCount == 11 || terrianCount == 16 || terrianCount == 27 || terrianCount == 32)
            createFencing();
        if (terrianCount < 10)
            temp = getSnowTree1Env();
        else if (terrianCount < 11)
            temp = getSnowJunctionEnv();
        else if (terrianCount < 16)
            temp = getSnowHouseEnv();
        else if (terrianCount < 26)
            temp = getSnowTree1Env();
        else if (terrianCount < 27)
            temp = getSnowJunctionEnv();
        else if (terrianCount < 28)
            temp = getSnowHillStartEnv();
        else if (terrianCount < 31)
            temp = getSnowHillContEnv();
        else if (terrianCount < 32)
            temp = getSnowHillEndEnv();
        else if (terrianCount < 33)
        {
            // Reset while the junction is still returned for this call. createNewTerrian raises
            // the count to 1 on the next call.
            terrianCount = 0;
            temp = getSnowJunctionEnv();
        }
        else
            temp = null;

        return temp;
    }

    /// <summary>
    /// Desert cycle: 1-9 trees, 10 bunk, 11-19 trees, 20 bunk, 21-22 hills, and 23-25 the valley,
    /// all three pieces laid by one call at count 23. Count 26 then resets and shows a tree.
    /// </summary>
    public virtual GameObject getDesertEnvironment()
    {
        GameObject temp;

        // Count 23 puts the fence just before the valley. Count 26, on the call after the valley,
        // puts it just after.
        if(terrianCount==23 || terrianCount ==26)
            createFencing();

        if (terrianCount < 10)
            temp = getDesertTree1Env();
        else if (terrianCount < 11)
            temp = getDesertBunkEnv();
        else if (terrianCount < 20)
            temp = getDesertTree1Env();
        else if (terrianCount < 21)
            temp = getDesertBunkEnv();
        else if (terrianCount < 23)
            temp = getDesertHillsEnv();
        else if (terrianCount < 26)
            temp = getDesertValleyEnv();
        else
        {
            // This tree is followed by counts 1 to 9 of trees, so after the first cycle ten trees
            // run in a row before the bunk.
            terrianCount = 0;
            temp = getDesertTree1Env();
        }

        return temp;
    }

    /// <summary>
    /// Night cycle: 1-10 tree1, 11-20 tree2, 21-23 buildings, 24 junction, 25-26 buildings, 27-29
    /// bridge laid in one call, 30-31 buildings, 32 junction, 33-35 buildings, and 36 resets with a
    /// tree1. Day and Rain use the same sequence.
    /// </summary>
    public virtual GameObject getNightEnvironment()
    {
        GameObject temp;
        // Counts 28 and 29 are used up inside the bridge call, so 30 is the first count after it.
        // Fences go at the start of tree2 (11), of buildings (21), of the bridge (27), after the
        // bridge (30) and at the reset (36).
        if (terrianCount == 36 || terrianCount == 11 || terrianCount == 21 || terrianCount == 27 || terrianCount == 30)
            createFencing();

        if (terrianCount < 11)
            temp = getNightTree1Env();
        else if (terrianCount < 21)
            temp = getNightTree2Env();
        else if (terrianCount < 24)
            temp = getNightBuildingsEnv();
        else if (terrianCount < 25)
            temp = getNightJunctionEnv();
        else if (terrianCount < 27)
            temp = getNightBuildingsEnv();
        else if (terrianCount < 30)
            temp = getNightBridgeEnv();
        else if (terrianCount < 32)
            temp = getNightBuildingsEnv();
        else if (terrianCount < 33)
            temp = getNightJunctionEnv();
       
        else if (terrianCount < 36 )
            temp = getNightBuildingsEnv();
        else
        {
            // A tree1 is returned for this reset call and counts 1 to 10 follow, so after the
            // first cycle eleven tree1 segments run in a row.
            terrianCount = 0;
            temp = getNightTree1Env();
        }
        

        return temp;
    }

    /// <summary>
    /// Same sequence and fence counts as getNightEnvironment, drawing on the rain pools.
    /// </summary>
    public virtual GameObject getRainEnvironment()
    {
        GameObject temp;
        if (terrianCount == 36 || terrianCount == 11 || terrianCount == 21 || terrianCount == 27 || terrianCount == 30)
            createFencing();

        if (terrianCount < 11)
            temp = getRainTree1Env();
        else if (terrianCount < 21)
            temp = getRainTree2Env();
        else if (terrianCount < 24)
            temp = getRainBuildingsEnv();
        else if (terrianCount < 25)
            temp = getRainJunctionEnv();
        else if (terrianCount < 27)
            temp = getRainBuildingsEnv();
        else if (terrianCount < 30)
            temp = getRainBridgeEnv();
        else if (terrianCount < 32)
            temp = getRainBuildingsEnv();
        else if (terrianCount < 33)
            temp = getRainJunctionEnv();
        else if (terrianCount < 36)
            temp = getRainBuildingsEnv();
        else
        {
            terrianCount = 0;
            temp = getRainTree1Env();
        }
        return temp;
    }

    /// <summary>
    /// Same sequence and fence counts as getNightEnvironment, drawing on the day pools.
    /// </summary>
    public virtual GameObject getDayEnvironment()
    {
        GameObject temp;
        if (terrianCount == 36 || terrianCount == 11 || terrianCount == 21 || terrianCount == 27 || terrianCount == 30)
            createFencing();

        if (terrianCount < 11)
            temp = getDayTree1Env();
        else if (terrianCount < 21)
            temp = getDayTree2Env();
        else if (terrianCount < 24)
            temp = getDayBuildingsEnv();
        else if (terrianCount < 25)
            temp = getDayJunctionEnv();
        else if (terrianCount < 27)
            temp = getDayBuildingsEnv();
        else if (terrianCount < 30)
            temp = getDayBridgeEnv();
        else if (terrianCount < 32)
            temp = getDayBuildingsEnv();
        else if (terrianCount < 33)
            temp = getDayJunctionEnv();
        else if (terrianCount < 36)
            temp = getDayBuildingsEnv();
        else
        {
            terrianCount = 0;
            temp = getDayTree1Env();
        }
        return temp;
    }

    /// <summary>
    /// Round-robin over four pooled copies. Cursor 0 returns slot 0 and becomes 1, and so on;
    /// cursor 3, or any other value, returns slot 3 and wraps to 0. From a fresh start, ten tree1
    /// picks use slots 0,1,2,3,0,1,2,3,0,1.
    /// </summary>
    public virtual GameObject getDayTree1Env()
    {
        GameObject temp;
        if (tree1_env_index == 0)
        {
            tree1_env_index = 1;
            temp = day_trees1_Pooled[0];
        }
        else if (tree1_env_index == 1)
        {
            tree1_env_index = 2;
            temp = day_trees1_Pooled[1];
        }
        else if (tree1_env_index == 2)
        {
            tree1_env_index = 3;
            temp = day_trees1_Pooled[2];
        }
        else
        {
            tree1_env_index = 0;
            temp = day_trees1_Pooled[3];
        }
        return temp;
    }
    /// <summary>
    /// Same rotation as getDayTree1Env on the night pool, sharing tree1_env_index.
    /// </summary>
    public virtual GameObject getNightTree1Env()
    {
        GameObject temp;
        if (tree1_env_index == 0)
        {
            tree1_env_index = 1;
            temp = night_trees1_Pooled[0];
        }
        else if (tree1_env_index == 1)
        {
            tree1_env_index = 2;
            temp = night_trees1_Pooled[1];

        }
        else if (tree1_env_index == 2)
        {
            tree1_env_index = 3;
            temp = night_trees1_Pooled[2];

        }
        else
        {
            tree1_env_index = 0;
            temp = night_trees1_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Same rotation as getDayTree1Env on the rain pool, sharing tree1_env_index.
    /// </summary>
    public virtual GameObject getRainTree1Env()
    {
        GameObject temp;
        if (tree1_env_index == 0)
        {
            tree1_env_index = 1;
            temp = rain_trees1_Pooled[0];
        }
        else if (tree1_env_index == 1)
        {
            tree1_env_index = 2;
            temp = rain_trees1_Pooled[1];

        }
        else if (tree1_env_index == 2)
        {
            tree1_env_index = 3;
            temp = rain_trees1_Pooled[2];

        }
        else
        {
            tree1_env_index = 0;
            temp = rain_trees1_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Four-slot rotation with its own cursor, desert1_env_index. It serves both desert tree runs
    /// and the tree shown at the reset.
    /// </summary>
    public virtual GameObject getDesertTree1Env()
    {
        GameObject temp;
        if (desert1_env_index == 0)
        {
            desert1_env_index = 1;
            temp = desert_trees1_Pooled[0];
        }
        else if (desert1_env_index == 1)
        {
            desert1_env_index = 2;
            temp = desert_trees1_Pooled[1];
        }
        else if (desert1_env_index == 2)
        {
            desert1_env_index = 3;
            temp = desert_trees1_Pooled[2];
        }
        else
        {
            desert1_env_index = 0;
            temp = desert_trees1_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Four-slot rotation with its own cursor. It serves both snow tree runs, counts 1-9 and 16-25.
    /// </summary>
    public virtual GameObject getSnowTree1Env()
    {
        GameObject temp;
        if (snowtree1_env_index == 0)
        {
            snowtree1_env_index = 1;
            temp = snow_trees1_Pooled[0];
        }
        else if (snowtree1_env_index == 1)
        {
            snowtree1_env_index = 2;
            temp = snow_trees1_Pooled[1];
        }
        else if (snowtree1_env_index == 2)
        {
            snowtree1_env_index = 3;
            temp = snow_trees1_Pooled[2];
        }
        else
        {
            snowtree1_env_index = 0;
            temp = snow_trees1_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Five houses, counts 11 to 15, come from four copies. From a fresh cursor they use slots
    /// 0,1,2,3,0, so the fifth house takes the copy laid four segments earlier.
    /// </summary>
    public virtual GameObject getSnowHouseEnv()
    {
        GameObject temp;
        if (snowhouse_env_index == 0)
        {
            snowhouse_env_index = 1;
            temp = snow_houses_Pooled[0];
        }
        else if (snowhouse_env_index == 1)
        {
            snowhouse_env_index = 2;
            temp = snow_houses_Pooled[1];

        }
        else if (snowhouse_env_index == 2)
        {
            snowhouse_env_index = 3;
            temp = snow_houses_Pooled[2];

        }
        else
        {
            snowhouse_env_index = 0;
            temp = snow_houses_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Three-way rotation over slots 1 to 3, leaving slot 0 for the start piece and slot 4 for the
    /// end piece. Counts 28 to 30 take slots 1, 2 and 3 when the cursor starts at 0, and leave it
    /// back at 0.
    /// </summary>
    public virtual GameObject getSnowHillContEnv()
    {
        GameObject temp;

        if (snowhillcont_env_index == 0)
        {
            snowhillcont_env_index = 1;
            temp = snow_hills_Pooled[1];
        }
        else if (snowhillcont_env_index == 1)
        {
            snowhillcont_env_index = 2;
            temp = snow_hills_Pooled[2];
        }
        else
        {
            snowhillcont_env_index = 0;
            temp = snow_hills_Pooled[3];
        }

        return temp;
    }

    /// <summary>
    /// Alternates between the two hill variants. Counts 21 and 22 take slots 0 and 1, leaving the
    /// cursor at 0 for the next cycle.
    /// </summary>
    public virtual GameObject getDesertHillsEnv()
    {
        GameObject temp;
        if (deserthills_env_index == 0)
        {
            deserthills_env_index = 1;
            temp = desert_hills_Pooled[0];
        }
        else
        {
            deserthills_env_index = 0;
            temp = desert_hills_Pooled[1];

        }


        return temp;
    }

    /// <summary>
    /// Lays the first two valley pieces itself, each at the current newpos, then advances newpos
    /// and terrianCount. It returns the third piece for createDefaultTerrian to place. Called at
    /// count 23, it leaves count 25, so the next createNewTerrian call sees 26.
    /// </summary>
    public virtual GameObject getDesertValleyEnv()
    {
        desert_bridges_Pooled[0].transform.position = newpos;
        desert_bridges_Pooled[0].SetActive(true);
        newpos.z = newpos.z + borderlength;
        // Raising the count per piece keeps terrianCount equal to the number of slots laid, so the
        // selectors' ranges stay measured in slots.
        terrianCount += 1;
        desert_bridges_Pooled[1].transform.position = newpos;
        desert_bridges_Pooled[1].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        return desert_bridges_Pooled[2];
    }

    /// <summary>
    /// Four-slot rotation for the day tree2 run (counts 11 to 20), using tree2_env_index shared
    /// with the Night and Rain tree2 getters.
    /// </summary>
    public virtual GameObject getDayTree2Env()
    {
        GameObject temp;
        if (tree2_env_index == 0)
        {
            tree2_env_index = 1;
            temp = day_trees2_Pooled[0];
        }
        else if (tree2_env_index == 1)
        {
            tree2_env_index = 2;
            temp = day_trees2_Pooled[1];
        }
        else if (tree2_env_index == 2)
        {
            tree2_env_index = 3;
            temp = day_trees2_Pooled[2];
        }
        else
        {
            tree2_env_index = 0;
            temp = day_trees2_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Same rotation as getDayTree2Env on the night pool.
    /// </summary>
    public virtual GameObject getNightTree2Env()
    {
        GameObject temp;
        if (tree2_env_index == 0)
        {
            tree2_env_index = 1;
            temp = night_trees2_Pooled[0];
        }
        else if (tree2_env_index == 1)
        {
            tree2_env_index = 2;
            temp = night_trees2_Pooled[1];
        }
        else if (tree2_env_index == 2)
        {
            tree2_env_index = 3;
            temp = night_trees2_Pooled[2];
        }
        else
        {
            tree2_env_index = 0;
            temp = night_trees2_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Same rotation as getDayTree2Env on the rain pool.
    /// </summary>
    public virtual GameObject getRainTree2Env()
    {
        GameObject temp;
        if (tree2_env_index == 0)
        {
            tree2_env_index = 1;
            temp = rain_trees2_Pooled[0];
        }
        else if (tree2_env_index == 1)
        {
            tree2_env_index = 2;
            temp = rain_trees2_Pooled[1];
        }
        else if (tree2_env_index == 2)
        {
            tree2_env_index = 3;
            temp = rain_trees2_Pooled[2];
        }
        else
        {
            tree2_env_index = 0;
            temp = rain_trees2_Pooled[3];
        }
        return temp;
    }



    /// <summary>
    /// Four-slot rotation shared by every buildings count in the cycle (21-23, 25-26, 30-31,
    /// 33-35). The cursor carries over across the junction and bridge breaks instead of restarting.
    /// </summary>
    public virtual GameObject getDayBuildingsEnv()
    {
        GameObject temp;
        if (buildings_env_index == 0)
        {
            buildings_env_index = 1;
            temp = day_buildings_Pooled[0];
        }
        else if (buildings_env_index == 1)
        {
            buildings_env_index = 2;
            temp = day_buildings_Pooled[1];
        }
        else if (buildings_env_index == 2)
        {
            buildings_env_index = 3;
            temp = day_buildings_Pooled[2];
        }
        else
        {
            buildings_env_index = 0;
            temp = day_buildings_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Same rotation as getDayBuildingsEnv on the night pool, sharing buildings_env_index.
    /// </summary>
    public virtual GameObject getNightBuildingsEnv()
    {
        GameObject temp;
        if (buildings_env_index == 0)
        {
            buildings_env_index = 1;
            temp = night_buildings_Pooled[0];
        }
        else if (buildings_env_index == 1)
        {
            buildings_env_index = 2;
            temp = night_buildings_Pooled[1];
        }
        else if (buildings_env_index == 2)
        {
            buildings_env_index = 3;
            temp = night_buildings_Pooled[2];
        }
        else
        {
            buildings_env_index = 0;
            temp = night_buildings_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Same rotation as getDayBuildingsEnv on the rain pool, sharing buildings_env_index.
    /// </summary>
    public virtual GameObject getRainBuildingsEnv()
    {
        GameObject temp;
        if (buildings_env_index == 0)
        {
            buildings_env_index = 1;
            temp = rain_buildings_Pooled[0];
        }
        else if (buildings_env_index == 1)
        {
            buildings_env_index = 2;
            temp = rain_buildings_Pooled[1];
        }
        else if (buildings_env_index == 2)
        {
            buildings_env_index = 3;
            temp = rain_buildings_Pooled[2];
        }
        else
        {
            buildings_env_index = 0;
            temp = rain_buildings_Pooled[3];
        }
        return temp;
    }

    /// <summary>
    /// Single instance, so each use moves it: placed at count 24, it is moved to count 32 in the
    /// same cycle.
    /// </summary>
    public virtual GameObject getDayJunctionEnv()
    {
        return day_junction_Pooled;
    }

    /// <summary>
    /// Single night junction instance, moved on each use at counts 24 and 32.
    /// </summary>
    public virtual GameObject getNightJunctionEnv()
    {
        return night_junction_Pooled;
    }

    /// <summary>
    /// Single rain junction instance, moved on each use at counts 24 and 32.
    /// </summary>
    public virtual GameObject getRainJunctionEnv()
    {
        return rain_junction_Pooled;
    }

    /// <summary>
    /// Single instance used at counts 10 and 20, so the second use moves it ten slots forward.
    /// </summary>
    public virtual GameObject getDesertBunkEnv()
    {
        return desert_bunk_Pooled;
    }

    /// <summary>
    /// Single instance used at counts 10, 26 and 32, moved forward each time.
    /// </summary>
    public virtual GameObject getSnowJunctionEnv()
    {
        return snow_junction_Pooled;
    }

    /// <summary>
    /// Slot 0 holds the piece made from snow_env[3], used only at count 27.
    /// </summary>
    public virtual GameObject getSnowHillStartEnv()
    {
        return snow_hills_Pooled[0];
    }

    /// <summary>
    /// Slot 4 holds the piece made from snow_env[5], used only at count 31.
    /// </summary>
    public virtual GameObject getSnowHillEndEnv()
    {
        return snow_hills_Pooled[4];
    }

    /// <summary>
    /// Lays bridge pieces 0 and 1 at consecutive slots and returns piece 2 for the third. On the
    /// first cycle, entered at count 27 with newpos.z 2304.745, it puts piece 0 there and piece 1
    /// at 2394.745. The count ends at 29, and createDefaultTerrian puts piece 2 at 2484.745.
    /// </summary>
    public virtual GameObject getDayBridgeEnv()
    {
        day_bridges_Pooled[0].transform.position = newpos;
        day_bridges_Pooled[0].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        day_bridges_Pooled[1].transform.position = newpos;
        day_bridges_Pooled[1].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        return day_bridges_Pooled[2];
    }

    /// <summary>
    /// Same three-slot bridge layout as getDayBridgeEnv, using the night bridge pieces.
    /// </summary>
    public virtual GameObject getNightBridgeEnv()
    {
        night_bridges_Pooled[0].transform.position = newpos;
        night_bridges_Pooled[0].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        night_bridges_Pooled[1].transform.position = newpos;
        night_bridges_Pooled[1].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        return night_bridges_Pooled[2];
    }

    /// <summary>
    /// Same three-slot bridge layout as getDayBridgeEnv, using the rain bridge pieces.
    /// </summary>
    public virtual GameObject getRainBridgeEnv()
    {
        rain_bridges_Pooled[0].transform.position = newpos;
        rain_bridges_Pooled[0].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        rain_bridges_Pooled[1].transform.position = newpos;
        rain_bridges_Pooled[1].SetActive(true);
        newpos.z = newpos.z + borderlength;
        terrianCount += 1;
        return rain_bridges_Pooled[2];
    }

    /// <summary>
    /// Moves the one fence to newpos's x, 45 units behind it on z (half the 90-unit spacing), at
    /// height 0.1. On the first Day cycle, count 11 has newpos.z 864.745, so the fence lands at z
    /// 819.745.
    /// </summary>
    public virtual void createFencing()
    {
        fencing_Pooled.transform.position = newpos;
        float tempz = fencing_Pooled.transform.position.z - (45);
        fencing_Pooled.transform.position = new Vector3(fencing_Pooled.transform.position.x, fencing_Pooled.transform.position.y, tempz);
        // Height is forced to 0.1 rather than kept from newpos.y, which stays at -1.455.
        fencing_Pooled.transform.position = new Vector3(fencing_Pooled.transform.position.x, 0.1f, fencing_Pooled.transform.position.z);
        fencing_Pooled.SetActive(true);
    }

    public virtual void Main()
    {



    }


}
