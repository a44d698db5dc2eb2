using UnityEngine;
using Xunit;

/// <summary>The rows that other panels fill: leaderboard rows, the ladder's first player, pet fates, the ladder rules.</summary>
public class RowsTests : GameTest
{
    static T Row<T>(string prefab) where T : Component
    {
        return UIClass.GenerateCurrentObj(prefab, GameObject.FindWithTag("UIParent").transform).GetComponent<T>();
    }

    static SystemStruct.PvpRank Rank(string score, string value)
    {
        SystemStruct.PvpRank pr = new SystemStruct.PvpRank();
        pr.nickname = "Oskar"; pr.captainPetID = "10273"; pr.level = "20"; pr.rate = "64"; pr.score = score; pr.value = value;
        return pr;
    }

    [Fact]
    public void TopShowRowsShowTheRankThePlayerAndTheTierOrValue()
    {
        EnterMain();
        TopShowItem first = Row<TopShowItem>("TopShowItem");
        first.Bind(Rank("1500", "9000"), 1, "top_score");
        Assert.Equal("009_wenzi18", first.number.spriteName);
        Assert.Equal("Oskar", first.lblUserName.text);
        Assert.Equal("64%", first.lblrate.text);
        Assert.Equal("009_duanwei2", first.pvpIcon.GetComponent<UISprite>().spriteName);
        Assert.Equal(0.4f, first.pvpIcon.transform.localScale.x);
        Assert.Equal("Silver", first.pvpTitle.text);
        Assert.False(first.lblValue.gameObject.activeSelf);
        Assert.Equal("20", first.captainpeticon.PetLevel.text);
        Assert.Equal("003_kuang4", first.captainpeticon.Border.spriteName);

        TopShowItem later = Row<TopShowItem>("TopShowItem");
        later.Bind(Rank("0", "12345"), 37, "top_fight");
        Assert.Equal("12345", later.lblValue.text);
        Assert.False(later.pvpIcon.activeSelf);
        Assert.False(later.number.gameObject.activeSelf);
        Assert.Equal("009_shuzi_13", later.number1.spriteName);
        Assert.Equal("009_shuzi_17", later.number2.spriteName);
        TopShowItem fifth = Row<TopShowItem>("TopShowItem");
        fifth.Bind(Rank("0", "1"), 5, "top_fight");
        Assert.Equal("009_shuzi_15", fifth.number.spriteName);

        TopShowPlayerMassage top = Row<TopShowPlayerMassage>("TopShowPlayerMassage");
        Host.Run(0.1f);
        top.playericon.Pet = first.captainpeticon.Pet;
        top.playericon.SetPetInfo();
        Assert.False(top.playericon.LockStation.gameObject.activeSelf);
        Assert.False(top.playericon.State.activeSelf);
        Assert.Empty(Host.Errors);
    }

    static PlayerStruct.ListBangInfo Info()
    {
        PlayerStruct.ListBangInfo info = new PlayerStruct.ListBangInfo();
        info.Name = "Oskar"; info.VipLevel = "3"; info.LeaderPetId = "10274"; info.LeaderLevel = "30";
        info.NormalGuanqiaNums = "4"; info.NormalStarsNums = "11"; info.YuanZGuanQiaNums = "6";
        info.AllPetZhanli = "25000"; info.TeamPetZhanli = "9000"; info.AllPetStars = "27";
        info.PvpLiansheng = "5"; info.PvpWinTimes = "40"; info.PvpJiFen = "2100"; info.PvpShenglV = "55";
        info.PveWinTimes = "12"; info.PveShenglv = "60";
        return info;
    }

    [Fact]
    public void LeaderboardRowsShowTheFieldsOfEachOfTheTenBoards()
    {
        EnterMain();
        string[] shown = { null, "List_Pve", "List_pvp", "List_pvp", "List_pvp", "List_zhandouli", "List_zhandouli", "List_zhandouli", "List_fuben", "List_fuben", "List_yuanzheng" };
        string[] value = { null, null, null, "5", "40", "25000", "9000", "27", null, null, null };
        for (int type = 1; type <= 10; type++)
        {
            AllPaiHangBangItems row = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
            row.Bind(Info(), 47, type);
            foreach (GameObject list in new[] { row.List_Pve, row.List_pvp, row.List_zhandouli, row.List_fuben, row.List_yuanzheng })
                Assert.Equal(list.name == shown[type], list.activeSelf);
            if (type == 3 || type == 4) Assert.Equal(value[type], row.Pvp_ChangeThings.text);
            if (type >= 5 && type <= 7) Assert.Equal(value[type], row.Stars_changeThings.text);
            if (type >= 2 && type <= 4) Assert.Equal(type == 2, row.Pvp_duanwei.gameObject.activeSelf);
            Assert.Equal("009_shuzi_17", row.GeWei.spriteName);
            Assert.Equal("009_shuzi_14", row.ShiWei.spriteName);
            Assert.Equal("Oskar", row.Pet_Name.text);
            Assert.Equal("30", row.PetIcon.PetLevel.text);
        }
        AllPaiHangBangItems pvp = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
        pvp.Bind(Info(), 2, 2);
        Assert.Equal("009_duanwei3", pvp.Pvp_duanwei.spriteName);
        Assert.Equal("2100", pvp.Pvp_Rank.text);
        Assert.Equal("55%", pvp.Pvp_ShengLv.text);
        Assert.Equal("009_wenzi17", pvp.QianShan.spriteName);
        AllPaiHangBangItems far = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
        far.Bind(Info(), 120, 1);
        Assert.Equal("120", far.Mingci.text);
        Assert.Equal("12", far.Pve_DuizhanNums.text);
        Assert.Equal("60%", far.Pve_Shenglv.text);
        AllPaiHangBangItems ten = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
        ten.Bind(Info(), 30, 10);
        Assert.Equal("009_shuzi_20", ten.GeWei.spriteName);
        Assert.Equal("6", ten.YuanZ_GuanQiaNum.text);
        Assert.Equal("3", ten.YuanZ_VipLevel.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnUnrankedRowGoesUnlessItIsThePlayersOwn()
    {
        EnterMain();
        PlayerStruct.ListBangInfo zero = Info();
        zero.PvpJiFen = "0";
        AllPaiHangBangItems other = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
        other.Bind(zero, 8, 2);
        AllPaiHangBangItems mine = Row<AllPaiHangBangItems>("AllPaiHangBangItems");
        mine.IsYourself = true;
        mine.Bind(zero, 8, 2);
        Host.Run(0.1f);
        Assert.True(other == null);
        Assert.Equal("Unranked", mine.Pvp_Rank.text);
        Assert.False(mine.GeWei.gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AFateRowShowsItsFirstPetAndWhetherThePlayerHasNone()
    {
        EnterMain();
        Frienditemcontrolls owned = Row<Frienditemcontrolls>("Frienditem");
        owned.des = "Cloud fights beside Harlo: attack +50.";
        owned.petid = "10272;10277";
        Frienditemcontrolls missing = Row<Frienditemcontrolls>("Frienditem");
        missing.des = "Lindy+ heals the crew.";
        missing.petid = "10276";
        Host.Run(0.1f);
        Assert.Equal("Harlo", owned.PetName.text);
        Assert.Equal("Cloud fights beside Harlo: attack +50.", owned.PetDes.text);
        Assert.Equal("10272", owned.peticon.Pet.PetID);
        Assert.False(owned.IsHve.activeSelf);
        Assert.False(owned.peticon.GetComponent<Collider>().enabled);
        Assert.Equal("Lindy+", missing.PetName.text);
        Assert.True(missing.IsHve.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TheLadderRulesPopupShowsItsTextAndCloses()
    {
        EnterMain();
        TianTiShow rules = Row<TianTiShow>("TianTiShow");
        Host.Run(0.1f);
        for (int i = 0; i < 6; i++) Assert.Equal(ChineseConfig.PvpLbl[1][i], rules.ShowLbl[i].text);
        Host.Click("betnexit");
        Host.Run(0.1f);
        Assert.False(Shows("TianTiShow(Clone)"));
        Assert.Empty(Host.Errors);
    }
}
