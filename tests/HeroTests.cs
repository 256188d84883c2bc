/*
 * Checks what a chosen hero shows in its slot and how the calculator's CC follows it. The cases
 * are a plain choice, a link hero's share, removing both heroes, and the food multiplier on the
 * total. The expected values in the comments are worked from the base stats, costumes, account
 * bonus, link percentage and constellations.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// Reads the colour of an image two levels under the slot, such as Ch/Char. An emptied slot
    /// sets these to clear.
    /// </summary>
    static Color Colour(Slot1 slot, string part, string image) => slot.transform.Find(part).Find(image).GetComponent<Image>().color;

    [Fact]
    public void ChoosingAHeroShowsItInItsSlot()
    {
        Scene scene = Play.Start();
        CharacterData escanor = scene.heroes[1];

        Play.Choose(scene, scene.slot2.OpenPannel, escanor);

        Assert.Same(escanor, scene.slot2.cd);
        Assert.Same(escanor.icon, scene.slot2.characterIcon.sprite);
        // The attribute icon is checked only by its sprite's name.
        Assert.Equal("Atr4", scene.slot2.atrib.sprite.name);
        Assert.Equal(Color.white, scene.slot2.transform.Find("Ch").Find("Stars").GetComponent<Image>().color);
        // (4,610 + 1,050 costumes), (2,210 + 1,050), (45,300 + 8,250) x 1.15 account
        Assert.Equal("5,660", scene.slot2.attackStatText.text);
        Assert.Equal("3,260", scene.slot2.defenseStatText.text);
        Assert.Equal("61,582", scene.slot2.healthStatText.text);
        // 5,660 + 3,260 + 61,582.5 x 0.2 + 205 rate points x 10 + ultimate 5 x 500 + passive 1,500
        Assert.Equal(27286.5, scene.tcc.slot2CC, 1);
        // After a choice, the character panel is moved off screen to x −5100.
        Assert.Equal(-5100f, scene.cp.transform.localPosition.x);
    }

    [Fact]
    public void ALinkHeroAddsItsShareToItsSlot()
    {
        Scene scene = Play.Start();
        Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
        // The constellation goes on before the link is chosen, so the 610 attack and 800 defense
        // appear in the expected values.
        scene.constellations.PressedButtonL4();

        Play.Choose(scene, scene.link1.OpenPannel, scene.heroes[2]);

        // Elizabeth, ultimate 4, passes on 8%: 5,285 + 3,810 x 8% + 610 constellation
        Assert.Equal("6,200", scene.slot1.attackStatText.text);
        // 3,490 + 3,930 x 8% + 800
        Assert.Equal("4,604", scene.slot1.defenseStatText.text);
        // (58,050 + 61,350 x 8% + 11,250) x 1.15
        Assert.Equal("85,339", scene.slot1.healthStatText.text);
        // 6,199.8 + 4,604.4 + 85,339.2 x 0.2 + (180 + 77.7) x 10 + 6 x 500 + 1,200
        Assert.Equal(34649.04, scene.tcc.slot1CC, 1);
        Assert.Same(scene.heroes[2].icon, scene.link1.characterLinkIcon.sprite);
    }

    [Fact]
    public void RemovingAHeroAndItsLinkEmptiesTheSlot()
    {
        Scene scene = Play.Start();
        Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
        Play.Choose(scene, scene.link1.OpenPannel, scene.heroes[2]);

        // The link is removed before its main hero, each through its own panel.
        scene.link1.OpenPannel();
        scene.cp.RemoveCharacter();
        scene.slot1.OpenPannel();
        scene.cp.RemoveCharacter();

        Assert.Null(scene.slot1.cd);
        Assert.Null(scene.link1.cd);
        // An empty slot shows "0" for every stat and has a CC of 0.
        Assert.Equal("0", scene.slot1.attackStatText.text);
        Assert.Equal("0", scene.slot1.defenseStatText.text);
        Assert.Equal("0", scene.slot1.healthStatText.text);
        Assert.Equal(0f, scene.tcc.slot1CC);
        Assert.Equal(Color.clear, Colour(scene.slot1, "Ch", "Char"));
        Assert.Equal(Color.clear, Colour(scene.slot1, "Link", "Mark Top"));
        Assert.Same(scene.cp.emptyCharacter, scene.slot1.characterIcon.sprite);
        Assert.Same(scene.cp.emptyLinkCharacter, scene.link1.characterLinkIcon.sprite);

        // A 14-frame hold, longer than the 13 that open a filled slot, opens nothing on an empty
        // one.
        Play.Hold(scene, scene.slot1.MouseON, scene.slot1.MouseOFF, 14);
        Assert.False(scene.ep.equip1.activeSelf);
    }

    [Fact]
    public void TheTotalIsTheSumOfTheSlotsWithOrWithoutFood()
    {
        Scene scene = Play.Start();
        Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
        Play.Choose(scene, scene.slot2.OpenPannel, scene.heroes[1]);
        scene.Frames(1);

        scene.tcc.CCWithFood();
        scene.Frames(1);
        // (28,126.5 + 27,286.5) x 1.1
        Assert.Equal("60,954", scene.tcc.totalCCText.text);

        // Without food the total is the plain sum: 28,126.5 + 27,286.5 = 55,413.
        scene.tcc.CCWithNoFood();
        scene.Frames(1);
        Assert.Equal("55,413", scene.tcc.totalCCText.text);

        // Kept current: Elizabeth chosen after "with food" counts at once: (55,413 + 27,000.5) x 1.1
        scene.tcc.CCWithFood();
        // Food stays on while Elizabeth is added to slot 3, and the next frame's total already
        // includes her 27,000.5.
        Play.Choose(scene, scene.slot3.OpenPannel, scene.heroes[2]);
        scene.Frames(1);
        Assert.Equal("90,655", scene.tcc.totalCCText.text);
    }
}
