/*
 * Tests three presses in a row on the constellation buttons, with slot 3 holding hero 3. After
 * each press it checks the glow objects, the text colours, the calculator's constellation totals
 * and the slot's attack text, so each step's expected values depend on the press before.
 */
using UnityEngine;
using Xunit;

public class ConstellationTests
{
    [Fact]
    public void TheButtonsSwitchNoneHalfAndMaxAndRecomputeTheSlots()
    {
        Scene scene = Play.Start();
        ConstellationsController c = scene.constellations;
        Color grey = new Color(123f / 255f, 85f / 255f, 23f / 255f);
        Play.Choose(scene, scene.slot3.OpenPannel, scene.heroes[3]);
        Assert.Equal("5,030", scene.slot3.attackStatText.text);

        // Level 4 adds 610 attack, so 5,030 becomes 5,640 with no frame stepped: the slot is
        // recomputed inside the press.
        c.PressedButtonL4();
        Assert.True(c.constLvl4Glow.activeSelf);
        Assert.Equal(Color.white, c.constLvl4Text.color);
        Assert.Equal(610f, scene.tcc.attackConstellation);
        Assert.Equal("5,640", scene.slot3.attackStatText.text);

        // Choosing level 7 turns level 4 off and lifts attack to 7,955, which is 2,925 over the
        // bare 5,030.
        c.PressedButtonL7();
        Assert.False(c.constLvl4Glow.activeSelf);
        Assert.True(c.constLvl7Glow.activeSelf);
        Assert.Equal(grey, c.constLvl4Text.color);
        Assert.Equal(Color.white, c.constLvl7Text.color);
        Assert.Equal(48125f, scene.tcc.healthConstellation);
        Assert.Equal("7,955", scene.slot3.attackStatText.text);

        // Pressing the active level again turns it off and leaves no constellation at all.
        c.PressedButtonL7();
        Assert.False(c.constLvl7Glow.activeSelf);
        Assert.Equal(grey, c.constLvl7Text.color);
        Assert.Equal(0f, scene.tcc.attackConstellation);
        Assert.Equal("5,030", scene.slot3.attackStatText.text);
    }
}
