using UnityEngine;

public class PlayerController : Player
{
    public float translateSpeed = 10f;

    [HideInInspector]
    public float accelerometerRefrenceVal;
    [HideInInspector]
    public bool LevelComplete;
    [HideInInspector]
    public bool PlayerOnWrongWay;
    [HideInInspector]
    public bool isTutorialRunning;
    [HideInInspector]
    public PlayerEffectsController effectsController;

    // tilt steering: turnSpeed is the tilt sensitivity (0..1, the pause menu's bar), at 1 this many degrees a second per unit of tilt
    const float tiltTurnSpeed = 65f;

    void Start()
    {
        InitializeComponents();
        effectsController = GetComponent<PlayerEffectsController>();
        if (GameObject.FindWithTag("Joystick") != null)
            InitializeJoystick();
        else
            turnSpeed = 1f;
    }

    void Update()
    {
        if (joystick != null)
        {
            if (!LevelComplete)
                NavigatePlayer();
            return;
        }
        // past the finish the horse runs on and the walls (AutoRotator) turn it
        transform.Translate(0, 0, translateSpeed * Time.deltaTime);
        if (!LevelComplete)
            transform.Rotate(0, (Input.acceleration.x - accelerometerRefrenceVal) * turnSpeed * tiltTurnSpeed * Time.deltaTime, 0);
        if (effectsController && !effectsController.isOnWater)
            effectsController.stopWaterEffect();
    }
}
