/*
 * One hero's icon, attribute number and base stats, held as a ScriptableObject; CharacterPannel
 * hands one to a slot or link.
 */
using UnityEngine;

public class CharacterData : ScriptableObject
{
    public Sprite icon;
    public int atr;
    public float attack;
    public float defense;
    public float health;
    public float pierceRate;
    public float resistance;
    public float regenerationRate;
    public float critChance;
    public float critDamage;
    public float critResistance;
    public float critDefense;
    public float recoveryRate;
    public float lifesteal;
    public float ultimateLevel;
    public float passive;
}
