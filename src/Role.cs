using System;

/// <summary>
/// One character's upgrade ranks, buff values, price and ownership. A value type: callers change a
/// copy and write it back through PlayerInformation.SaveInfo.
/// </summary>
[Serializable]
public struct Role
{
    public int _rank_moneyGain;
    public int _rank_roadDestroyRate;
    public int _rank_scoreGain;
    public int _rank_shieldDuration;
    public int _rank_sprintGain;
    public float _buffValue_shieldDuration;
    public float _buffValue_roadDestroyRate;
    public int _buffValue_money;
    public int _buffValue_scroeGain;
    public int _buffValue_sprintGain;
    public int _cost;
    public bool _isBuy;
}
