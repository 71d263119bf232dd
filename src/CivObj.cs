/*
 * A serializable entry for one game object of type resource, stat, offense or defense. Its
 * behaviours are delegate fields that the constructor points at this instance's own formula
 * methods, so a caller can replace any single one. Offense and defense entries take their position
 * index from shared counters on Game, and that index scales both cost and effect.
 * efficiencyFormula(owned) feeds the efficiency, boost, base and preview values.
 * NegativeEfficiencyValue reads the efficiency of the opposing side's entries through Game.civData
 * keys, where opponent ids carry an "e" prefix.
 */
using System;
using UnityEngine;

[Serializable]
public class CivObj
{
    public string type;

    public string subType;

    public string id;

    public string name;

    public string nameGerman;

    public string nameSpanish;

    public string nameFrench;

    public string nameJapanese;

    public string nameRussian;

    public string nameChinese;

    public DGString effectText;

    public DGString effectTextGerman;

    public DGString effectTextSpanish;

    public DGString effectTextFrench;

    public DGString effectTextJapanese;

    public DGString effectTextRussian;

    public DGString effectTextChinese;

    public Sprite image;

    public int owned;

    public DGSuper cost;

    public float costScale;

    public float net;

    public Req[] prereqs;

    public int initOwned;

    public DGVoidInt init;

    public DGInt limit;

    public bool signed;

    public string suffix;

    public string abbreviation;

    public Stat[] stats;

    public bool isPercentage;

    public string[] offensiveCovers;

    public string[] defensiveCovers;

    public bool yourTeam;

    public int age;

    public int weight;

    public int[] weightRange;

    public int height;

    public int[] heightRange;

    public string nameFirst;

    public string nameLast;

    public int positionIndex;

    public string[] signableNameFirsts;

    public string[] signableNameLasts;

    public int[] signableAges;

    public int[] signableWeights;

    public int[] signableHeights;

    public float[] signableOveralls;

    public int signableSuperstar;

    public float[] signableCostScalars;

    public bool superstar;

    public DGFloat statAverage;

    public bool SeenBefore;

    public DGVoid reset;

    public DGVoidInt onGain;

    public DGSuperInt efficiencyFormula;

    public DGSuper efficiency;

    public DGSuper efficiencyBoost;

    public DGSuper effectEfficiency;

    public DGSuper baseEfficiency;

    public DGSuper negativeEfficiency;

    public CivObj(string Type)
    {
        this.type = string.Empty;
        this.subType = "normal";
        this.id = string.Empty;
        this.name = string.Empty;
        this.nameGerman = string.Empty;
        this.nameSpanish = string.Empty;
        this.nameFrench = string.Empty;
        this.nameJapanese = string.Empty;
        this.nameRussian = string.Empty;
        this.nameChinese = string.Empty;
        // Every language defaults to an empty-text method; offense and defense later replace only
        // the default-language effectText.
        this.effectText = EmptyEffectText;
        this.effectTextGerman = EmptyEffectTextGerman;
        this.effectTextSpanish = EmptyEffectTextSpanish;
        this.effectTextFrench = EmptyEffectTextFrench;
        this.effectTextJapanese = EmptyEffectTextJapanese;
        this.effectTextRussian = EmptyEffectTextRussian;
        this.effectTextChinese = EmptyEffectTextChinese;
        // These delegates are bound to this instance, so each call reads the current fields: once
        // owned changes, the next cost or efficiency call reflects it.
        this.cost = CostFormula;
        // The lambda adapts InitFormula, which returns an int, to the void-returning DGVoidInt;
        // the returned value is discarded.
        this.init = value => InitFormula(value);
        this.limit = LimitFormula;
        this.suffix = string.Empty;
        this.abbreviation = string.Empty;
        this.yourTeam = true;
        this.nameFirst = string.Empty;
        this.nameLast = string.Empty;
        this.statAverage = StatAverageFormula;
        this.SeenBefore = true;
        this.reset = ResetFormula;
        this.efficiencyFormula = EffectFormula;
        this.efficiency = EfficiencyValue;
        this.efficiencyBoost = EfficiencyBoostValue;
        this.effectEfficiency = EffectEfficiencyValue;
        this.baseEfficiency = BaseEfficiencyValue;
        this.negativeEfficiency = NegativeEfficiencyValue;
        // The match is case-sensitive, and a value that fits none of the branches leaves type as
        // the empty string.
        if (Type == "Resource")
        {
            this.type = "resource";
        }
        else
        {
            if (Type == "Stat")
            {
                this.type = "stat";
            }
            else
            {
                if (Type == "Offense")
                {
                    this.type = "offense";
                    this.suffix = Loc.L("PPS");
                    // The counter is shared by all offense entries: each one takes the current
                    // value and then increments it, so construction order sets positionIndex.
                    // Defense keeps its own separate counter.
                    this.positionIndex = Game.OffensePositionIndex;
                    Game.OffensePositionIndex++;
                    this.effectText = OffenseEffectText;
                }
                else
                {
                    if (Type == "Defense")
                    {
                        this.type = "defense";
                        this.suffix = Loc.L("OPPS");
                        this.positionIndex = Game.DefensePositionIndex;
                        Game.DefensePositionIndex++;
                        this.effectText = DefenseEffectText;
                    }
                }
            }
        }
    }

    internal string EmptyEffectText()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextGerman()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextSpanish()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextFrench()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextJapanese()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextRussian()
    {
        return string.Empty;
    }

    internal string EmptyEffectTextChinese()
    {
        return string.Empty;
    }

    internal Super CostFormula()
    {
        // With positionIndex 2 the factor is 1 + 2 × 1.13 = 3.26, so later positions cost more.
        float positionFactor = 1 + positionIndex * 1.13f;
        // For the kicker, owned == 1 gives a flat 8; any other count uses TuneCostGrowth^owned ×
        // factor × 10. Every other id pays twice that, i.e. × 20.
        if (this.id == "kicker")
        {
            if (this.owned == 1)
            {
                return new Super(8f);
            }
            return Super.Round(Super.Pow(Menus.Tune("TuneCostGrowth"), this.owned) * positionFactor * 10f);
        }
        return Super.Round(Super.Pow(Menus.Tune("TuneCostGrowth"), this.owned) * positionFactor * 10f * 2f);
    }

    internal int InitFormula(int Ignored)
    {
        // The argument is ignored: owned is reset to initOwned and that value is returned.
        return this.owned = this.initOwned;
    }

    internal int LimitFormula()
    {
        return 999999999;
    }

    internal float StatAverageFormula()
    {
        // The result is the mean of stats[].Value, e.g. 60, 80 and 70 average to 70. With an empty
        // array the float division is 0/0, giving NaN.
        float sum = default(float);
        int i = 0;
        while (i < stats.Length)
        {
            sum += stats[i].Value;
            i++;
        }
        return sum / stats.Length;
    }

    internal void ResetFormula()
    {
        // Going through the init delegate means that a replacement assigned to init is also used
        // on reset.
        this.init.Invoke(this.initOwned);
    }

    internal Super EffectFormula(int Amount)
    {
        // With positionIndex 3 the factor is 1 + 3 × 0.13 = 1.39, applied last at the final
        // multiplication.
        float positionFactor = (1 + this.positionIndex * 0.13f);
        // Zero owned returns 0 before any skill or superstar multipliers are applied.
        if (Amount == 0)
        {
            return new Super(0f);
        }
        float multiplier = 1;
        // Skill slots act as percentages: SkillAmounts[3] = 10 gives × 1.10. A quarterback can
        // also receive slot 4's bonus below.
        if (this.id == "quarterback" && Game.SkillActive[3])
        {
            multiplier *= (1 + Game.SkillAmounts[3] * 0.01f);
        }
        if (this.type == "offense" && this.id != "kicker" && Game.SkillActive[4])
        {
            multiplier *= (1 + Game.SkillAmounts[4] * 0.01f);
        }
        // Slot 5 reduces opponent entries, e.g. 20 gives × 0.80.
        if (!this.yourTeam && Game.SkillActive[5])
        {
            multiplier *= (1 - Game.SkillAmounts[5] * 0.01f);
        }
        // The superstar count is requested for the offense side only when this entry's type is
        // "offense"; defense and every other type pass false.
        multiplier *= 1 + Menus.Tune("TuneSuperstarBonus") * 0.01f * Game.NumberOfSuperstars(this.type == "offense");
        // TuneEffectGrowth^Amount is clamped between Amount and positive infinity, then multiplied
        // by the combined multiplier and by 2.
        Super effect = Super.Clamp(Super.Pow(Menus.Tune("TuneEffectGrowth"), Amount), Amount, float.PositiveInfinity) * multiplier * 2f;
        if (this.type == "defense")
        {
            // A defense entry's effect is split across the positions it covers: with 2
            // offensiveCovers it is scaled by 4/2 × TuneDefenseScalar.
            effect = effect * (4f / offensiveCovers.Length * Menus.Tune("TuneDefenseScalar"));
        }
        else
        {
            // Offense entries other than "kicker" and "ekicker" get × 4; the two kicker ids keep ×
            // 1.
            if (this.id != "kicker" && this.id != "ekicker")
            {
                effect = effect * 4f;
            }
        }
        effect = effect * positionFactor;
        return effect;
    }

    internal Super EfficiencyValue()
    {
        // Unsigned entries on your team contribute 0, while opponent entries are computed whether
        // signed or not.
        if ((!this.signed && this.yourTeam))
        {
            return new Super(0f);
        }
        // The raw effect is scaled by the stat average as a percentage: an average of 70 keeps 70%
        // of it.
        return Super.Round(efficiencyFormula.Invoke(owned) * statAverage.Invoke() * 0.01f);
    }

    internal Super EfficiencyBoostValue()
    {
        if (this.type == "defense")
        {
            // This is the marginal gain of one more owned unit. Defense multiplies it back by the
            // cover count, because EffectFormula divided the effect across those covers.
            return Super.Round((efficiencyFormula.Invoke(owned + 1) - efficiencyFormula.Invoke(owned)) * statAverage.Invoke() * 0.01f) * offensiveCovers.Length;
        }
        return Super.Round((efficiencyFormula.Invoke(owned + 1) - efficiencyFormula.Invoke(owned)) * statAverage.Invoke() * 0.01f);
    }

    internal Super EffectEfficiencyValue()
    {
        // When nothing is owned, the shown value is half the effect of one unit rather than 0.
        if (0 != this.owned)
        {
            return efficiency.Invoke();
        }
        return efficiencyFormula.Invoke(1) * 0.5f;
    }

    internal Super BaseEfficiencyValue()
    {
        return efficiencyFormula.Invoke(owned);
    }

    internal Super NegativeEfficiencyValue()
    {
        // The total starts at zero and subtracts each covering entry's efficiency, so the result
        // is zero or negative.
        Super total = default(Super);
        int i = 0;
        while (i < defensiveCovers.Length)
        {
            CivObj cover = null;
            // Your-team entries look up the "e"-prefixed id, the opponent's counterpart; opponent
            // entries look up the plain id.
            if (yourTeam)
            {
                cover = Game.civData["e" + defensiveCovers[i]];
            }
            else
            {
                cover = Game.civData[defensiveCovers[i]];
            }
            total -= cover.efficiency.Invoke();
            i++;
        }
        return total;
    }

    internal string OffenseEffectText()
    {
        string text = Loc.L("PPS") + ": ";
        text = text + effectEfficiency.Invoke().ToString();
        // Only the "%" marker depends on isPercentage; the value itself is the same either way.
        if (this.isPercentage)
        {
            text = text + "%";
        }
        return text;
    }

    internal string DefenseEffectText()
    {
        string text = Loc.L("OPPS") + ": ";
        int i = 0;
        // One segment is written per offensive cover, separated by ", ".
        while (i < offensiveCovers.Length)
        {
            string unit = string.Empty;
            if (i > 0)
            {
                text = text + ", ";
            }
            if ((Game.InGame || Game.OpponentFound))
            {
                // A signed entry during play shows the cover's abbreviation, the opponent
                // counterpart's efficiency, and this defense's effect in red as a subtraction. An
                // unsigned one shows "-".
                if (this.signed)
                {
                    text = text + Game.civData[offensiveCovers[i]].abbreviation + " " + Super.SuperString(Super.Even(Game.civData["e" + offensiveCovers[i]].efficiency.Invoke())) + "<color=#ff5b5f> - " + Super.SuperString(Super.Even(effectEfficiency.Invoke())) + "</color>";
                    // The continue skips the increment at the end of the loop, so i must be
                    // advanced here.
                    i++;
                    continue;
                }
                text = text + "-";
            }
            else
            {
                // Outside play, the unit follows the covered entry's isPercentage flag, not this
                // entry's own flag.
                if (Game.civData[offensiveCovers[i]].isPercentage)
                {
                    unit = "%";
                }
                text = text + effectEfficiency.Invoke().ToString() + unit + " " + Game.civData[offensiveCovers[i]].abbreviation;
            }
            i++;
        }
        return text;
    }
}
