// Does Unity's part: makes the scene's objects, then calls each AdsManager method named on the
// command line (Method or Method:argument) as a button's OnClick would, and prints the game's state.
using System;
using UnityEngine;
using UnityEngine.UI;

var panel = new GameObject();
var game = new GameObject().AddComponent<manager>();
game.panel = panel;
game.message = new GameObject().AddComponent<Text>();
game.count_respawn = 3;
var bike = new GameObject().AddComponent<BikeControl>();
bike.checkPoint = new GameObject().transform;
bike.transform.position = new Vector3(25, 2, 0);
new GameObject().AddComponent<AdsManager>();

foreach (var arg in args)
{
    var call = arg.Split(':', 2);
    typeof(AdsManager).GetMethod(call[0]).Invoke(AdsManager.Instance, call[1..]);
}

Console.WriteLine($"bike at {bike.transform.position}, panel shown: {panel.activeSelf}, message: \"{game.message.text}\", count_respawn: {game.count_respawn}");
