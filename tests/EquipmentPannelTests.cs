/*
 * Drives the equipment panel through held presses on slot and link heroes. The first test checks
 * which panel opens for which hold, along with the ad banner and how the panel is closed. The
 * second test follows the loader object that a hold spawns, from half full to removed.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class EquipmentPannelTests
{
    [Fact]
    public void HoldingAHeroOpensItsPannelAndChangeHeroOpensTheNextAtOnce()
    {
        Scene scene = Play.Start();
        Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
        Play.Choose(scene, scene.link2.OpenPannel, scene.heroes[1]);

        // Frames are 0.1 s each. A 9-frame hold is too short to open the panel, and the 13-frame
        // hold below is long enough.
        Play.Hold(scene, scene.slot1.MouseON, scene.slot1.MouseOFF, 9);
        Assert.False(scene.ep.equip1.activeSelf);

        Play.Hold(scene, scene.slot1.MouseON, scene.slot1.MouseOFF, 13);
        Assert.True(scene.ep.equip1.activeSelf);
        Assert.Same(scene.heroes[0].icon, scene.ep.characterIcon1.sprite);
        Assert.Equal("Meliodas", scene.ep.heroName1.text);
        Assert.True(Advertisement.Banner.isShowing);

        // After ChangeHero, a hold of one frame on link 2 is enough to open its panel, equip6.
        // Links use panels 5 to 8.
        scene.ep.ChangeHero();
        Assert.False(scene.ep.equip1.activeSelf);
        Assert.False(Advertisement.Banner.isShowing);
        Play.Hold(scene, scene.link2.MouseON, scene.link2.MouseOFF, 1);
        Assert.True(scene.ep.equip6.activeSelf);
        Assert.Equal("Escanor", scene.ep.heroName6.text);

        scene.ep.ClosePannel();
        Assert.False(scene.ep.equip6.activeSelf);
        Assert.False(Advertisement.Banner.isShowing);
        // Closing moves the panel off screen to x −5100, the same place the character panel goes
        // after a choice.
        Assert.Equal(-5100f, scene.ep.transform.localPosition.x);
    }

    [Fact]
    public void AHoldSpawnsOneLoaderThatFillsAndRemovesItself()
    {
        Scene scene = Play.Start();
        Play.Choose(scene, scene.slot1.OpenPannel, scene.heroes[0]);
        scene.slot1.MouseON();
        Input.SetMouseButton(0, true);

        scene.Frames(7);
        // Instantiate names a copy after its original plus "(Clone)", so the loader is found under
        // the slot by that name.
        Transform loader = scene.slot1.transform.Find("Loader(Clone)");
        Assert.Equal(0.5f, loader.GetChild(0).GetComponent<Image>().fillAmount, 3);
        Assert.Equal(1, scene.tcc.maxLoaders);

        // After 15 frames in all, the loader has destroyed itself, maxLoaders is back to 0 and the
        // panel is open.
        scene.Frames(8);
        Assert.Null(scene.slot1.transform.Find("Loader(Clone)"));
        Assert.Equal(0, scene.tcc.maxLoaders);
        Assert.True(scene.ep.equip1.activeSelf);
    }
}
