/*
 * A plain serializable record of one unit's type, class and power.
 */
using System;

[Serializable]
public class CharacterData
{
    public UnitType unitType;
    public UnitClass unitClass;
    public int power;
}
