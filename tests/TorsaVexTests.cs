/*
 * Checks the TorsaVex event dispatcher and trigger components. The dispatcher keys listeners by an
 * EventArgs subtype; EventOnStart and EventOnEnable respond at once or after m_delay; the trigger
 * tests send OnTriggerEnter or OnTriggerExit with untagged and tagged colliders and step the clock
 * to watch the zone object switch off and back on.
 */
using System;
using System.Collections.Generic;
using TorsaVex.Events;
using TorsaVex.Triggers;
using UnityEngine;
using Xunit;

public class TorsaVexTests
{
    /// <summary>
    /// Empty subtypes that serve only as keys for the dispatcher.
    /// </summary>
    private class Opened : EventArgs
    {
    }

    private class Closed : EventArgs
    {
    }

    [Fact]
    public void DispatcherRaisesOnlyTheListenersOfTheType()
    {
        var dispatcher = new EventDispatcher();
        var calls = new List<string>();
        EventHandler<EventArgs> first = (sender, e) => calls.Add("first");
        EventHandler<EventArgs> second = (sender, e) => calls.Add("second");
        dispatcher.AddListener<Opened>(first);
        dispatcher.AddListener<Opened>(second);
        dispatcher.AddListener<Closed>((sender, e) => calls.Add("closed"));

        dispatcher.Raise<Opened>(this, new Opened());
        dispatcher.RemoveListener<Opened>(first);
        dispatcher.Raise<Opened>(this, new Opened());
        dispatcher.RemoveListener<Opened>(second);
        dispatcher.Raise<Opened>(this, new Opened());
        // Three raises of Opened: both listeners, then second alone, then none; the Closed
        // listener never runs.
        Assert.Equal(new[] { "first", "second", "second" }, calls);
    }

    [Fact]
    public void DispatcherIgnoresEventArgsItselfAndOtherTypes()
    {
        var dispatcher = new EventDispatcher();
        int count = 0;
        dispatcher.AddListener(typeof(EventArgs), (sender, e) => count++);
        dispatcher.AddListener(typeof(string), (sender, e) => count++);

        // Neither EventArgs itself nor a type outside EventArgs is expected to reach its listener,
        // nor to throw.
        dispatcher.Raise(typeof(EventArgs), this, EventArgs.Empty);
        dispatcher.Raise(typeof(string), this, EventArgs.Empty);
        Assert.Equal(0, count);
    }

    [Theory]
    [InlineData(0f, 1)]
    [InlineData(0.5f, 0)]
    public void EventOnStartRespondsOnceAtStartOrAfterItsDelay(float delay, int atStart)
    {
        int count = 0;
        Scene.Build<EventOnStart>(("m_delay", delay), ("m_response", Scene.Response(() => count++)));

        // Start runs only on the first Step, so nothing has happened yet; with delay 0.5 the
        // response comes in a later frame, and only once in all.
        Assert.Equal(0, count);
        Engine.Step(0.25f);
        Assert.Equal(atStart, count);
        Engine.Step(0.5f);
        Engine.Step(0.5f);
        Assert.Equal(1, count);
    }

    [Theory]
    [InlineData(0f, 1)]
    [InlineData(0.5f, 0)]
    public void EventOnEnableRespondsAtEveryEnableOrAfterItsDelay(float delay, int atEnable)
    {
        int count = 0;
        var component = Scene.Build<EventOnEnable>(("m_delay", delay), ("m_response", Scene.Response(() => count++)));

        // OnEnable runs inside Build's SetActive(true), so with no delay the response has already
        // fired; turning the object off and on fires it again.
        Assert.Equal(atEnable, count);
        component.gameObject.SetActive(false);
        component.gameObject.SetActive(true);
        Engine.Step(0.5f);
        Assert.Equal(2, count);
    }

    [Fact]
    public void TriggerEnterEventRespondsToTheTagThenSwitchesOff() => CheckTrigger<TriggerEnterEvent>("OnTriggerEnter");

    [Fact]
    public void TriggerExitEventRespondsToTheTagThenSwitchesOff() => CheckTrigger<TriggerExitEvent>("OnTriggerExit");

    private static void CheckTrigger<T>(string message) where T : MonoBehaviour, new()
    {
        int count = 0;
        var trigger = Scene.Build<T>(("m_doesRequireTag", true), ("m_disabledTime", 0.5f), ("m_response", Scene.Response(() => count++)));
        var zone = trigger.gameObject;
        var crate = new GameObject("Crate").AddComponent<Collider>();

        // The crate keeps the tag "Untagged" and fails the required-tag check, so the zone stays
        // active.
        zone.SendMessage(message, crate);
        Assert.Equal(0, count);
        Assert.True(zone.activeSelf);
        zone.SendMessage(message, new GameObject("Player") { tag = "Player" }.AddComponent<Collider>());
        Assert.Equal(1, count);
        // After responding the trigger switches its own object off; it is expected back on after
        // m_disabledTime, 0.5 s.
        Assert.False(zone.activeSelf);
        Engine.Step(0.5f);
        Assert.True(zone.activeSelf);

        // Without a tag required any collider counts, and a disabled time of zero leaves it off.
        Engine.Set(trigger, "m_doesRequireTag", false);
        Engine.Set(trigger, "m_disabledTime", 0f);
        zone.SendMessage(message, crate);
        Engine.Step(1f);
        Assert.Equal(2, count);
        Assert.False(zone.activeSelf);
    }
}
