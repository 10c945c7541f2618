/*
 * Lets the player spend coins on a random draw from the unlocked cars. In the first state only the
 * draw button and the prize machine are shown. A draw hides the HUD, takes CAR_COST coins, and
 * instantiates the chosen car under prizePosition with its name hidden. It then plays the machine
 * animation, whose end calls SetupSecondState to reveal the continue, share and try-again buttons
 * and the result text. Try again destroys the shown car and returns to the first state, and play
 * starts a game with the drawn car.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using DG.Tweening;

public class PrizePopup : BasePopup {

    [SerializeField]
    private Transform prizePosition;
    [SerializeField]
    private GameObject continueButton;
    [SerializeField]
    private GameObject shareButton;
    [SerializeField]
    private GameObject tryAgainButton;
    [SerializeField]
    private GameObject sortCarButton;
    [SerializeField]
    private tk2dTextMesh statusPhrase;
    [SerializeField]
    private PrizeMachine prizeMachine;
    [SerializeField]
    private List<tk2dTextMesh> tryAgainTexts;
    [SerializeField]
    private List<GameObject> tryAgainButtonMasks;
    [SerializeField]
    private Diffusion diffusion;

    CarId gainedCar;
    GameObject gainedCarGO;

    [SerializeField]
    private float timeToShowContinueButton = 1f;
    [SerializeField]
    private float carNameScale = 1.5f;

    void Awake() {
        StringTable.ReplaceTextsInChildren(gameObject);
        // The flag is cleared on creation and set again only when a draw yields a car not yet
        // purchased.
        PlayerStatus.SetGotNewCar(false);
    }

    public override void Show() {
        base.Show();
        StringTable.ReplaceTextsInChildren(gameObject);

        // Both try-again labels show the price as CAR_COST followed by the localized coin
        // abbreviation; the list needs at least two entries.
        tryAgainTexts[0].text = GameConstants.CAR_COST + StringTable.GetText("COIN_ABBREVIATION");
        tryAgainTexts[1].text = GameConstants.CAR_COST + StringTable.GetText("COIN_ABBREVIATION");
    }

    protected override void OnCompleteShow() {
        Singleton<HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.PRIZE_SCREEN);
        SetupFirstState();
        base.OnCompleteShow();
    }

    void SetupFirstState() {
        continueButton.SetActive(false);
        shareButton.SetActive(false);
        tryAgainButton.SetActive(false);
        sortCarButton.SetActive(true);
        statusPhrase.gameObject.SetActive(false);
        // Re-enabling the machine makes its OnEnable fire the Idle trigger again, resetting it for
        // the next draw.
        prizeMachine.gameObject.SetActive(true);
    }

    void SetupSecondState() {
        continueButton.SetActive(true);
        shareButton.SetActive(true);
        tryAgainButton.SetActive(true);
        sortCarButton.SetActive(false);
        statusPhrase.gameObject.SetActive(true);
        prizeMachine.gameObject.SetActive(false);
        // The name label was hidden in SortCar so it appears only once the machine animation has
        // ended.
        gainedCarGO.GetComponent<GarageItem>().CarNameLabel.gameObject.SetActive(true);

        // Rechecks the player's coins after the draw, so the try-again button reflects the reduced
        // balance.
        SetupTryAgainButton();

        Singleton<HudManager>.Instance.UpdateHud(ScreensManager.ScreenIndex.PRIZE_SCREEN);
    }

    void SetupTryAgainButton() {
        // With fewer coins than the price the button is greyed, masked and its collider disabled so
        // it cannot be clicked.
        if(PlayerStatus.GetCoins() < GameConstants.CAR_COST) {
            tryAgainTexts[0].color = new Color(0.5f, 0.5f, 0.5f);
            tryAgainTexts[1].color = new Color(0.5f, 0.5f, 0.5f);
            EnableMask(true);
            tryAgainButton.GetComponent<Collider>().enabled = false;
        } else {
            tryAgainTexts[0].color = Color.white;
            tryAgainTexts[1].color = Color.white;
            EnableMask(false);
            tryAgainButton.GetComponent<Collider>().enabled = true;
        }
    }

    public void OnClickPlay() {
        Singleton<PopupManager>.Instance.RemovePopup();
        // The popup is removed before the game starts, and gainedCar is the id chosen in the last
        // SortCar call.
        Singleton<GameManager>.Instance.Play(gainedCar);
    }

    public void OnClickShare() {
        Debug.Log(gainedCarGO.GetComponent<GarageItem>().CarName);
        // The car's name replaces every {0} in the localized share message.
        string message = StringTable.GetText("SHARE_CAR_MESSAGE").Replace("{0}", gainedCarGO.GetComponent<GarageItem>().CarName);
        AndroidShare.ShareText(StringTable.GetText("SHARE_CAR_SUBJECT"), message, StringTable.GetText("SHARE_CAR_TITLE"));
        Singleton<UnityAnalyticsIntegration>.Instance.SharedGainedCar(gainedCar);
    }

    public void OnClickTryAgain() {
        // Assumes the drawn car is the first child of prizePosition; Destroy takes effect at the
        // end of the frame.
        Destroy(prizePosition.GetChild(0).gameObject);
        SetupFirstState();
    }

    public void OnClickSortCar() {
        // Car id 0 is never drawn, so with no other car unlocked there is nothing to draw and no
        // coins are taken.
        if(!PlayerStatus.GetUnlockedCarsIds().Exists(id => id != 0)) {
            return;
        }
        Singleton<HudManager>.Instance.Hide();
        // Hidden right away so the draw cannot be started again while the machine animation plays.
        sortCarButton.SetActive(false);
        PlayerStatus.DecreaseCoins(GameConstants.CAR_COST);
        SortCar();
        // SetupSecondState runs only when the prize machine reports the end of its animation.
        prizeMachine.PlaySortAnimation(SetupSecondState);
        Singleton<HudManager>.Instance.PlayCollectCarParticle(1);
    }

    void RemoveMessagePopup() {
        Singleton<PopupManager>.Instance.RemovePopup();
    }

    void ShowContinueButton() {
        continueButton.SetActive(true);
    }

    void SortCar() {
        List<int> purchasedCarsIds = PlayerStatus.GetPurchasedCarsIds();
        List<int> unlockedCarsIds = PlayerStatus.GetUnlockedCarsIds();
        // Car id 0 is never drawn; OnClickSortCar does not draw when it is the only unlocked car.
        unlockedCarsIds.Remove(0);
        // Random.Range with int bounds excludes the maximum; with unlocked ids [0, 2, 5], removing
        // 0 leaves [2, 5], and Range(0, 2) gives index 0 or 1, so car 2 or car 5.
        int randomCar = UnityEngine.Random.Range(0, unlockedCarsIds.Count);

        gainedCarGO = Instantiate(Singleton<CarsPrefabsList>.Instance.CarsPrefabs[unlockedCarsIds[randomCar]], Vector3.zero, Quaternion.identity);
        gainedCarGO.transform.parent = prizePosition.transform;
        gainedCarGO.transform.localPosition = Vector3.zero;
        // Only the root object's layer is changed here; its children keep their own layers.
        gainedCarGO.layer = LayerMask.NameToLayer("InterfacePerspective");

        // The scale is multiplied, so each newly instantiated car's label ends up at its prefab
        // scale times carNameScale, for example 1.5 times.
        gainedCarGO.GetComponent<GarageItem>().CarNameLabel.transform.localScale *= carNameScale;
        gainedCarGO.GetComponent<GarageItem>().CarNameLabel.gameObject.SetActive(false);

        // Drawing a car that is already purchased only shows the try-again phrase; a new car is
        // saved as purchased and flagged as new.
        if(purchasedCarsIds.Contains(unlockedCarsIds[randomCar])) {
            statusPhrase.text = StringTable.GetText("TRY_AGAIN");
            PlayerStatus.SetGotNewCar(false);
            Singleton<UnityAnalyticsIntegration>.Instance.CarCollected((CarId)unlockedCarsIds[randomCar], false);
            AudioController.Play("GainedMoneyPrize");
        } else {
            statusPhrase.text = StringTable.GetText("NEW_CAR");
            PlayerStatus.SetGotNewCar(true);
            PlayerStatus.SavePurchasedCarId(unlockedCarsIds[randomCar]);
            Singleton<UnityAnalyticsIntegration>.Instance.CarCollected((CarId)unlockedCarsIds[randomCar], true);
            AudioController.Play("GainedCar");
        }

        gainedCar = (CarId)unlockedCarsIds[randomCar];
    }

    void EnableMask(bool enable) {
        foreach(GameObject mask in tryAgainButtonMasks) {
            mask.SetActive(enable);
        }
    }
}
