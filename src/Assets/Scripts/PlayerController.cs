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

    void Start()
    {
        InitializeComponents();
        effectsController = GetComponent<PlayerEffectsController>();
        if (GameObject.FindWithTag("Joystick") != null)
            InitializeJoystick();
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
            transform.Rotate(0, (Input.acceleration.x - accelerometerRefrenceVal) * turnSpeed * Time.deltaTime, 0);
    }
}
