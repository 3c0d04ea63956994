/*
 * Handles the player's collisions with hurdles, water and AI horses. Each of these costs 0.75
 * speed, and hurdles and water also add to HurdleFallCount. While on water, it sets the effects
 * controller's water flag and swaps run effects and sounds for water ones. On leaving water it
 * brings back run or walk sound. Two Invoke callbacks re-arm one-shot guards after a delay.
 */
using UnityEngine;

public class HurdleHit : MonoBehaviour
{
    PlayerController playercontroller;
    bool collided;

    [HideInInspector]
    public float HurdleFallCount;
    bool enableRunEffect = true;

    void Start()
    {
        playercontroller = GetComponent<PlayerController>();
    }

    void OnCollisionEnter(Collision collide)
    {
        if (collide.gameObject.CompareTag("JumpObstacle"))
        {
            HurdleFallCount += 1;
            // Turning kinematic off lets physics knock the hurdle over. The retag below stops the
            // same hurdle from counting again.
            collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            playercontroller.translateSpeed -= 0.75f;
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.HITSOUND);

            collide.gameObject.tag = "Untagged";
        }
        else if (collide.gameObject.CompareTag("Water") && !collided)
        {
            HurdleFallCount += 1;
            playercontroller.translateSpeed -= 0.75f;
            collided = true;
            Invoke("setCollided", 1f);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
        }else if (collide.gameObject.CompareTag("AIHorses"))
        {
            playercontroller.translateSpeed -= 0.75f;
        }
    }

    private void OnCollisionStay(Collision collide)
    {
        if (collide.gameObject.CompareTag("Water"))
        {
            playercontroller.effectsController.isOnWater = true;

            // enableRunEffect limits stopRunEffect to once per 0.6 s. setEnableRunEffect then
            // turns the run effect back on, and the next stay call stops it again if the player is
            // still in water.
            if(enableRunEffect)
            {
                enableRunEffect = false;
                playercontroller.effectsController.stopRunEffect();
                Invoke("setEnableRunEffect",0.6f);
            }
            


            SingeltonBase<SoundManager>.Instance.stopRunSound();
            SingeltonBase<SoundManager>.Instance.stopWalkSound();

            playercontroller.effectsController.playWaterEffect();

        }
    }



    private void OnCollisionExit(Collision collide)
    {
        if (collide.gameObject.CompareTag("Water"))
        {
            playercontroller.effectsController.isOnWater = false;
            // On leaving water, run sound plays if the Run or FastRun state is current; otherwise
            // walk sound plays.
            if (playercontroller.playerAnimation.GetCurrentAnimationState("Run") || playercontroller.playerAnimation.GetCurrentAnimationState("FastRun"))
            {
                SingeltonBase<SoundManager>.Instance.playRunSound();
            }
            else
            {
                SingeltonBase<SoundManager>.Instance.playWalkSound();
            }

        }
    }

    void setCollided(){
        collided = false;
    }

    void setEnableRunEffect()
    {
        enableRunEffect = true;
        playercontroller.effectsController.EnableRunEffect();
    }
	
}
