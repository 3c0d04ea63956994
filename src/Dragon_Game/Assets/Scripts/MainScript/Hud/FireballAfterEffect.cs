using UnityEngine;

public class FireballAfterEffect : MonoBehaviour
{
    /// <summary>
    /// Plays the burn effect (the particle system under this object).
    /// </summary>
    public void hitEffect()
    {
        ParticleSystem burn = GetComponentInChildren<ParticleSystem>();
        // Does nothing when neither this object nor a child holds a ParticleSystem.
        if (burn != null)
            burn.Play();
    }
}
