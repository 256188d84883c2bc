// The start: does Unity's part for one short session and prints what the screen shows.
using System;
using UnityEngine;

Scene scene = new Scene();
scene.Frames(1);

// Heroes for slots 1 and 2 and a link hero for slot 1, from the character panel's hero buttons.
scene.slot1.OpenPannel();
scene.cp.SelectCharacter(scene.heroes[0]);
scene.slot2.OpenPannel();
scene.cp.SelectCharacter(scene.heroes[1]);
scene.link1.OpenPannel();
scene.cp.SelectCharacter(scene.heroes[2]);
scene.Frames(1);
scene.tcc.CCWithFood();
scene.Frames(1);

// Hold slot 1 for 1.2 seconds to open its equipment panel.
scene.slot1.MouseON();
Input.SetMouseButton(0, true);
scene.Frames(13);
Input.SetMouseButton(0, false);
scene.slot1.MouseOFF();
scene.Frames(1);

Console.WriteLine($"Slot 1: ATK {scene.slot1.attackStatText.text}  DEF {scene.slot1.defenseStatText.text}  HP {scene.slot1.healthStatText.text}");
Console.WriteLine($"Slot 2: ATK {scene.slot2.attackStatText.text}  DEF {scene.slot2.defenseStatText.text}  HP {scene.slot2.healthStatText.text}");
Console.WriteLine($"Slot 3: ATK {scene.slot3.attackStatText.text}  DEF {scene.slot3.defenseStatText.text}  HP {scene.slot3.healthStatText.text}");
Console.WriteLine($"Slot 4: ATK {scene.slot4.attackStatText.text}  DEF {scene.slot4.defenseStatText.text}  HP {scene.slot4.healthStatText.text}");
Console.WriteLine($"Equipment panel: {(scene.ep.equip1.activeSelf ? "open on " + scene.ep.heroName1.text : "closed")}");
Console.WriteLine($"Total CC (with food): {scene.tcc.totalCCText.text}");
