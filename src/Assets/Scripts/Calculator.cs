/*
 * Turns fourteen hero stats into one Combat Class figure and works out the share of a stat that a
 * link hero passes on.
 */
using UnityEngine;

public class Calculator : MonoBehaviour
{
    private float attack, defense, health, pierceRate, resistance, regenerationRate, critChance, critDamage, critResistance, critDefense, recoveryRate, lifeSteal, ultimateLevel, passive;

    /// <summary>
    /// AddComponent uses the parameterless form, so every stat stays zero and CalculateFinalCC
    /// returns 0.
    /// </summary>
    public Calculator()
    {
    }

    public Calculator(float attack, float defense, float health, float pierceRate, float resistance, float regenerationRate, float critChance, float critDamage, float critResistance, float critDefense, float recoveryRate, float lifeSteal, float ultimateLevel, float passive)
    {
        this.attack = attack;
        this.defense = defense;
        this.health = health;
        this.pierceRate = pierceRate;
        this.resistance = resistance;
        this.regenerationRate = regenerationRate;
        this.critChance = critChance;
        this.critDamage = critDamage;
        this.critResistance = critResistance;
        this.critDefense = critDefense;
        this.recoveryRate = recoveryRate;
        this.lifeSteal = lifeSteal;
        this.ultimateLevel = ultimateLevel;
        this.passive = passive;
    }

    //The hero's Combat Class
    public float CalculateFinalCC()
    {
        float rates = pierceRate + resistance + regenerationRate + critChance + critDamage + critResistance + critDefense + recoveryRate + lifeSteal;
        // Worked: attack 4235, defense 2440, health 49800 (gives 9960), rates summing to 180
        // (gives 1800), ultimate level 6 (gives 3000) and passive 1200 give 22635.
        return attack + defense + health * 0.2f + rates * 10f + ultimateLevel * 500f + passive;
    }

    //The share of a stat that a link hero passes on: 5% at ultimate level 1 up to 10% at level 6
    public float CalculateLinkCC(float value, float ultimateLevel)
    {
        // Worked: value 1000 at level 6 gives 1000 × 10 / 100 = 100.
        return value * (4f + ultimateLevel) / 100f;
    }
}
