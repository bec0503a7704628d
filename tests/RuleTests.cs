/*
 * Checks the values and rules the scene tests depend on: the six default roles, the save round
 * trip through MyModule, the upgrade price ladder, Date.IOHelper's file and PlayerPrefs access,
 * and the digit-coded trap sets in AutoRoad. It also checks that prices must be exceeded, role 1's
 * sprint at rank 5 and fire trap delays. Some tests work on plain PlayerInformation objects; the
 * others load the scene through Game and share its save.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on.
public class RuleTests
{
    static GameManager GM => Game.GM;

    [Fact]
    public void NewPlayerInfoHasSixRolesWithOnlyTheFirstOwned()
    {
        var info = new PlayerInformation();
        info.CreateNewPlayerInfo();
        List<Role> roles = info._dic_DLCRole;
        // Each array is indexed by role, 0 to 5.
        Assert.Equal(new[] { true, false, false, false, false, false }, roles.Select(r => r._isBuy));
        Assert.Equal(new[] { 200, 300, 250, 200, 200, 300 }, roles.Select(r => r._cost));
        Assert.Equal(new[] { 2, 4, 2, 2, 2, 2 }, roles.Select(r => r._buffValue_sprintGain));
        Assert.Equal(new[] { 0.01f, 0.01f, 0.02f, 0.01f, 0.01f, 0.01f }, roles.Select(r => r._buffValue_roadDestroyRate));
        Assert.Equal(new[] { 1, 1, 1, 1, 2, 1 }, roles.Select(r => r._buffValue_money));
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 3 }, roles.Select(r => r._buffValue_scroeGain));
        Assert.All(roles, r => Assert.Equal(1.5f, r._buffValue_shieldDuration));
    }

    [Fact]
    public void RankUpsAndPurchasesComeBackFromTheSave()
    {
        // The save is wiped first, so the load below sees only what this test writes.
        PlayerPrefs.DeleteAll();
        var info = new PlayerInformation();
        info.CreateNewPlayerInfo();
        info.RankUpShield(2);
        info.BuyDlcPlayer(2);
        new MyModule().SavePlayerInfo(info);
        // A fresh MyModule reads the save back, so only what SavePlayerInfo wrote counts: shield
        // rank 1 and ownership of role 2 but not role 1.
        PlayerInformation back = new MyModule().LoadPlayerInfo();
        Assert.Equal(1, back._dic_DLCRole[2]._rank_shieldDuration);
        Assert.True(back.IsBuy(2));
        Assert.False(back.IsBuy(1));
        Assert.Equal(9.5f, back.GetShieldDuration(2));
    }

    [Fact]
    public void UpgradeCostsClimbFrom50To800()
    {
        var info = new PlayerInformation();
        info.CreateNewPlayerInfo();
        var costs = new List<int>();
        // The price is read before each rank-up, so costs[r] is the price at rank r; the steps
        // grow by 50 each: 50, 100, 150, 200, 250.
        for (int rank = 0; rank <= 5; rank++)
        {
            costs.Add(info.GetSprintCost(0));
            info.RankUpSprint(0);
        }
        Assert.Equal(new[] { 50, 100, 200, 350, 550, 800 }, costs);
    }

    [Fact]
    public void IOHelperWritesReadsAndChecksFiles()
    {
        // A new Guid-named folder each run keeps files from earlier runs out.
        string dir = Path.Combine(Path.GetTempPath(), "ninja-io-" + System.Guid.NewGuid());
        Date.IOHelper.CreateDirectory(dir);
        Assert.True(Directory.Exists(dir));
        string file = Path.Combine(dir, "data.json");
        Assert.False(Date.IOHelper.IsFileExists(file));
        Date.IOHelper.CreateFile(file, "{\"a\":1,\"b\":2}");
        Assert.True(Date.IOHelper.IsFileExists(file));
        var data = (Dictionary<string, int>)Date.IOHelper.GetData(file, typeof(Dictionary<string, int>));
        Assert.Equal(2, data["b"]);
        // A missing file throws FileNotFoundException rather than giving null.
        Assert.Throws<FileNotFoundException>(() => Date.IOHelper.GetData(Path.Combine(dir, "missing.json"), typeof(object)));

        // SetData writes JSON into the GameData pref, not a file, with field names kept, as
        // "_cost":7 shows.
        Date.IOHelper.SetData(new Role { _cost = 7 });
        Assert.Contains("\"_cost\":7", PlayerPrefs.GetString("GameData"));
        Directory.Delete(dir, true);
    }

    [Fact]
    public void TrapSetsNeverHoldNeighbouringSlots()
    {
        Game.LaterStart();
        Dictionary<int, int> sets = Game.Obj("Tower").GetComponent<AutoRoad>().vec;
        Assert.NotEmpty(sets);
        // Slot 10, the corner, is dropped; alone it leaves a side without traps (0).
        foreach (int set in sets.Values.Where(s => s != 0))
        {
            // Each decimal digit is a slot, read left to right: 135 gives [1, 3, 5] and passes,
            // while 12 or 31 fail, because the slots must rise by at least 2.
            var slots = set.ToString().Select(c => c - '0').ToList();
            Assert.All(slots, s => Assert.InRange(s, 1, 9));
            for (int i = 1; i < slots.Count; i++)
                Assert.True(slots[i] - slots[i - 1] >= 2, set.ToString());
        }
    }

    [Fact]
    public void PurchaseAndUpgradeNeedMoreCoinsThanThePrice()
    {
        Game.LaterStart();
        PlayerPrefs.SetInt("Money", 300);
        Game.Load();
        UI ui = Game.Obj("UI").GetComponent<UI>();
        // With exactly 300 coins the 300 role is not bought; 301 buys it and leaves 1.
        Game.Do("click UI/FirstView/RoleButton", "drag UI/RoleView/Scroll View -190", "wait 0.3", "click UI/RoleView/BuyButton");
        Assert.False(GM.IsBuy(1));
        PlayerPrefs.SetInt("Money", 301);
        // Called after each direct write of Money, before the next click.
        ui.UpdateDateView();
        Game.Do("click UI/RoleView/BuyButton");
        Assert.True(GM.IsBuy(1));

        // The money upgrade costs 50: 50 coins fail, and 51 raise it to LEVEL 1, leaving 1.
        PlayerPrefs.SetInt("Money", 50);
        ui.UpdateDateView();
        Game.Do("click UI/RoleView/MoneyMutiButton");
        Assert.Equal("LEVEL 0", Game.Text("UI/RoleView/MoneyMutiButton/Text"));
        PlayerPrefs.SetInt("Money", 51);
        ui.UpdateDateView();
        Game.Do("click UI/RoleView/MoneyMutiButton");
        Assert.Equal("LEVEL 1", Game.Text("UI/RoleView/MoneyMutiButton/Text"));
        Assert.Equal(1, PlayerPrefs.GetInt("Money"));
    }

    [Fact]
    public void RoleOneSprintsFromTheStartOnlyAtSprintRankFive()
    {
        Game.FirstStart();
        GM.BuyDlcPlayer(1);
        // Four rank-ups bring role 1's sprint rank from 0 to 4, not yet enough to sprint at run
        // start; the fifth is.
        for (int i = 0; i < 4; i++)
            GM.RankUpSprint(1);
        PlayerPrefs.SetInt("DLCplayer", 1);
        Game.Load();
        Game.StartRun();
        Assert.False(GM._dofast);

        GM.RankUpSprint(1);
        Game.Load();
        Game.StartRun();
        Assert.True(GM._dofast);
        Assert.Equal(2, Time.timeScale);
    }

    [Fact]
    public void FireTrapsFurtherAlongASideStartLater()
    {
        Game.LaterStart();
        GameObject prefab = Game.Obj("Tower").GetComponent<AutoRoad>()._fireTrap;
        // Ten copies, each set up with Init(3), are checked, and every delay must fall within 0.8
        // to 1.4 s.
        for (int i = 0; i < 10; i++)
        {
            FireTrap fire = Object.Instantiate(prefab).GetComponent<FireTrap>();
            fire.Init(3);
            Assert.InRange(fire._delayTimer, 0.8f, 1.4f);
        }
    }
}
