/*
 * Holds an NPC's integer health. isDead is recalculated only in reduceHealth, as health at or
 * below 0, so setCurrentHealth leaves the flag as it was.
 */
using UnityEngine;

public class NPCHealth
{
    private int totalHealth;
    private int currentHealth;
    private bool isDead;

    public NPCHealth(int totalHealth)
    {
        this.totalHealth = totalHealth;
        currentHealth = totalHealth;
        isDead = false;
    }

    /* set and get character's health data */
    public int getTotalHealth()
    {
        return totalHealth;
    }

    public int getCurrentHealth()
    {
        return currentHealth;
    }

    public void setCurrentHealth(int health)
    {
        currentHealth = health;
    }

    public void reduceHealth(int healthDecrement)
    {
        // No lower limit is applied. For example, 10 - 25 leaves -15, which still counts as dead.
        currentHealth = currentHealth - healthDecrement;
        isDead = checkDeathStatus();
    }

    public bool getDeathStatus()
    {
        return isDead;
    }

    private bool checkDeathStatus()
    {
        if (currentHealth <= 0)
            return true;

        return false;
    }
}
