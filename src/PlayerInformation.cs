/*
 * Holds the saved list of roles and turns each role's upgrade ranks into game stats and shop
 * prices. Every getter and upgrader indexes _dic_DLCRole by dlcPlayer, so an index outside the
 * list throws. Upgraders read an entry, raise one rank and write it back through SaveInfo. The
 * list is built by CreateNewPlayerInfo on first launch or filled from saved JSON.
 */
using System.Collections.Generic;
using UnityEngine;


public class PlayerInformation
{
    public string _playerName;
    /// <summary>
    /// Positions in this list are the dlcPlayer ids used across the game.
    /// </summary>
    public List<Role> _dic_DLCRole = new List<Role>();   

    /// <summary>
    /// Base values added to rank times buff in the stat getters; _baseCost feeds GetCost.
    /// </summary>
    float _base_roadDestroyRate = 2.5f;
    float _base_shieldDuration = 8;
    int _base_sprintRate=6;
    
    int _baseCost = 50;

    int _base_moneyGain = 1;
    int _base_scoreGain = 1;
    
    public PlayerInformation()
    {

    }

    public void CreateNewPlayerInfo()       //玩家初始化
    {
        // One Role variable is filled and passed to Add six times, with some fields changed before
        // each later Add.
        Role role;

        role = new Role();
        role._rank_moneyGain = 0;
        role._rank_roadDestroyRate = 0;
        role._rank_scoreGain = 0;
        role._rank_roadDestroyRate = 0;
        role._rank_shieldDuration = 0;
        role._buffValue_shieldDuration = 1.5f;
        role._buffValue_money = 1;
        role._buffValue_scroeGain = 1;
        role._buffValue_sprintGain = 2;
        role._buffValue_roadDestroyRate = 0.01f;
        role._cost = 200;
        role._isBuy = false;
        role._isBuy = true;
        _dic_DLCRole.Add(role);

        role._isBuy = false;
        role._cost = 300;
        role._buffValue_sprintGain = 4;
        _dic_DLCRole.Add(role);

        role._buffValue_sprintGain = 2;
        role._cost = 250;
        role._buffValue_roadDestroyRate = 0.02f;
        _dic_DLCRole.Add(role);

        role._buffValue_roadDestroyRate = 0.01f;
        role._cost = 200;
        _dic_DLCRole.Add(role);

        role._cost = 200;
        role._buffValue_money = 2;
        _dic_DLCRole.Add(role);

        role._buffValue_money = 1;
        role._cost = 300;
        role._buffValue_scroeGain = 3;
        _dic_DLCRole.Add(role);

        role._buffValue_shieldDuration = 1.5f;

    }

    //获得相应属性
    public float GetRoadDestroyRate(int dlcPlayer)      
    {
        Debug.Log(dlcPlayer);
        Role role = _dic_DLCRole[dlcPlayer];
        return role._rank_roadDestroyRate * role._buffValue_roadDestroyRate + _base_roadDestroyRate;
    }

    public float GetShieldDuration(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        // Each stat is rank times the role's buff plus a base: shield rank 2 with buff 1.5 gives
        // 2*1.5+8 = 11.
        return role._rank_shieldDuration * role._buffValue_shieldDuration + _base_shieldDuration;
    }

    public int GetMoneyGainRate(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        // Integer arithmetic, so a money rank of 3 with buff 2 gives 3*2+1 = 7.
        return role._rank_moneyGain * role._buffValue_money +_base_moneyGain;
    }

    public int GetScoreGainRate(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        return role._rank_scoreGain* role._buffValue_scroeGain + _base_scoreGain;
    }
    public int GetSprintRate(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        // Sprint rank 5 with buff 2 gives 5*2+6 = 16.
        return role._rank_sprintGain * role._buffValue_sprintGain + _base_sprintRate;
    }

    //获得相应购买花费
    public int GetRoadDestroyCost(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        // Prices depend only on the current rank, not on the role's buff: rank 2 costs 50+50+100 =
        // 200.
        return GetCost(role._rank_roadDestroyRate);
    }

    public int GetShieldCost(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
       return GetCost(role._rank_shieldDuration);
    }

    public int GetMoneyGainCost(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        return GetCost(role._rank_moneyGain);
    }

    public int GetScoreGainCost(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        return GetCost(role._rank_scoreGain);
    }

    public int GetSprintCost(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        return GetCost(role._rank_sprintGain);
    }
    /// <summary>
    /// Cost is 50 plus 50*i for each i from 1 to rank, so rank 0 costs 50 and rank 3 costs 350.
    /// Any rank below 1 gives 50.
    /// </summary>
    private int GetCost(int rank)
    {
        int cost = _baseCost;
        for (int i = 1; i <= rank; i++)
        {
            cost += i * _baseCost;
        }
        return cost;
    }
    //提高相应等级
    public void RankUpRoadDestroy(int dlcPlayer)       
    {
        Role role = _dic_DLCRole[dlcPlayer];
        role._rank_roadDestroyRate++;
        SaveInfo(dlcPlayer, role);
    }
    public void RankUpShield(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
       role._rank_shieldDuration++;
        SaveInfo(dlcPlayer, role);
    }
    public void RankUpMoneyGain(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        role._rank_moneyGain++;
        SaveInfo(dlcPlayer, role);
    }
    public void RankUpScoreGain(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        role._rank_scoreGain++;
        SaveInfo(dlcPlayer, role);
    }
    public void RankUpSprint(int dlcPlayer)
    {
        Role role = _dic_DLCRole[dlcPlayer];
        role._rank_sprintGain++;
        SaveInfo(dlcPlayer, role);
    }
    private void SaveInfo(int dlcPlayer,Role role)
    {
        // Writing the entry back at its index keeps the list updated whether Role is a class or a
        // value type.
        _dic_DLCRole[dlcPlayer] =  role;
    }
    public bool IsBuy(int dlcPlayer)
    {
        return _dic_DLCRole[dlcPlayer]._isBuy;
    }
    public void BuyDlcPlayer(int dlcPlayer)
    {
        // Marks the role bought without reading money or the role's _cost.
        Role role = _dic_DLCRole[dlcPlayer];
        role._isBuy = true;
        SaveInfo(dlcPlayer, role);
    }
}
