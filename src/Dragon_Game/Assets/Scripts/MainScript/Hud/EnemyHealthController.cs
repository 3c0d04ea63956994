/*
 * Gives each target health, created in Awake from totalHealth, and turns hits into HUD updates and
 * kills. reduceHealth passes 34 to NPCHealth for a fireball and 2 for any other damage type, then
 * shows the enemy bar under this object's name; BeGrabbedByDragon passes all remaining health at
 * once. Die disables detection, hides the icon and bar, and destroys the target after 2 seconds.
 * For a kill that counts, it also lowers the mission count and shows the kill message.
 */
using UnityEngine;

public class EnemyHealthController : MonoBehaviour
{
    public int totalHealth = 100;
    public int fireBallDamage = 34;
    public int landAttackDamage = 2;

    // the tag of each Variables.LevelType's targets: Monsters, NormalHuman, AIDragons, Archers, Props
    static readonly string[] levelTypeTags = { Tags.Monster, Tags.NormalHuman, Tags.AIDragon, Tags.Archer, Tags.WoodenBox };

    private NPCHealth health;
    private EventHandler hud;

    void Awake()
    {
        health = new NPCHealth(totalHealth);
    }

    void Start()
    {
        // The Hud object is found in Start, so it must exist by then; a hit arriving before Start
        // would find hud null.
        hud = GameObject.FindWithTag("Hud").GetComponent<EventHandler>();
    }

    public void reduceHealth(Variables.DamageType damageType)
    {
        if (health.getDeathStatus())
            return;
        health.reduceHealth(damageType == Variables.DamageType.FireBall ? fireBallDamage : landAttackDamage);
        hud.showEnemyHealthBar();
        hud.showEnemyHealthBarBG(name);
        // Mathf.Max keeps a negative health from reaching the bar.
        hud.setEnemyHealth(Mathf.Max(health.getCurrentHealth(), 0), health.getTotalHealth());
        if (health.getDeathStatus())
            Die();
    }

    /// <summary>
    /// A grabbed human dies as a kill.
    /// </summary>
    public void BeGrabbedByDragon()
    {
        if (health.getDeathStatus())
            return;
        health.reduceHealth(health.getCurrentHealth());
        Die();
    }

    public void ToggleTargetIcon(bool on)
    {
        Transform icon = transform.Find(Tags.TargetIcon);
        if (icon != null)
            icon.gameObject.SetActive(on);
    }

    private void Die()
    {
        foreach (PlayerDetection detection in GetComponentsInChildren<PlayerDetection>())
            detection.enabled = false;
        ToggleTargetIcon(false);
        hud.hideEnemyHealthBar();
        Destroy(gameObject, 2f);
        // only a kill of the level's kind is a step of the mission; survival has no mission count
        bool survival = Variables.currentModeType == Variables.ModeType.FREEMODE;
        // In career mode, a kill whose tag is not the one for Variables.currentLevelType stops
        // here, with no count change and no message; levelTypeTags must follow that enum's order.
        if (!survival && !CompareTag(levelTypeTags[(int)Variables.currentLevelType]))
            return;
        // Example: with 3 left, this kill leaves 2 and shows "Kill! 2 left"; the kill that reaches
        // 0 completes the level.
        if (!survival && --Variables.currentMissionCount <= 0)
            GameObject.FindWithTag("Manager").GetComponent<GameOverManager>().LevelComplete();
        ScoreEventManager score = SingletonForScripts<ScoreEventManager>.Instance;
        score.eventText.text = survival ? "Kill!" : "Kill! " + Mathf.Max(Variables.currentMissionCount, 0) + " left";
        score.showEventPanel();
        score.HideScore();
    }
}
