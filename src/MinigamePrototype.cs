/*
 * Runs a fill-bar minigame: holding the left mouse button fills the bar ever faster, and releasing
 * after some fill, or reaching the maximum, ends the round. The bar colour shows the result:
 * yellow below the 700–800 target, green inside it, red above.
 */
using UnityEngine;

public class MinigamePrototype : MonoBehaviour {

    private const float BAR_HEIGHT = 240f;
    [SerializeField]
    private float BAR_ACCELERATION = 3000f;

    private float fillTargetMax = 800f;
    private float fillTargetMin = 700f;
    private float maxFill = 1000f;

    [SerializeField]
    private float speed;
    [SerializeField]
    private float fillValue;
    [SerializeField]
    private bool finished;

    [SerializeField]
    private tk2dSlicedSprite spriteFill;
    [SerializeField]
    private tk2dSlicedSprite spriteTarget;
    [SerializeField]
    private Color color;

	void Start () {
        Vector3 targetPosition = spriteTarget.transform.position;
        // Fill 0..1000 maps to 0..240 units above an 8-unit base, so the target starts at 8 + 0.7
        // * 240 = 176 and is 0.1 * 240 = 24 tall.
        targetPosition.y = 8 + ((fillTargetMin / maxFill) * BAR_HEIGHT);
        spriteTarget.transform.position = targetPosition;
        spriteTarget.dimensions = new Vector2(spriteTarget.dimensions.x, ((fillTargetMax - fillTargetMin) / maxFill) * BAR_HEIGHT);
        color = Color.yellow;
	}

	void Update () {
        if (!finished)
        {
            if (Input.GetMouseButton(0))
            {
                // Speed is never reset, so holding for one second at 3000/s² adds roughly 1500
                // fill, which clamps to 1000 and finishes.
                speed += BAR_ACCELERATION * Time.deltaTime;
                fillValue += speed * Time.deltaTime;

                if (fillValue >= maxFill)
                {
                    fillValue = maxFill;
                    finished = true;
                }
            }
            else if (fillValue > 0)
            {
                // Releasing before any fill leaves the round open; releasing after some fill locks
                // the result.
                finished = true;
            }
        }

        if (fillValue < fillTargetMin)
            color = Color.yellow;
        else if (fillValue <= fillTargetMax)
            color = Color.green;
        else
            color = Color.red;

        spriteFill.dimensions = new Vector2(spriteFill.dimensions.x, 8 + ((fillValue/maxFill) * BAR_HEIGHT));
        spriteFill.color = color;

    }
}
