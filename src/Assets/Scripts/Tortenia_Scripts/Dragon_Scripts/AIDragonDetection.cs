using UnityEngine;

public class AIDragonDetection : MonoBehaviour
{
    /// <summary>
    /// The dead dragon can no longer be detected: its detection triggers are off.
    /// </summary>
    public void DisableAIDetectionOnPlayerDeath()
    {
        foreach (Collider trigger in GetComponents<Collider>())
        {
            if (trigger.isTrigger)
                trigger.enabled = false;
        }
        enabled = false;
    }
}
