/*
 * Checks GameEvent, GameEventListener and GameEventRaiser in the stub engine by raising events by
 * hand and counting how often a response runs as the listener is enabled, disabled, destroyed or
 * delayed, and by capturing what Raise prints.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GameEventTests
{
    [Fact]
    public void RaiseRunsListenersInOrderAndLogsWhenPrintDebugIsSet()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        gameEvent.name = "DoorOpened";
        var calls = new List<string>();
        Action second = () => calls.Add("second");
        gameEvent.AddListener(() => calls.Add("first"));
        gameEvent.AddListener(second);
        var sender = new GameObject("Door");

        Assert.Empty(Scene.Output(() => gameEvent.Raise(sender)));
        gameEvent.RemoveListener(second);
        gameEvent.printDebug = true;
        Assert.Equal(new[] { "Event 'DoorOpened' raised by Door" }, Scene.Output(() => gameEvent.Raise(sender)));
        // The first Raise runs both listeners in the order added; after second is removed only
        // first runs.
        Assert.Equal(new[] { "first", "second", "first" }, calls);
    }

    [Fact]
    public void ListenerRespondsWhileEnabled()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int count = 0;
        var listener = Scene.Build<GameEventListener>(("m_gameEvent", gameEvent), ("m_response", Scene.Response(() => count++)));

        gameEvent.Raise(listener);
        listener.enabled = false;
        // Without m_remainSubscribedOnDisabled the disabled listener is expected to miss this
        // Raise and to respond again once enabled.
        gameEvent.Raise(listener);
        Assert.Equal(1, count);
        listener.enabled = true;
        gameEvent.Raise(listener);
        Assert.Equal(2, count);
    }

    [Fact]
    public void ListenerThatRemainsSubscribedRespondsWhileDisabledUntilDestroyed()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int count = 0;
        var listener = Scene.Build<GameEventListener>(("m_gameEvent", gameEvent), ("m_remainSubscribedOnDisabled", true), ("m_response", Scene.Response(() => count++)));

        listener.enabled = false;
        gameEvent.Raise(listener);
        // Destroy sends OnDestroy, after which even a listener that stays subscribed while
        // disabled is expected to stop responding.
        UnityEngine.Object.Destroy(listener.gameObject);
        gameEvent.Raise(listener);
        Assert.Equal(1, count);
    }

    [Fact]
    public void ListenerWithDelayRespondsThatMuchLater()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int count = 0;
        var listener = Scene.Build<GameEventListener>(("m_gameEvent", gameEvent), ("m_delay", 0.5f), ("m_response", Scene.Response(() => count++)));

        gameEvent.Raise(listener);
        Engine.Step(0.25f);
        Assert.Equal(0, count);
        // With m_delay 0.5 nothing runs after 0.25 s; the response is expected once a second 0.25
        // s frame has passed.
        Engine.Step(0.25f);
        Assert.Equal(1, count);
    }

    [Fact]
    public void RaiserRaisesItsEventAndDoesNothingWithoutOne()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        int count = 0;
        gameEvent.AddListener(() => count++);

        Scene.Build<GameEventRaiser>(("m_gameEvent", gameEvent)).RaiseEvent();
        // A raiser with no event set is expected to do nothing, so the count stays at 1.
        Scene.Build<GameEventRaiser>().RaiseEvent();
        Assert.Equal(1, count);
    }
}
