/*
 * Slides a window in. Awake moves it off its placed position by hiddenOffset, and once bToa is set
 * Update eases it back, closing speed × deltaTime of the remaining gap each frame (about 8% at 60
 * fps).
 */
using UnityEngine;

public class MovementEffect : MonoBehaviour
{
    // where the window waits outside the screen, from its place
    public Vector3 hiddenOffset = new Vector3(-500f, 0f, 0f);
    public float speed = 5f;

    [HideInInspector]
    public bool bToa;

    private Vector3 shownPosition;

    void Awake()
    {
        shownPosition = transform.localPosition;
        transform.localPosition = shownPosition + hiddenOffset;
    }

    void Update()
    {
        if (bToa)
            transform.localPosition = Vector3.Lerp(transform.localPosition, shownPosition, Time.deltaTime * speed);
    }
}
