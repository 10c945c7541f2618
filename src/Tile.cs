/*
 * Manages one pooled road tile's random content. Each time the tile is activated, it picks one
 * weighted obstacle layout, unless DisableAllObstacles flagged it, and may spawn a coin or a
 * crosser at positions listed on the tile or under the active layout. Spawned objects are kept in
 * a list and destroyed when the tile is disabled or reset. Reset also undoes mirroring and clears
 * the crossed flag. The fit transforms mark the tile's ends for chaining and scoring.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Tile : MonoBehaviour
{
    /// <summary>
    /// Cumulative thresholds on one roll: below 0.15 spawns a coin, 0.15 to 0.30 spawns a crosser,
    /// and the rest spawns nothing. For example, a roll of 0.2 gives a crosser.
    /// </summary>
    private const float CHANCE_TO_HAVE_COIN    = 0.15f;
    private const float CHANCE_TO_HAVE_CROSSER = 0.15f;
    private const float CHANCE_TO_HAVE_NOTHING = 0.7f;

    #region COMPONENTS
    public Transform backFit;
    public Transform frontFit;

    /// <summary>
    /// Local x values, compared after truncation to int, at which a crosser gets a fixed direction
    /// instead of a random one.
    /// </summary>
    private float minXPosition = 17f;
    private float maxXPosition = 25f;

    [HideInInspector]
    public bool hasBeenCrossed;

    [SerializeField]
    private int tileId;

    [SerializeField]
    private bool tutorialTile;

    [SerializeField]
    private GameObject coinPrefab;

    [SerializeField]
    private List<GameObjectWithChance> obstaclesLayouts;

    /// <summary>
    /// Coins and crossers spawned for the current activation, destroyed by Reset.
    /// </summary>
    private List<GameObject> currentSpecialObjects;
    [SerializeField]
    private List<Transform> possibleCoinsPositions;
    [SerializeField]
    private List<Transform> possibleCrossersPositions;

    private GameObject activeObstaclesLayout;

    [Serializable]
    public class GameObjectWithChance
    {
        public GameObject gameObject;
        /// <summary>
        /// A relative weight, drawn against the sum of all weights, so the values need not add up
        /// to 1.
        /// </summary>
        public float chance;
    } 
    #endregion

    #region PROPERTIES
    public bool IsTutorialTile
    {
        get { return tutorialTile; }
    }

	public bool ShouldSpawnObject { get; set; }

    public int TileId
	{
		get { return tileId; }
	}

    /// <summary>
    /// Set by DisableAllObstacles and cleared by Reset, so it lasts until the tile is next
    /// disabled.
    /// </summary>
    private bool obstaclesStartDisabled = false;
    #endregion

    #region UNITY_FUNCTIONS
    void Awake()
    {
        currentSpecialObjects     = new List<GameObject>();
        obstaclesStartDisabled = false;
    }

    void Start()
    {
        hasBeenCrossed = false;
    }

    private void OnEnable()
    {
        // Layout choice comes first because the spawn methods may read positions from the active
        // layout.
        if (!obstaclesStartDisabled)
        {
            SortObstaclesLayout();
        }
        InstantiateObject();
    }

    private void OnDisable()
    {
        Reset();    
    }
    #endregion
    #region PUBLIC_METHODS
    /// <summary>
    /// Runs on every disable. Returning the scale to one undoes a mirror applied by
    /// RoadTileManager.
    /// </summary>
    public void Reset()
    {
        if (currentSpecialObjects != null)
        {
            for (int i = 0 ; i < currentSpecialObjects.Count ; i++)
            {
                if (currentSpecialObjects[i] != null)
                    Destroy(currentSpecialObjects[i]);
            }
            currentSpecialObjects.Clear();
        }

        obstaclesStartDisabled = false;
        hasBeenCrossed = false;

        transform.localScale = Vector3.one;

        ShouldSpawnObject = true;
    }

    public void RemoveCrossers()
    {
        // Stepping i back after RemoveAt keeps the following element from being skipped.
        for (int i = 0; i < currentSpecialObjects.Count; i++)
        {
            if (currentSpecialObjects[i].GetComponent<Crosser>())
            {
                Destroy(currentSpecialObjects[i]);
                currentSpecialObjects.RemoveAt(i);
                i--;
            }
        }
    }
    #endregion
    #region TILE_STUFF

    private void InstantiateObject()
    {
        float randomChance = UnityEngine.Random.Range(0f, 1f);

        if (randomChance < CHANCE_TO_HAVE_COIN)
        {
            InstantiateCoin();
        }
        else if (randomChance < CHANCE_TO_HAVE_CROSSER + CHANCE_TO_HAVE_COIN)
        {
            InstantiateCrosser(); 
        }
    }

    private void InstantiateCoin()
    {
        // When there are no serialized positions, the "CoinsPositions" children of the active
        // layout are used, read again on each activation so they follow the layout picked.
        List<Transform> localCoinsPositions = possibleCoinsPositions;
        if (possibleCoinsPositions == null || possibleCoinsPositions.Count == 0)
        {
            if (activeObstaclesLayout != null)
            {
                Transform coinsPositionsInActiveLayout = activeObstaclesLayout.transform.FindChild("CoinsPositions");
                if (coinsPositionsInActiveLayout != null)
                {
                    List<Transform> layoutCoinsPositions = new List<Transform>();
                    for (int i = 0 ; i < coinsPositionsInActiveLayout.childCount ; i++)
                    {
                        layoutCoinsPositions.Add(coinsPositionsInActiveLayout.GetChild(i));
                    }
                    
                    if (layoutCoinsPositions != null && layoutCoinsPositions.Count > 0)
                    {
                        localCoinsPositions = layoutCoinsPositions;
                    }
                }
            }
        }

        if (localCoinsPositions == null || localCoinsPositions.Count == 0)
            return;

        Transform coinPosition = localCoinsPositions[UnityEngine.Random.Range(0, localCoinsPositions.Count)];

        // The coin is parented to its spot, so it moves with that spot.
        GameObject coin        = Instantiate(coinPrefab, coinPosition.transform.position, Quaternion.identity);
        coin.transform.parent  = coinPosition;
        coin.transform.localPosition = Vector3.zero;
        currentSpecialObjects.Add(coin);
    }

    private void SortObstaclesLayout()
    {
        // Weighted pick: with weights 1 and 3 the sum is 4. A roll of 2.5 passes the first
        // interval end of 1 and falls under 4, so the second layout is switched on and every other
        // one off.
        float sum = 0;

        if (obstaclesLayouts == null || obstaclesLayouts.Count == 0)
            return;

        foreach (GameObjectWithChance obstacleLayout in obstaclesLayouts)
        {
            sum += obstacleLayout.chance;
        }

        float randomChance = UnityEngine.Random.Range(0f, sum);

        bool pickedLayout = false;
        float lastInterval = 0;

        for (int i = 0 ; i < obstaclesLayouts.Count ; i++)
        {
            lastInterval += obstaclesLayouts[i].chance;
            // pickedLayout keeps later intervals from activating a second layout.
            if (randomChance < lastInterval && !pickedLayout)
            {
                obstaclesLayouts[i].gameObject.SetActive(true);
                pickedLayout = true;
                activeObstaclesLayout = obstaclesLayouts[i].gameObject;
            }
            else
            {
                obstaclesLayouts[i].gameObject.SetActive(false);
            }
        }
    }

    public void DisableAllObstacles()
    {
        obstaclesStartDisabled = true;

        // Clearing the active layout makes coin and crosser spawns fall back to the tile's own
        // position lists only.
        activeObstaclesLayout = null;

        foreach (GameObjectWithChance obstacleLayout in obstaclesLayouts)
        {
            obstacleLayout.gameObject.SetActive(false);
        }
    }

    private void InstantiateCrosser()
    {
        List<Transform> localCrosserPositions = possibleCrossersPositions;
        if (possibleCrossersPositions == null || possibleCrossersPositions.Count == 0)
        {
            if (activeObstaclesLayout != null)
            {
                Transform crosserPositionsInActiveLayout = activeObstaclesLayout.transform.FindChild("CrossersPositions");
                if (crosserPositionsInActiveLayout != null)
                {
                    List<Transform> layoutCrossersPositions = new List<Transform>();
                    for (int i = 0; i < crosserPositionsInActiveLayout.childCount; i++)
                    {
                        layoutCrossersPositions.Add(crosserPositionsInActiveLayout.GetChild(i));
                    }

                   if (layoutCrossersPositions != null && layoutCrossersPositions.Count > 0)
                   {
                      localCrosserPositions = layoutCrossersPositions;
                   }
                }
            }
        }

        if (localCrosserPositions == null || localCrosserPositions.Count == 0)
            return;

        // The crosser prefab comes from the set for the current car id.
        List<GameObject> crossersPerCar = Singleton<CrossersPerCar>.Instance.GetCrossersForCar(Singleton<GameManager>.Instance.CurrentCarId);

        Transform crosserPosition = localCrosserPositions[UnityEngine.Random.Range(0, localCrosserPositions.Count)];
        GameObject crosserPrefab = crossersPerCar[UnityEngine.Random.Range(0, crossersPerCar.Count)];

        GameObject crosser       = Instantiate(crosserPrefab, crosserPosition.position, Quaternion.identity);
        // Parenting and then unparenting leaves the crosser at its spot's world position but free
        // of the tile's transform. It stays in the list, so Reset still destroys it.
        crosser.transform.parent = crosserPosition;
        crosser.transform.localPosition = Vector3.zero;
        crosser.transform.parent = null;
        crosser.GetComponent<Crosser>().Player = Singleton<GameManager>.Instance.DriveManager.Car;

        //In case X is in min or max position make it so it only crosses in the valid direction
        if ((int)(crosserPosition.localPosition.x) == (int)minXPosition)
        {
            // Mirrored tiles, with an x scale of -1, reverse the direction. For example, a spot at
            // local x 17.6 truncates to 17 and matches minXPosition.
            crosser.transform.forward = transform.localScale.x == -1 ? Vector3.left : Vector3.right;
        }
        else if ((int)(crosserPosition.localPosition.x) == (int)maxXPosition)
        {
            crosser.transform.forward = transform.localScale.x == -1 ? Vector3.right : Vector3.left;
        } 
        else
        {
            // Spots at neither value cross either way with even odds.
            crosser.transform.forward = UnityEngine.Random.Range(0f, 1f) > 0.5f ? Vector3.right : Vector3.left;
        }

        currentSpecialObjects.Add(crosser);
    }
    #endregion
}
