/*
 * Takes the main camera away from SmoothFollow for a cinematic view and gives it back.
 * SetCinematicView must run first, because it finds the player that LateUpdate follows.
 * ResetCamera re-enables SmoothFollow and shows the HUD.
 */
using UnityEngine;

public class CameraPositionController : SingletonForScripts<CameraPositionController>
{
    // the cinematic view: beside the dragon, a little above it
    public Vector3 cinematicOffset = new Vector3(15f, 4f, 5f);

    private Transform player;
    private bool isCinematic;

    public void SetCinematicView()
    {
        player = GameObject.FindWithTag("Player").transform;
        Camera.main.GetComponent<SmoothFollow>().enabled = false;
        isCinematic = true;
    }

    public void ResetCamera()
    {
        isCinematic = false;
        Camera.main.GetComponent<SmoothFollow>().enabled = true;
        GameObject.FindWithTag("Hud").GetComponent<EventHandler>().ToggleHUD(true);
    }

    void LateUpdate()
    {
        if (!isCinematic)
            return;
        Transform cam = Camera.main.transform;
        // TransformPoint turns the offset with the player, so the camera keeps to the same side as
        // the player turns.
        cam.position = Vector3.Lerp(cam.position, player.TransformPoint(cinematicOffset), Time.deltaTime * 3f);
        cam.LookAt(player);
    }
}
