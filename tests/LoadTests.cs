/*
 * These tests check the plug-in's lifecycle: registration, atlas loading across re-init and
 * unload, overseer interest, disabling mods, and switching the plug-in off. The last two change
 * process-wide hooks and types, so they run through Game.InOwnDomain and leave the shared game
 * intact for the other tests. Where the tests read Game.Errors, it must still be empty.
 */
using System;
using Fisobs.Creatures;
using fanged;
using Xunit;

namespace tests;

[Collection(nameof(Game))]
public class LoadTests
{
    [Fact]
    public void Enabling_registers_both_breeds_and_hooks_without_error_and_loads_the_atlas_once_until_unloaded()
    {
        var scene = new Scene();
        Assert.True(CritobRegistry.TryGet(CreatureTemplateType.Fanged, out _));
        Assert.True(CritobRegistry.TryGet(CreatureTemplateType.Greatfanged, out _));
        Assert.NotNull(scene.Lizard(CreatureTemplateType.Fanged, 3).AI.yellowAI);
        // The element is kept so the same lookup after a second OnModsInit can show the atlas was
        // not loaded again.
        var element = Futile.atlasManager.GetElementWithName("FangedHead0.0");

        Game.RainWorld.OnModsInit();
        Assert.Same(element, Futile.atlasManager.GetElementWithName("FangedHead0.0"));

        // Unloading removes the atlas and its elements. The second UnloadResources runs with
        // nothing left to unload.
        Game.RainWorld.UnloadResources();
        Assert.False(Futile.atlasManager.DoesContainAtlas("fangedLizard"));
        Assert.ThrowsAny<Exception>(() => Futile.atlasManager.GetElementWithName("FangedHead0.0"));
        Game.RainWorld.UnloadResources();

        // Loading again after an unload brings the atlas back, and the whole sequence must have
        // logged no errors.
        Game.RainWorld.OnModsInit();
        Assert.NotNull(Futile.atlasManager.GetElementWithName("Kill_GreatFanged_Lizard"));
        Assert.Equal("", Game.Errors.ToString());
    }

    [Fact]
    public void Overseers_rate_both_breeds_as_they_rate_yellow_lizards()
    {
        var scene = new Scene();
        // The creatures are added without being realized, because the overseer rates abstract
        // creatures.
        var overseer = new OverseerAbstractAI(scene.World, scene.Add(CreatureTemplate.Type.Overseer, 1, realize: false));
        float yellow = overseer.HowInterestingIsCreature(scene.Add(CreatureTemplate.Type.YellowLizard, 2, realize: false));

        Assert.Equal(yellow, overseer.HowInterestingIsCreature(scene.Add(CreatureTemplateType.Fanged, 3, realize: false)));
        Assert.Equal(yellow, overseer.HowInterestingIsCreature(scene.Add(CreatureTemplateType.Greatfanged, 4, realize: false)));
        // The pink lizard gets a different rating, so the matching values above come from the type
        // and not from the rating being the same for every creature.
        Assert.NotEqual(yellow, overseer.HowInterestingIsCreature(scene.Add(CreatureTemplate.Type.PinkLizard, 5, realize: false)));
        Assert.Equal("", Game.Errors.ToString());
    }

    [Fact]
    public void Disabling_this_mod_takes_out_its_unlocks_and_types_and_another_mod_changes_nothing() => Game.InOwnDomain(DisableMods);

    private static void DisableMods()
    {
        // The IDs are captured before disabling, so the asserts below can check that these same
        // values lose their index.
        var fangedUnlock = SandboxUnlockID.Fanged;
        var greatUnlock = SandboxUnlockID.Greatfanged;
        // A list holding only another mod's id is expected to leave the unlocks and types in
        // place.
        Game.RainWorld.OnModsDisabled(new[] { new ModManager.Mod { id = "someone.else" } });
        Assert.Contains(fangedUnlock, MultiplayerUnlocks.CreatureUnlockList);
        Assert.NotNull(CreatureTemplateType.Fanged);

        // Adds this mod's own record, read from the test directory. Only then are its unlocks
        // removed and its enum entries unregistered.
        Game.RainWorld.OnModsDisabled(new[] { new ModManager.Mod { id = "someone.else" }, ModManager.LoadModFromJson(AppDomain.CurrentDomain.BaseDirectory) });

        Assert.DoesNotContain(fangedUnlock, MultiplayerUnlocks.CreatureUnlockList);
        Assert.DoesNotContain(greatUnlock, MultiplayerUnlocks.CreatureUnlockList);
        Assert.Equal(-1, fangedUnlock.Index);
        Assert.Equal(-1, greatUnlock.Index);
        // New values made from the type names also give index -1, so the names are no longer
        // registered.
        Assert.Equal(-1, new CreatureTemplate.Type("Fanged").Index);
        Assert.Equal(-1, new CreatureTemplate.Type("Greatfanged").Index);
    }

    [Fact]
    public void Switching_the_plugin_off_drops_its_logger_and_flicker_table() => Game.InOwnDomain(SwitchOff);

    private static void SwitchOff()
    {
        // Switching off must clear the static logger and set the flicker table field to null.
        Game.Plugin.OnDisable();

        Assert.Null(FangedPlugin.logger);
        Assert.Null(Game.FlickerTable.GetValue(null));
    }
}
