/*
 * Drives one player object carrying SlowMo and Ability through a fixed sequence of Q presses and
 * simulated time, checking the shared static timers and Unity's time settings after each step. The
 * statics are set before the object is activated, so its first frame already sees them. Each block
 * relies on the state the previous block left, so the steps must stay in this order.
 */
using UnityEngine;
using Xunit;

// J27: Q starts focus (quarter time while the juice lasts), a second Q cancels it, and it recharges.
public class J27Focus
{
    [Fact]
    public void QFocusesCancelsAndRecharges()
    {
        Host.Reset();
        HubCanvas.hub = false;
        RandomMaster.reallyReady = true;
        CanvasCont.hp = 100;
        Perks.focus = 5;
        UpgradePan.ability = 2;
        // The player is created inactive so that both components are attached before their startup
        // runs on SetActive.
        GameObject player = Host.Make("player", active: false);
        player.AddComponent<SlowMo>();
        player.AddComponent<Ability>();
        player.SetActive(true);
        Host.Frame();
        Assert.Equal(30f, Ability.abilityTimer);

        Host.Press(KeyCode.Q);
        Host.Frame();
        Assert.Equal(15f, SlowMo.slowJuice);
        Assert.Equal(0f, Ability.abilityTimer);
        Host.Press(KeyCode.Q);
        Host.Frames(2);
        // Quarter time means a time scale of 0.25 and a fixed step of 0.005, a quarter of the
        // normal 0.02.
        Assert.Equal(0.25f, Time.timeScale);
        Assert.Equal(0.005f, Time.fixedDeltaTime);
        Assert.True(SlowMo.slowJuice > 14);

        Host.Run(1f);
        Assert.Equal(0f, Ability.abilityTimer);
        Host.Press(KeyCode.Q);
        Host.Frames(2);
        Assert.Equal(0f, SlowMo.slowJuice);
        Assert.Equal(1f, Time.timeScale);

        // The timer refills from 0 to 30 over about 15 s, roughly 2 per second. After 14 s it is
        // still between 28 and 29, so this press starts nothing. It is full after 1.1 s more.
        Host.Run(14f);
        Host.Press(KeyCode.Q);
        Host.Frame();
        Assert.Equal(0f, SlowMo.slowJuice);
        Assert.InRange(Ability.abilityTimer, 28f, 29f);
        Host.Run(1.1f);
        Assert.Equal(30f, Ability.abilityTimer, 1);
        Host.Press(KeyCode.Q);
        Host.Frame();
        Assert.Equal(15f, SlowMo.slowJuice);

        // Left running, the 15 units of juice drain to about zero within 13 s, and both time
        // settings go back to normal.
        Host.Run(13f);
        Assert.Equal(0f, SlowMo.slowJuice, 1);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);

        // Dying in focus ends the slowdown as well.
        Host.Run(15.1f);
        // The 15.1 s wait lets the ability timer refill to 30 first, so this press starts focus
        // again.
        Host.Press(KeyCode.Q);
        Host.Frames(2);
        Assert.Equal(0.25f, Time.timeScale);
        CanvasCont.hp = 0;
        Host.Frames(2);
        Assert.Equal((0f, 1f, 0.02f), (SlowMo.slowJuice, Time.timeScale, Time.fixedDeltaTime));
        Assert.Empty(Host.Errors);
    }
}
