/*
 * At Start, picks the player's Animator controller from the selected horse's jump stat.
 * Constants.HorseIndex 0 to 4 chooses which UserPrefs jump value to read, and that value is scaled
 * to a tier that indexes jumpAnimators. Any other index leaves the controller unchanged.
 */
using UnityEngine;

public class PlayerJumpSetter : MonoBehaviour
{

    public RuntimeAnimatorController[] jumpAnimators;
    private Animator playerAnimator;

    // Use this for initialization
    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        setJumpAnimation();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void setJumpAnimation()
    {
        int jumpheight = 0;

        if (Constants.HorseIndex == 0)
        {
            // Maps a jump stat out of 10 to tier 1 to 4. For example, 7 gives
            // ceil(0.7*4)=ceil(2.8)=3 and selects jumpAnimators[2], while 10 gives 4, so
            // jumpAnimators needs four entries. A stat of 0 gives index -1.
            jumpheight = Mathf.CeilToInt(((float)UserPrefs.Item1Jump / 10) * 4);
            playerAnimator.runtimeAnimatorController = jumpAnimators[jumpheight - 1];
        }
        else if (Constants.HorseIndex == 1)
        {
            jumpheight = Mathf.CeilToInt(((float)UserPrefs.Item2Jump / 10) * 4);
            playerAnimator.runtimeAnimatorController = jumpAnimators[jumpheight - 1];
        }
        else if (Constants.HorseIndex == 2)
        {
            jumpheight = Mathf.CeilToInt(((float)UserPrefs.Item3Jump / 10) * 4);
            playerAnimator.runtimeAnimatorController = jumpAnimators[jumpheight - 1];
        }
        else if (Constants.HorseIndex == 3)
        {
            jumpheight = Mathf.CeilToInt(((float)UserPrefs.Item4Jump / 10) * 4);
            playerAnimator.runtimeAnimatorController = jumpAnimators[jumpheight - 1];
        }
        else if (Constants.HorseIndex == 4)
        {
            jumpheight = Mathf.CeilToInt(((float)UserPrefs.Item5Jump / 10) * 4);
            playerAnimator.runtimeAnimatorController = jumpAnimators[jumpheight - 1];

        }
    }
}
