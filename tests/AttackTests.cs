/*
 * These tests check the attacks of the two fanged breeds: the great fanged's spit and its colour,
 * how a paralysis spit shocks the creature it sticks to, and what bites do by breed and prey mass.
 * Each test builds creatures in a new Scene at tile x positions on one row. It then drives Update
 * or Bite directly and reads back the room's update list, stun values, grasps and played sounds.
 */
using System.Linq;
using fanged;
using UnityEngine;
using Xunit;

namespace tests;

/// <summary>
/// Joins the Game collection, whose fixture reads Game.RainWorld, so the plug-in is enabled and the
/// static world is built before any test here runs.
/// </summary>
[Collection(nameof(Game))]
public class AttackTests
{
    [Fact]
    public void Great_fanged_spits_paralysis_toward_its_aim_instead_of_the_game_spit()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 6);
        // The slugcat at tile 12 is level with the lizard at tile 6, so the spit this test expects
        // flies straight along x, with velocity (28, 0).
        var slugcat = scene.Add(CreatureTemplate.Type.Slugcat, 12);
        // Seeing the slugcat gives the lizard a tracked creature to aim at. Without it the first
        // update would have no target to spit toward.
        great.AI.tracker.SeeCreature(slugcat);

        // The first update alone is expected to start the Spit animation with bubble at 10, before
        // any spit object exists.
        great.Update(false);
        Assert.Equal(Lizard.Animation.Spit, great.animation);
        Assert.Equal(10, great.bubble);
        // The loop updates until a paralysis spit appears, with a cap of 20 ticks so the test ends
        // even if none is ever made.
        for (int tick = 0; tick < 20 && scene.Count<FangedHooks.LizardParalisisSpit>() == 0; tick++)
            great.Update(false);

        var spit = scene.Room.updateList.OfType<FangedHooks.LizardParalisisSpit>().Single();
        // Scene.Count compares exact runtime types. It counts only the game's own LizardSpit, not
        // the paralysis spit, which the Colours helper below shows is also a LizardSpit.
        Assert.Equal(0, scene.Count<LizardSpit>());
        Assert.Equal(28f, spit.vel.x, 3);
        Assert.Equal(0f, spit.vel.y, 3);
        // After spitting, the red-spit AI's delay is expected to be 27.
        Assert.Equal(27, great.AI.redSpitAI.delay);
        Assert.Contains(SoundID.Slugcat_Regurgitate_Item, scene.Room.playedSounds);
    }

    [Fact]
    public void Only_the_paralysis_spit_takes_the_shortcut_colour()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 6);
        var palette = new RoomPalette { blackColor = Color.black, shortCutSymbol = new Color(0.2f, 0.4f, 0.9f) };
        // Builds a sprite leaser for the spit, applies the palette, and returns the colour of
        // every sprite so a single Assert.All covers all of them.
        Color[] Colours(LizardSpit spit)
        {
            var leaser = new RoomCamera.SpriteLeaser(spit, new RoomCamera());
            spit.ApplyPalette(leaser, new RoomCamera(), palette);
            return leaser.sprites.Select(s => s.color).ToArray();
        }

        Assert.All(Colours(new FangedHooks.LizardParalisisSpit(default, default, great)), c => Assert.Equal(palette.shortCutSymbol, c));
        Assert.All(Colours(new LizardSpit(default, default, great)), c => Assert.Equal(palette.blackColor, c));
    }

    [Fact]
    public void A_stuck_paralysis_spit_shocks_its_creature_once_from_its_second_update()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 6);
        var slugcat = scene.Add(CreatureTemplate.Type.Slugcat, 12).realizedCreature;
        // The spear in the first grasp shows whether the shock makes the slugcat drop what it
        // holds.
        slugcat.grasps[0] = new Creature.Grasp(new Spear());
        // The spit is placed on the slugcat's main body chunk with zero velocity, so it can stick
        // on its very first update.
        var spit = new FangedHooks.LizardParalisisSpit(slugcat.mainBodyChunk.pos, default, great);
        scene.Room.AddObject(spit);

        spit.Update(false);
        Assert.Same(slugcat.mainBodyChunk, spit.stickChunk);
        // Sticking alone does not stun. The shock is expected only on the following update.
        Assert.Equal(0, slugcat.stun);

        spit.Update(false);
        // The second update stuns for 50 ticks and empties the grasp.
        Assert.Equal(50, slugcat.stun);
        Assert.Null(slugcat.grasps[0]);

        // Stun is reset to 0 so that a second shock on the next update would show up as a new
        // stun.
        slugcat.stun = 0;
        spit.Update(false);
        Assert.Equal(0, slugcat.stun);
        // Across all three updates there is one shock sound and one spasmer, so the shock happens
        // only once.
        Assert.Equal(1, scene.Room.playedSounds.Count(s => s == SoundID.Centipede_Shock));
        Assert.Equal(1, scene.Count<CreatureSpasmer>());
    }

    [Fact]
    public void Bites_paralyse_by_prey_mass()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 4);
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 8);
        Creature Prey(CreatureTemplate.Type type, int x)
        {
            var prey = scene.Add(type, x).realizedCreature;
            // Each prey holds a spear so the test can see whether the bite makes it let go.
            prey.grasps[0] = new Creature.Grasp(new Spear());
            return prey;
        }
        (int stun, bool holds, CreatureSpasmer spasm) Bitten(Lizard biter, Creature prey)
        {
            biter.Bite(prey.mainBodyChunk);
            // Last picks this prey's own spasmer, because earlier bites in the same scene leave
            // theirs in the update list.
            return (prey.stun, prey.grasps[0] != null, scene.Room.updateList.OfType<CreatureSpasmer>().Last(s => s.crit == prey));
        }

        // Each prey gets its own tile. A great fanged bite stuns a light slugcat for 400 and a
        // heavy pink lizard for 40, and both drop their spear and spasm with the whole body.
        var light = Bitten(great, Prey(CreatureTemplate.Type.Slugcat, 12));
        Assert.Equal((400, false, true), (light.stun, light.holds, light.spasm.allBody));
        var heavy = Bitten(great, Prey(CreatureTemplate.Type.PinkLizard, 14));
        Assert.Equal((40, false, true), (heavy.stun, heavy.holds, heavy.spasm.allBody));
        light = Bitten(fanged, Prey(CreatureTemplate.Type.Slugcat, 16));
        Assert.Equal((350, false, true), (light.stun, light.holds, light.spasm.allBody));
        heavy = Bitten(fanged, Prey(CreatureTemplate.Type.PinkLizard, 18));
        // A fanged bite on a heavy prey stuns it for only 35. The prey keeps its grasp, and the
        // spasm is not whole-body and lasts 35.
        Assert.Equal((35, true, false, 35), (heavy.stun, heavy.holds, heavy.spasm.allBody, heavy.spasm.duration));
    }

    [Fact]
    public void Only_the_fanged_shocks_on_a_bite_that_hits_nothing()
    {
        var fangedScene = new Scene();
        // Bite with no chunk is expected to play one centipede shock for the fanged and nothing
        // for the great fanged. Each lizard gets its own Scene so their sounds don't mix.
        fangedScene.Lizard(CreatureTemplateType.Fanged, 8).Bite(null);
        var greatScene = new Scene();
        greatScene.Lizard(CreatureTemplateType.Greatfanged, 8).Bite(null);

        Assert.Equal(new[] { SoundID.Centipede_Shock }, fangedScene.Room.playedSounds);
        Assert.Empty(greatScene.Room.playedSounds);
    }
}
