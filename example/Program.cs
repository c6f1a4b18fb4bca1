// The game's part, as the host that calls the scripts: a scene, the scripts made as the game makes them,
// frames for a little over 180 s of game time, then the game's calls. The stand-ins print the log and
// each Java call as they happen.
using System;
using UnityEngine;

foreach (string path in new[] { "Canvas/Privacy", "Shop_001", "Scene 1/LOD BUILDINGs/Toys", "Canvas/Play" })
    new GameObject(path);
AMenu.CreateInstance();
MyGameManagerController.GetInstance();
for (int frame = 0; frame < 364; frame++)
    Application.RunFrame(0.5f);

AMenu menu = AMenu.mInstance;
menu.showToastOnUiThread("Level saved");
menu.ToAndroidClipBoard("invite code 42");
menu.showVideo(watched => Console.WriteLine("reward callback: " + watched));
menu.show_interstitial(1000);
menu.callIntJavaMethod("getCoins", new object[] { 1 });
menu.exitGame();

foreach (GameObject o in GameObject.scene)
    Console.WriteLine(o.name + (o.activeSelf ? ": shown" : ": hidden"));
