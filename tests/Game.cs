using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using fanged;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests;

/// <summary>
/// The game as it starts the plug-in, once per AppDomain: FangedPlugin.OnEnable, then mod init and the static world.
/// Errors that the plug-in logs are kept in <see cref="Errors"/>.
/// </summary>
public static class Game
{
    public static readonly StringWriter Errors = new();
    public static readonly FangedPlugin Plugin = new();
    public static readonly RainWorld RainWorld;

    static Game()
    {
        Console.SetError(Errors);
        Plugin.OnEnable();
        RainWorld = new RainWorld();
        RainWorld.OnModsInit();
        StaticWorld.InitStaticWorld();
    }

    /// <summary>The hooks' table of flicker and leader state, by yellow AI.</summary>
    public static readonly FieldInfo FlickerTable = typeof(FangedHooks).GetField("s_commFlicker", BindingFlags.NonPublic | BindingFlags.Static);

    /// <summary>The flicker and leader state that the hooks keep for a lizard's yellow AI.</summary>
    internal static FangedHooks.Backup Backup(Lizard lizard)
    {
        var table = (ConditionalWeakTable<YellowAI, FangedHooks.Backup>)FlickerTable.GetValue(null);
        return table.TryGetValue(lizard.AI.yellowAI, out var backup) ? backup : null;
    }

    /// <summary>Runs a check in an AppDomain of its own, for what changes the process-wide hooks and types.</summary>
    public static void InOwnDomain(CrossAppDomainDelegate check)
    {
        var domain = AppDomain.CreateDomain(check.Method.Name, null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            domain.SetData("check", check);
            domain.DoCallBack(RunCheck);
            var failure = (string)domain.GetData("failure");
            Assert.True(failure == null, failure);
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    // Assertion failures cannot cross AppDomains: their text comes back instead.
    private static void RunCheck()
    {
        try
        {
            ((CrossAppDomainDelegate)AppDomain.CurrentDomain.GetData("check"))();
        }
        catch (Exception e)
        {
            AppDomain.CurrentDomain.SetData("failure", e.ToString());
        }
    }
}

/// <summary>A room of its own in a world of its own, on the enabled game.</summary>
public sealed class Scene
{
    public readonly Room Room = new(new AbstractRoom(), 30, 6);

    public readonly World World = new(new RainWorldGame());

    public AbstractCreature Add(CreatureTemplate.Type type, int x, bool realize = true)
    {
        var creature = new AbstractCreature(World, StaticWorld.GetCreatureTemplate(type), new WorldCoordinate(0, x, 2, -1));
        Room.abstractRoom.AddEntity(creature);
        if (realize)
            creature.RealizeInRoom();
        return creature;
    }

    public Lizard Lizard(CreatureTemplate.Type type, int x) => (Lizard)Add(type, x).realizedCreature;

    public int Count<T>() => Room.updateList.Count(o => o.GetType() == typeof(T));
}

/// <summary>The tests share one enabled game, started before the first of them.</summary>
[CollectionDefinition(nameof(Game))]
public class GameCollection : ICollectionFixture<GameCollection.Started>
{
    public sealed class Started
    {
        public Started() => _ = Game.RainWorld;
    }
}
