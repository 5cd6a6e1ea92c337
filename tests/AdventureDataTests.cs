using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The adventure's tables and controllers: dungeon lists, floor states, stone and power rules, helpers.
public class AdventureDataTests
{
    public AdventureDataTests()
    {
        EngineLoop.Reset();
        if (onApplicationLaunched.networkEngine == null)
            onApplicationLaunched.networkEngine = new NetworkEngine();
        if (onApplicationLaunched.playerController == null)
            onApplicationLaunched.playerController = new PlayerController();
        onApplicationLaunched.petController = new PetDataController();
    }

    [Fact]
    public void ListsHoldTheDungeonsOfTheirTypeWithOpenFloors()
    {
        DungeonsController dc = new DungeonsController();
        Assert.Equal(new[] { 1, 2, 5, 6 }, dc.getCommDungoneList().ConvertAll(d => d.dungeons.cityid));
        List<DungeonsUI> spec = dc.getSpecDungoneList();
        Assert.Equal(131, Assert.Single(spec).dungeons.cityid);
        Assert.Equal(1, spec[0].type);
        Assert.Equal(0.5f, spec[0].factor);
        Assert.Equal(201, Assert.Single(dc.getCommHeavensDungoneList()).dungeons.cityid);
        Assert.Equal(301, Assert.Single(dc.getCommHeroDungoneList()).dungeons.cityid);
        Assert.Equal(new[] { 1001, 1002 }, dc.getCommSubDungoneList(1).ConvertAll(s => s.floorid));
        Assert.Equal("Green Meadow", dc.DungeonsList[1].cityname);
    }

    [Fact]
    public void ClearingAFloorOpensTheNextAndEnteringCountsAChallenge()
    {
        DungeonsController dc = new DungeonsController();
        dc.updateStatus(1002, 1);
        dc.updateStatus(1002, 2);
        List<SubDungeons> floors = dc.getCommSubDungoneList(1);
        Assert.Equal(new[] { 1001, 1002, 1003 }, floors.ConvertAll(s => s.floorid));
        Assert.Equal(2, floors[1].status);
        Assert.Equal(0, floors[2].status);
        int count, high, stone;
        dc.challengeIfSpendStone(1002, out count, out high, out stone);
        Assert.Equal(1, count);
        Assert.Equal(-1, high);
        Assert.Equal(0, stone);
        dc.challengeIfSpendStone(2003, out count, out high, out stone);
        Assert.Equal(200, stone);
        Assert.Equal(60, high);
    }

    [Fact]
    public void TheJapaneseBuildReadsTheJapaneseTables()
    {
        Harness.Reset();
        PlayerPrefs.SetString("AssetText", "UnPack/JP_AssetText/");
        DungeonsController dc = new DungeonsController();
        Assert.Equal("緑の草原", dc.DungeonsList[1].cityname);
        Assert.Equal("風の丘", dc.getCommSubDungoneList(1)[1].floorname);
        Assert.Equal("タイドタートル", new PetDataController().getPetObject(new AssisPet { petNum = 2, lv = 1 }).name);
        PlayerPrefs.DeleteAll();
    }

    [Fact]
    public void PowerOfALevelIsTheRowBelowAndRoundingGoesAwayFromZero()
    {
        LevelController lc = new LevelController();
        Assert.Equal(30, lc.getCurrentPower(1));
        Assert.Equal(40, lc.getCurrentPower(7));
        Assert.Equal(0, lc.getCurrentPower(0));
        Assert.Equal(3, MathHelper.MidpointRounding(2.5f));
        Assert.Equal(5, MathHelper.MidpointRounding(10 * 0.5f));
    }

    [Fact]
    public void PetObjectOfAHelpersPet()
    {
        Pet pet = onApplicationLaunched.petController.getPetObject(new AssisPet { petNum = 3, lv = 2 });
        Assert.Equal("Storm Hawk", pet.name);
        Assert.Equal((450 + 180) * 2, pet.getGs());
        Assert.Null(onApplicationLaunched.petController.getPetObject(new AssisPet { petNum = 99 }));
    }

    [Fact]
    public void HelpersComeFromTheServerAndAUsedOneIsGone()
    {
        AssistantController ac = new AssistantController();
        List<Player> list;
        bool answered = false;
        TALVENONetController.RespondEnd seen = r => answered |= r.request.requestType == RequestType.GET_ASSISTANT_LIST;
        TALVENONetController.netCtrlInstance.RegisterRespondMethod(seen);
        Assert.False(ac.getAssistantList(out list));
        Harness.Until(() => answered);
        TALVENONetController.netCtrlInstance.DeleteRespondEventMethod(seen);
        Assert.True(ac.getAssistantList(out list));
        Assert.Equal(3, list.Count);
        Assert.Equal(2, list[1].isFriend);
        Assert.Equal(2, list[1].assisPet.petNum);
        Player used = list[0];
        ac.useAssistant(used);
        ac.getAssistantList(out list);
        Assert.DoesNotContain(used, list);
    }
}
