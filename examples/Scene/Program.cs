// Plays the host's part, as Unity would: builds one small scene, delivers trigger messages as the
// physics engine would, and steps frames.
using System;
using FENVOTRO.Utilities;
using TorsaVex.Triggers;
using UnityEditor;
using UnityEngine;
using UnityEngine.Events;

// With printDebug set, each Raise prints one line naming the event and its sender, as
// GameEventTests expects, so the door event shows in the output.
var doorOpened = ScriptableObject.CreateInstance<GameEvent>();
doorOpened.name = "DoorOpened";
doorOpened.printDebug = true;

// A zone that raises the event when the player enters it.
var zone = new GameObject("Zone");
// Kept inactive while components are added and their fields set, because the stub wakes a
// behaviour as soon as it is added to an active object; SetActive(true) then sends Awake and
// OnEnable with the fields already in place.
zone.SetActive(false);
var raiser = zone.AddComponent<GameEventRaiser>();
Engine.Set(raiser, "m_gameEvent", doorOpened);
var trigger = zone.AddComponent<TriggerEnterEvent>();
var onEnter = new UnityEvent();
onEnter.AddListener(raiser.RaiseEvent);
Engine.Set(trigger, "m_response", onEnter);
Engine.Set(trigger, "m_doesRequireTag", true);
zone.SetActive(true);

// A lamp that flashes when the event is raised.
var lamp = new GameObject("Lamp");
lamp.SetActive(false);
var renderer = lamp.AddComponent<Renderer>();
var block = lamp.AddComponent<SetMaterialPropertyBlock>();
block.renderers = new[] { renderer };
block.hasColorParam = true;
var flash = lamp.AddComponent<FlashColor>();
// Off, so the lamp flashes only when the listener calls Activate, not when the object is enabled.
flash.activateOnEnable = false;
flash.flashColor = new Color(1, 1, 1, 1);
flash.endColor = new Color(0.2f, 0, 0, 1);
flash.easeType = Smooth.SmoothType.EaseOut;
flash.onUpdateColor = new DynamicColorEvent();
flash.onUpdateColor.AddListener(block.SetColor);
var listener = lamp.AddComponent<GameEventListener>();
Engine.Set(listener, "m_gameEvent", doorOpened);
var response = new UnityEvent();
response.AddListener(flash.Activate);
Engine.Set(listener, "m_response", response);
lamp.SetActive(true);

Console.WriteLine("Inspector of the lamp's SetMaterialPropertyBlock:");
Editor.CreateEditor(block).DrawDefaultInspector();

var properties = new MaterialPropertyBlock();
void PrintLamp(string when)
{
    renderer.GetPropertyBlock(properties);
    Console.WriteLine($"t={Time.time:F2} {when}: lamp _Color {properties.GetColor("_Color")}");
}

Engine.Step(0.1f);
var crate = new GameObject("Crate").AddComponent<Collider>();
Console.WriteLine("A crate enters the zone.");
// The crate keeps the default tag, so with a tag required nothing responds and the lamp is
// unchanged.
zone.SendMessage("OnTriggerEnter", crate);
PrintLamp("after the crate");

var player = new GameObject("Player") { tag = "Player" }.AddComponent<Collider>();
Console.WriteLine("The player enters the zone.");
// The player's tag passes: the raiser raises DoorOpened and the listener starts the flash, whose
// colors reach the renderer through SetColor.
zone.SendMessage("OnTriggerEnter", player);
PrintLamp("after the player");
while (flash.currentLerpValue < 1)
{
    Engine.Step(0.1f);
    PrintLamp("frame");
}
Console.WriteLine($"The zone is {(zone.activeSelf ? "active" : "off")}.");
