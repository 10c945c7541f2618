/*
 * Shows tutorial images one at a time, advancing on each click, and turns tutorial mode on the
 * road tiles on while it is shown and off once the last image is passed.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour {

    [SerializeField]
    private List <GameObject> tutorialImages;

    private int currentTutorialImage;

    void OnEnable()
    {
        currentTutorialImage = 0;
        Singleton<RoadTileManager>.Instance.SetTutorialMode(true);
        // Index 0 shows the first image; with an empty list the tutorial closes at once.
        ActivateNextImage();
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.GetMouseButtonDown(0))
        {
            currentTutorialImage++;
            ActivateNextImage();
        }
	}

    private void ActivateNextImage()
    {
        for (int c = 0; c < tutorialImages.Count; c++ )
        {
            // An index past the end shows none: with three images, the third click makes it 3 and
            // hides all.
            tutorialImages[c].SetActive(c == currentTutorialImage);
        }

        if (currentTutorialImage >= tutorialImages.Count)
        {
            currentTutorialImage = 0;
            // Deactivating this object stops Update, and OnEnable restarts the tutorial from index
            // 0.
            gameObject.SetActive(false);
            Singleton<RoadTileManager>.Instance.SetTutorialMode(false);
        }
    }
}
