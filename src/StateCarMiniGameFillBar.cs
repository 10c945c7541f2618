/*
 * Runs the fill logic of MinigamePrototype as a state: Execute, called from the owning
 * StateMachine's Update, fills while the mouse button is held and finishes on release or at
 * maxFill. It draws nothing, and OnMessage returns false, so StateMachine passes messages on to
 * its global state.
 */
using UnityEngine;
using LanteNo;

public class StateCarMiniGameFillBar : State {

    private float fillTargetMax = 800f;
    private float fillTargetMin = 700f;
    private float maxFill = 1000f;

    private float speed;
    private float fillValue;
    private bool finished;

    [SerializeField]
    private float BAR_ACCELERATION = 2500;

    public override void Enter(BaseGameEntity entity) {}

    public override void Execute(BaseGameEntity entity) {
        if (!finished)
        {
            if (Input.GetMouseButton(0))
            {
                // Speed keeps growing while held and is not reset between frames, so the fill
                // accelerates.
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
                finished = true;
            }
        }
    }

    public override void ExecuteInFixedUpdate(BaseGameEntity entity) { }

    public override bool OnMessage(BaseGameEntity entity, Telegram message) {
        return false;
    }

    public override void Exit(BaseGameEntity entity) { }
}
