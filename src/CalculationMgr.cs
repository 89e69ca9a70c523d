/*
 * Turns attack, defence and element values into final damage, heal and buff numbers, using
 * whole-number percentages throughout. GetAttributeValue gives an element multiplier in percent,
 * and GetDamage folds that multiplier into its formula. Each public result is held at a floor of
 * 1, so no hit or heal ever comes out as zero or negative.
 */
using UnityEngine;

public class CalculationMgr : XcSingleton<CalculationMgr>
{
    public CalculationMgr()
    {
    }

    /// <summary>
    /// 공격자의 속성과 방어자의 속성에 대하여 배율을 계산함
    /// </summary>
    /// <returns></returns>
    public int GetAttributeValue(eATTRIBUTE _attackAttribute, eATTRIBUTE _defenceAttribute)
    {
        // The result is a percent, where 100 is neutral. Water hits fire for 150 and any other
        // element for 50. Fire hits lighting for 150 and any other element for 50. Any other
        // attacking element gives 100, and so does a none on either side or a matching pair.
        if (eATTRIBUTE.none == _attackAttribute)
        {
            return 100;
        }
        if (eATTRIBUTE.none == _defenceAttribute)
        {
            return 100;
        }
        if (_attackAttribute == _defenceAttribute)
        {
            return 100;
        }
        if (eATTRIBUTE.water == _attackAttribute)
        {
            if (_defenceAttribute == eATTRIBUTE.fire)
            {
                return 150;
            }
            return 50;
        }

        if (eATTRIBUTE.fire == _attackAttribute)
        {
            if (_defenceAttribute == eATTRIBUTE.lighting)
            {
                return 150;
            }
            return 50;
        }

        return 100;
    }

    /// <summary>
    /// 최종 데미지를 계산함
    /// </summary>
    public int GetDamage(int _attackDamage, int _attackApplyValue, int _defenceDamage, eATTRIBUTE _attackAttribute, eATTRIBUTE _defenceAttribute)
    {
        // The apply value and the element multiplier are both percentages, hence the division by
        // 10000. Example: 200 * 120 * 150 / 10000 = 360, and 360 - 60 defence = 300. The product
        // is built in int before it is divided, so the inputs must keep it within int range.
        int totalDamage = _attackDamage * _attackApplyValue * GetAttributeValue(_attackAttribute, _defenceAttribute) / 10000 - _defenceDamage;
        if (0 >= totalDamage)
        {
            return 1;
        }
        return totalDamage;
    }
    public int GetDamage_buff(int _attackDamage, int _attackApplyValue)
    {
        // The apply value is a percent. Example: 35 * 50 / 100 = 17 after integer truncation.
        // Results of zero or below become 1.
        int totalDamage = _attackDamage * _attackApplyValue / 100;
        if (0 >= totalDamage)
        {
            return 1;
        }
        return totalDamage;
    }

    public int GetHeal(int _attackHeal, int _attackApplyValue)
    {
        // Works the same way as the buff formula, so even a zero heal input gives 1.
        int totalHeal = _attackHeal * _attackApplyValue / 100;
        if (0 >= totalHeal)
        {
            return 1;
        }
        return totalHeal;
    }
}
