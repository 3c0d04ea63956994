/*
 * Turns a chosen animation state into Animator bool parameters and matching movement sounds.
 * Callers set DragonAimation and then call ChangeAnimation. ChangeAnimation only raises the bool
 * for that state, and lowering earlier bools is left to resetAllstates. DragonController therefore
 * resets, picks a state, then changes. Start puts the controller into idle before any of that.
 */
using UnityEngine;
using RAIN.Minds;
using RAIN.Entities;

public class DragonAnimationController : MonoBehaviour 
{

	/// <summary>
	/// Each value maps to one Animator bool in ChangeAnimation. Some use a different parameter
	/// name, such as gliding to fly-glide and flyattack to FlyAttack.
	/// </summary>
	public enum AnimStates
	{
	    idle,
		fly,
		takeoff,
		landing,
		gliding,
	    walk,
        flyattack,
        landattack,
        firebreath,
        landDeath,
        flyingDeath,
        fallToGround,
        landBreath,
        landBreath1,
        landBreath2,
		levelcompletionfirebreath


    }

    public AnimStates DragonAimation;

    public Animator DragonAnimatior;

	public DragonController dragonController;

	void Start () 
	{
		DragonAimation = AnimStates.idle;
	}

	/// <summary>
	/// Sets only the selected state's bool to true and clears nothing. Idle also stops the run and
	/// walk sounds, fly starts the run sound and walk starts the walk sound. The other states leave
	/// sounds as they are.
	/// </summary>
	public void ChangeAnimation()
	{

		switch (DragonAimation) 
		{
		case AnimStates.idle:
			DragonAnimatior.SetBool ("idle", true);
			SingeltonBase<SoundManager>.Instance.stopRunSound ();
			SingeltonBase<SoundManager>.Instance.stopWalkSound ();

			break;
		case AnimStates.fly:
			DragonAnimatior.SetBool ("fly", true);
			SingeltonBase<SoundManager>.Instance.playRunSound ();
			break;
		case AnimStates.takeoff:
			DragonAnimatior.SetBool ("takeoff", true);
			break;
		case AnimStates.landing:
			DragonAnimatior.SetBool ("landing", true);
			break;
		case AnimStates.gliding:
			DragonAnimatior.SetBool ("fly-glide", true);
			break;
		case AnimStates.walk:
			DragonAnimatior.SetBool ("walk", true);
			SingeltonBase<SoundManager>.Instance.playWalkSound ();
			break;
		case AnimStates.landattack:
			DragonAnimatior.SetBool ("landattack", true);
			break;
		case AnimStates.firebreath:
			DragonAnimatior.SetBool ("firebreath", true);
			break;
		case AnimStates.landDeath:
			DragonAnimatior.SetBool ("landDeath", true);
			break;
		case AnimStates.flyingDeath:
			DragonAnimatior.SetBool ("flyingDeath", true);
			break;
		case AnimStates.fallToGround:
			DragonAnimatior.SetBool ("fallToGround", true);
			break;
		case AnimStates.landBreath:
			DragonAnimatior.SetBool ("landBreath", true);
			break;
		case AnimStates.landBreath1:
			DragonAnimatior.SetBool ("landBreath1", true);
			break;
		case AnimStates.landBreath2:
			DragonAnimatior.SetBool ("landBreath2", true);
			break;
			
		case AnimStates.flyattack:
			DragonAnimatior.SetBool ("FlyAttack", true);
			break;
		case AnimStates.levelcompletionfirebreath:
			DragonAnimatior.SetBool ("LevelCompletionBreath", true);
			break;
		}
	}

	/// <summary>
	/// Lowers only the idle, fly, takeoff, fly-glide, walk and FlyAttack bools. Bools such as
	/// landing, the breath states or the death states keep their current values.
	/// </summary>
	public void resetAllstates()
	{
		DragonAnimatior.SetBool ("idle", false);
		DragonAnimatior.SetBool ("fly", false);
		DragonAnimatior.SetBool ("takeoff", false);
		DragonAnimatior.SetBool ("fly-glide", false);
		DragonAnimatior.SetBool ("walk", false);
		DragonAnimatior.SetBool ("FlyAttack", false);

	}


    void setBreathSpeed()
    {
		Debug.LogError ("Setting speed");

		// Playback speed is the jump value of the item selected by Constants.HorseIndex, divided
		// by ten, plus one, so a value of 20 gives speed 3. An index outside 0 to 4 leaves the
		// speed unchanged.
		if (Constants.HorseIndex == 0) {
			DragonAnimatior.speed = (UserPrefs.Item1Jump / 10 + 1);
		} else if (Constants.HorseIndex == 1) {
			DragonAnimatior.speed = (UserPrefs.Item2Jump / 10 + 1);
		} else if (Constants.HorseIndex == 2) {
			DragonAnimatior.speed = (UserPrefs.Item3Jump / 10 + 1);
		} else if (Constants.HorseIndex == 3) {
			DragonAnimatior.speed = (UserPrefs.Item4Jump / 10 + 1);
		} else if (Constants.HorseIndex == 4) {
			DragonAnimatior.speed = (UserPrefs.Item5Jump / 10 + 1);
		}

		Debug.LogError (DragonAnimatior.speed);

    }

    void setDefaultSpeed()
    {
		Debug.LogError ("Setting default");
        DragonAnimatior.speed = 1;
    }

}
