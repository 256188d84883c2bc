/*
 * Equips gear sets through the open equipment panel and checks the stat texts and bonus fields.
 * Each test builds its scene with WithOpenPannel. A gear position is picked first with GearN, then
 * a set button's OnClick fills it.
 */
using Xunit;

public class GearTests
{
    /// <summary>
    /// Value 1 gives hero 0 on slot 1 with its panel open. Any other value takes the slot 4 path:
    /// hero 3 on slot 4, hero 0 on link 4, and link 4's panel opened.
    /// </summary>
    static Scene WithOpenPannel(int slot)
    {
        Scene scene = Play.Start();
        if (slot == 1)
        {
            Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
            Play.Hold(scene, scene.slot1.MouseON, scene.slot1.MouseOFF, 13);
        }
        else
        {
            Play.Choose(scene, scene.slot4.OpenPannel, scene.heroes[3]);
            Play.Choose(scene, scene.link4.OpenPannel, scene.heroes[0]);
            Play.Hold(scene, scene.link4.MouseON, scene.link4.MouseOFF, 13);
        }
        return scene;
    }

    [Fact]
    public void EquippingAndRemovingAttackGearOnASlot()
    {
        Scene scene = WithOpenPannel(1);
        Equipment1 e = scene.equipment1;

        scene.ep.Gear1();
        scene.gearSets["Attack"].OnClick();
        scene.Frames(1);
        Assert.Same(scene.ep.attackBracelet, e.gear1Img.sprite);
        Assert.Same(scene.gearSets["Attack"].icon, e.gear1Type.sprite);
        // (5,285 + 1,640) x 1.15
        Assert.Equal("7,964", e.totalAttackText.text);
        // The added value is the new total minus the bare attack: 7,964 − 5,285 = 2,679.
        Assert.Equal("(+2,679)", e.addedAttackText.text);
        Assert.Equal("7,964", scene.slot1.attackStatText.text);

        scene.ep.Gear2();
        scene.gearSets["Attack"].OnClick();
        scene.ep.Gear3();
        scene.gearSets["Attack"].OnClick();
        scene.ep.Gear4();
        scene.gearSets["Attack"].OnClick();
        // Four attack pieces complete the set, which sets the slot's 20 % attack bonus.
        Assert.Equal(20, scene.slot1.attackBonusPercent);
        // (5,285 + 1,640 + 840) x (1 + 15% + 15% + 20% set)
        Assert.Equal("11,648", scene.slot1.attackStatText.text);

        // Taking off the fourth piece breaks the set and clears the ring. Attack falls back to the
        // single-bracelet 7,964.
        scene.ep.Gear4();
        e.GearRemove();
        Assert.Equal(0, scene.slot1.attackBonusPercent);
        Assert.Equal(0, scene.slot1.attackRing);
        Assert.Equal("7,964", scene.slot1.attackStatText.text);

        // Position 5 was never filled, so removing it changes nothing: the attack bonus count
        // stays at 3.
        scene.ep.Gear5();
        e.GearRemove();
        Assert.Equal(3, e.numAttackBonus);
        Assert.Equal("7,964", scene.slot1.attackStatText.text);
    }

    /// <summary>
    /// The same four defense pieces give 40 % on a main slot but only 20 % on link 4. Two pieces
    /// already reach 20 %.
    /// </summary>
    [Fact]
    public void TheDefenseSetStacksOnAMainSlotOnly()
    {
        Scene scene = WithOpenPannel(1);
        foreach (System.Action gear in new System.Action[] { scene.ep.Gear2, scene.ep.Gear5 })
        {
            gear();
            scene.gearSets["Defense"].OnClick();
        }
        Assert.Equal(20, scene.slot1.defenseBonusPercent);
        foreach (System.Action gear in new System.Action[] { scene.ep.Gear1, scene.ep.Gear4 })
        {
            gear();
            scene.gearSets["Defense"].OnClick();
        }
        Assert.Equal(40, scene.slot1.defenseBonusPercent);

        scene = WithOpenPannel(4);
        foreach (System.Action gear in new System.Action[] { scene.ep.Gear2, scene.ep.Gear5, scene.ep.Gear1, scene.ep.Gear4 })
        {
            gear();
            scene.gearSets["Defense"].OnClick();
        }
        Assert.Equal(20, scene.link4.defenseBonusPercent);
    }

    [Fact]
    public void GearOnLinkFourRaisesSlotFour()
    {
        Scene scene = WithOpenPannel(4);
        // Before any gear, slot 4 already gets link 4's share: 5,030 + 5,285 × 10 % = 5,558.5,
        // shown as 5,558.
        Assert.Equal("5,558", scene.slot4.attackStatText.text);

        scene.ep.Gear1();
        scene.gearSets["Attack"].OnClick();
        scene.Frames(1);

        // Link 4's panel is equipment8, and its totals match slot 1's panel in the attack test.
        Assert.Same(scene.ep.attackBracelet, scene.equipment8.gear1Img.sprite);
        Assert.Equal("7,964", scene.equipment8.totalAttackText.text);
        // 5,030 + (5,285 + 1,640) x 1.15 x 10% (Meliodas, ultimate 6)
        Assert.Equal("5,826", scene.slot4.attackStatText.text);
    }
}
