/*
 * When the player enters this trigger, camera following is switched off and the camera eases
 * toward the player's "LevelEnd" child point at half game speed. After two game-time seconds,
 * following and normal speed are restored.
 */
using UnityEngine;

public class LevelEndEffect : MonoBehaviour
{
    private SmoothFollow MainCamera;
    private Transform LevelEndEffectPoint;
    private Refrences refObj;
    private bool EndEffect;

    private void Start()
    {
        // References are looked up 0.2 seconds after Start rather than immediately.
        Invoke("Start2", 0.2f);
    }

    private void Start2()
    {
        MainCamera = Camera.main.GetComponent<SmoothFollow>();
        refObj = GameObject.FindWithTag("Manager").GetComponent<Refrences>();
        LevelEndEffectPoint = refObj.Player.transform.FindChild("LevelEnd");
    }

    private void FixedUpdate()
    {
        if (EndEffect)
        {
            // At a fixed step of 0.02, the factor is 0.2, so each step closes 20% of the remaining
            // gap.
            MainCamera.transform.position = Vector3.Lerp(MainCamera.transform.position, LevelEndEffectPoint.position, Time.fixedDeltaTime * 10f);
            MainCamera.transform.rotation = Quaternion.Lerp(MainCamera.transform.rotation, LevelEndEffectPoint.rotation, Time.fixedDeltaTime * 10f);
        }
    }

    private void OnTriggerEnter(Collider collide)
    {
        if (collide.CompareTag("Player"))
        {
            MainCamera.enabled = false;
            EndEffect = true;
            Time.timeScale = 0.5f;
            // Invoke runs on scaled time, so at half speed the restore comes after about four real
            // seconds.
            Invoke("ReturnBack", 2f);
        }
    }

    private void ReturnBack()
    {
        MainCamera.enabled = true;
        EndEffect = false;
        Time.timeScale = 1f;
    }
}
