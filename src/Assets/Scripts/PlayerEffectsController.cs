/*
 * Drives three child particle systems on the player (wind, running and water), which are found by
 * name at Start and stopped at once. Wind is switched through emission, water through Play and
 * Stop, and running through both.
 */
using UnityEngine;

public class PlayerEffectsController : MonoBehaviour
{

    private ParticleSystem windEffect;
    private ParticleSystem runningEffect;
    private ParticleSystem waterEffect;
    [HideInInspector]
    public bool isOnWater;

    private void Start()
    {
        // The children must be named exactly WindEffect, RunningEffect and WaterEffect, or
        // FindChild returns null and GetComponent throws.
        windEffect = transform.FindChild("WindEffect").GetComponent<ParticleSystem>();
        runningEffect = transform.FindChild("RunningEffect").GetComponent<ParticleSystem>();
        waterEffect = transform.FindChild("WaterEffect").GetComponent<ParticleSystem>();

        windEffect.Stop();
        runningEffect.Stop();
        waterEffect.Stop();
    }

    // Update is called once per frame
    private void Update()
    {

    }

    public void playWindEffect()
    {
        windEffect.Play();
        windEffect.enableEmission = true;
    }

    public void stopWindEffect()
    {
        windEffect.enableEmission = false;


    }

    public void playRunEffect()
    {
        runningEffect.Play();
    }

    public void stopRunEffect()
    {
        runningEffect.Stop();
        // Emission stays off afterwards, so playRunEffect alone will not emit again;
        // EnableRunEffect turns emission back on.
        runningEffect.enableEmission = false;
    }

    /// <summary>
    /// set initial is false at start.
    /// This just enable the emision process
    /// </summary>

    public void EnableRunEffect()
    {

        runningEffect.Play();
        runningEffect.enableEmission = true;
    }

    public void playWaterEffect()
    {
        waterEffect.Play();
    }

    public void stopWaterEffect()
    {
        waterEffect.Stop();
    }
}
