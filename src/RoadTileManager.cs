/*
 * Streams an endless road along z from a pool of Tile objects, with a parallel chain of pooled
 * water tiles, and keeps a window of each around the car. Awake starts both chains at the origin,
 * and Start extends them ahead. Update then appends at the far end and recycles from the near end
 * as the car advances. Tiles move between the pool lists and the in-use lists, and each appended
 * road tile may place confetti sticks on its predecessor. Reset returns everything to the pools
 * and reruns Awake and Start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RacingGameKit;

public class RoadTileManager : Singleton<RoadTileManager>
{
    private const float waterTileLength = 1000.0f;
    public const float MIRRORED_TILE_POSITION_OFFSET = 41.9f;

    #region COMPONENTS
    [SerializeField]
    private Tile testTile;

    [SerializeField]
    private List<Tile> tileList;

    [SerializeField]
    private Race_Manager raceManager;

    [SerializeField]
    private WayPointItem waypoint1;

    [SerializeField]
    private List<GameObject> waterTiles;

    [SerializeField]
    private GameObject trackLimits;

    [SerializeField]
    private GameObject confettiStickPrefab;

	[HideInInspector]
    public GameObject car;
    private GameObject carChassis;

    /// <summary>
    /// Active road tiles in z order: index 0 is the oldest, behind the car, and new tiles attach to
    /// the last one's frontFit.
    /// </summary>
    public List<Tile> onUseRoadtileList;
    public List<GameObject> onUseWatertileList;

    public Transform carRespawnPosition;

    [SerializeField]
    private FriendPictureSupport friendPictureSupportPrefab;

    private List<GameObject> currentConfettiSticks;

    [SerializeField]
    private float confettiStickZPositionOffset = 20f;

    [SerializeField]
    private float yWaterTilePosition = 30f;

    private bool isTutorial;
    #endregion

    #region PROPERTIES
    public Race_Manager RaceManager
    {
        get { return raceManager; }
        set { raceManager = value; }
    }

    public Tile CurrentTile
    {
        get;
        private set;
    }
    #endregion

    #region UNITY_FUNCTIONS
    private void Awake()
    {
        currentConfettiSticks = new List<GameObject>();
        onUseRoadtileList     = new List<Tile>();

        // Picks the first tile from index 1 onward whose name lacks "BasicSpring", and pulls it
        // out of the pool.
        int i = 1;
        var firstTile = tileList[i];
        while (firstTile.name.Contains("BasicSpring"))
        {
            i++;
            firstTile = tileList[i];
        }
        tileList.RemoveAt(i);

        firstTile.transform.position = Vector3.zero;
        firstTile.ShouldSpawnObject = false;
        // Activation raises the tile's OnEnable, which picks a layout; DisableAllObstacles then
        // turns every layout off again.
        firstTile.gameObject.SetActive(true);
        firstTile.DisableAllObstacles();
        onUseRoadtileList.Add(firstTile);

        GameObject firstWaterTile = waterTiles[0];
        firstWaterTile.transform.position = Vector3.zero;
        firstWaterTile.gameObject.SetActive(true);
        waterTiles.Remove(firstWaterTile);
        onUseWatertileList.Add(firstWaterTile);
        CurrentTile = onUseRoadtileList[0];
    }

    private void Start()
    {
        // Builds the road until its far end reaches z 900, or 100 in tutorial mode. Tiles appended
        // while the end is still below z 50 get their obstacle layouts switched off.
        while (onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.transform.position.z < (isTutorial ? 100 : 900))
        {
            AddRoadTile(onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.transform.position.z < 50.0f);
        }

        // With water tiles 1000 apart starting from 0, this adds tiles at 1000 and 2000, then
        // stops.
        while (onUseWatertileList[onUseWatertileList.Count - 1].transform.position.z < 1900.0f)
        {
            AddWaterTile();
        }
    }

    private void Update()
    {
		if (car == null)
		{
			// Until the car is found, looks it up each frame by the name Unity gives an instance
			// of the first AI racer prefab.
			car = GameObject.Find(raceManager.AIRacerPrefab[0].name + "(Clone)");
            if (car != null)
            {
                carChassis = car.transform.FindChild("Chassis").gameObject;
            }
        }
		else
		{
            if (onUseRoadtileList.Count == 0)
                return;

            if (car.transform.position.y < -2.0f)
                return;

            // CurrentTile advances at most one tile per frame, once the chassis z lies between the
            // next tile's back and front fits.
            Tile nextTile = onUseRoadtileList[onUseRoadtileList.IndexOf(CurrentTile) + 1];

			if (nextTile.backFit.transform.position.z <= carChassis.transform.position.z && nextTile.frontFit.transform.position.z >= carChassis.transform.position.z)
			{
				CurrentTile = nextTile;
			}

			// Keeps road 900 ahead of the car and water 1900 ahead. A road tile is recycled once
			// the car is 100 past its front, and a water tile once the car is 1100 past its
			// position: a car at 2150 with the first water tile at 1000 gives 1050 > 1000. Each
			// check acts at most once per frame.
			if (car.transform.position.z + 900.0f > onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.position.z)
			{
			    AddRoadTile();
			}
			
			if (car.transform.position.z - 100.0f > onUseRoadtileList[0].frontFit.position.z)
			{
			    RemoveRoadTile();
			}
			
			if (car.transform.position.z + 1900.0f > onUseWatertileList[onUseWatertileList.Count - 1].transform.position.z)
			{
			    AddWaterTile();
			}
			
			if (car.transform.position.z - 1100.0f > onUseWatertileList[0].transform.position.z)
			{
			    RemoveWaterTile();
			}

            RemoveConfettiSticks();
		}
		
    }
    #endregion

    #region TILES_MANAGER_STUFF
    private void AddRoadTile(bool disableObstacles = false)
    {
        Tile tileToAdd = tileList[UnityEngine.Random.Range(1, tileList.Count)];
        tileToAdd.transform.localScale = Vector3.one;

        float lastPositionZ = onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.position.z;
        // Aligns the new backFit with the last frontFit: with the last front at 300 and a backFit
        // local z of -50, the tile goes to 350 and its backFit lands on 300.
        float nextPositionZ = lastPositionZ - tileToAdd.backFit.localPosition.z;

        tileToAdd.transform.position = new Vector3(0f, 0f, nextPositionZ);
        tileToAdd.gameObject.SetActive(true);

        tileList.Remove(tileToAdd);
        onUseRoadtileList.Add(tileToAdd);

        // Mirroring changes only x, so the z fit computed above still holds.
        bool shouldMirror = UnityEngine.Random.Range(0f, 1f) > 0.5f;
        if (shouldMirror)
        {
            tileToAdd.transform.localScale = new Vector3( -1 , 1 , 1 );
            tileToAdd.transform.position = new Vector3(tileToAdd.transform.position.x + MIRRORED_TILE_POSITION_OFFSET , tileToAdd.transform.position.y , tileToAdd.transform.position.z);
        }

        if (disableObstacles)
        {
            tileToAdd.DisableAllObstacles();
        }
        
        if (onUseRoadtileList.Count > 1)
        {
            AddConfettiStick(onUseRoadtileList[onUseRoadtileList.Count - 2]);
        }
    }
    
    private void RemoveConfettiSticks(bool removeAll = false)
    {
        // Destroys sticks more than 50 behind the car, or all of them when removeAll is set; with
        // no car, only removeAll acts. Stepping i back after RemoveAt keeps the next element from
        // being skipped.
        for (int i = 0 ; i < currentConfettiSticks.Count ; ++i)
        {
            if (!(car != null && car.transform.position.z - 50.0f > currentConfettiSticks[i].transform.position.z)) {
                if (!removeAll) {
                    continue;
                }
            }
            
            Destroy(currentConfettiSticks[i]);
            currentConfettiSticks.RemoveAt(i--);
        }
    }
    
    private void AddConfettiStick(Tile tile)
    {
        // Targets the first multiple of DistanceToScore at or past the tile's back, plus
        // confettiStickZPositionOffset, but only if that multiple lies within the tile. With a
        // distance of 100, back 250 and front 380, the remainder is 50, the multiple is 300 and z
        // is 320; with front 290 there is no stick.
        float tiledLength = tile.backFit.position.z % Singleton<DriveManager>.Instance.DistanceToScore;

        float desiredPositionZ = float.MinValue;

        if (tiledLength == 0)
        {
            desiredPositionZ = tile.backFit.position.z + confettiStickZPositionOffset;
        }
        else if (tile.backFit.position.z + (Singleton<DriveManager>.Instance.DistanceToScore - tiledLength) <= tile.frontFit.position.z)
        {
            desiredPositionZ = tile.backFit.position.z + (Singleton<DriveManager>.Instance.DistanceToScore - tiledLength) + confettiStickZPositionOffset;
        }

        if (desiredPositionZ != float.MinValue)
        {
            int raycastLayerMask = LayerMask.GetMask("Track");

            float leftMostPositionX = 0;
            float rightMostPositionX = 0;

            RaycastHit hitInfo;
            Vector3 confettiStickPosition = new Vector3(0f, 0f, desiredPositionZ);

            // Rays cast inward from x = +150 and x = -150 on the Track layer find the right and
            // left road edges at that z. A miss leaves that x at 0.
            if (Physics.Raycast(confettiStickPosition + Vector3.right * 150.0f, Vector3.left, out hitInfo, 200.0f, raycastLayerMask))
            {
                rightMostPositionX = hitInfo.point.x;
            }

            if (Physics.Raycast(confettiStickPosition + Vector3.left * 150.0f, Vector3.right, out hitInfo, 200.0f, raycastLayerMask))
            {
                leftMostPositionX = hitInfo.point.x;
            }

            currentConfettiSticks.Add(Instantiate(confettiStickPrefab, new Vector3(leftMostPositionX, tile.transform.position.y + 0.85f, desiredPositionZ), Quaternion.identity));
            currentConfettiSticks.Add(Instantiate(confettiStickPrefab, new Vector3(rightMostPositionX, tile.transform.position.y +0.85f, desiredPositionZ), Quaternion.identity));
        }
    }

    private void AddTestingRoadTile()
    {
        Tile newTile = Instantiate(testTile);
        newTile.gameObject.SetActive(true);

        // Offsets the copy past the last front by half of that front's local z minus the copy's
        // backFit local z. The copy is a new instance, not a pooled tile.
        float nextPositionZ = (onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.localPosition.z - newTile.backFit.transform.localPosition.z) / 2;
        newTile.transform.position = new Vector3(0f, 0f, onUseRoadtileList[onUseRoadtileList.Count - 1].frontFit.position.z + nextPositionZ);
        onUseRoadtileList.Add(newTile);
    }

    private void AddWaterTile()
    {
        GameObject waterTile   = waterTiles[0];
        waterTile.gameObject.SetActive(true);

        waterTiles.Remove(waterTile);
        waterTile.transform.position = new Vector3(0f, yWaterTilePosition, onUseWatertileList[onUseWatertileList.Count - 1].transform.position.z + waterTileLength);
        onUseWatertileList.Add(waterTile);
    }

    private void RemoveRoadTile()
    {
        Tile firstTile = onUseRoadtileList[0];
        // Deactivation raises the tile's OnDisable, which resets it and destroys its coins and
        // crossers. The respawn point then moves to the back of the new oldest tile.
        firstTile.gameObject.SetActive(false);
        onUseRoadtileList.RemoveAt(0);
        tileList.Add(firstTile);
        
        car.GetComponent<CarRespawner>().carRespawnPosition = onUseRoadtileList[0].backFit.transform;
    }

    private void RemoveTestingRoadTile()
    {
        GameObject firstTile = onUseRoadtileList[1].gameObject;
        Destroy(firstTile);
        onUseRoadtileList.RemoveAt(1);

        // Moves index 0 back so that, for a positive frontFit local z, its front meets the back of
        // the tile now at index 1.
        onUseRoadtileList[0].transform.position = new Vector3(0f, 0f, onUseRoadtileList[1].backFit.position.z - Mathf.Abs(onUseRoadtileList[0].frontFit.transform.localPosition.z));
        
        car.GetComponent<CarRespawner>().carRespawnPosition = onUseRoadtileList[0].backFit.transform;
    }

    private void RemoveWaterTile()
    {
        GameObject firstTile = onUseWatertileList[0];
        firstTile.gameObject.SetActive(false);

        waterTiles.Add(firstTile);
        onUseWatertileList.RemoveAt(0);
    }
    #endregion
    public void SetTutorialMode(bool isTutorial)
    {
        this.isTutorial = isTutorial;
    }
    public Transform GetRespawnTransform()
    {
        return onUseRoadtileList[0].backFit.transform;
    }

    public void Reset()
    {
        // Clearing car makes Update search for it again. Tiles are returned to their pools, last
        // first, before Awake and Start rebuild both chains.
        car = null;

        if (onUseRoadtileList != null)
        {
            while (onUseRoadtileList.Count > 0)
            {
                tileList.Add(onUseRoadtileList[onUseRoadtileList.Count - 1]);

                onUseRoadtileList[onUseRoadtileList.Count - 1].Reset();
                onUseRoadtileList[onUseRoadtileList.Count - 1].gameObject.SetActive(false);
                onUseRoadtileList.RemoveAt(onUseRoadtileList.Count - 1);
            }
        }
        if (onUseWatertileList != null)
        {
            while (onUseWatertileList.Count > 0)
            {
                waterTiles.Add(onUseWatertileList[onUseWatertileList.Count - 1]);

                onUseWatertileList[onUseWatertileList.Count - 1].gameObject.SetActive(false);
                onUseWatertileList.RemoveAt(onUseWatertileList.Count - 1);
            }
        }

        RemoveConfettiSticks(true);
        RemoveCrossers();

        Awake();
        Start();
    }

    public void RemoveCrossers()
    {
        foreach (var item in onUseRoadtileList)
        {
            item.RemoveCrossers();
        }
    }


}
