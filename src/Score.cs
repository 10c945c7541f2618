/*
 * Counts the road tiles the car has passed and shows the count on a text label, leaving tutorial
 * tiles out of the count.
 */
using UnityEngine;

public class Score : Singleton<Score>
{
    #region COMPONENTS
    [SerializeField]
    private RoadTileManager roadTileManager;

    [SerializeField]
    private tk2dTextMesh scoreLabel;

    private int score;
    #endregion

    #region PROPERTIES
    public int CurrentScore
    {
        get { return score; }
    }
    #endregion

    #region UNITY_FUNCTIONS
    void Start()
    {
        score           = 0;
        scoreLabel.text = "0";
    }

    private void Update()
    {
        if (roadTileManager != null && roadTileManager.car != null)
        {
            foreach (var roadtile in roadTileManager.onUseRoadtileList)
            {
                // Only the first uncrossed tile in order is checked each frame, so at most one
                // tile is counted per frame, once the car passes its front fit.
                if (!roadtile.hasBeenCrossed)
                {
                    if (roadtile.frontFit.position.z < roadTileManager.car.transform.position.z)
                        CrossedTile(roadtile);
                    break;
                }
            }
        }
    }
    #endregion

    #region SCORE_STUFF
    private void CrossedTile(Tile tile)
    {
        tile.hasBeenCrossed = true;
        // Tutorial tiles are marked crossed but add no point.
        if (!tile.IsTutorialTile)
        {
            score++;
            scoreLabel.text = score.ToString();
        }
    }
    #endregion

    public void ResetScore()
    {
        score           = 0;
        scoreLabel.text = "0";
    }
}
