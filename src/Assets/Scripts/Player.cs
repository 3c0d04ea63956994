using UnityEngine;

public class Player : MonoBehaviour
{

    [HideInInspector]
    public EasyMobileJoystick joystick;

    protected CharacterController controller;
    protected GameObject playerObject;
    protected Transform playerTransform;
    public Rigidbody playerRigidbody;
    public PlayerAnimation playerAnimation;

    private float moveSpeedForward;
    private float moveSpeedBackward;
    public float turnSpeed = 65f;
    private Vector3 moveDirection;
    private Vector3 restrictedRotationY;
    private Vector3 eulerAngles;

    private bool isVerticalSwim;

    private GameObject TutorialpopUp;

    private Animator anim;
    private float moveSpeed = 10f;
    private float Gravity = 200f;
    float x, y;

    /// <summary>
    /// InitializeJoystick and InitializeComponents must both run before NavigatePlayer.
    /// </summary>
    public void InitializeJoystick()
    {
        joystick = GameObject.FindWithTag("Joystick").GetComponent<EasyMobileJoystick>();
    }

    public void InitializeComponents()
    {
        playerObject = gameObject;
        playerTransform = transform;
        controller = GetComponent<CharacterController>();
        playerRigidbody = GetComponent<Rigidbody>();
        playerAnimation = new PlayerAnimation(GetComponent<Animator>());
    }

    public void IntializeParamters(float speed)
    {
        moveSpeedForward = speed;
        // Backward speed is 40% of forward, reversed: speed 10 gives -4.
        moveSpeedBackward = -speed * 0.4f;
        moveSpeed = speed;
        turnSpeed = 65;
    }

    public void NavigatePlayer()
    {


        // Joystick y drives forward and back. Joystick x only turns.
        x = joystick.position.x;
        y = joystick.position.y;
       

        //The imput direction of the player relative to the world space
        moveDirection = new Vector3(0, 0, y);

        //convert moveDirection to the local space
        moveDirection = transform.TransformDirection(moveDirection);
        //multiplies the direction by the moveSpeed


        moveDirection = moveDirection * moveSpeed;
        //takes into account gravity
        moveDirection.y -= Gravity * Time.deltaTime;

        //Transform... move the character by the calculated moveDirection
        controller.Move(moveDirection * Time.deltaTime);

        //and at the end, turn the player around the y axis
        transform.Rotate(0, x * turnSpeed * Time.deltaTime, 0);

    }

    public void Attack()
    {
    }


    void restartGamePlay()
    {
        // Loads by scene name, so that scene must be in the build.
        Application.LoadLevel("Dragon Sim Life Env2");
    }

    public void playAttackSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.PLAYERATTACKSOUND);
    }
}
