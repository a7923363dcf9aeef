/*
 * xUnit tests that drive the game scene through time and check the rules the gameplay jobs depend
 * on: the scheduler, enemy damage and respawn, dialog, the text writer, audio layers, the sword
 * size, player stun and the charger's states. Each test calls Start first. It then advances frames
 * with Seconds or Until and asserts on shared singletons such as Player.Instance,
 * AudioManager.Instance, GameTimeScheduler and the GameplayScene objects.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    /// <summary>
    /// Reads Player.Instance on every access, so it always refers to the player that exists after
    /// Start.
    /// </summary>
    private static Player P { get { return Player.Instance; } }

    /// <summary>
    /// The dialog and writer tests assert on GameplayScene.GameOverText, so the screen holding it
    /// is switched on before the camera manager's writer is handed out.
    /// </summary>
    private static TextWriter Writer()
    {
        GameplayScene.GameOverScreen.SetActive(true);
        return CameraManager.Instance.textWriter;
    }

    [Fact]
    public void SchedulerRepeatsStopsAndRemovesAll()
    {
        Start();
        int runs = 0, nested = 0;
        // With 3 runs every 0.5 s, the first run comes at 0.5 s. So 0.45 s gives 0 runs, 0.55 s
        // gives 1, and two more seconds stop at the cap of 3.
        SchedulePayload repeated = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => runs++, 3, 0.5f);
        Seconds(0.45f);
        Assert.Equal(0, runs);
        Seconds(0.1f);
        Assert.Equal(1, runs);
        Seconds(2);
        Assert.Equal(3, runs);
        // After 0.15 s exactly one of the five 0.1 s runs has fired (runs becomes 4), and Stop
        // cancels the other four.
        SchedulePayload stopped = GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => runs++, 5, 0.1f);
        Seconds(0.15f);
        stopped.Stop();
        Seconds(1);
        Assert.Equal(4, runs);
        // A job scheduled from inside a callback still runs: the outer one fires at 0.1 s and the
        // inner one at 0.2 s, both within the 0.3 s wait.
        GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal,
            () => GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => nested++, 1, 0.1f), 1, 0.1f);
        Seconds(0.3f);
        Assert.Equal(1, nested);
        GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => runs++, 1, 0.1f);
        // RemoveAll drops the job that was just queued, so runs stays at 4.
        GameTimeScheduler.RemoveAll();
        Seconds(0.3f);
        Assert.Equal(4, runs);
        // With a time scale of zero, game time stops advancing, so the 0.1 s job never becomes
        // due.
        Time.timeScale = 0;
        GameTimeScheduler.Schedule(GameTimeScheduler.ScheduleType.Normal, () => runs++, 1, 0.1f);
        Seconds(0.3f);
        Assert.Equal(4, runs);
    }

    [Fact]
    public void DamageNeedsVulnerabilityAndAnEnabledEnemyAndDeathHidesTheBody()
    {
        Start();
        Charger charger = Enemy<Charger>();
        // The second hit falls inside the vulnerability window and is ignored, so only one point
        // is lost.
        charger.takeDamage();
        charger.takeDamage();
        Assert.Equal(1, charger.CurrentLife);
        Assert.Equal("hit", charger.animator.currentClip);
        // Waiting 0.6 s lets the window expire before the next checks.
        Seconds(0.6f);
        // A disabled enemy ignores damage even once it is vulnerable again.
        charger.enabled = false;
        charger.takeDamage();
        Assert.Equal(1, charger.CurrentLife);
        charger.enabled = true;
        charger.takeDamage();
        Assert.Equal(0, charger.CurrentLife);
        // The kill grows the player's sword by one step, from the default to 0.75.
        Assert.Equal(0.75f, P.swordModel.size, 3);
        Seconds(1);
        // A dead enemy takes no further damage, and within a second its object is deactivated.
        charger.takeDamage();
        Assert.Equal(0, charger.CurrentLife);
        Assert.False(charger.gameObject.activeSelf);
    }

    [Fact]
    public void ActivationResetsAndRespawnWaitsWhileThePlayerIsNear()
    {
        Start();
        Minion minion = Enemy<Minion>();
        minion.transform.position = new Vector3(2, 0, -6);
        minion.takeDamage();
        Seconds(1);
        Assert.False(minion.gameObject.activeSelf);
        // While the player stands this close, the respawn is held back.
        P.transform.position = new Vector3(14, 0, 3);
        Seconds(2);
        Assert.False(minion.gameObject.activeSelf);
        P.transform.position = new Vector3(5, 0, 13);
        // Once the player is far away, the minion returns within 1.1 s with full life, vulnerable
        // and out of aggro.
        Assert.True(Until(() => minion.gameObject.activeSelf, 1.1f));
        Assert.Equal(1, minion.CurrentLife);
        Assert.True(minion.IsVulnerable);
        Assert.False(minion.IsInAggro);

        LimitedEnemyLifetimeController limited = Enemy<Helmet>().GetComponent<LimitedEnemyLifetimeController>();
        // With 3 spawns allowed, the first two deaths lead to a respawn and the third does not.
        limited.numberOfTimesToSpawn = 3;
        limited.InvokeOnDeath();
        Assert.False(limited.gameObject.activeSelf);
        limited.InvokeOnActivate();
        limited.InvokeOnDeath();
        P.transform.position = new Vector3(40, 0, 0);
        Seconds(1.5f);
        Assert.True(limited.gameObject.activeSelf);
        limited.InvokeOnDeath();
        Seconds(1.5f);
        Assert.False(limited.gameObject.activeSelf);
    }

    [Fact]
    public void DialogStopsAtBlockedIndexesSkipsOnAdvanceKeyAndFinishes()
    {
        Start();
        TextWriter writer = Writer();
        var dialog = new DialogManager(new[] { "ab", "cd", "ef" }, new[] { 0 }, writer);
        dialog.Start();
        // Index 0 is blocked, so Advance cannot move past it, even after 3 s.
        dialog.Advance();
        Seconds(3);
        Assert.Equal(0, dialog.CurrentIndex);
        Assert.Equal("ab", GameplayScene.GameOverText.text);
        // AdvanceKey moves on from a blocked line. After 0.15 s only the first character of "cd"
        // has been typed.
        dialog.AdvanceKey();
        Seconds(0.15f);
        Assert.Equal("c", GameplayScene.GameOverText.text);
        // AdvanceKey moves on even while a line is still being typed.
        dialog.AdvanceKey();
        Assert.Equal(2, dialog.CurrentIndex);
        Assert.True(Until(() => dialog.IsFinished, 3));
        Assert.False(writer.gameObject.activeSelf);

        // The fourth argument blocks every line, so the dialog moves only on an explicit Advance.
        var blocked = new DialogManager(new[] { "a", "b" }, null, Writer(), true);
        blocked.Start();
        Seconds(3);
        Assert.Equal(0, blocked.CurrentIndex);
        blocked.Advance();
        Assert.Equal(1, blocked.CurrentIndex);
    }

    [Fact]
    public void TextWriterCompletesOnlyAfterItsWait()
    {
        Start();
        TextWriter writer = Writer();
        bool done = false;
        // Three characters at 0.1 s each finish by about 0.3 s, and the callback waits a further 1
        // s. So it has not fired at 1.25 s but has by 1.45 s.
        writer.write("abc", 0.1f, 1, () => done = true);
        Seconds(0.35f);
        Assert.Equal("abc", GameplayScene.GameOverText.text);
        Assert.False(writer.isWriting);
        Seconds(0.9f);
        Assert.False(done);
        Seconds(0.2f);
        Assert.True(done);
    }

    [Fact]
    public void AudioPicksEveryClipOfItsArrayAndFadesTheNewestLayers()
    {
        Start();
        var output = new StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        // Console output is captured to read the sound log, and the original writer is restored
        // before any assert can fail.
        System.Console.SetOut(output);
        for (int i = 0; i < 300; i++) AudioManager.Instance.playOnionCut();
        System.Console.SetOut(console);
        // After 300 random picks, the distinct log lines must cover all three clips and nothing
        // else.
        string[] played = output.ToString().Split('\n').Where(line => line.Length > 0).Distinct().OrderBy(line => line).ToArray();
        Assert.Equal(new[] { "[sound] onionCut01", "[sound] onionCut02", "[sound] onionCut03" }, played);

        AudioManager audio = AudioManager.Instance;
        audio.playLevel02Layers();
        Seconds(1);
        Assert.InRange(audio.Tribal02.volume, 0.45f, 0.55f);
        audio.playLevel03Layers();
        Seconds(2.1f);
        // Playing the level 3 layers leaves Tribal02 at its level 2 volume of about 0.5 and brings
        // Harp up to full.
        Assert.InRange(audio.Tribal02.volume, 0.45f, 0.55f);
        Assert.True(audio.Harp.volume >= 1);
        audio.Harp.volume = 0.3f;
        Seconds(0.5f);
        // Once the fade has finished, it no longer overrides a volume set by hand.
        Assert.Equal(0.3f, audio.Harp.volume);
    }

    [Fact]
    public void SwordGrowsAndShrinksInStepsWithinItsCaps()
    {
        Start();
        P.growSword();
        Assert.Equal(0.75f, P.swordModel.size, 3);
        P.growSword();
        P.growSword();
        Assert.False(P.swordGlowgumelos.emission.enabled);
        P.growSword();
        // Four grows reach 1.45, where the glow turns on. One shrink steps back 0.2 to 1.25 and
        // turns it off.
        Assert.Equal(1.45f, P.swordModel.size, 3);
        Assert.True(P.swordGlowgumelos.emission.enabled);
        P.shrinkSword();
        Assert.Equal(1.25f, P.swordModel.size, 3);
        Assert.False(P.swordGlowgumelos.emission.enabled);
        P.swordModel.size = 0.5f;
        P.shrinkSword();
        // Shrinking from 0.5 stops at the lower cap of 0.45 instead of a full step.
        Assert.Equal(0.45f, P.swordModel.size, 3);
        P.changeSwordMaxSize(DoorLevel.Four);
        Assert.Equal(4.35f, P.swordMaxSize);
        // None and Five leave the 4.35 cap unchanged, while Three lowers it to 3.45.
        P.changeSwordMaxSize(DoorLevel.None);
        P.changeSwordMaxSize(DoorLevel.Five);
        Assert.Equal(4.35f, P.swordMaxSize);
        P.swordModel.size = 3;
        P.changeSwordMaxSize(DoorLevel.Three);
        Assert.Equal(3.45f, P.swordMaxSize);
        P.changeSwordMaxSize(DoorLevel.One);
        // Lowering the cap does not cut down the current size of 3.
        Assert.Equal(3, P.swordModel.size);
    }

    [Fact]
    public void PlayerStunWindowIgnoresHitsAndSteering()
    {
        Start();
        P.takeDamage(new Vector3(-1, 0, 0));
        // The second hit lands during the stun, so only one life is lost.
        P.takeDamage(new Vector3(-1, 0, 0));
        Assert.Equal(4, P.life);
        Engine.Step();
        // Knockback pushes the player against the hit direction, to positive x.
        Assert.True(P.transform.position.x > 0);
        float heading = P.sword.forward.x;
        Seconds(0.1f, D);
        // Steering during the stun leaves the sword's heading unchanged.
        Assert.Equal(heading, P.sword.forward.x);
        Seconds(0.15f);
        // About 0.25 s after the first hit the stun is over, so this hit costs a life.
        P.takeDamage(new Vector3(-1, 0, 0));
        Assert.Equal(3, P.life);
    }

    [Fact]
    public void ChargerWaitsAfterAChargeEndsInATriggerAndAggroResetsToCircling()
    {
        Start();
        Charger charger = Enemy<Charger>();
        charger.transform.position = new Vector3(0, 0, -5);
        Assert.True(Until(() => charger.Rigidbody.velocity.magnitude > 4, 10));
        P.transform.position = new Vector3(1.5f, 0, -1.5f);
        // The props are placed one unit ahead of the charging enemy, so the charge ends in their
        // trigger.
        GameplayScene.Props.transform.position = charger.transform.position + new Vector3(0, 0, 1);
        Assert.True(Until(() => charger.animator.currentClip == "hit", 1));
        Seconds(0.5f);
        Assert.Equal(Vector3.zero, charger.Rigidbody.velocity);
        Assert.True(Until(() => charger.animator.currentClip == "hitRecover", 0.5f));
        // After the hit and its recovery, aggro resets to the "antecipate" clip.
        Assert.True(Until(() => charger.animator.currentClip == "antecipate", 1));
    }
}
